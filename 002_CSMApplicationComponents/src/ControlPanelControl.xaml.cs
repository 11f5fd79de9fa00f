/*
 * User control that exposes a collection of control panel items as a WPF dependency property, so
 * markup or data binding can supply the items to show. The visual layout comes from the XAML that
 * the constructor loads.
 */
using System.Windows;
using System.Windows.Controls;
using CSM.Application.Components;
using CSM.Common;

namespace CSM.Application.Components
{
    public partial class ControlPanelControl : UserControl
    {
        /// <summary>
        /// Registered with an empty collection as the default value, so reading ControlPanelItems
        /// before anything is bound returns a collection rather than null.
        /// </summary>
        public static readonly DependencyProperty ControlPanelItemsProperty =
            DependencyProperty.Register("ControlPanelItems", typeof(BindingCollection<ControlPanelItemBase>),
                typeof(ControlPanelControl),
                new FrameworkPropertyMetadata(new BindingCollection<ControlPanelItemBase>()));

        public BindingCollection<ControlPanelItemBase> ControlPanelItems
        {
            get => (BindingCollection<ControlPanelItemBase>)GetValue(ControlPanelItemsProperty);
            set => SetValue(ControlPanelItemsProperty, value);
        }

        public ControlPanelControl()
        {
            // Builds the control's visual tree from its XAML.
            InitializeComponent();
        }
    }
}
