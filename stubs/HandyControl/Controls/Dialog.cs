// Stand-in for HandyControl's Dialog (HandyControl is not served): shows a control as a dialog over
// the window of the element that carries the matching Dialog.Token.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HandyControl.Interactivity;

namespace HandyControl.Controls
{
    public class Dialog : ContentControl
    {
        #region 字段
        private static readonly Dictionary<string, WeakReference<DependencyObject>> _hosts = new Dictionary<string, WeakReference<DependencyObject>>();

        private Window _window;
        #endregion

        #region 属性
        public static readonly DependencyProperty TokenProperty = DependencyProperty.RegisterAttached(
            "Token", typeof(string), typeof(Dialog), new PropertyMetadata(null, OnTokenChanged));

        public static string GetToken(DependencyObject element) => (string)element.GetValue(TokenProperty);

        public static void SetToken(DependencyObject element, string value) => element.SetValue(TokenProperty, value);
        #endregion

        #region 事件
        public event EventHandler Closed;
        #endregion

        #region 方法
        private static void OnTokenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is string token) _hosts[token] = new WeakReference<DependencyObject>(d);
        }

        public static Dialog Show<T>(string token = "") where T : new()
        {
            return Show(new T(), token);
        }

        /// <summary>
        /// Each dialog opens here as a separate borderless window, owned by the token holder's
        /// window or by no window when no token matches. HandyControl instead lays the dialog over
        /// the window's own content, falling back to the active window.
        /// </summary>
        public static Dialog Show(object content, string token = "")
        {
            Window owner = null;
            if (token != null && _hosts.TryGetValue(token, out var host) && host.TryGetTarget(out var element))
            {
                owner = element as Window ?? Window.GetWindow(element);
            }

            var dialog = new Dialog { Content = content };
            dialog.CommandBindings.Add(new CommandBinding(ControlCommands.Close, (s, e) => dialog.Close()));
            dialog._window = new Window
            {
                Content = dialog,
                Owner = owner,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                SizeToContent = SizeToContent.WidthAndHeight,
                ShowInTaskbar = false,
                WindowStartupLocation = owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen,
            };
            dialog._window.Closed += (s, e) => dialog.Closed?.Invoke(dialog, EventArgs.Empty);
            dialog._window.Show();
            return dialog;
        }

        public void Close()
        {
            _window?.Close();
        }
        #endregion
    }
}
