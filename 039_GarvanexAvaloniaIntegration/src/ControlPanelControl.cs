/*
 * Hosts an Avalonia MainView inside a Windows Forms user control and exposes a view model that
 * wraps the editor's MainViewModel. The view model passes data reads and writes, validation and
 * apply checks on to MainViewModel, and raises Changed whenever the inner model raises
 * DataChanged. On Load, outside design mode, the host's content is built with the current view
 * model's MainViewModel as its data context. A view model assigned through ViewModel must
 * therefore be set before Load for the view to show it.
 */
using System;
using Garvanex.Infrastructure.Bindings;
using ControlPanelEditor.ViewModels;
using ControlPanelEditor.Views;
using Avalonia.Controls;
using ControlPanelEditorIntegration;
using ControlPanelEditorIntegration.Data;
using ControlPanelEditorIntegration.Interface;
using Color = System.Drawing.Color;

namespace Garvanex.AvaloniaIntegration
{
    public partial class ControlPanelControl : System.Windows.Forms.UserControl, IView
    {
        public ControlPanelControl()
        {
            InitializeComponent();
            Load += ControlPanelControl_Load;
        }

        private void ControlPanelControl_Load(object sender, EventArgs e)
        {
            if (DesignMode)
                return;

            // The cast to the private interface reaches the explicitly implemented
            // GetMainViewModel.
            winFormsAvaloniaControlHost1.Content = new MainView
            {
                DataContext = ((IMainViewModelProvider)_viewModel).GetMainViewModel()
            };
        }

        /// <summary>
        /// The control starts with a view model built with no external app. The ViewModel setter
        /// accepts null, but any other type throws InvalidCastException.
        /// </summary>
        private ControlPanelControlViewModel _viewModel = new ControlPanelControlViewModel(null);
        public object ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = (ControlPanelControlViewModel)value; }
        }

        public sealed class ControlPanelControlViewModel : ViewModel, IDisposable, IMainViewModelProvider
        {
            private readonly MainViewModel _mainViewModel;
            public ControlPanelControlViewModel(IExternalApp? externalApp)
            {
                _mainViewModel = new MainViewModel(externalApp);
                _mainViewModel.DataChanged += _mainViewModel_DataChanged;
            }

            private void _mainViewModel_DataChanged(object? sender, EventArgs e)
            {
                OnChanged();
            }

            public void Dispose()
            {
                // Unsubscribing first means this wrapper no longer reacts to the inner model's
                // events once it is disposed.
                _mainViewModel.DataChanged -= _mainViewModel_DataChanged;
                _mainViewModel.Dispose();
            }

            MainViewModel IMainViewModelProvider.GetMainViewModel()
            {
                return _mainViewModel;
            }

            public event EventHandler? Changed;

            public ControlPanelData GetData()
            {
                return _mainViewModel.GetControlPanelData();
            }

            public void SetData(ControlPanelData data)
            {
                _mainViewModel.SetControlPanelData(data);
            }

            void OnChanged()
            {
                Changed?.Invoke(this, EventArgs.Empty);
            }

            public ValidationError[] GetValidationErrors()
            {
                return _mainViewModel.GetValidationErrors();
            }

            public bool BeforeApply()
            {
                return _mainViewModel.BeforeApply();
            }
		}

        /// <summary>
        /// The interface is private, so only this control can pull the inner MainViewModel out of
        /// its view model.
        /// </summary>
        private interface IMainViewModelProvider
        {
            MainViewModel GetMainViewModel();
        }
	}
}
