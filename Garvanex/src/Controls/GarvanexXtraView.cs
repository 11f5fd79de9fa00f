using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Base of the views: setting ViewModel unbinds the old one (ViewModelUnbinding), then binds the new one
    /// (ViewModelBinding, BindViewModel, ViewModelBound). ControlBindings holds the view's bindings.
    /// </summary>
    public class GarvanexXtraView : XtraUserControl, IView, INotifyPropertyChanged
    {
        private object _viewModel;
        private Type _viewModelType;

        public GarvanexXtraView()
        {
            ControlBindings = new ControlBindings();
            PropertyChangedNotifier = new PropertyChangedNotifier(name => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name)));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler ViewModelBinding;

        public event EventHandler ViewModelUnbinding;

        public event EventHandler ViewModelBound;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ControlBindings ControlBindings { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsBound { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object ViewModel
        {
            get { return _viewModel; }
            set
            {
                if (ReferenceEquals(_viewModel, value))
                    return;
                if (IsBound)
                {
                    ViewModelUnbinding?.Invoke(this, EventArgs.Empty);
                    UnbindViewModel();
                    IsBound = false;
                }
                _viewModel = value;
                if (value == null)
                    return;
                ViewModelBinding?.Invoke(this, EventArgs.Empty);
                BindViewModel();
                IsBound = true;
                ViewModelBound?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The type of view model the view shows; without a set type, the type of the one it has.</summary>
        public Type ViewModelType
        {
            get { return _viewModelType ?? _viewModel?.GetType(); }
            set { _viewModelType = value; }
        }

        protected PropertyChangedNotifier PropertyChangedNotifier { get; private set; }

        /// <summary>Binds the view to its view model, after the ViewModelBinding handlers have run.</summary>
        protected virtual void BindViewModel()
        {
        }

        /// <summary>Unbinds the view, after the ViewModelUnbinding handlers have run.</summary>
        protected virtual void UnbindViewModel()
        {
            ControlBindings.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ViewModel = null;
            base.Dispose(disposing);
        }
    }
}
