/*
 * Integer up-down control whose template's ButtonSpinner steps Value by one within Minimum and
 * Maximum, which default to 0 and 100. OnApplyTemplate wires the spinner's Spin event to the step
 * handler and its pointer-enter to focusing it.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml.Templates;

namespace ControlPanel.Common.Controls;

public class ReadOnlyNumericUpDown : TemplatedControl
{
    public static readonly StyledProperty<int> ValueProperty =
        AvaloniaProperty.Register<ReadOnlyNumericUpDown, int>(nameof(Value));

    public static readonly StyledProperty<int> MinimumProperty =
        AvaloniaProperty.Register<ReadOnlyNumericUpDown, int>(nameof(Minimum));

    public static readonly StyledProperty<int> MaximumProperty =
        AvaloniaProperty.Register<ReadOnlyNumericUpDown, int>(nameof(Maximum), 100);

    private ButtonSpinner _spinner;

    public int Value
    {
        get => GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    public int Minimum
    {
        get => GetValue(MinimumProperty);
        set => SetValue(MinimumProperty, value);
    }

    public int Maximum
    {
        get => GetValue(MaximumProperty);
        set => SetValue(MaximumProperty, value);
    }

    protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
    {
        base.OnApplyTemplate(e);

        // A template can be applied more than once; detaching Spin from the previous spinner keeps
        // an old part from still stepping Value.
        if (_spinner != null)
        {
            _spinner.Spin -= OnButtonSpinnerSpin;
        }

        _spinner = e.NameScope.Find<ButtonSpinner>("PART_ButtonSpinner");

        if (_spinner != null)
        {
            _spinner.Spin += OnButtonSpinnerSpin;
            _spinner.PointerEntered += OnPointerEntered;
        }
    }

    /// <summary>
    /// Steps only while inside the bounds: with Value 100 and Maximum 100 an increase does nothing.
    /// A Value set directly is not clamped, so a Value above Maximum is lowered one step at a time.
    /// </summary>
    private void OnButtonSpinnerSpin(object sender, SpinEventArgs e)
    {
        if (e.Direction == SpinDirection.Increase)
        {
            if (Value < Maximum)
            {
                Value++;
            }
        }
        else
        {
            if (Value > Minimum)
            {
                Value--;
            }
        }
    }

    /// <summary>
    /// Gives the spinner keyboard focus as soon as the pointer enters it, without a click.
    /// </summary>
    private void OnPointerEntered(object? sender, PointerEventArgs e)
    {
        _spinner?.Focus();
    }
}
