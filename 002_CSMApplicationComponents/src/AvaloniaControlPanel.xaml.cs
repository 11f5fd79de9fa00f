/*
 * Runs the Avalonia MainView in a headless Avalonia window and shows it in WPF by copying each
 * rendered frame into a WriteableBitmap that the Img element displays. The Avalonia window is
 * created on Loaded and closed on Unloaded; while it exists, every WPF rendering tick and every
 * forwarded input event captures a new frame. WPF mouse, wheel, key and text events are converted
 * to Avalonia input, and the cursor shown over the element is taken from the Avalonia control
 * under the pointer. Sizes are snapped to whole device pixels and the WPF display scale is pushed
 * into the headless window so both sides agree on pixel size. Theme brushes from WPF resources are
 * turned into hex color strings for the view model.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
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
        /// <summary>
        /// The headless Avalonia window hosting MainView; it is null before the first load and
        /// after unload.
        /// </summary>
        private Window _window;
        /// <summary>
        /// The platform window implementation behind _window; it receives resizes and render
        /// scaling changes.
        /// </summary>
        private IWindowImpl _windowImpl;
        /// <summary>
        /// Created once in the constructor and kept across loads, so values pushed by the property
        /// callbacks survive an unload and reload.
        /// </summary>
        private MainViewModel _viewModel;
        /// <summary>
        /// Guards OnLoaded and OnUnloaded, since WPF can raise Loaded and Unloaded more than once
        /// for the same control.
        /// </summary>
        private bool _loaded;
        /// <summary>
        /// The scale last applied to the Avalonia window; UpdateRenderScaling compares against it
        /// to skip repeated work.
        /// </summary>
        private double _renderScaling = 1.0;

        public AvaloniaControlPanel()
        {
            // InitializeComponent must come first because it creates the Img element that the
            // event handlers and the renderer draw into.
            InitializeComponent();

            _viewModel = new MainViewModel();
            // At this point Mode still holds its default unless a style set it. Values assigned
            // later arrive through the change callbacks.
            _viewModel.ControlPanelMode = Mode;

            if (Mode == ControlPanelModeType.ContinuousGridView)
            {
                _viewModel.TilesGridWidth = GridWidth;
                _viewModel.TilesGridHeight = GridHeight;
                _viewModel.ShouldKeepTilesAspectRatio = ShouldKeepTilesAspectRatio;
            }

            // Input is captured on the WPF control and replayed on the Avalonia window, since the
            // headless window receives no input of its own.
            SizeChanged += OnSizeChanged;
            MouseMove += OnMouseMove;
            MouseDown += OnMouseDown;
            MouseUp += OnMouseUp;
            MouseWheel += OnMouseWheel;
            KeyDown += OnKeyDown;
            KeyUp += OnKeyUp;
            TextInput += OnTextInput;

            // The Avalonia window exists only between these two events; the input handlers expect
            // _window to be set.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }
        
        /// <summary>
        /// Uses reflection to read the native handle of the Skia bitmap behind an Avalonia Skia
        /// framebuffer. The private nested framebuffer type, its _bitmap field and the Handle
        /// getter on that field's type are all resolved once here.
        /// </summary>
        public static class AvaloniaSkiaFramebufferHandle
        {
            private static readonly Type _fbType;
            private static readonly System.Reflection.FieldInfo _bitmapField;
            private static System.Reflection.MethodInfo _getter;

            static AvaloniaSkiaFramebufferHandle()
            {
                // throwOnError makes a missing type fail at once; an exception from this static
                // constructor surfaces as a TypeInitializationException on the first use of the
                // class.
                _fbType = System.Type.GetType("Avalonia.Skia.WriteableBitmapImpl+BitmapFramebuffer, Avalonia.Skia", throwOnError: true);

                _bitmapField = _fbType.GetField("_bitmap",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    ?? throw new System.MissingFieldException(_fbType.FullName, "_bitmap");

                var bitmapType = _bitmapField.FieldType;
                var prop = bitmapType.GetProperty("Handle",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                    ?? throw new System.MissingMemberException(bitmapType.FullName, "Handle");

                _getter = prop.GetMethod
                          ?? throw new System.MissingMethodException(bitmapType.FullName, "get_Handle");
            }

            /// <summary>
            /// Rejects null and any object that is not the expected framebuffer type, returns
            /// IntPtr.Zero when the framebuffer holds no bitmap, and otherwise returns the bitmap's
            /// Handle value.
            /// </summary>
            public static IntPtr GetHandle(object frameBuffer)
            {
                if (frameBuffer == null) throw new System.ArgumentNullException(nameof(frameBuffer));
                if (!_fbType.IsInstanceOfType(frameBuffer))
                    throw new System.ArgumentException("Unexpected framebuffer type: " + frameBuffer.GetType().FullName, nameof(frameBuffer));

                var bitmap = _bitmapField.GetValue(frameBuffer);
                if (bitmap == null) return IntPtr.Zero;

                return (IntPtr)_getter.Invoke(bitmap, Array.Empty<object>());
            }
        }

        /// <summary>
        /// Resizes the Avalonia window to the snapped logical size of this control's content; it
        /// does nothing until a window exists or when the content is not a FrameworkElement.
        /// </summary>
        private void UpdateWindowSize()
        {
            if (_windowImpl == null) return;
            if (Content is not System.Windows.FrameworkElement frameworkElement) return;
            var size = GetSnappedLogicalSize(frameworkElement.ActualWidth, frameworkElement.ActualHeight, GetDisplayScale());
            _windowImpl.Resize(size);
        }

        /// <summary>
        /// Scaling is updated before the resize so the new size is measured at the current display
        /// scale, and a frame is rendered at once so the image follows the new size.
        /// </summary>
        private void OnSizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            UpdateRenderScaling();
            UpdateWindowSize();
            RenderAvaloniaFrame();
        }

        /// <summary>
        /// Positions are taken relative to Img, which is the area showing the Avalonia view, so
        /// they map directly onto Avalonia window coordinates.
        /// </summary>
        private void OnMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            System.Windows.Point position = e.GetPosition(Img);
            var avaloniaPoint = new Point(position.X, position.Y);
            _window.MouseMove(avaloniaPoint, GetAvaloniaInputModifiers());
            AdjustCursor(avaloniaPoint);
            RenderAvaloniaFrame();
        }

        private void OnMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Point position = e.GetPosition(Img);
            var avaloniaPoint = new Point(position.X, position.Y);
            // The button that changed comes from the event, while the modifiers, including all
            // buttons currently held, come from GetAvaloniaInputModifiers.
            _window.MouseDown(avaloniaPoint, ConvertMouseButtonToAvaloniaMouseButton(e.ChangedButton),
                GetAvaloniaInputModifiers());
            AdjustCursor(avaloniaPoint);
            RenderAvaloniaFrame();
        }

        private void OnMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Point position =
                e.GetPosition(Img);
            var avaloniaPoint = new Point(position.X, position.Y);
            _window.MouseUp(avaloniaPoint,
                ConvertMouseButtonToAvaloniaMouseButton(e.ChangedButton), GetAvaloniaInputModifiers());
            AdjustCursor(avaloniaPoint);
            RenderAvaloniaFrame();
        }

        private void OnMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            var position = e.GetPosition(Img);
            var avaloniaPoint = new Point(position.X, position.Y);
            // Only vertical scrolling is forwarded. The WPF delta, 120 per wheel notch, is
            // scaled to one unit per notch.
            _window.MouseWheel(avaloniaPoint, new Vector(0, e.Delta / (double)System.Windows.Input.Mouse.MouseWheelDeltaForOneLine));
            AdjustCursor(avaloniaPoint);
            RenderAvaloniaFrame();
        }

        private void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // When Alt is held, WPF reports Key.System and puts the real key in SystemKey, so that
            // key is the one forwarded.
            var key = e.Key == System.Windows.Input.Key.System ? e.SystemKey : e.Key;
            // The cast converts the WPF key to Avalonia's Key by numeric value. No physical key is
            // supplied, and the key's enum name is passed as the key symbol.
            _window.KeyPress((Key)key, GetAvaloniaInputModifiers(),
                PhysicalKey.None, key.ToString());
            RenderAvaloniaFrame();
        }

        private void OnKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var key = e.Key == System.Windows.Input.Key.System ? e.SystemKey : e.Key;
            _window.KeyRelease((Key)key, GetAvaloniaInputModifiers(),
                PhysicalKey.None, key.ToString());
            RenderAvaloniaFrame();
        }

        private void OnTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Control characters are removed, so an input such as a backspace character becomes
            // empty and is not sent as text; keys like that reach Avalonia through OnKeyDown
            // instead.
            string text = new string(e.Text.Where(c => !char.IsControl(c)).ToArray());
            if (!string.IsNullOrEmpty(text))
            {
                _window.KeyTextInput(text);
                RenderAvaloniaFrame();
            }
        }

        /// <summary>
        /// Subscribed only while loaded; on each WPF frame the Avalonia visual is invalidated and a
        /// fresh frame is copied into Img, so animations and value changes keep showing without any
        /// input.
        /// </summary>
        private void CompositionTargetOnRendering(object sender, EventArgs e)
        {
            _window?.InvalidateVisual();
            RenderAvaloniaFrame();
        }

        /// <summary>
        /// Captures the last Avalonia frame and copies its pixels into the WriteableBitmap shown by
        /// Img. The bitmap's DPI is the display scale times 96, so WPF lays out a device-sized
        /// bitmap at the right logical size. For example, at scale 1.25 a 125 pixel wide frame gets
        /// 120 DPI and appears 100 units wide.
        /// </summary>
        private void RenderAvaloniaFrame()
        {
            if (_window == null) return;
            UpdateRenderScaling();
            using var renderedFrame = _window.CaptureRenderedFrame();
            if (renderedFrame == null) return;
            // The locked framebuffer gives direct access to the pixel memory; both using
            // declarations release it and the frame when the method returns.
            using var fb = renderedFrame.Lock();
            // An empty or invalid frame clears the image instead of building a zero-sized bitmap.
            if (fb.Size.Width <= 0 || fb.Size.Height <= 0 || fb.RowBytes <= 0)
            {
                Img.Source = null;
                return;
            }

            var frameworkElement = Content as System.Windows.FrameworkElement;
            var displayScale = GetDisplayScale();
            // Without a FrameworkElement as content, the logical size is derived back from the
            // frame's pixel size and the display scale.
            double width = frameworkElement?.ActualWidth ?? (fb.Size.Width / displayScale.X);
            double height = frameworkElement?.ActualHeight ?? (fb.Size.Height / displayScale.Y);
            // Snapping keeps the logical size equal to a whole number of device pixels. For
            // example, width 100.3 at scale 1.25 gives 125.375, which rounds to 125 pixels and
            // snaps back to exactly 100.
            var snappedSize = GetSnappedLogicalSize(width, height, displayScale);
            width = snappedSize.Width;
            height = snappedSize.Height;
            const double systemDpi = 96;
            double dpiX = displayScale.X * systemDpi;
            double dpiY = displayScale.Y * systemDpi;
            var writeableBitmap = Img.Source as System.Windows.Media.Imaging.WriteableBitmap;
            // The bitmap is reused while its pixel size and DPI match the frame; a change in
            // either creates a new bitmap and assigns it to Img.
            if (writeableBitmap == null || writeableBitmap.PixelWidth != fb.Size.Width ||
                writeableBitmap.PixelHeight != fb.Size.Height ||
                Math.Abs(writeableBitmap.DpiX - dpiX) > 1e-8 ||
                Math.Abs(writeableBitmap.DpiY - dpiY) > 1e-8)
            {
                writeableBitmap = new System.Windows.Media.Imaging.WriteableBitmap(
                    fb.Size.Width,
                    fb.Size.Height,
                    dpiX,
                    dpiY, 
                    System.Windows.Media.PixelFormats.Pbgra32,
                    null);
                Img.Source = writeableBitmap;
            }

            Img.Width = width;
            Img.Height = height;
            var updateRect = new System.Windows.Int32Rect(0, 0, fb.Size.Width, fb.Size.Height);
            writeableBitmap.Lock();
            try
            {
                // Copies the whole frame in one call: the buffer length is the row stride times
                // the number of rows, and the source stride is the frame's RowBytes.
                writeableBitmap.WritePixels(updateRect, fb.Address, fb.RowBytes * fb.Size.Height, fb.RowBytes);
            }
            finally
            {
                writeableBitmap.Unlock();
            }
        }

        /// <summary>
        /// Reads the horizontal display scale and pushes it into the Avalonia window.
        /// _renderScaling is only updated once the window has taken the scale, so with no suitable
        /// window the next call tries again.
        /// </summary>
        private void UpdateRenderScaling()
        {
            double scale = System.Windows.PresentationSource.FromVisual(this)?.CompositionTarget?.TransformToDevice.M11 ?? 1.0;
            if (Math.Abs(_renderScaling - scale) < 1e-8)
                return;
            bool applied = false;
            // An offscreen top level takes the scale directly and its ScalingChanged callback is
            // invoked so Avalonia re-lays out at the new scale.
            if (_windowImpl is Avalonia.Controls.Embedding.Offscreen.OffscreenTopLevelImplBase offscreenImpl)
            {
                offscreenImpl.RenderScaling = scale;
                offscreenImpl.ScalingChanged?.Invoke(scale);
                applied = true;
            }
            else if (TrySetHeadlessRenderScaling(_windowImpl, scale))
            {
                applied = true;
            }

            if (!applied) return;
            _renderScaling = scale;
        }

        /// <summary>
        /// Returns the horizontal and vertical device scales of the WPF presentation source, or 1
        /// on both axes when the control is not yet connected to one.
        /// </summary>
        private Point GetDisplayScale()
        {
            var presentationSource = System.Windows.PresentationSource.FromVisual(this);
            double xScale = presentationSource?.CompositionTarget?.TransformToDevice.M11 ?? 1.0;
            double yScale = presentationSource?.CompositionTarget?.TransformToDevice.M22 ?? 1.0;
            return new Point(xScale, yScale);
        }

        /// <summary>
        /// Converts a logical size to whole device pixels, rounding halves away from zero: 2.5
        /// pixels becomes 3. Non-positive sizes or scales give 0.
        /// </summary>
        private static int GetDevicePixelSize(double logicalSize, double scale)
        {
            if (logicalSize <= 0 || scale <= 0)
                return 0;

            return Math.Max(0, (int)Math.Round(logicalSize * scale, MidpointRounding.AwayFromZero));
        }

        private static Size GetSnappedLogicalSize(double width, double height, Point scale)
        {
            double snappedWidth = GetSnappedLogicalSize(width, scale.X);
            double snappedHeight = GetSnappedLogicalSize(height, scale.Y);
            return new Size(snappedWidth, snappedHeight);
        }

        /// <summary>
        /// Returns 0 when the pixel size or the scale is not positive; otherwise it returns the
        /// pixel count divided by the scale.
        /// </summary>
        private static double GetSnappedLogicalSize(double logicalSize, double scale)
        {
            int devicePixelSize = GetDevicePixelSize(logicalSize, scale);
            if (devicePixelSize <= 0 || scale <= 0)
                return 0;

            return devicePixelSize / scale;
        }

        /// <summary>
        /// The headless window implementation is matched by its full type name. Its RenderScaling
        /// auto-property is changed by writing the backing field through reflection, then the
        /// ScalingChanged callback is invoked if it holds an Action&lt;double&gt;. It returns false
        /// if the type or the field does not match, and the caller then leaves the scale unchanged.
        /// </summary>
        private static bool TrySetHeadlessRenderScaling(object? windowImpl, double scale)
        {
            if (windowImpl == null ||
                !string.Equals(windowImpl.GetType().FullName, "Avalonia.Headless.HeadlessWindowImpl", StringComparison.Ordinal))
            {
                return false;
            }

            const string backingFieldName = "<RenderScaling>k__BackingField";
            var renderScalingField = windowImpl.GetType().GetField(backingFieldName,
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (renderScalingField == null || renderScalingField.FieldType != typeof(double))
                return false;

            renderScalingField.SetValue(windowImpl, scale);

            var scalingChangedProp = windowImpl.GetType().GetProperty("ScalingChanged",
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.NonPublic);
            if (scalingChangedProp?.GetValue(windowImpl) is Action<double> callback)
                callback.Invoke(scale);

            return true;
        }

        /// <summary>
        /// Hit-tests the Avalonia window at the pointer and compares the string form of the found
        /// element's cursor with the names of the standard cursor types. Any match sets the WPF
        /// cursor of the same kind; no element, no cursor or an unknown name leaves the arrow.
        /// </summary>
        private void AdjustCursor(Point cursorPos)
        {
            System.Windows.Input.Cursor cursor = System.Windows.Input.Cursors.Arrow;
            if (_window is IInputElement inputElement)
            {
                var element = inputElement.InputHitTest(cursorPos);
                var elementCursor = element?.Cursor;
                if (elementCursor != null)
                {
                    var cursorName = elementCursor.ToString();
                    if (cursorName == StandardCursorType.Ibeam.ToString())
                        cursor = System.Windows.Input.Cursors.IBeam;
                    else if (cursorName == StandardCursorType.Wait.ToString())
                        cursor = System.Windows.Input.Cursors.Wait;
                    else if (cursorName == StandardCursorType.Cross.ToString())
                        cursor = System.Windows.Input.Cursors.Cross;
                    else if (cursorName == StandardCursorType.UpArrow.ToString())
                        cursor = System.Windows.Input.Cursors.UpArrow;
                    else if (cursorName == StandardCursorType.SizeWestEast.ToString())
                        cursor = System.Windows.Input.Cursors.SizeWE;
                    else if (cursorName == StandardCursorType.SizeNorthSouth.ToString())
                        cursor = System.Windows.Input.Cursors.SizeNS;
                    else if (cursorName == StandardCursorType.SizeAll.ToString())
                        cursor = System.Windows.Input.Cursors.SizeAll;
                    else if (cursorName == StandardCursorType.No.ToString())
                        cursor = System.Windows.Input.Cursors.No;
                    else if (cursorName == StandardCursorType.Hand.ToString())
                        cursor = System.Windows.Input.Cursors.Hand;
                    else if (cursorName == StandardCursorType.AppStarting.ToString())
                        cursor = System.Windows.Input.Cursors.AppStarting;
                    else if (cursorName == StandardCursorType.Help.ToString())
                        cursor = System.Windows.Input.Cursors.Help;
                    else if (cursorName ==
                             StandardCursorType.None.ToString())
                        cursor = System.Windows.Input.Cursors.None;
                }
            }
            Cursor = cursor;
        }

        /// <summary>
        /// Hands the current ViewItems collection to the current mode's view model and then pushes
        /// all theme brushes into it again.
        /// </summary>
        private void SyncViewItemsToAvaloniaViewModel()
        {
            _viewModel.CurrentModeViewModel.ViewItems = ViewItems;
            ReloadControlBrushes();
        }

        //------------------------------------------------ Events handling ---------------------------------------------

        private void OnViewItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SyncViewItemsToAvaloniaViewModel();
        }

        private void OnThemeBrushesUpdated(object sender, System.EventArgs e)
        {
            ReloadControlBrushes();
        }

        private void OnThemeBrushUpdated(object sender, SystemTheme.ThemeBrushInfo e)
        {
            ReloadControlBrush(e.BrushName);
        }

        /// <summary>
        /// Creates the headless window through the windowing platform that UseHeadless registered
        /// in the static constructor. The window is transparent so only the MainView content shows
        /// over whatever is behind the WPF image.
        /// </summary>
        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_loaded) return;

            IWindowingPlatform? windowingPlatform = AvaloniaLocator.Current.GetRequiredService<IWindowingPlatform>();
            _windowImpl = windowingPlatform.CreateWindow();

            _window = new Window(_windowImpl)
            {
                Content = new MainView
                {
                    DataContext = _viewModel,
                    Background = Brushes.Transparent
                },
                TransparencyLevelHint = [WindowTransparencyLevel.Transparent],
                Background = Brushes.Transparent
            };
            // Scaling and size are set before Show so the first captured frame already has the
            // right dimensions.
            UpdateRenderScaling();
            UpdateWindowSize();

            _window.Show();

            // The static theme events and CompositionTarget.Rendering would hold on to this
            // control; OnUnloaded removes the same handlers.
            System.Windows.Media.CompositionTarget.Rendering += CompositionTargetOnRendering;
            SystemTheme.ThemeBrushesUpdated += OnThemeBrushesUpdated;
            SystemTheme.ThemeBrushUpdated += OnThemeBrushUpdated;
            
            // Brushes are loaded here because the theme resources are only read when the control
            // is shown, not when its keys are set.
            ReloadControlBrushes();

            _loaded = true;
        }

        private void OnUnloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!_loaded) return;

            // Closing the window ends Avalonia rendering for this control; both references are
            // cleared so later input or render calls find no window.
            _window.Close();
            _window = null;
            _windowImpl = null;
            // Reset so the next load compares the new window against 1.0 and applies any other
            // display scale again.
            _renderScaling = 1.0;
            
            System.Windows.Media.CompositionTarget.Rendering -= CompositionTargetOnRendering;
            SystemTheme.ThemeBrushesUpdated -=  OnThemeBrushesUpdated;
            SystemTheme.ThemeBrushUpdated -=  OnThemeBrushUpdated; 

            _loaded = false;
        }

        /// <summary>
        /// An empty brush name means "all": every condition in ReloadControlBrush passes, so every
        /// brush is read again.
        /// </summary>
        private void ReloadControlBrushes()
        {
            ReloadControlBrush(string.Empty);
        }

        /// <summary>
        /// Updates every view model brush whose resource key equals brushName, or all of them when
        /// brushName is empty. If two properties share a key, both are updated. Each key must name
        /// a SolidColorBrush in the application resources, because ConvertBrushToString reads the
        /// color of the brush it gets.
        /// </summary>
        private void ReloadControlBrush(string brushName)
        {
            if (_viewModel == null) return;

            if (string.IsNullOrEmpty(brushName) || brushName == ItemsBackground)
                _viewModel.CurrentModeViewModel.ViewItemsBackground =
                    ConvertBrushToString(System.Windows.Application.Current
                        .Resources[ItemsBackground] as System.Windows.Media.SolidColorBrush);

            if (string.IsNullOrEmpty(brushName) || brushName == ItemsForeground)
                _viewModel.CurrentModeViewModel.ViewItemsForeground =
                    ConvertBrushToString(System.Windows.Application.Current
                        .Resources[ItemsForeground] as System.Windows.Media.SolidColorBrush);

            if (string.IsNullOrEmpty(brushName) || brushName == ItemsTimeStampForeground)
                _viewModel.CurrentModeViewModel.ViewItemsTimeStampForeground =
                    ConvertBrushToString(System.Windows.Application.Current
                        .Resources[ItemsTimeStampForeground] as System.Windows.Media.SolidColorBrush);

            if (string.IsNullOrEmpty(brushName) || brushName == ToggleItemBrush)
                _viewModel.CurrentModeViewModel.ToggleItemBrush =
                    ConvertBrushToString(System.Windows.Application.Current
                        .Resources[ToggleItemBrush] as System.Windows.Media.SolidColorBrush);

            if (string.IsNullOrEmpty(brushName) || brushName == ToggleItemCheckedBrush)
                _viewModel.CurrentModeViewModel.ToggleItemCheckedBrush =
                    ConvertBrushToString(System.Windows.Application.Current
                        .Resources[ToggleItemCheckedBrush] as System.Windows.Media.SolidColorBrush);

            if (string.IsNullOrEmpty(brushName) || brushName == ToggleItemThumbBrush)
                _viewModel.CurrentModeViewModel.ToggleItemThumbBrush =
                    ConvertBrushToString(System.Windows.Application.Current
                        .Resources[ToggleItemThumbBrush] as System.Windows.Media.SolidColorBrush);

            if (string.IsNullOrEmpty(brushName) || brushName == ToggleItemCheckedThumbBrush)
                _viewModel.CurrentModeViewModel.ToggleItemCheckedThumbBrush =
                    ConvertBrushToString(System.Windows.Application.Current
                        .Resources[ToggleItemCheckedThumbBrush] as System.Windows.Media.SolidColorBrush);

            if (string.IsNullOrEmpty(brushName) || brushName == ToggleItemDisabledBrush)
                _viewModel.CurrentModeViewModel.ToggleItemDisabledBrush =
                    ConvertBrushToString(System.Windows.Application.Current
                        .Resources[ToggleItemDisabledBrush] as System.Windows.Media.SolidColorBrush);

            if (string.IsNullOrEmpty(brushName) || brushName == ToggleItemDisabledThumbBrush)
                _viewModel.CurrentModeViewModel.ToggleItemDisabledThumbBrush =
                    ConvertBrushToString(System.Windows.Application.Current
                        .Resources[ToggleItemDisabledThumbBrush] as System.Windows.Media.SolidColorBrush);

            if (string.IsNullOrEmpty(brushName) || brushName == SpinnerButtonBrush)
                _viewModel.CurrentModeViewModel.SpinnerButtonBrush =
                    ConvertBrushToString(System.Windows.Application.Current
                        .Resources[SpinnerButtonBrush] as System.Windows.Media.SolidColorBrush);

            if (string.IsNullOrEmpty(brushName) || brushName == SpinnerButtonMouseOverBrush)
                _viewModel.CurrentModeViewModel.SpinnerButtonMouseOverBrush =
                    ConvertBrushToString(System.Windows.Application.Current
                        .Resources[SpinnerButtonMouseOverBrush] as System.Windows.Media.SolidColorBrush);

            if (string.IsNullOrEmpty(brushName) || brushName == SpinnerButtonSpinnerBrush)
                _viewModel.CurrentModeViewModel.SpinnerButtonSpinnerBrush =
                    ConvertBrushToString(System.Windows.Application.Current
                        .Resources[SpinnerButtonSpinnerBrush] as System.Windows.Media.SolidColorBrush);

            if (string.IsNullOrEmpty(brushName) || brushName == SpinnerButtonSpinnerDisabledBrush)
                _viewModel.CurrentModeViewModel.SpinnerButtonSpinnerDisabledBrush =
                    ConvertBrushToString(System.Windows.Application.Current
                        .Resources[SpinnerButtonSpinnerDisabledBrush] as System.Windows.Media.SolidColorBrush);

            if (string.IsNullOrEmpty(brushName) || brushName == ButtonBrush)
                _viewModel.CurrentModeViewModel.ButtonBrush =
                    ConvertBrushToString(System.Windows.Application.Current
                        .Resources[ButtonBrush] as System.Windows.Media.SolidColorBrush);

            if (string.IsNullOrEmpty(brushName) || brushName == ButtonTextBrush)
                _viewModel.CurrentModeViewModel.ButtonTextBrush =
                    ConvertBrushToString(System.Windows.Application.Current
                        .Resources[ButtonTextBrush] as System.Windows.Media.SolidColorBrush);

            if (string.IsNullOrEmpty(brushName) || brushName == ButtonDisabledBrush)
                _viewModel.CurrentModeViewModel.ButtonDisabledBrush =
                    ConvertBrushToString(System.Windows.Application.Current
                        .Resources[ButtonDisabledBrush] as System.Windows.Media.SolidColorBrush);

            if (string.IsNullOrEmpty(brushName) || brushName == ButtonDisabledTextBrush)
                _viewModel.CurrentModeViewModel.ButtonDisabledTextBrush =
                    ConvertBrushToString(System.Windows.Application.Current
                        .Resources[ButtonDisabledTextBrush] as System.Windows.Media.SolidColorBrush);

            if (string.IsNullOrEmpty(brushName) || brushName == ButtonMouseOverBrush)
                _viewModel.CurrentModeViewModel.ButtonMouseOverBrush =
                    ConvertBrushToString(System.Windows.Application.Current
                        .Resources[ButtonMouseOverBrush] as System.Windows.Media.SolidColorBrush);

            if (string.IsNullOrEmpty(brushName) || brushName == ButtonPressedBrush)
                _viewModel.CurrentModeViewModel.ButtonPressedBrush =
                    ConvertBrushToString(System.Windows.Application.Current
                        .Resources[ButtonPressedBrush] as System.Windows.Media.SolidColorBrush);
        }

        /// <summary>
        /// Formats the color as #AARRGGBB with two upper-case hex digits per channel; for example,
        /// opaque red becomes #FFFF0000.
        /// </summary>
        private static string ConvertBrushToString(System.Windows.Media.SolidColorBrush brush)
        {
            return $"#{brush.Color.A:X2}{brush.Color.R:X2}{brush.Color.G:X2}{brush.Color.B:X2}";
        }

        /// <summary>
        /// Maps the five WPF buttons to their Avalonia counterparts; any other value gives
        /// MouseButton.None.
        /// </summary>
        private static MouseButton ConvertMouseButtonToAvaloniaMouseButton(
            System.Windows.Input.MouseButton mouseButton)
        {
            var avaloniaMouseButton = MouseButton.None;
            switch (mouseButton)
            {
                case System.Windows.Input.MouseButton.Left:
                    avaloniaMouseButton = MouseButton.Left;
                    break;
                case System.Windows.Input.MouseButton.Right:
                    avaloniaMouseButton = MouseButton.Right;
                    break;
                case System.Windows.Input.MouseButton.Middle:
                    avaloniaMouseButton = MouseButton.Middle;
                    break;
                case System.Windows.Input.MouseButton.XButton1:
                    avaloniaMouseButton = MouseButton.XButton1;
                    break;
                case System.Windows.Input.MouseButton.XButton2:
                    avaloniaMouseButton = MouseButton.XButton2;
                    break;
            }

            return avaloniaMouseButton;
        }

        /// <summary>
        /// Reads the global keyboard and mouse state at the time of the call, not from the event
        /// being handled. Each held modifier key and mouse button adds its flag, so Control with
        /// the left button held gives Control | LeftMouseButton.
        /// </summary>
        private static RawInputModifiers GetAvaloniaInputModifiers()
        {
            var modifiers = RawInputModifiers.None;
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt) ==
                System.Windows.Forms.Keys.Alt)
                modifiers |= RawInputModifiers.Alt;
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) ==
                System.Windows.Forms.Keys.Control)
                modifiers |= RawInputModifiers.Control;
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) ==
                System.Windows.Forms.Keys.Shift)
                modifiers |= RawInputModifiers.Shift;
            if ((System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Left) ==
                System.Windows.Forms.MouseButtons.Left)
                modifiers |= RawInputModifiers.LeftMouseButton;
            if ((System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Right) ==
                System.Windows.Forms.MouseButtons.Right)
                modifiers |= RawInputModifiers.RightMouseButton;
            if ((System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Middle) ==
                System.Windows.Forms.MouseButtons.Middle)
                modifiers |= RawInputModifiers.MiddleMouseButton;
            if ((System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.XButton1) ==
                System.Windows.Forms.MouseButtons.XButton1)
                modifiers |= RawInputModifiers.XButton1MouseButton;
            if ((System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.XButton2) ==
                System.Windows.Forms.MouseButtons.XButton2)
                modifiers |= RawInputModifiers.XButton2MouseButton;

            return modifiers;
        }

        /// <summary>
        /// The view model is synced first, then the CollectionChanged subscription moves from the
        /// old collection to the new one. The weak event manager keeps a collection that outlives
        /// the panel from holding the panel alive.
        /// </summary>
        private static void OnViewItemsChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            AvaloniaControlPanel panel = (AvaloniaControlPanel)d;
            panel.SyncViewItemsToAvaloniaViewModel();
            if (e.OldValue is ObservableCollection<ViewItemBase> oldViewItems)
                System.Windows.WeakEventManager<INotifyCollectionChanged, NotifyCollectionChangedEventArgs>.RemoveHandler(
                    oldViewItems, nameof(ObservableCollection<ViewItemBase>.CollectionChanged),
                    panel.OnViewItemsCollectionChanged);
            if (e.NewValue is ObservableCollection<ViewItemBase> newViewItems)
                System.Windows.WeakEventManager<INotifyCollectionChanged, NotifyCollectionChangedEventArgs>.AddHandler(
                    newViewItems, nameof(ObservableCollection<ViewItemBase>.CollectionChanged),
                    panel.OnViewItemsCollectionChanged);
        }

        /// <summary>
        /// This callback and the three after it copy the changed property into the view model that
        /// the panel created in its constructor.
        /// </summary>
        private static void OnModeChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            AvaloniaControlPanel panel = (AvaloniaControlPanel)d;
            panel._viewModel.ControlPanelMode = panel.Mode;
        }

        private static void OnGridWidthChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            AvaloniaControlPanel panel = (AvaloniaControlPanel)d;
            panel._viewModel.TilesGridWidth = panel.GridWidth;
        }

        private static void OnGridHeightChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            AvaloniaControlPanel panel = (AvaloniaControlPanel)d;
            panel._viewModel.TilesGridHeight = panel.GridHeight;
        }

        private static void OnShouldKeepTilesAspectRatioChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            AvaloniaControlPanel panel = (AvaloniaControlPanel)d;
            panel._viewModel.ShouldKeepTilesAspectRatio = panel.ShouldKeepTilesAspectRatio;
        }
    }
}
