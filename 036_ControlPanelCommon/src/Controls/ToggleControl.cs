/*
 * A toggle button that exposes brushes, corner radii and thumb size and offset as styled
 * properties for its template to use, and mirrors IsEnabled into a ":disabled" pseudo-class. When
 * its template is applied, it looks up two Border parts named "ThumbOn" and "ThumbOff". For each
 * one whose RenderTransform is a TranslateTransform, it sets the horizontal shift from IsChecked
 * and ThumbOffset, then updates it again whenever either of those properties changes.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Media;
using Avalonia.Reactive;

namespace ControlPanel.Common.Controls;

public class ToggleControl : ToggleButton
{
    /// <summary>
    /// These properties are registered without a default value, so the brushes start as null and
    /// the radii, size and offset start at zero until a style or caller sets them.
    /// </summary>
    public static readonly StyledProperty<IBrush?> CheckedBackgroundProperty = AvaloniaProperty.Register<ToggleControl, IBrush?>(
        nameof(CheckedBackground));

    public static readonly StyledProperty<IBrush?> ThumbBackgroundProperty = AvaloniaProperty.Register<ToggleControl, IBrush?>(
        nameof(ThumbBackground));

    public static readonly StyledProperty<IBrush?> ThumbCheckedBackgroundProperty = AvaloniaProperty.Register<ToggleControl, IBrush?>(
        nameof(ThumbCheckedBackground));

    public static readonly StyledProperty<IBrush?> DisabledBackgroundProperty = AvaloniaProperty.Register<ToggleControl, IBrush?>(
        nameof(DisabledBackground));

    public static readonly StyledProperty<IBrush?> ThumbDisabledBackgroundProperty = AvaloniaProperty.Register<ToggleControl, IBrush?>(
        nameof(ThumbDisabledBackground));

    public static readonly StyledProperty<CornerRadius> ToggleCornerRadiusProperty = AvaloniaProperty.Register<ToggleControl, CornerRadius>(
        nameof(ToggleCornerRadius));

    public static readonly StyledProperty<CornerRadius> ThumbCornerRadiusProperty = AvaloniaProperty.Register<ToggleControl, CornerRadius>(
        nameof(ThumbCornerRadius));

    public static readonly StyledProperty<int> ThumbSizeProperty = AvaloniaProperty.Register<ToggleControl, int>(
        nameof(ThumbSize));

    public static readonly StyledProperty<double> ThumbOffsetProperty = AvaloniaProperty.Register<ToggleControl, double>(
        nameof(ThumbOffset));

    public ToggleControl()
    {
        // The observable delivers the current value when subscribed, so the pseudo-class is
        // correct from construction onward, not only after the first change.
        this.GetObservable(IsEnabledProperty)
            .Subscribe(new AnonymousObserver<bool>(isEnabled =>
            {
                PseudoClasses.Set(":disabled", !isEnabled);
            }));
    }

    public IBrush? CheckedBackground
    {
        get => GetValue(CheckedBackgroundProperty);
        set => SetValue(CheckedBackgroundProperty, value);
    }

    public IBrush? ThumbBackground
    {
        get => GetValue(ThumbBackgroundProperty);
        set => SetValue(ThumbBackgroundProperty, value);
    }

    public IBrush? ThumbCheckedBackground
    {
        get => GetValue(ThumbCheckedBackgroundProperty);
        set => SetValue(ThumbCheckedBackgroundProperty, value);
    }

    public IBrush? DisabledBackground
    {
        get => GetValue(DisabledBackgroundProperty);
        set => SetValue(DisabledBackgroundProperty, value);
    }

    public IBrush? ThumbDisabledBackground
    {
        get => GetValue(ThumbDisabledBackgroundProperty);
        set => SetValue(ThumbDisabledBackgroundProperty, value);
    }

    public CornerRadius ToggleCornerRadius
    {
        get => GetValue(ToggleCornerRadiusProperty);
        set => SetValue(ToggleCornerRadiusProperty, value);
    }

    public CornerRadius ThumbCornerRadius
    {
        get => GetValue(ThumbCornerRadiusProperty);
        set => SetValue(ThumbCornerRadiusProperty, value);
    }

    public int ThumbSize
    {
        get => GetValue(ThumbSizeProperty);
        set => SetValue(ThumbSizeProperty, value);
    }

    public double ThumbOffset
    {
        get => GetValue(ThumbOffsetProperty);
        set => SetValue(ThumbOffsetProperty, value);
    }

    protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
    {
        base.OnApplyTemplate(e);

        // Each thumb is handled on its own, so a template may define either one, both or neither.
        UpdateThumbPosition(e, "ThumbOn");
        UpdateThumbPosition(e, "ThumbOff");
    }

    private void UpdateThumbPosition(TemplateAppliedEventArgs e, string thumbControlName)
    {
        // The name is looked up in the scope of the template just applied, and the result is null
        // when that template has no Border with this name.
        Border? thumb = e.NameScope.Find<Border>(thumbControlName);
        if (thumb == null) return;

        ITransform? transform = thumb.RenderTransform;

        // Only a TranslateTransform is moved; with no transform, or a different kind, the thumb is
        // left alone and no handler is attached.
        if (transform is TranslateTransform transformThumbOn)
        {
            UpdatePosition(transformThumbOn);

            // The handler captures this template's transform, keeping that thumb in step with
            // later changes of IsChecked or ThumbOffset.
            PropertyChanged += (object? _, AvaloniaPropertyChangedEventArgs args) =>
            {
                if (args.Property == IsCheckedProperty || args.Property == ThumbOffsetProperty)
                {
                    UpdatePosition(transformThumbOn);
                }
            };
        }
    }

    private void UpdatePosition(TranslateTransform transform)
    {
        // With ThumbOffset 10, a checked toggle gives X = 10; unchecked or indeterminate (null,
        // read as false) gives X = -10.
        transform.X = IsChecked.GetValueOrDefault() ? ThumbOffset : -ThumbOffset;
    }
}
