/*
 * Embeds an Avalonia control panel view inside a WPF UserControl and exposes its settings as WPF
 * dependency properties. The static constructor registers every property and then sets up Avalonia
 * once per process on a headless Skia platform, so the view can render off screen without its own
 * native window. ViewItems, Mode, GridWidth, GridHeight and ShouldKeepTilesAspectRatio have change
 * callbacks that push each new value into the panel's view model. The string properties are
 * resource keys, not colors: they are looked up in the WPF application resources and converted for
 * the Avalonia side.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Input;
using Avalonia.Media;
using Avalonia.Platform;
using Avalonia.Skia;
using ControlPanel.Common;
using ControlPanel.Common.ViewItems;
using ControlPanelViewer;
using ControlPanelViewer.ViewModels;
using ControlPanelViewer.Views;
using SystemTheme = CSM.Theme.CustomTheme;
using KeyConverter = System.Windows.Input.KeyConverter;
using Point = Avalonia.Point;
using PixelFormat = Avalonia.Platform.PixelFormat;

namespace CSM.Application.Components
{
    public partial class AvaloniaControlPanel : System.Windows.Controls.UserControl
    {
        public static readonly System.Windows.DependencyProperty ViewItemsProperty;
        public static readonly System.Windows.DependencyProperty ModeProperty;
        public static readonly System.Windows.DependencyProperty GridWidthProperty;
        public static readonly System.Windows.DependencyProperty GridHeightProperty;
        public static readonly System.Windows.DependencyProperty ShouldKeepTilesAspectRatioProperty;
        /// <summary>
        /// This property and every brush property after it stores a resource key. The panel reads
        /// Application.Current.Resources with the key and expects a SolidColorBrush under it; the
        /// resulting color, not the key, is what reaches the view model.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ItemsBackgroundProperty;
        public static readonly System.Windows.DependencyProperty ItemsForegroundProperty;
        public static readonly System.Windows.DependencyProperty ItemsTimeStampForegroundProperty;
        public static readonly System.Windows.DependencyProperty ToggleItemBrushProperty;
        public static readonly System.Windows.DependencyProperty ToggleItemCheckedBrushProperty;
        public static readonly System.Windows.DependencyProperty ToggleItemThumbBrushProperty;
        public static readonly System.Windows.DependencyProperty ToggleItemCheckedThumbBrushProperty;
        public static readonly System.Windows.DependencyProperty ToggleItemDisabledBrushProperty;
        public static readonly System.Windows.DependencyProperty ToggleItemDisabledThumbBrushProperty;
        public static readonly System.Windows.DependencyProperty SpinnerButtonBrushProperty;
        public static readonly System.Windows.DependencyProperty SpinnerButtonSpinnerBrushProperty;
        public static readonly System.Windows.DependencyProperty SpinnerButtonSpinnerDisabledBrushProperty;
        public static readonly System.Windows.DependencyProperty SpinnerButtonMouseOverBrushProperty;
        public static readonly System.Windows.DependencyProperty ButtonBrushProperty;
        public static readonly System.Windows.DependencyProperty ButtonTextBrushProperty;
        public static readonly System.Windows.DependencyProperty ButtonDisabledBrushProperty;
        public static readonly System.Windows.DependencyProperty ButtonDisabledTextBrushProperty;
        public static readonly System.Windows.DependencyProperty ButtonMouseOverBrushProperty;
        public static readonly System.Windows.DependencyProperty ButtonPressedBrushProperty;

        /// <summary>
        /// A static constructor runs once, before the first panel is created or any of these fields
        /// is read. Every property must be registered before the Avalonia setup below, and the
        /// setup itself runs once for the whole process, shared by all panels.
        /// </summary>
        static AvaloniaControlPanel()
        {
            // The default value is one collection created here in the metadata, so every panel
            // that never sets ViewItems reads that same instance. OnViewItemsChanged fires only
            // when a different collection is assigned; changes made inside a collection arrive
            // through its CollectionChanged event instead.
            ViewItemsProperty = System.Windows.DependencyProperty.Register(
                "ViewItems",
                typeof(ObservableCollection<ViewItemBase>),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(new ObservableCollection<ViewItemBase>(),
                    OnViewItemsChanged));

            // Defaults to ReadOnly. OnModeChanged copies each later value into the view model's
            // ControlPanelMode; the default itself triggers no callback.
            ModeProperty = System.Windows.DependencyProperty.Register(
                "Mode",
                typeof(ControlPanelModeType),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(ControlPanelModeType.ReadOnly, OnModeChanged));

            // No default is given, so GridWidth starts at 0 for an int. The callback runs only
            // when the value really changes, so assigning 0 to a fresh panel never reaches the
            // view model.
            GridWidthProperty = System.Windows.DependencyProperty.Register(
                "GridWidth",
                typeof(int),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(OnGridWidthChanged));

            // Same rules as GridWidth: starts at 0 and is pushed to the view model's
            // TilesGridHeight only on an actual change.
            GridHeightProperty = System.Windows.DependencyProperty.Register(
                "GridHeight",
                typeof(int),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(OnGridHeightChanged));

            // Starts as true; OnShouldKeepTilesAspectRatioChanged forwards later changes to the
            // view model.
            ShouldKeepTilesAspectRatioProperty = System.Windows.DependencyProperty.Register(
                "ShouldKeepTilesAspectRatio",
                typeof(bool),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(true, OnShouldKeepTilesAspectRatioChanged));

            // None of the brush key properties has a change callback. A new key is only read at
            // the next brush reload, which happens on load, when ViewItems is synced, or when the
            // theme raises one of its brush events.
            ItemsBackgroundProperty = System.Windows.DependencyProperty.Register(
                "ItemsBackground",
                typeof(string),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(string.Empty));

            ItemsForegroundProperty = System.Windows.DependencyProperty.Register(
                "ItemsForeground",
                typeof(string),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(string.Empty));

            ItemsTimeStampForegroundProperty = System.Windows.DependencyProperty.Register(
                "ItemsTimeStampForeground",
                typeof(string),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(string.Empty));

            ToggleItemBrushProperty = System.Windows.DependencyProperty.Register(
                "ToggleItemBrush",
                typeof(string),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(string.Empty));

            ToggleItemCheckedBrushProperty = System.Windows.DependencyProperty.Register(
                "ToggleItemCheckedBrush",
                typeof(string),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(string.Empty));

            ToggleItemThumbBrushProperty = System.Windows.DependencyProperty.Register(
                "ToggleItemThumbBrush",
                typeof(string),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(string.Empty));

            ToggleItemCheckedThumbBrushProperty = System.Windows.DependencyProperty.Register(
                "ToggleItemCheckedThumbBrush",
                typeof(string),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(string.Empty));

            ToggleItemDisabledBrushProperty = System.Windows.DependencyProperty.Register(
                "ToggleItemDisabledBrush",
                typeof(string),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(string.Empty));

            ToggleItemDisabledThumbBrushProperty = System.Windows.DependencyProperty.Register(
                "ToggleItemDisabledThumbBrush",
                typeof(string),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(string.Empty));

            SpinnerButtonBrushProperty = System.Windows.DependencyProperty.Register(
                "SpinnerButtonBrush",
                typeof(string),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(string.Empty));

            SpinnerButtonSpinnerBrushProperty = System.Windows.DependencyProperty.Register(
                "SpinnerButtonSpinnerBrush",
                typeof(string),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(string.Empty));

            SpinnerButtonSpinnerDisabledBrushProperty = System.Windows.DependencyProperty.Register(
                "SpinnerButtonSpinnerDisabledBrush",
                typeof(string),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(string.Empty));

            SpinnerButtonMouseOverBrushProperty = System.Windows.DependencyProperty.Register(
                "SpinnerButtonMouseOverBrush",
                typeof(string),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(string.Empty));

            ButtonBrushProperty = System.Windows.DependencyProperty.Register(
                "ButtonBrush",
                typeof(string),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(string.Empty));

            ButtonTextBrushProperty = System.Windows.DependencyProperty.Register(
                "ButtonTextBrush",
                typeof(string),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(string.Empty));

            ButtonDisabledBrushProperty = System.Windows.DependencyProperty.Register(
                "ButtonDisabledBrush",
                typeof(string),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(string.Empty));

            ButtonDisabledTextBrushProperty = System.Windows.DependencyProperty.Register(
                "ButtonDisabledTextBrush",
                typeof(string),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(string.Empty));

            ButtonMouseOverBrushProperty = System.Windows.DependencyProperty.Register(
                "ButtonMouseOverBrush",
                typeof(string),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(string.Empty));

            ButtonPressedBrushProperty = System.Windows.DependencyProperty.Register(
                "ButtonPressedBrush",
                typeof(string),
                typeof(AvaloniaControlPanel),
                new System.Windows.FrameworkPropertyMetadata(string.Empty));

            // Keep the thread's current synchronization context so it can be put back after
            // Avalonia's setup.
            var originalContext = System.Threading.SynchronizationContext.Current;
            // Configures Avalonia with the App class, Skia rendering and the headless platform.
            // UseHeadlessDrawing is false, so frames are really drawn by Skia and can be captured
            // as pixels. The Bgra8888 frame buffer format keeps the byte layout that the WPF
            // Pbgra32 bitmap expects. SetupWithoutStarting initializes the platform services but
            // runs no Avalonia application loop, leaving the WPF dispatcher in charge of the
            // thread.
            AppBuilder.Configure<App>()
                .UseSkia()
                .UseHeadless(new AvaloniaHeadlessPlatformOptions
                {
                    UseHeadlessDrawing = false,
                    FrameBufferFormat = PixelFormat.Bgra8888
                })
                .SetupWithoutStarting();
            // Put back the saved context so the WPF code on this thread keeps using the one it had
            // before the setup ran, whatever the setup installed.
            System.Threading.SynchronizationContext.SetSynchronizationContext(originalContext);
        }

        /// <summary>
        /// Assigning a new collection runs OnViewItemsChanged, which syncs the view model and moves
        /// the CollectionChanged subscription from the old collection to the new one.
        /// </summary>
        public ObservableCollection<ViewItemBase> ViewItems
        {
            get => (ObservableCollection<ViewItemBase>)GetValue(ViewItemsProperty);
            set => SetValue(ViewItemsProperty, value);
        }

        /// <summary>
        /// The mode used by the embedded view model; changes are forwarded by OnModeChanged.
        /// </summary>
        public ControlPanelModeType Mode
        {
            get => (ControlPanelModeType)GetValue(ModeProperty);
            set => SetValue(ModeProperty, value);
        }

        /// <summary>
        /// Tile grid width for the view model, forwarded by OnGridWidthChanged.
        /// </summary>
        public int GridWidth
        {
            get => (int)GetValue(GridWidthProperty);
            set => SetValue(GridWidthProperty, value);
        }

        /// <summary>
        /// Tile grid height for the view model, forwarded by OnGridHeightChanged.
        /// </summary>
        public int GridHeight
        {
            get => (int)GetValue(GridHeightProperty);
            set => SetValue(GridHeightProperty, value);
        }

        /// <summary>
        /// Whether tiles keep their aspect ratio, forwarded by OnShouldKeepTilesAspectRatioChanged.
        /// </summary>
        public bool ShouldKeepTilesAspectRatio
        {
            get => (bool)GetValue(ShouldKeepTilesAspectRatioProperty);
            set => SetValue(ShouldKeepTilesAspectRatioProperty, value);
        }

        /// <summary>
        /// Resource key for the item background brush; ReloadControlBrush converts it into the view
        /// model's ViewItemsBackground.
        /// </summary>
        public string ItemsBackground
        {
            get => (string)GetValue(ItemsBackgroundProperty);
            set => SetValue(ItemsBackgroundProperty, value);
        }

        public string ItemsForeground
        {
            get => (string)GetValue(ItemsForegroundProperty);
            set => SetValue(ItemsForegroundProperty, value);
        }

        /// <summary>
        /// Resource key for the time stamp text brush of the items.
        /// </summary>
        public string ItemsTimeStampForeground
        {
            get => (string)GetValue(ItemsTimeStampForegroundProperty);
            set => SetValue(ItemsTimeStampForegroundProperty, value);
        }

        /// <summary>
        /// Resource key for the toggle item brushes; the following properties cover the checked,
        /// thumb and disabled states in the same way.
        /// </summary>
        public string ToggleItemBrush
        {
            get => (string)GetValue(ToggleItemBrushProperty);
            set => SetValue(ToggleItemBrushProperty, value);
        }

        public string ToggleItemCheckedBrush
        {
            get => (string)GetValue(ToggleItemCheckedBrushProperty);
            set => SetValue(ToggleItemCheckedBrushProperty, value);
        }

        public string ToggleItemThumbBrush
        {
            get => (string)GetValue(ToggleItemThumbBrushProperty);
            set => SetValue(ToggleItemThumbBrushProperty, value);
        }

        public string ToggleItemCheckedThumbBrush
        {
            get => (string)GetValue(ToggleItemCheckedThumbBrushProperty);
            set => SetValue(ToggleItemCheckedThumbBrushProperty, value);
        }

        public string ToggleItemDisabledBrush
        {
            get => (string)GetValue(ToggleItemDisabledBrushProperty);
            set => SetValue(ToggleItemDisabledBrushProperty, value);
        }

        public string ToggleItemDisabledThumbBrush
        {
            get => (string)GetValue(ToggleItemDisabledThumbBrushProperty);
            set => SetValue(ToggleItemDisabledThumbBrushProperty, value);
        }

        /// <summary>
        /// Resource keys for the spinner button states, each read by ReloadControlBrush and copied
        /// into the matching view model property.
        /// </summary>
        public string SpinnerButtonBrush
        {
            get => (string)GetValue(SpinnerButtonBrushProperty);
            set => SetValue(SpinnerButtonBrushProperty, value);
        }

        public string SpinnerButtonSpinnerBrush
        {
            get => (string)GetValue(SpinnerButtonSpinnerBrushProperty);
            set => SetValue(SpinnerButtonSpinnerBrushProperty, value);
        }

        public string SpinnerButtonSpinnerDisabledBrush
        {
            get => (string)GetValue(SpinnerButtonSpinnerDisabledBrushProperty);
            set => SetValue(SpinnerButtonSpinnerDisabledBrushProperty, value);
        }

        public string SpinnerButtonMouseOverBrush
        {
            get => (string)GetValue(SpinnerButtonMouseOverBrushProperty);
            set => SetValue(SpinnerButtonMouseOverBrushProperty, value);
        }

        /// <summary>
        /// Resource keys for the plain button states: normal, text, disabled, disabled text, mouse
        /// over and pressed.
        /// </summary>
        public string ButtonBrush
        {
            get => (string)GetValue(ButtonBrushProperty);
            set => SetValue(ButtonBrushProperty, value);
        }

        public string ButtonTextBrush
        {
            get => (string)GetValue(ButtonTextBrushProperty);
            set => SetValue(ButtonTextBrushProperty, value);
        }

        public string ButtonDisabledBrush
        {
            get => (string)GetValue(ButtonDisabledBrushProperty);
            set => SetValue(ButtonDisabledBrushProperty, value);
        }

        public string ButtonDisabledTextBrush
        {
            get => (string)GetValue(ButtonDisabledTextBrushProperty);
            set => SetValue(ButtonDisabledTextBrushProperty, value);
        }

        public string ButtonMouseOverBrush
        {
            get => (string)GetValue(ButtonMouseOverBrushProperty);
            set => SetValue(ButtonMouseOverBrushProperty, value);
        }

        public string ButtonPressedBrush
        {
            get => (string)GetValue(ButtonPressedBrushProperty);
            set => SetValue(ButtonPressedBrushProperty, value);
        }
    }
}
