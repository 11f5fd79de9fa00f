/*
 * Templated control that holds three styled properties, Content, ContentTemplate and
 * ContentTemplateSelector, in Avalonia's property system, so styles, bindings and a control
 * template can set and read them. The class adds no behaviour of its own: each CLR property only
 * wraps GetValue and SetValue on its registered property. ContentTemplateSelector has the same
 * IDataTemplate type as ContentTemplate.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;

namespace ControlPanel.Common.Controls
{
    public class Icon : TemplatedControl
    {
        public static readonly StyledProperty<object?> ContentProperty =
            AvaloniaProperty.Register<Icon, object?>(nameof(Content));

        public static readonly StyledProperty<IDataTemplate?> ContentTemplateProperty =
            AvaloniaProperty.Register<Icon, IDataTemplate?>(nameof(ContentTemplate));
        
        public static readonly StyledProperty<IDataTemplate?> ContentTemplateSelectorProperty =
            AvaloniaProperty.Register<Icon, IDataTemplate?>(nameof(ContentTemplateSelector));

        public object? Content
        {
            get => GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public IDataTemplate? ContentTemplate
        {
            get => GetValue(ContentTemplateProperty);
            set => SetValue(ContentTemplateProperty, value);
        }

        public IDataTemplate? ContentTemplateSelector
        {
            get => GetValue(ContentTemplateSelectorProperty);
            set => SetValue(ContentTemplateSelectorProperty, value);
        }
    }
}
