/*
 * Stand-in for Hardcodet's WPF tray icon, which the package registry does not serve. TaskbarIcon
 * shows a System.Windows.Forms.NotifyIcon with the application's icon and ToolTipText, opens its
 * WPF ContextMenu on a right click, with the icon's DataContext, and runs DoubleClickCommand on a
 * double click. Dispose removes the icon from the tray.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using Forms = System.Windows.Forms;

namespace Hardcodet.Wpf.TaskbarNotification
{
    public class TaskbarIcon : FrameworkElement, IDisposable
    {
        readonly Forms.NotifyIcon notifyIcon = new Forms.NotifyIcon();

        public static readonly DependencyProperty ToolTipTextProperty = DependencyProperty.Register(
            "ToolTipText", typeof(string), typeof(TaskbarIcon),
            new PropertyMetadata(string.Empty, (d, e) => ((TaskbarIcon)d).notifyIcon.Text = (string)e.NewValue));

        public static readonly DependencyProperty DoubleClickCommandProperty = DependencyProperty.Register(
            "DoubleClickCommand", typeof(ICommand), typeof(TaskbarIcon));

        public TaskbarIcon()
        {
            notifyIcon.Icon = Icon.ExtractAssociatedIcon(Forms.Application.ExecutablePath);
            notifyIcon.Visible = true;
            notifyIcon.DoubleClick += (s, e) => DoubleClickCommand?.Execute(null);
            notifyIcon.MouseUp += (s, e) =>
            {
                if (e.Button != Forms.MouseButtons.Right || ContextMenu == null) return;
                ContextMenu.DataContext = DataContext;
                ContextMenu.IsOpen = true;
            };
        }

        public string ToolTipText
        {
            get { return (string)GetValue(ToolTipTextProperty); }
            set { SetValue(ToolTipTextProperty, value); }
        }

        public ICommand DoubleClickCommand
        {
            get { return (ICommand)GetValue(DoubleClickCommandProperty); }
            set { SetValue(DoubleClickCommandProperty, value); }
        }

        public void Dispose()
        {
            notifyIcon.Visible = false;
            notifyIcon.Dispose();
        }
    }
}
