using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using CSM.AdministrationTool.Interfaces;
using CSM.AdministrationTool.Properties;
using CSM.Common;
using CSM.Controls.MVVM;
using CSM.Shared.DataContracts;
using Microsoft.TeamFoundation.MVVM;

namespace CSM.AdministrationTool.Visibility
{
    /// <summary>One web page that clients offer: its title and address.</summary>
    public class WebpageViewModel : ViewModel
    {
        private string _address;

        public string Address
        {
            get => _address;
            set => SetProperty(ref _address, value);
        }
    }

    /// <summary>The web pages page: the list of pages that clients offer, starting from the saved settings.</summary>
    public class WebpagesViewModel : ViewModel, INotifyChangeTracking, IImportExportSettings
    {
        private bool _isChanged;
        private WebpageViewModel _selected;

        public WebpagesViewModel()
        {
            Title = Resources.STR_WebpagesViewModel_Title;
            Webpages = new BindingCollection<WebpageViewModel>();
            AddCommand = new RelayCommand(OnAdd);
            RemoveCommand = new RelayCommand(OnRemove, _ => Selected != null);

            var saved = Shared.Helpers.SerializationHelper.LoadPersistentAdminData().Get<VisibilityDataContract>();
            if (saved != null)
                SetWebpages(saved);

            IsChanged = false;
        }

        public BindingCollection<WebpageViewModel> Webpages { get; }

        public WebpageViewModel Selected
        {
            get => _selected;
            set => SetProperty(ref _selected, value);
        }

        public ICommand AddCommand { get; }

        public ICommand RemoveCommand { get; }

        public bool IsChanged
        {
            get => _isChanged;
            private set => SetProperty(ref _isChanged, value);
        }

        public event EventHandler SettingsChanged;

        public void AcceptChanges()
        {
            IsChanged = false;
        }

        public void ExportSettings(VisibilityDataContract contract)
        {
            contract.Webpages = Webpages.Select(w => new VisibilityDataContract.WebpageDataContract { Title = w.Title, Address = w.Address }).ToList();
        }

        public void ImportSettings(VisibilityDataContract contract)
        {
            if (contract == null)
                return;

            SetWebpages(contract);
            OnChanged();
        }

        private void SetWebpages(VisibilityDataContract contract)
        {
            foreach (var page in Webpages)
                page.PropertyChanged -= OnWebpageChanged;
            Webpages.Clear();
            foreach (var page in contract.Webpages)
                Add(new WebpageViewModel { Title = page.Title, Address = page.Address });
        }

        private void Add(WebpageViewModel page)
        {
            page.PropertyChanged += OnWebpageChanged;
            Webpages.Add(page);
        }

        private void OnAdd()
        {
            var page = new WebpageViewModel { Title = Resources.STR_WebpagesViewModel_NewPage, Address = "http://" };
            Add(page);
            Selected = page;
            OnChanged();
        }

        private void OnRemove(object parameter)
        {
            var page = Selected;
            page.PropertyChanged -= OnWebpageChanged;
            Webpages.Remove(page);
            Selected = null;
            OnChanged();
        }

        private void OnWebpageChanged(object sender, PropertyChangedEventArgs e)
        {
            OnChanged();
        }

        private void OnChanged()
        {
            IsChanged = true;
            SettingsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
