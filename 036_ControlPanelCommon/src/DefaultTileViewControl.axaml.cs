/*
 * Sizes the body of a tile to fit its bounds and decides whether a title row and an update-time
 * line can also be shown. The body is a text value with an optional indicator dot, a button, or a
 * toggle, and each size comes from a fixed table ordered largest to smallest. Body parts register
 * themselves through visual-tree attachment handlers, which store the part and set the body kind.
 * Those handlers, and observers on bounds, text, time and visibility, all funnel into one
 * re-entrancy-guarded update. That update first settles the title region and value insets, then
 * sizes the primary control inside the remaining area, then decides update-time visibility.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.LogicalTree;
using Avalonia.Media;
using Avalonia.Markup.Xaml;
using Avalonia.Media.TextFormatting;
using Garvanex.Resources;
using ControlPanel.Common.Controls;
using System;
using System.Linq;
using System.Reactive.Linq;

using ControlPanel.Common.Converters;
using ControlPanel.Common.Interface;
using Avalonia.Interactivity;

namespace ControlPanel.Common
{
    public partial class DefaultTileViewControl : UserControl
    {
        /// <summary>
        /// Which body the tile has; it is set by whichever attachment handler fired last. While it
        /// stays None, the sizing methods return early, and GetRequiredContentHeight falls back to
        /// MinPrimaryContentHeight.
        /// </summary>
        private enum TileBodyKind
        {
            None,
            Text,
            Button,
            Toggle
        }

        /// <summary>
        /// Size steps for a text body, largest first. SelectTextParameters takes the first entry
        /// that fits, so the order matters, and the last entry is the fallback when nothing fits.
        /// </summary>
        private static readonly TextParameters[] TextParams =
        {
            new() { FontSize = 42, IndicatorSize = 36, IndicatorGap = 14 },
            new() { FontSize = 28, IndicatorSize = 24, IndicatorGap = 12 },
            new() { FontSize = 18, IndicatorSize = 16, IndicatorGap = 8 },
            new() { FontSize = 14, IndicatorSize = 12, IndicatorGap = 6 },
            new() { FontSize = 10, IndicatorSize = 8, IndicatorGap = 4 },
        };

        /// <summary>
        /// Size steps for a button body, largest first and searched in order; the last entry is the
        /// fallback. MaxWidth caps the measured text width in the fit test and also caps the button
        /// itself, and Height becomes the primary content height.
        /// </summary>
        private static readonly ButtonParameters[] ButtonParams =
        {
            new() { FontSize = 42, MaxWidth = 321, Height = 77, CornerRadius = new CornerRadius(9), Padding = new Thickness(24, 12) },
            new() { FontSize = 28, MaxWidth = 214, Height = 52, CornerRadius = new CornerRadius(6), Padding = new Thickness(16, 8) },
            new() { FontSize = 18, MaxWidth = 150, Height = 36, CornerRadius = new CornerRadius(4), Padding = new Thickness(10, 5) },
            new() { FontSize = 14, MaxWidth = 107, Height = 26, CornerRadius = new CornerRadius(3), Padding = new Thickness(4, 3) },
            new() { FontSize = 10, MaxWidth = 80, Height = 20, CornerRadius = new CornerRadius(2), Padding = new Thickness(2, 1) },
        };

        /// <summary>
        /// Size steps for a toggle body, largest first. Selection checks only Width and Height
        /// (plus the update-time line when preferred); the other values are copied onto the toggle
        /// unchanged.
        /// </summary>
        private static readonly ToggleParameters[] ToggleParams =
        {
            new() { Width = 96, Height = 48, ToggleCornerRadius = new CornerRadius(24), ThumbCornerRadius = new CornerRadius(18), ThumbSize = 36, ThumbOffset = 24 },
            new() { Width = 64, Height = 32, ToggleCornerRadius = new CornerRadius(16), ThumbCornerRadius = new CornerRadius(12), ThumbSize = 24, ThumbOffset = 16 },
            new() { Width = 48, Height = 24, ToggleCornerRadius = new CornerRadius(12), ThumbCornerRadius = new CornerRadius(9), ThumbSize = 18, ThumbOffset = 12 },
            new() { Width = 32, Height = 16, ToggleCornerRadius = new CornerRadius(8), ThumbCornerRadius = new CornerRadius(6), ThumbSize = 12, ThumbOffset = 8 },
            new() { Width = 24, Height = 12, ToggleCornerRadius = new CornerRadius(6), ThumbCornerRadius = new CornerRadius(4.5), ThumbSize = 9, ThumbOffset = 6 },
        };

        /// <summary>
        /// Body parts captured by the attachment handlers; each stays null until its part attaches,
        /// and every consumer checks for null first.
        /// </summary>
        private TextBlock? _textValue;
        private Grid? _textValueRoot;
        private Ellipse? _textValueIndicator;
        private Border? _textValueIndicatorGap;
        private NotificationUpdateTimeTextBlock? _textValueUpdateTime;
        private NotificationUpdateTimeTextBlock? _toggleUpdateTime;
        private Button? _button;
        private TextBlock? _buttonText;
        private ToggleControl? _toggle;

        /// <summary>
        /// Starts as None so nothing is sized before a body part has attached.
        /// </summary>
        private TileBodyKind _bodyKind = TileBodyKind.None;
        /// <summary>
        /// Subscriptions are kept in fields so a handler that fires again can dispose the previous
        /// subscription before subscribing anew.
        /// </summary>
        private IDisposable? _rootBoundsSubscription;
        private IDisposable? _titleGridVisibilitySubscription;
        private IDisposable? _titleTextVisibilitySubscription;
        private IDisposable? _titleIconVisibilitySubscription;
        private IDisposable? _titleErrorIconVisibilitySubscription;
        private IDisposable? _buttonTextSubscription;
        private IDisposable? _textValueSubscription;
        private IDisposable? _textValueIndicatorVisibilitySubscription;
        private IDisposable? _textValueUpdateTimeTextSubscription;
        private IDisposable? _textValueUpdateTimeTimeSubscription;
        private IDisposable? _toggleUpdateTimeTextSubscription;
        private IDisposable? _toggleUpdateTimeTimeSubscription;
        /// <summary>
        /// Set from the last selection's ShowUpdate, meaning the chosen size left room below for
        /// the update-time line; UpdateUpdateTimeVisibility hides the line when this is false.
        /// </summary>
        private bool _textUpdateTimeShouldBeVisible;
        private bool _toggleUpdateTimeShouldBeVisible;
        /// <summary>
        /// True when TitleGrid is visible but was collapsed because the body would not fit beneath
        /// it; this makes IsTitleVisibleInCell report false.
        /// </summary>
        private bool _titleWasSuppressed;
        /// <summary>
        /// Re-entrancy guard for UpdateControlsActiveClasses; _updateControlsPending records a
        /// request that arrived during a pass so the loop runs once more.
        /// </summary>
        private bool _isUpdatingControls;
        private bool _updateControlsPending;
        /// <summary>
        /// Height of the sized primary control from the last Apply call, used when checking whether
        /// the update-time line fits below it.
        /// </summary>
        private double _primaryContentHeight = MinPrimaryContentHeight;
        /// <summary>
        /// Insets in effect for the value area; AvailableValueWidth and AvailableValueHeight read
        /// them, and UpdateLayoutRegions replaces them on each pass.
        /// </summary>
        private Thickness _valueInsets = TitleHiddenContentInsets;

        private static readonly int UpdateTimeMargin = 8;
        private static readonly double UpdateTimeDefaultHeight = 12;
        /// <summary>
        /// Tolerance for height comparisons, so rounding in Bounds does not flip the title or the
        /// update-time line on and off.
        /// </summary>
        private static readonly double LayoutEpsilon = 0.5;
        private static readonly double MinVisibleSize = 1;
        private static readonly Thickness TitleHiddenContentInsets = new(TileInset);
        /// <summary>
        /// With the title shown, the top inset reserves the tile inset plus the title row and gap:
        /// 8 + 16 + 8 = 32, while the other sides stay at 8.
        /// </summary>
        private static readonly Thickness TitleShownContentInsets = new(TileInset, TileInset + TitleRowHeight + TitleGapHeight, TileInset, TileInset);
        private const double TileInset = 8;
        private const double TitleRowHeight = 16;
        private const double TitleGapHeight = 8;
        private static readonly double MinPrimaryContentHeight = 10;

        public DefaultTileViewControl()
        {
            InitializeComponent();

            // Avalonia's GetObservable reports the current value on subscribe, so each
            // subscription also triggers an immediate pass. Size changes and title visibility
            // changes then rerun the whole layout.
            _rootBoundsSubscription = Root.GetObservable(Visual.BoundsProperty)
                .Subscribe(_ => UpdateControlsActiveClasses());
            _titleGridVisibilitySubscription = TitleGrid.GetObservable(Visual.IsVisibleProperty)
                .Subscribe(o => UpdateControlsActiveClasses());
            _titleTextVisibilitySubscription = TitleText.GetObservable(Visual.IsVisibleProperty)
                .Subscribe(_ => UpdateControlsActiveClasses());
            _titleIconVisibilitySubscription = TitleIcon.GetObservable(Visual.IsVisibleProperty)
                .Subscribe(_ => UpdateControlsActiveClasses());
            _titleErrorIconVisibilitySubscription = TitleErrorIcon.GetObservable(Visual.IsVisibleProperty)
                .Subscribe(_ => UpdateControlsActiveClasses());
        }

        /// <summary>
        /// Setting sizes, title height or visibility can change bounds or properties that are
        /// observed and fire these callbacks synchronously. The guard turns such nested calls into
        /// a pending flag instead of recursion, and the do/while repeats the full pass until one
        /// completes without a new request. The finally block clears the guard even if a step
        /// throws, so later calls are not swallowed.
        /// </summary>
        private void UpdateControlsActiveClasses()
        {
            if (_isUpdatingControls)
            {
                _updateControlsPending = true;
                return;
            }

            _isUpdatingControls = true;
            try
            {
                do
                {
                    _updateControlsPending = false;
                    // Must run first because it sets _valueInsets, which every Available* value
                    // used by the sizing steps depends on.
                    UpdateLayoutRegions();
                    UpdatePrimaryControls();
                    // Runs last because it reads _primaryContentHeight and the ShouldBeVisible
                    // flags that the sizing steps have just written.
                    UpdateNotificationUpdateTimeVisibility();
                }
                while (_updateControlsPending);
            }
            finally
            {
                _isUpdatingControls = false;
            }
        }

        private void UpdatePrimaryControls()
        {
            UpdateTextValueFontSize();
            UpdateButtonSize();
            UpdateToggleSize();
        }

        /// <summary>
        /// The toggle and its update-time block both mark the body as Toggle. Whichever handler ran
        /// last decides the kind, and a pass runs at once so the new part gets sized.
        /// </summary>
        private void OnTileToggleControlAttachedToVisualTree(object? sender, VisualTreeAttachmentEventArgs e)
        {
            if (sender is ToggleControl toggle)
            {
                _bodyKind = TileBodyKind.Toggle;
                _toggle = toggle;
                UpdateControlsActiveClasses();
            }
        }

        private void OnTileToggleUpdateTimeAttachedToVisualTree(object? sender, VisualTreeAttachmentEventArgs e)
        {
            if (sender is NotificationUpdateTimeTextBlock updateTime)
            {
                _bodyKind = TileBodyKind.Toggle;
                _toggleUpdateTime = updateTime;
                // Any previous subscription is disposed before the field is replaced, so a
                // re-attached block does not leave an older observer running.
                _toggleUpdateTimeTextSubscription?.Dispose();
                _toggleUpdateTimeTextSubscription = _toggleUpdateTime.GetObservable(TextBlock.TextProperty)
                    .Subscribe(_ => UpdateControlsActiveClasses());
                _toggleUpdateTimeTimeSubscription?.Dispose();
                _toggleUpdateTimeTimeSubscription = _toggleUpdateTime.GetObservable(NotificationUpdateTimeTextBlock.TimeProperty)
                    .Subscribe(_ => UpdateControlsActiveClasses());
                UpdateControlsActiveClasses();
            }
        }

        /// <summary>
        /// The Button only receives MaxWidth, Height, CornerRadius and Padding; sizing itself waits
        /// until the button's TextBlock attaches, since measurement needs its text.
        /// </summary>
        private void OnTileButtonAttachedToVisualTree(object? sender, VisualTreeAttachmentEventArgs e)
        {
            if (sender is Button button)
            {
                _bodyKind = TileBodyKind.Button;
                _button = button;
                UpdateControlsActiveClasses();
            }
        }

        private void OnTileButtonTextBlockAttachedToVisualTree(object? sender, VisualTreeAttachmentEventArgs e)
        {
            if (sender is TextBlock buttonText)
            {
                _bodyKind = TileBodyKind.Button;
                _buttonText = buttonText;
                _buttonTextSubscription?.Dispose();
                _buttonTextSubscription = _buttonText.GetObservable(TextBlock.TextProperty)
                    .Subscribe(_ => UpdateControlsActiveClasses());
                UpdateControlsActiveClasses();
            }
        }

        /// <summary>
        /// The indicator's visibility is observed because it changes both the text's fit width
        /// (indicator plus gap) and the primary height.
        /// </summary>
        private void OnTileTextValueIndicatorAttachedToVisualTree(object? sender, VisualTreeAttachmentEventArgs e)
        {
            if (sender is Ellipse indicator)
            {
                _bodyKind = TileBodyKind.Text;
                _textValueIndicator = indicator;
                _textValueIndicatorVisibilitySubscription?.Dispose();
                _textValueIndicatorVisibilitySubscription = _textValueIndicator.GetObservable(IsVisibleProperty)
                    .Subscribe(_ => UpdateControlsActiveClasses());
                UpdateControlsActiveClasses();
            }
        }

        private void OnTileTextValueIndicatorGapAttachedToVisualTree(object? sender, VisualTreeAttachmentEventArgs e)
        {
            if (sender is Border indicatorGap)
            {
                _bodyKind = TileBodyKind.Text;
                _textValueIndicatorGap = indicatorGap;
                UpdateControlsActiveClasses();
            }
        }

        private void OnTileTextValueRootAttachedToVisualTree(object? sender, VisualTreeAttachmentEventArgs e)
        {
            if (sender is Grid valueRoot)
            {
                _bodyKind = TileBodyKind.Text;
                _textValueRoot = valueRoot;
                UpdateControlsActiveClasses();
            }
        }

        /// <summary>
        /// The value text is observed so that each new text is measured again and may pick a
        /// different size step.
        /// </summary>
        private void OnTileTextValueAttachedToVisualTree(object? sender, VisualTreeAttachmentEventArgs e)
        {
            if (sender is TextBlock textValue)
            {
                _bodyKind = TileBodyKind.Text;
                _textValue = textValue;
                _textValueSubscription?.Dispose();
                _textValueSubscription = _textValue.GetObservable(TextBlock.TextProperty)
                    .Subscribe(_ => UpdateControlsActiveClasses());
                UpdateControlsActiveClasses();
            }
        }

        /// <summary>
        /// Both Text and Time are watched. Time decides whether there is an update line at all, and
        /// Text can change its rendered height.
        /// </summary>
        private void OnTileTextValueUpdateTimeAttachedToVisualTree(object? sender, VisualTreeAttachmentEventArgs e)
        {
            if (sender is NotificationUpdateTimeTextBlock textValueUpdateTime)
            {
                _bodyKind = TileBodyKind.Text;
                _textValueUpdateTime = textValueUpdateTime;
                _textValueUpdateTimeTextSubscription?.Dispose();
                _textValueUpdateTimeTextSubscription = _textValueUpdateTime.GetObservable(TextBlock.TextProperty)
                    .Subscribe(_ => UpdateControlsActiveClasses());
                _textValueUpdateTimeTimeSubscription?.Dispose();
                _textValueUpdateTimeTimeSubscription = _textValueUpdateTime.GetObservable(NotificationUpdateTimeTextBlock.TimeProperty)
                    .Subscribe(_ => UpdateControlsActiveClasses());
                UpdateControlsActiveClasses();
            }
        }

        /// <summary>
        /// One row of the text size table: the font size plus the indicator dot's diameter and the
        /// gap after it.
        /// </summary>
        private class TextParameters
        {
            public double FontSize { get; set; }
            public double IndicatorSize { get; set; }
            public double IndicatorGap { get; set; }
        }

        /// <summary>
        /// One row of the button size table; Height doubles as the button's primary content height.
        /// </summary>
        private class ButtonParameters
        {
            public double FontSize { get; set; }
            public double MaxWidth { get; set; }
            public double Height { get; set; }
            public CornerRadius CornerRadius { get; set; }
            public Thickness Padding { get; set; }
        }

        /// <summary>
        /// One row of the toggle size table; Width and Height are the values the fit tests use.
        /// </summary>
        private class ToggleParameters
        {
            public double Width { get; set; }
            public double Height { get; set; }
            public CornerRadius ToggleCornerRadius { get; set; }
            public CornerRadius ThumbCornerRadius { get; set; }
            public int ThumbSize { get; set; }
            public double ThumbOffset { get; set; }
        }

        private void UpdateToggleSize()
        {
            if (_bodyKind != TileBodyKind.Toggle || _toggle == null)
            {
                return;
            }

            // The update-time line is only preferred while the title is visible in the cell.
            // Otherwise the largest toggle that fits on its own is chosen and the line stays
            // hidden.
            var selection = SelectToggleParameters(AvailableValueWidth, AvailableValueHeight, ShouldPreferUpdate());
            var param = selection.Parameters;
            ApplyToggleParameters(param);
            _toggleUpdateTimeShouldBeVisible = selection.ShowUpdate;
        }

        private void UpdateButtonSize()
        {
            // Only _buttonText is required here, because measurement uses its text. If _button is
            // still null, ApplyButtonParameters sets just the font size and leaves
            // _primaryContentHeight unchanged.
            if (_bodyKind != TileBodyKind.Button || _buttonText == null)
            {
                return;
            }

            var param = SelectButtonParameters(AvailableValueWidth, AvailableValueHeight);
            ApplyButtonParameters(param);
        }

        private void ApplyTextParameters(TextParameters param)
        {
            if (_textValue != null)
            {
                _textValue.FontSize = param.FontSize;
                // LineHeight is pinned to the font size so the rendered line is as tall as the
                // FontSize used in the height checks.
                _textValue.LineHeight = param.FontSize;
                // Reserves room for the indicator and gap, and never goes below 1. For example,
                // with 100 available at the 18 step and the indicator visible, the text gets 100 -
                // (16 + 8) = 76.
                _textValue.MaxWidth = Math.Max(AvailableValueWidth - GetIndicatorOffset(param), MinVisibleSize);
            }
            // Uses the larger of font size and indicator size; the value is stored even when
            // _textValue is null.
            _primaryContentHeight = GetTextPrimaryContentHeight(param);
            if (_textValueIndicator != null)
            {
                _textValueIndicator.Width = param.IndicatorSize;
                _textValueIndicator.Height = param.IndicatorSize;
            }
            if (_textValueIndicatorGap != null)
            {
                // The gap collapses to 0 when the indicator is missing or hidden, so no empty
                // space sits before the text.
                _textValueIndicatorGap.Width = _textValueIndicator?.IsVisible ?? false ? param.IndicatorGap : 0;
            }
        }

        private void ApplyToggleParameters(ToggleParameters param)
        {
            if (_toggle != null)
            {
                _toggle.Width = param.Width;
                _toggle.Height = param.Height;
                _toggle.ToggleCornerRadius = param.ToggleCornerRadius;
                _toggle.ThumbCornerRadius = param.ThumbCornerRadius;
                _toggle.ThumbSize = param.ThumbSize;
                _toggle.ThumbOffset = param.ThumbOffset;
                // Set only when the toggle exists; otherwise the previous height is kept.
                _primaryContentHeight = param.Height;
            }
        }

        private void ApplyButtonParameters(ButtonParameters param)
        {
            if (_buttonText != null)
            {
                _buttonText.FontSize = param.FontSize;
            }
            if (_button != null)
            {
                // The button width is capped by both the table step and the available width, with
                // a floor of 1. For example, at the 28 step with 180 available, MaxWidth becomes
                // 180.
                _button.MaxWidth = Math.Max(Math.Min(param.MaxWidth, AvailableValueWidth), MinVisibleSize);
                _button.Height = param.Height;
                _button.CornerRadius = param.CornerRadius;
                _button.Padding = param.Padding;
                _primaryContentHeight = param.Height;
            }
        }

        private void UpdateTextValueFontSize()
        {
            if (_bodyKind != TileBodyKind.Text || _textValue == null)
            {
                return;
            }

            var selection = SelectTextParameters(AvailableValueWidth, AvailableValueHeight, ShouldPreferUpdate());
            var param = selection.Parameters;
            ApplyTextParameters(param);
            _textUpdateTimeShouldBeVisible = selection.ShowUpdate;
            // The text is made visible here unconditionally.
            _textValue.IsVisible = true;
            UpdateNotificationUpdateTimeVisibility();
        }

        private void UpdateNotificationUpdateTimeVisibility()
        {
            if (_bodyKind == TileBodyKind.Text)
            {
                // A text body counts as having content only once both the text and its root have
                // attached and the text is visible.
                UpdateUpdateTimeVisibility(
                    _textValueUpdateTime,
                    _textValue != null && _textValueRoot != null && _textValue.IsVisible,
                    GetPrimaryContentHeight());
            }
            else if (_bodyKind == TileBodyKind.Toggle)
            {
                UpdateUpdateTimeVisibility(
                    _toggleUpdateTime,
                    _toggle != null,
                    GetPrimaryContentHeight());
            }
        }

        /// <summary>
        /// Measures the body as if the title were shown. Each selector returns a fitting entry when
        /// one exists and otherwise the smallest one, so the title is dropped only when even that
        /// fallback is taller than the space left under the title. For example, a root 40 high
        /// leaves 40 - 32 - 8 = 0 with the title, so a text body's fallback height of 10 fails. The
        /// insets then drop to 8 on every side, giving 24. The title is hidden through opacity,
        /// height and hit-testing, while IsVisible is only read as the request for a title.
        /// </summary>
        private void UpdateLayoutRegions()
        {
            var titleShown = TitleGrid.IsVisible;
            var titleInsets = TitleShownContentInsets;
            var availableValueWidth = GetAvailableValueWidth(titleInsets);
            var availableValueHeight = GetAvailableValueHeight(titleInsets);
            var requiredContentHeight = GetRequiredContentHeight(availableValueWidth, availableValueHeight);
            var titleShownInCell = titleShown && requiredContentHeight <= availableValueHeight + LayoutEpsilon;
            _titleWasSuppressed = titleShown && !titleShownInCell;
            _valueInsets = titleShownInCell ? TitleShownContentInsets : TitleHiddenContentInsets;

            var titleRowSize = titleShownInCell ? TitleRowHeight : 0;
            var titleGapSize = titleShownInCell ? TitleGapHeight : 0;
            var titleOpacity = titleShownInCell ? 1d : 0d;

            // Each property is written only when its value differs, so a pass that changes nothing
            // leaves the title untouched.
            if (TitleGrid.Opacity != titleOpacity)
            {
                TitleGrid.Opacity = titleOpacity;
            }
            if (TitleGrid.IsHitTestVisible != titleShownInCell)
            {
                TitleGrid.IsHitTestVisible = titleShownInCell;
            }
            if (TitleGrid.Height != titleRowSize)
            {
                TitleGrid.Height = titleRowSize;
            }
            if (TitleGap.Height != titleGapSize)
            {
                TitleGap.Height = titleGapSize;
            }
        }

        private double GetPrimaryContentHeight()
        {
            // Keeps the update-time check from using a height below 10.
            return Math.Max(_primaryContentHeight, MinPrimaryContentHeight);
        }

        /// <summary>
        /// Passes preferUpdate false, so the update-time line is left out when deciding whether the
        /// title fits.
        /// </summary>
        private double GetRequiredContentHeight(double availableWidth, double availableHeight)
        {
            if (_bodyKind == TileBodyKind.Text && _textValue != null)
            {
                var textSelection = SelectTextParameters(availableWidth, availableHeight, false);
                return GetTextPrimaryContentHeight(textSelection.Parameters);
            }
            if (_bodyKind == TileBodyKind.Button && _buttonText != null)
            {
                var buttonParameters = SelectButtonParameters(availableWidth, availableHeight);
                return GetButtonPrimaryContentHeight(buttonParameters);
            }
            if (_bodyKind == TileBodyKind.Toggle && _toggle != null)
            {
                var toggleSelection = SelectToggleParameters(availableWidth, availableHeight, false);
                return toggleSelection.Parameters.Height;
            }
            return MinPrimaryContentHeight;
        }

        private double GetTextPrimaryContentHeight(TextParameters param)
        {
            // The indicator counts only while visible. For example, at the 18 step the height is
            // max(18, 16) = 18, and with a hidden indicator it is still 18.
            var indicatorSize = (_textValueIndicator?.IsVisible ?? false) ? param.IndicatorSize : 0;
            return Math.Max(param.FontSize, indicatorSize);
        }

        private double GetButtonPrimaryContentHeight(ButtonParameters param)
        {
            return param.Height;
        }

        private double GetUpdateTimeControlHeight(NotificationUpdateTimeTextBlock? updateTime)
        {
            // Uses the update block's explicit height only when it is a positive finite number; an
            // unset (NaN) or zero height falls back to 12.
            return updateTime != null && !double.IsNaN(updateTime.Height) && !double.IsInfinity(updateTime.Height) && updateTime.Height > 0
                ? updateTime.Height
                : UpdateTimeDefaultHeight;
        }

        private double GetIndicatorOffset(TextParameters param)
        {
            if (!(_textValueIndicator?.IsVisible ?? false))
            {
                return 0;
            }
            return param.IndicatorSize + param.IndicatorGap;
        }

        private bool HasUpdateTime(NotificationUpdateTimeTextBlock? updateTime)
        {
            if (updateTime == null)
            {
                return false;
            }
            return updateTime.Time.HasValue;
        }

        private void UpdateUpdateTimeVisibility(
            NotificationUpdateTimeTextBlock? updateTime,
            bool hasPrimaryContent,
            double primaryContentHeight)
        {
            // Without an update-time block for this body kind there is nothing to show or hide.
            if (updateTime == null)
            {
                return;
            }
            // The control is matched by reference to pick which selection flag applies; any block
            // other than the text one uses the toggle flag.
            var shouldBeVisible = updateTime == _textValueUpdateTime
                ? _textUpdateTimeShouldBeVisible
                : _toggleUpdateTimeShouldBeVisible;
            // The line is hidden when there is no primary content, no time value, no title in the
            // cell, or when the chosen size left no room.
            if (!hasPrimaryContent || !updateTime.Time.HasValue || !IsTitleVisibleInCell() || !shouldBeVisible)
            {
                updateTime.IsVisible = false;
                return;
            }
            updateTime.MaxWidth = Math.Max(AvailableValueWidth, MinVisibleSize);
            // Shown only if primary height, margin and line height fit the value area. For
            // example, 18 + 8 + 12 = 38 fits in an available 40 (plus 0.5 tolerance).
            updateTime.IsVisible = primaryContentHeight
                + UpdateTimeMargin
                + GetUpdateTimeControlHeight(updateTime)
                <= AvailableValueHeight + LayoutEpsilon;
        }

        /// <summary>
        /// The update-time line is preferred exactly when a title is visibly rendered in the cell.
        /// </summary>
        private bool ShouldPreferUpdate()
        {
            return IsTitleVisibleInCell();
        }

        private bool IsTitleVisibleInCell()
        {
            // The title counts only if it was not suppressed, is not faded out, and has at least
            // one visible icon or text to show.
            return !_titleWasSuppressed
                && TitleGrid.Opacity > 0
                && (TitleIcon.IsVisible || TitleText.IsVisible || TitleErrorIcon.IsVisible);
        }

        /// <summary>
        /// Makes two passes over the largest-first table. When preferred and a time exists, the
        /// first pass wants text plus the update line (primary + 8 + line height); the second
        /// ignores the line. For example, with ample width, 30 of height and a default 12 line, the
        /// first pass rejects 42, 28, 18 and 14 (14 + 20 = 34) and accepts 10 with ShowUpdate true.
        /// Without the preference, 28 would be chosen.
        /// </summary>
        private TextSelection SelectTextParameters(double availableWidth, double availableHeight, bool preferUpdate)
        {
            // With no text yet, the smallest step is returned and the update-time line is not
            // shown.
            if (_textValue == null)
            {
                return new TextSelection(TextParams.Last(), false);
            }
            if (preferUpdate && HasUpdateTime(_textValueUpdateTime))
            {
                foreach (var param in TextParams)
                {
                    if (CanFitTextPrimary(param, availableWidth, availableHeight)
                        && GetTextContentHeight(param) <= availableHeight)
                    {
                        return new TextSelection(param, true);
                    }
                }
            }
            foreach (var param in TextParams)
            {
                if (CanFitTextPrimary(param, availableWidth, availableHeight))
                {
                    return new TextSelection(param, false);
                }
            }
            // If nothing fits, the smallest step is returned and the update-time line is left out.
            return new TextSelection(TextParams.Last(), false);
        }

        /// <summary>
        /// The first step whose height fits and whose measured text width (capped at its MaxWidth)
        /// fits the width wins; otherwise the smallest step is returned.
        /// </summary>
        private ButtonParameters SelectButtonParameters(double availableWidth, double availableHeight)
        {
            if (_buttonText == null)
            {
                return ButtonParams.Last();
            }
            foreach (var param in ButtonParams)
            {
                if (GetButtonPrimaryContentHeight(param) > availableHeight)
                {
                    continue;
                }
                // The current text is laid out with the TextBlock's own font family, style,
                // weight, alignment, wrapping and trimming, but at the candidate font size.
                var textLayout = new TextLayout(
                    _buttonText.Text ?? string.Empty,
                    new Typeface(
                        _buttonText.FontFamily,
                        _buttonText.FontStyle,
                        _buttonText.FontWeight,
                        FontStretch.Normal),
                    param.FontSize,
                    _buttonText.Foreground,
                    _buttonText.TextAlignment,
                    _buttonText.TextWrapping,
                    _buttonText.TextTrimming);
                // Padding is added on both sides. For example, text 200 wide at size 28 plus 16 +
                // 16 padding gives 232, which is capped to 214 and fits any width of 214 or more.
                var textWidth = textLayout.Width + param.Padding.Left + param.Padding.Right;
                if (Math.Min(textWidth, param.MaxWidth) <= availableWidth)
                {
                    return param;
                }
            }
            return ButtonParams.Last();
        }

        /// <summary>
        /// Works like SelectTextParameters, but without text measurement: each step is tested by
        /// its fixed Width and by Height, or by Height plus the update-time line in the preferred
        /// pass.
        /// </summary>
        private ToggleSelection SelectToggleParameters(double availableWidth, double availableHeight, bool preferUpdate)
        {
            if (preferUpdate && HasUpdateTime(_toggleUpdateTime))
            {
                foreach (var param in ToggleParams)
                {
                    if (param.Width <= availableWidth && GetToggleContentHeight(param) <= availableHeight)
                    {
                        return new ToggleSelection(param, true);
                    }
                }
            }
            foreach (var param in ToggleParams)
            {
                if (param.Width <= availableWidth && param.Height <= availableHeight)
                {
                    return new ToggleSelection(param, false);
                }
            }
            return new ToggleSelection(ToggleParams.Last(), false);
        }

        /// <summary>
        /// The text is measured with no width limit passed to TextLayout, so the full single-run
        /// width is compared after adding the indicator and gap. Height is checked through the
        /// larger of font and indicator size.
        /// </summary>
        private bool CanFitTextPrimary(TextParameters param, double availableWidth, double availableHeight)
        {
            if (_textValue == null)
            {
                return false;
            }
            var textLayout = new TextLayout(
                _textValue.Text ?? string.Empty,
                new Typeface(
                    _textValue.FontFamily,
                    _textValue.FontStyle,
                    _textValue.FontWeight,
                    FontStretch.Normal),
                param.FontSize,
                _textValue.Foreground,
                _textValue.TextAlignment,
                _textValue.TextWrapping,
                _textValue.TextTrimming);
            return GetTextPrimaryContentHeight(param) <= availableHeight
                && textLayout.Width + GetIndicatorOffset(param) <= availableWidth;
        }

        /// <summary>
        /// The text step's primary height plus the 8 margin and the update-time line height. For
        /// example, at 18: 18 + 8 + 12 = 38.
        /// </summary>
        private double GetTextContentHeight(TextParameters param)
        {
            return GetTextPrimaryContentHeight(param)
                + UpdateTimeMargin
                + GetUpdateTimeControlHeight(_textValueUpdateTime);
        }

        private double GetToggleContentHeight(ToggleParameters param)
        {
            return param.Height
                + UpdateTimeMargin
                + GetUpdateTimeControlHeight(_toggleUpdateTime);
        }

        /// <summary>
        /// Root width minus the horizontal insets, clamped at zero so a tiny tile gives an empty
        /// area rather than a negative one.
        /// </summary>
        private double GetAvailableValueWidth(Thickness insets)
        {
            return Math.Max(Root.Bounds.Width - insets.Left - insets.Right, 0);
        }

        private double GetAvailableValueHeight(Thickness insets)
        {
            return Math.Max(Root.Bounds.Height - insets.Top - insets.Bottom, 0);
        }

        /// <summary>
        /// These two read _valueInsets, so their values only match the current title state after
        /// UpdateLayoutRegions has run in the pass.
        /// </summary>
        private double AvailableValueWidth => GetAvailableValueWidth(_valueInsets);

        private double AvailableValueHeight => GetAvailableValueHeight(_valueInsets);

        /// <summary>
        /// Pairs the chosen text step with whether its height already made room for the update-time
        /// line.
        /// </summary>
        private readonly struct TextSelection
        {
            public TextSelection(TextParameters parameters, bool showUpdate)
            {
                Parameters = parameters;
                ShowUpdate = showUpdate;
            }

            public TextParameters Parameters { get; }
            public bool ShowUpdate { get; }
        }

        /// <summary>
        /// Same pairing for the toggle: the chosen step and whether the update-time line was
        /// counted in its height.
        /// </summary>
        private readonly struct ToggleSelection
        {
            public ToggleSelection(ToggleParameters parameters, bool showUpdate)
            {
                Parameters = parameters;
                ShowUpdate = showUpdate;
            }

            public ToggleParameters Parameters { get; }
            public bool ShowUpdate { get; }
        }
    }
}
