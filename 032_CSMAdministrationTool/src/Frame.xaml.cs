/*
 * Defines the main window and a set of shared window commands. Frame exposes dependency properties
 * for its display state. ForegroundWindow is coerced so that it is never null, and a counter keeps
 * FullScreenChanging true while full-screen transitions are nested. When maximized, the window can
 * be stretched over the whole monitor it sits on, using Win32 monitor queries. FrameCommands
 * builds one static ICommand per window action. Each command resolves its parameter to the
 * outermost owner window before acting on it, and re-queries command states after every execution.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Ink;
using CSM.Common;
using Ralsavel.Diagnostics;
using Microsoft.TeamFoundation.MVVM;
using System.Windows.Threading;

namespace CSM.AdministrationTool
{
    /// <summary>
    /// Interaction logic for Frame.xaml
    /// </summary>
    public partial class Frame : Window
    {

        /// <summary>
        /// The coerce callback turns a null value into the owning Frame, so reads of
        /// ForegroundWindow return a window rather than null.
        /// </summary>
        public static readonly DependencyProperty ForegroundWindowProperty = DependencyProperty.Register("ForegroundWindow",
                                                                                                         typeof(Window),
                                                                                                         typeof(Frame),
                                                                                                         new FrameworkPropertyMetadata(null, OnForegroundWindowChanged, OnForegroundWindowCoerceValue));
        /// <summary>
        /// When set, MaximizeRestoreWindowCommand is disabled for this frame.
        /// </summary>
        public Frame ParentFrame { get; set; }

        public static readonly DependencyProperty FullScreenChangingProperty = DependencyProperty.Register("FullScreenChanging",
                                                                                                         typeof(bool),
                                                                                                         typeof(Frame),
                                                                                                         new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty DisplayProperty = DependencyProperty.Register("Display",
                                                                                    typeof(string),
                                                                                    typeof(Frame),
                                                                                    new FrameworkPropertyMetadata(""));
        public static readonly DependencyProperty IsPopupProperty = DependencyProperty.Register("IsPopup",
                                                                            typeof(bool),
                                                                            typeof(Frame),
                                                                            new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty IsLayoutPopupProperty = DependencyProperty.Register("IsLayoutPopup",
                                                                    typeof(bool),
                                                                    typeof(Frame),
                                                                    new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty IsVideoWallProperty = DependencyProperty.Register("IsVideoWall",
                                                                    typeof(bool),
                                                                    typeof(Frame),
                                                                    new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty IsPrimaryProperty = DependencyProperty.Register("IsPrimary",
                                                                   typeof(bool),
                                                                   typeof(Frame),
                                                                   new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty InfoTitleProperty = DependencyProperty.Register("InfoTitle",
                                                                  typeof(string),
                                                                  typeof(Frame),
                                                                  new FrameworkPropertyMetadata(""));

        /// <summary>
        /// Nesting depth of OnFullScreenChanging/OnFullScreenChanged pairs; FullScreenChanging
        /// follows only the first enter and the last leave.
        /// </summary>
        private int _fullscreenChanging = 0;

        public bool FullScreenChanging
        {
            get { return (bool)GetValue(FullScreenChangingProperty); }
            set { SetValue(FullScreenChangingProperty, value); }
        }

        public string Display
        {
            get
            {
                return (string)GetValue(DisplayProperty);
            }

            set
            {
                SetValue(DisplayProperty, value);
            }
        }

        public bool IsPopup
        {
            get
            {
                return (bool)GetValue(IsPopupProperty);
            }

            set
            {
                SetValue(IsPopupProperty, value);
            }
        }

        public bool IsLayoutPopup
        {
            get
            {
                return (bool)GetValue(IsLayoutPopupProperty);
            }

            set
            {
                SetValue(IsLayoutPopupProperty, value);
            }
        }

        public bool IsVideoWall
        {
            get
            {
                return (bool)GetValue(IsVideoWallProperty);
            }

            set
            {
                SetValue(IsVideoWallProperty, value);
            }
        }

        public bool IsPrimary
        {
            get
            {
                return (bool)GetValue(IsPrimaryProperty);
            }

            set
            {
                SetValue(IsPrimaryProperty, value);
            }
        }

        public string InfoTitle
        {
            get
            {
                return (string)GetValue(InfoTitleProperty);
            }

            set
            {
                SetValue(InfoTitleProperty, value);
            }
        }

        public Window ForegroundWindow
        {
            get { return (Window)GetValue(ForegroundWindowProperty); }
            set { SetValue(ForegroundWindowProperty, value); }
        }

        public string DisplayIdentifier { get; set; }

        /// <summary>
        /// True only while CloseForced is inside its Close call.
        /// </summary>
        private bool _closeForced;

        public Frame()
        {
            InitializeComponent();

            // SetCurrentValue changes the effective value without replacing a binding or local
            // value assigned in XAML, as a plain assignment would.
            SetCurrentValue(ForegroundWindowProperty, this);
            // Each Frame gets its own view model, but FrameViewModel.ExitCode is static, so App
            // reads one shared value.
            DataContext = new FrameViewModel();

            Theme.CustomTheme.Initialize();
        }

        /// <summary>
        /// Closes the window with _closeForced raised for the duration of Close, so code running
        /// during closing can tell a forced close from a normal one.
        /// </summary>
        public void CloseForced()
        {
            // Expects no nested forced close; a second call during Close would find the flag
            // already set.
            Trace.Assert(!_closeForced);
            _closeForced = true;
            try
            {
                Close();
            }
            finally
            {
                // Runs even if Close throws, so the flag never stays raised after this method
                // returns.
                _closeForced = false;
            }
        }

        public void ActivateWindow()
        {
            // The fallback to this covers the case where the property still reads null, for
            // example before the constructor's SetCurrentValue has run.
            var window = ForegroundWindow ?? this;
            window.Activate();
        }

        /// <summary>
        /// Only acts on a maximized window, making it topmost and sizing it to the full monitor
        /// rectangle rather than the work area. The taskbar region is therefore covered too.
        /// </summary>
        public void RecalcExclusiveStateSize()
        {
            if (WindowState != WindowState.Maximized)
            {
                return;
            }

            // Picks the monitor nearest to this window's handle, so a window spanning two screens
            // is placed on one of them.
            var monitor = GetCurrentMonitorInfo();
            if (monitor != null)
            {
                // Width and height come from the monitor bounds. A monitor with left 1920, top 0,
                // right 3840, bottom 1080 puts the window at (1920, 0) with size 1920 by 1080.
                NativeMethods.SetWindowPos(new WindowInteropHelper(this).Handle,
                                           NativeMethods.HWND_TOPMOST,
                                           monitor.rcMonitor.left,
                                           monitor.rcMonitor.top,
                                           monitor.rcMonitor.right - monitor.rcMonitor.left,
                                           monitor.rcMonitor.bottom - monitor.rcMonitor.top,
                                           0x0040u);
            }
            else
            {
                // Reached only when the monitor lookup failed; the window is then left as it is.
                Trace.Assert(false);
            }
        }

        public bool RequestClose()
        {
            {
                return true;
            }
        }

        /// <summary>
        /// Calls must be paired with OnFullScreenChanged. After two enters and one leave, the
        /// counter is 1 and the property stays true.
        /// </summary>
        protected virtual void OnFullScreenChanging()
        {
            _fullscreenChanging++;
            if (_fullscreenChanging > 1)
            {
                return;
            }
            // Only the outermost enter sets the property, so bound elements see one change per
            // nested sequence.
            SetCurrentValue(FullScreenChangingProperty, true);
        }

        protected virtual void OnFullScreenChanged()
        {
            _fullscreenChanging--;
            if (_fullscreenChanging > 0)
            {
                return;
            }
            // Reached only when the counter is back to 0 (or below, if leaves outnumber enters).
            SetCurrentValue(FullScreenChangingProperty, false);
        }

        private static void OnForegroundWindowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Replaces null with the Frame that owns the property, so clearing ForegroundWindow resets
        /// it to the frame itself.
        /// </summary>
        private static object OnForegroundWindowCoerceValue(DependencyObject d, object baseValue)
        {
            if (baseValue == null)
            {
                return (Frame)d;
            }
            else
            {
                return baseValue;
            }
        }

        /// <summary>
        /// Returns the Win32 monitor information for the screen holding this window, or null if
        /// either native call fails.
        /// </summary>
        NativeMethods.MONITORINFO GetCurrentMonitorInfo()
        {
            // MONITOR_DEFAULTTONEAREST makes the call return a monitor even for a window lying
            // outside every screen, so zero signals a failure rather than an off-screen window.
            var monitor = NativeMethods.MonitorFromWindow(new WindowInteropHelper(this).Handle, NativeMethods.MONITOR_DEFAULTTONEAREST);
            if (monitor == IntPtr.Zero)
            {
                Trace.Assert(false);
                return null;
            }
            var info = new NativeMethods.MONITORINFO();
            if (!NativeMethods.GetMonitorInfo(monitor, info))
            {
                Trace.Assert(false);
                return null;
            }
            return info;
        }
    }

    /// <summary>
    /// Each command is created once in the static constructor and shared by every window that binds
    /// to it; the target window comes from the command parameter.
    /// </summary>
    public class FrameCommands
    {
        /// <summary>
        /// Wraps a RelayCommand whose delegates point back at this instance. Subclasses only
        /// override OnExecute and OnCanExecute and receive an already resolved window.
        /// </summary>
        private abstract class WindowRelayCommand
        {
            /// <summary>
            /// Creates the subclass and hands out only its inner command; the instance stays alive
            /// through the delegates that RelayCommand holds.
            /// </summary>
            public static ICommand Construct<T>()
                where T : WindowRelayCommand, new()
            {
                return new T()._command;
            }

            protected WindowRelayCommand()
            {
                _command = new RelayCommand(Execute, CanExecute);
            }

            protected virtual void OnExecute(Window window)
            {
            }

            protected virtual bool OnCanExecute(Window window)
            {
                return true;
            }

            /// <summary>
            /// The sender is the command parameter. A parameter that resolves to no window does
            /// nothing beyond the assertion.
            /// </summary>
            private void Execute(object sender)
            {
                var window = GetBottomWindow(sender);
                if (window == null)
                {
                    Trace.Assert(false);
                    return;
                }

                OnExecute(window);

                // Makes WPF re-evaluate CanExecute on all commands, so that, for example, the
                // maximize button disables as soon as the window is maximized.
                CommandManager.InvalidateRequerySuggested();
            }

            /// <summary>
            /// A parameter that is not inside a window disables the command.
            /// </summary>
            private bool CanExecute(object sender)
            {
                var window = GetBottomWindow(sender);
                return window != null && OnCanExecute(window);
            }

            /// <summary>
            /// Maps an element to its window, then walks the Owner chain to the top. A button in an
            /// owned dialog therefore acts on the window that ultimately owns it.
            /// </summary>
            private static Window GetBottomWindow(object sender)
            {
                var item = sender as DependencyObject;
                if (item == null)
                {
                    return null;
                }
                var window = Window.GetWindow(item);
                if (window == null)
                {
                    return null;
                }
                // Follows owners until one has none, so the result is the outermost window in the
                // ownership chain.
                while (window.Owner != null)
                {
                    window = window.Owner;
                }
                return window;
            }

            private readonly RelayCommand _command;
        }

        /// <summary>
        /// Closes the outermost owner, which also closes the windows it owns.
        /// </summary>
        private class CloseCommand : FrameCommands.WindowRelayCommand
        {
            protected override void OnExecute(Window window)
            {
                window.Close();

            }
        }

        private class MinimizeCommand : FrameCommands.WindowRelayCommand
        {
            protected override void OnExecute(Window window)
            {
                window.WindowState = WindowState.Minimized;
            }
        }

        private class MaximizeCommand : FrameCommands.WindowRelayCommand
        {
            protected override void OnExecute(Window window)
            {
                base.OnExecute(window);
                window.WindowState = WindowState.Maximized;
            }

            protected override bool OnCanExecute(Window window)
            {
                base.OnCanExecute(window);
                // Disabled while already maximized; the base result is always true, so this
                // comparison alone decides.
                return window.WindowState != WindowState.Maximized;
            }
        }

        private class RestoreCommand : FrameCommands.WindowRelayCommand
        {
            protected override void OnExecute(Window window)
            {
                base.OnExecute(window);
                window.WindowState = WindowState.Normal;
            }

            protected override bool OnCanExecute(Window window)
            {
                base.OnCanExecute(window);
                // Disabled while the window is already in the Normal state, including right after
                // a restore.
                return window.WindowState != WindowState.Normal;
            }
        }

        /// <summary>
        /// Toggles between states, and only for a top-level Frame; other windows, or frames with a
        /// ParentFrame, get a disabled command.
        /// </summary>
        private class MaximizeRestoreCommand : WindowRelayCommand
        {
            protected override void OnExecute(Window window)
            {
                // Normal maximizes. Maximized and Minimized both fall to the restore branch.
                if (window.WindowState == WindowState.Normal)
                {
                    // Passes the resolved window as the parameter; GetBottomWindow maps a Window
                    // to itself and then climbs its owners again.
                    Construct<MaximizeCommand>()
                        .Execute(window);
                }
                else
                {
                    Construct<RestoreCommand>()
                        .Execute(window);
                }
            }

            protected override bool OnCanExecute(Window window)
            {
                var frame = window as Frame;
                return frame != null && frame.ParentFrame == null;
            }
        }

        /// <summary>
        /// Runs once per application domain, so every binding to these properties shares the same
        /// command objects.
        /// </summary>
        static FrameCommands()
        {
            CloseWindowCommand = WindowRelayCommand.Construct<CloseCommand>();
            MinimizeWindowCommand = WindowRelayCommand.Construct<MinimizeCommand>();
            MaximizeWindowCommand = WindowRelayCommand.Construct<MaximizeCommand>();
            RestoreWindowCommand = WindowRelayCommand.Construct<RestoreCommand>();
            MaximizeRestoreWindowCommand = WindowRelayCommand.Construct<MaximizeRestoreCommand>();
        }

        public static ICommand CloseWindowCommand { get; private set; }
        public static ICommand MinimizeWindowCommand { get; private set; }
        public static ICommand MaximizeWindowCommand { get; private set; }
        public static ICommand RestoreWindowCommand { get; private set; }
        public static ICommand MaximizeRestoreWindowCommand { get; private set; }
    }
}
