/*
 * Hosts one setup wizard page: a header, a content panel with a background image, a footer with
 * four navigation buttons, and a help button. The designer builds the controls, and this class
 * exposes their caption, image and button visibility as properties. While a view model is bound,
 * each change to its DisplayStep rewrites the header as a numbered caption built from the indexed
 * steps. The help button is wired to the model's HelpCommand. Unbinding removes both bindings and
 * restores the plain caption.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Views.Wizards;
using Garvanex.Infrastructure.Utililities;

namespace Install.Bootstrapper.SetupWizard
{
    public partial class SetupWizardPageView : GarvanexXtraView
    {
        protected readonly DxPropertyErrorManager ErrorManager;
        private string _caption;
        private ContentImageType _contentImageType;

        public SetupWizardPageView()
        {
            // This has to run first, because the ContentImageType setter below writes to _panel,
            // which only exists afterwards.
            InitializeComponent();
            ViewModelType = typeof(ISetupWizardViewModel);
            ErrorManager = new DxPropertyErrorManager(this);
            // The designer already places the setup image on _panel, so this keeps the field and
            // the shown image in step.
            ContentImageType = ContentImageType.Setup;
        }

        public ISetupWizardViewModel SetupWizardViewModel
        {
            get
            {
                return (ISetupWizardViewModel)ViewModel;
            }
        }

        public ContentImageType ContentImageType
        {
            get
            {
                return _contentImageType;
            }
            set
            {
                // Assigning the current value does nothing, so the panel image is not reloaded.
                if (_contentImageType == value)
                {
                    return;
                }
                _contentImageType = value;
                _panel.ContentImage = GetContentImage(value);
            }
        }

        [Category("Appearance")]
        [Localizable(true)]
        public string HeaderCaption
        {
            get
            {
                return _caption;
            }
            set
            {
                // The stored caption is the base that GetIndexedCaption and UnbindViewModel build
                // from, so while a model is bound the next DisplayStep change replaces this header
                // text.
                _caption = value;
                _header.Text = _caption;
            }
        }

        [Category("Behavior")]
        public bool IsNextVisible
        {
            get
            {
                return _next.Visible;
            }
            set
            {
                _next.Visible = value;
            }
        }

        [Category("Behavior")]
        public bool IsPreviousVisible
        {
            get
            {
                return _previous.Visible;
            }
            set
            {
                _previous.Visible = value;
            }
        }

        [Category("Behavior")]
        public bool IsCancelVisible
        {
            get
            {
                return _cancel.Visible;
            }
            set
            {
                _cancel.Visible = value;
            }
        }

        [Category("Behavior")]
        public bool IsExitVisible
        {
            get
            {
                return _exit.Visible;
            }
            set
            {
                _exit.Visible = value;
            }
        }

        protected override void UnbindViewModel()
        {
            ErrorManager.DataSource = null;
            ControlBindings.Clear();
            // Drops any step numbering, leaving the header showing the bare caption.
            _header.Text = _caption;
        }

        private Bitmap GetContentImage(ContentImageType contentImageType)
        {
            switch (contentImageType)
            {
                case ContentImageType.None:
                    return null;
                case ContentImageType.Setup:
                    return Garvanex.Images.bg_275_setup;
                case ContentImageType.Alert:
                    return Garvanex.Images.bg_150_alert;

            }
            // Enum values not handled above get no image, the same as None.
            return null;
        }

        protected override void BindViewModel()
        {
            ErrorManager.DataSource = SetupWizardViewModel;
            ControlBindings.AddActionBinding(this, SetupWizardViewModel, x => x.DisplayStep, (view, model) =>
            {
                _header.Text = GetIndexedCaption(model, _caption);
            });
            // The button only pushes clicks to the command, and its enabled state follows the
            // command.
            ControlBindings.AddCommandBinding(_help, SetupWizardViewModel, x => x.HelpCommand, BindingOptions.OneWayToSource, BindingOptions.UpdateCommandEnable);
        }

        private String GetIndexedCaption(ISetupWizardViewModel model, String caption)
        {
            // Counts the distinct IndexGroup values among steps up to and including the current
            // one, and only if the current step is indexed. For example, with steps [A group 1, B
            // group 1, C unindexed, D group 2] and current index 1, A and B give a count of 1.
            var indexCount = model.CurrentStep?.IsIndexed == true ? model.Steps.Take(model.CurrentStepIndex + 1).Where(x => x.IsIndexed)
                    .Select(x => x.IndexGroup).Distinct().Count() : 0;
            if (indexCount == 0)
            {
                return caption.ToUi();
            }
            // The total is the number of distinct groups over all indexed steps, which is 2 in the
            // example above, so the format receives (1, 2, caption).
            int indexLimit = model.Steps.Where(x => x.IsIndexed)
                .Select(x => x.IndexGroup).Distinct().Count();

            return string.Format(Properties.Resources.SetupWizardPageView_IndexedCaption_Format, indexCount, indexLimit, caption.ToUi());
        }
    }
}
