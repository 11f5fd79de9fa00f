/*
 * Button that, on each click, plays a two-second animation: a spinning template part rotates and
 * fades in and out while the regular icon part dims and recovers. OnApplyTemplate looks up the
 * PART_SpinningIcon and PART_Icon controls, and OnClick calls StartSpin after the base click
 * handling. StartSpin sets the :spinning pseudo-class so styles can react, runs both animations
 * together and clears the class when both finish. The other styled properties hold brushes, text,
 * icon and sizing values for the control template; this class does not read them.
 */
using System;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Animation;
using Avalonia.Animation.Easings;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Markup.Xaml.Templates;
using Avalonia.Media;
using Avalonia.Styling;

namespace ControlPanel.Common.Controls;

public class SpinnerButton : Button
{
    public static readonly StyledProperty<IBrush?> SpinnerBrushProperty =
        AvaloniaProperty.Register<SpinnerButton, IBrush?>(nameof(SpinnerBrush));

    public static readonly StyledProperty<IBrush> MouseOverButtonBrushProperty =
        AvaloniaProperty.Register<SpinnerButton, IBrush?>(nameof(MouseOverButtonBrush));

    public static readonly StyledProperty<IBrush?> SpinnerDisabledBrushProperty =
        AvaloniaProperty.Register<SpinnerButton, IBrush?>(nameof(SpinnerDisabledBrush));

    public static readonly StyledProperty<string?> ButtonTextProperty =
        AvaloniaProperty.Register<SpinnerButton, string?>(nameof(ButtonText));

    public static readonly StyledProperty<string> ButtonIconProperty =
        AvaloniaProperty.Register<SpinnerButton, string>(nameof(ButtonIcon));

    public static readonly StyledProperty<Thickness> ButtonIconMarginProperty =
        AvaloniaProperty.Register<SpinnerButton, Thickness>(nameof(ButtonIconMargin));

    public static readonly StyledProperty<DataTemplate> ButtonIconTemplateProperty =
        AvaloniaProperty.Register<SpinnerButton, DataTemplate>(nameof(ButtonIconTemplate));

    public static readonly StyledProperty<double> ButtonIconWidthProperty =
        AvaloniaProperty.Register<SpinnerButton, double>(nameof(ButtonIconWidth));

    public static readonly StyledProperty<double> ButtonIconHeightProperty =
        AvaloniaProperty.Register<SpinnerButton, double>(nameof(ButtonIconHeight));
    
    public static readonly StyledProperty<bool> IsTextVisibleProperty =
        AvaloniaProperty.Register<SpinnerButton, bool>(nameof(IsTextVisible));

    /// <summary>
    /// Template parts set by OnApplyTemplate; either is null when the template has no part of that
    /// name, and StartSpin then skips the animation.
    /// </summary>
    private Control _spinningIcon;
    private Control _icon;

    public IBrush? SpinnerBrush
    {
        get => GetValue(SpinnerBrushProperty);
        set => SetValue(SpinnerBrushProperty, value);
    }
    
    public IBrush? MouseOverButtonBrush
    {
        get => GetValue(MouseOverButtonBrushProperty);
        set => SetValue(MouseOverButtonBrushProperty, value);
    }
    
    public IBrush? SpinnerDisabledBrush
    {
        get => GetValue(SpinnerDisabledBrushProperty);
        set => SetValue(SpinnerDisabledBrushProperty, value);
    }
    
    public string? ButtonText
    {
        get => GetValue(ButtonTextProperty);
        set => SetValue(ButtonTextProperty, value);
    }

    public string ButtonIcon
    {
        get => GetValue(ButtonIconProperty);
        set => SetValue(ButtonIconProperty, value);
    }

    public Thickness ButtonIconMargin
    {
        get => GetValue(ButtonIconMarginProperty);
        set => SetValue(ButtonIconMarginProperty, value);
    }

    public DataTemplate ButtonIconTemplate
    {
        get => GetValue(ButtonIconTemplateProperty);
        set => SetValue(ButtonIconTemplateProperty, value);
    }

    public double ButtonIconWidth
    {
        get => GetValue(ButtonIconWidthProperty);
        set => SetValue(ButtonIconWidthProperty, value);
    }

    public double ButtonIconHeight
    {
        get => GetValue(ButtonIconHeightProperty);
        set => SetValue(ButtonIconHeightProperty, value);
    }
    
    public bool IsTextVisible
    {
        get => GetValue(IsTextVisibleProperty);
        set => SetValue(IsTextVisibleProperty, value);
    }

    protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
    {
        base.OnApplyTemplate(e);

        _spinningIcon = e.NameScope.Find<Control>("PART_SpinningIcon");
        _icon = e.NameScope.Find<Control>("PART_Icon");
    }

    /// <summary>
    /// The base click runs first, so Click handlers and the Command execute before the spin starts.
    /// </summary>
    protected override void OnClick()
    {
        base.OnClick();

        StartSpin();
    }

    /// <summary>
    /// Runs as async void from OnClick, so nothing awaits it. A click during a spin starts another
    /// pair of animations, and the first run to finish clears :spinning.
    /// </summary>
    private async void StartSpin()
    {
        // Set before the part check, so when either part is missing the class is set and cleared
        // in the same call.
        PseudoClasses.Set(":spinning", true);

        if (_spinningIcon != null && _icon != null)
        {
            // Spinning part over 2 s with linear easing: the angle goes from 0 to 800 degrees, 400
            // degrees per second or just over two turns. Opacity rises from 0 to 1 by 0.2 s, holds
            // until 1.5 s and falls back to 0 at 2 s, so the part is hidden again at the end.
            var animation = new Animation
            {
                Duration = TimeSpan.FromSeconds(2),
                Easing = new LinearEasing(),
                Children =
                {
                    new KeyFrame
                    {
                        Cue = new Cue(0d),
                        Setters =
                        {
                            new Setter(RotateTransform.AngleProperty, 0d),
                            new Setter(OpacityProperty, 0d),
                        },
                    },
                    new KeyFrame
                    {
                        Cue = new Cue(0.1),
                        Setters =
                        {
                            new Setter(OpacityProperty, 1d),
                        },
                    },
                    new KeyFrame
                    {
                        Cue = new Cue(0.75),
                        Setters =
                        {
                            new Setter(OpacityProperty, 1d),
                        },
                    },
                    new KeyFrame
                    {
                        Cue = new Cue(1),
                        Setters =
                        {
                            new Setter(RotateTransform.AngleProperty, 800d),
                            new Setter(OpacityProperty, 0d),
                        },
                    },
                },
            };

            // Regular icon on the same 2 s timeline: opacity drops from 1 to 0.4 by 0.3 s, holds
            // until 1.5 s and returns to 1 at the end, so it dims while the spinner is visible.
            var iconAnimation = new Animation
            {
                Duration = TimeSpan.FromSeconds(2),
                Easing = new LinearEasing(),
                Children =
                {
                    new KeyFrame
                    {
                        Cue = new Cue(0d),
                        Setters =
                        {
                            new Setter(OpacityProperty, 1d),
                        },
                    },
                    new KeyFrame
                    {
                        Cue = new Cue(0.15),
                        Setters =
                        {
                            new Setter(OpacityProperty, 0.4d),
                        },
                    },
                    new KeyFrame
                    {
                        Cue = new Cue(0.75),
                        Setters =
                        {
                            new Setter(OpacityProperty, 0.4d),
                        },
                    },
                    new KeyFrame
                    {
                        Cue = new Cue(1),
                        Setters =
                        {
                            new Setter(OpacityProperty, 1d),
                        },
                    },
                },
            };

            // Both animations last 2 s, so WhenAll completes when the spin finishes.
            await Task.WhenAll(
                animation.RunAsync(_spinningIcon),
                iconAnimation.RunAsync(_icon)
            );
        }

        // Clears the pseudo-class so styles return to the idle look.
        PseudoClasses.Set(":spinning", false);
    }
}
