// Stand-in for WPFTaskbarNotifier, which no package registry serves. TaskbarNotifier is a
// pop-up window that slides in at the lower right of the work area when Notify() is called;
// NotifyIcon puts an icon in the system tray with a context menu and a double-click event.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace WPFTaskbarNotifier
{
    public class TaskbarNotifier : Window
    {
        private readonly DispatcherTimer stayOpenTimer = new DispatcherTimer();

        public TaskbarNotifier()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            Topmost = true;
            Width = 300;
            Height = 200;
            WindowStartupLocation = WindowStartupLocation.Manual;
            Loaded += (s, e) => ForceHidden();
            stayOpenTimer.Tick += (s, e) => { stayOpenTimer.Stop(); Slide(HiddenTop, HidingMilliseconds, null); };
        }

        public int OpeningMilliseconds { get; set; } = 1000;
        public int StayOpenMilliseconds { get; set; } = 1000;
        public int HidingMilliseconds { get; set; } = 1000;

        private double HiddenTop { get { return SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight; } }
        private double OpenTop { get { return SystemParameters.WorkArea.Bottom - ActualHeight; } }

        /// <summary>Opens at the lower right of the work area, stays open, then hides again.</summary>
        public void Notify()
        {
            stayOpenTimer.Stop();
            Left = SystemParameters.WorkArea.Right - ActualWidth;
            Slide(OpenTop, OpeningMilliseconds, () =>
            {
                stayOpenTimer.Interval = TimeSpan.FromMilliseconds(StayOpenMilliseconds);
                stayOpenTimer.Start();
            });
        }

        /// <summary>Hides the window at once, below the screen, where it covers no tray icon.</summary>
        public void ForceHidden()
        {
            stayOpenTimer.Stop();
            BeginAnimation(TopProperty, null);
            Left = SystemParameters.WorkArea.Right - ActualWidth;
            Top = HiddenTop;
        }

        private void Slide(double to, int milliseconds, Action completed)
        {
            var animation = new DoubleAnimation(Top, to, TimeSpan.FromMilliseconds(Math.Max(1, milliseconds))) { FillBehavior = FillBehavior.Stop };
            animation.Completed += (s, e) => { Top = to; completed?.Invoke(); };
            BeginAnimation(TopProperty, animation);
        }
    }

    /// <summary>A tray icon shown while the element is Visible; right click opens its ContextMenu.</summary>
    public class NotifyIcon : FrameworkElement, IDisposable
    {
        public static readonly RoutedEvent MouseDoubleClickEvent = EventManager.RegisterRoutedEvent("MouseDoubleClick", RoutingStrategy.Bubble, typeof(MouseButtonEventHandler), typeof(NotifyIcon));

        private readonly System.Windows.Forms.NotifyIcon trayIcon = new System.Windows.Forms.NotifyIcon();

        public NotifyIcon()
        {
            trayIcon.Icon = System.Drawing.SystemIcons.Application;
            trayIcon.Text = "TDM Scheduler";
            trayIcon.Visible = true;
            trayIcon.MouseUp += (s, e) =>
            {
                if (e.Button != System.Windows.Forms.MouseButtons.Right || ContextMenu == null) return;
                ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint;
                ContextMenu.IsOpen = true;
            };
            trayIcon.MouseDoubleClick += (s, e) =>
            {
                MouseButton button = e.Button == System.Windows.Forms.MouseButtons.Right ? MouseButton.Right : MouseButton.Left;
                RaiseEvent(new MouseButtonEventArgs(Mouse.PrimaryDevice, Environment.TickCount, button) { RoutedEvent = MouseDoubleClickEvent });
            };
            Dispatcher.ShutdownStarted += (s, e) => Dispose();
        }

        public event MouseButtonEventHandler MouseDoubleClick
        {
            add { AddHandler(MouseDoubleClickEvent, value); }
            remove { RemoveHandler(MouseDoubleClickEvent, value); }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == VisibilityProperty)
                trayIcon.Visible = (Visibility)e.NewValue == Visibility.Visible;
        }

        public void Dispose()
        {
            trayIcon.Visible = false;
            trayIcon.Dispose();
        }
    }
}
