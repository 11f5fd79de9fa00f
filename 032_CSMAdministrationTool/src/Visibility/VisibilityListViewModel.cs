using System;
using System.Collections.Generic;
using System.Linq;
using CSM.AdministrationTool.Interfaces;
using CSM.AdministrationTool.Properties;
using CSM.Common;
using CSM.Controls.MVVM;
using CSM.Shared.DataContracts;
using CSM.Shared.Visibility;

namespace CSM.AdministrationTool.Visibility
{
    /// <summary>
    /// The overlay visibility page: one item per overlay type, grouped, each with its visibility
    /// mode, starting from the saved settings.
    /// </summary>
    public class VisibilityListViewModel : ViewModel, INotifyChangeTracking, IImportExportSettings
    {
        private bool _isChanged;

        public VisibilityListViewModel()
        {
            Title = Resources.STR_VisibilityListViewModel_Title;

            var information = new VisibilityGroupViewModel(Resources.STR_VisibilityGroup_Information);
            var controls = new VisibilityGroupViewModel(Resources.STR_VisibilityGroup_Controls);
            Groups = new BindingCollection<VisibilityGroupViewModel> { information, controls };
            Items = new BindingCollection<VisibilityItemViewModel>
            {
                CreateItem(OverlayType.CameraTitle, information),
                CreateItem(OverlayType.DateTime, information),
                CreateItem(OverlayType.RecordingIndicator, information),
                CreateItem(OverlayType.EventIndicator, information),
                CreateItem(OverlayType.PtzControls, controls),
                CreateItem(OverlayType.UserButtons, controls),
            };

            var saved = Shared.Helpers.SerializationHelper.LoadPersistentAdminData().Get<VisibilityDataContract>();
            if (saved != null)
                SetModes(saved.Overlays);

            IsChanged = false;
        }

        public BindingCollection<VisibilityGroupViewModel> Groups { get; }

        public BindingCollection<VisibilityItemViewModel> Items { get; }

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
            contract.Overlays = Items.Select(i => new VisibilityDataContract.OverlayDataContract { Type = i.Type, Mode = i.VisibilityMode }).ToList();
        }

        /// <summary>Overlays missing from the contract keep their modes.</summary>
        public void ImportSettings(VisibilityDataContract contract)
        {
            if (contract != null)
                SetModes(contract.Overlays);
        }

        private void SetModes(IEnumerable<VisibilityDataContract.OverlayDataContract> overlays)
        {
            foreach (var overlay in overlays)
            {
                var item = Items.FirstOrDefault(i => i.Type == overlay.Type);
                if (item != null)
                    item.VisibilityMode = overlay.Mode;
            }
        }

        private VisibilityItemViewModel CreateItem(OverlayType type, VisibilityGroupViewModel group)
        {
            var item = new VisibilityItemViewModel(type, group, null, Resources.ResourceManager.GetString("STR_OverlayType_" + type), null);
            item.VisibilityModeChanged += (sender, args) =>
            {
                IsChanged = true;
                SettingsChanged?.Invoke(this, EventArgs.Empty);
            };
            return item;
        }
    }
}
