/*
 * Modal dialog that asks for a PDF password and checks it with a caller-supplied handler. The
 * handler runs on a thread-pool thread so the dialog stays responsive. On success the dialog
 * closes with DialogResult true. On failure it shows a localized error and waits for another try.
 * A guard flag keeps overlapping checks from Enter and OK to one at a time.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CamoryUI;

namespace PdfTabPlug.Windows
{
    /// <summary>
    /// PasswordWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PasswordWindow : Window
    {
        public PasswordWindow()
        {
            InitializeComponent();
        }

        public Func<string,bool> ProcessPasswordHandler { get; set; }

        async Task<bool> InvokeProcessPasswordHandler() {
            // The password is read here on the UI thread, because the control cannot be read from
            // inside Task.Run.
            var passwordText = passwordBox.Password;
            return await Task.Run(() => {
                try {
                    return ProcessPasswordHandler.Invoke(passwordText);
                }catch {
                    return false;
                }
            });
        }

        /// <summary>
        /// Dispatcher.Invoke lets this run from either the UI thread or a worker thread.
        /// </summary>
        void SetErrorMessage(string message) {
          Application.Current.Dispatcher.Invoke(()=> {
                errorMsgBox.Text = message;
            });
        }

        // Set while the handler runs, so a second Enter or OK waits for the first check's result
        // instead of checking again and closing the window twice.
        bool _checking;

        async Task CheckPassword() {
            // Without a handler the window closes with no DialogResult, so ShowDialog returns
            // false to the caller.
            if (ProcessPasswordHandler == null) {
                Close();
                return;
            }
            if (_checking) {
                return;
            }
            _checking = true;
            if (await InvokeProcessPasswordHandler()) {
                // Cancel may have closed the window while the handler ran.
                if (!IsVisible) {
                    return;
                }
                DialogResult = true;
                Close();
            } else {
                // Cleared only on failure, so the user can retry, while a success keeps further
                // checks blocked until the window closes.
                _checking = false;
                SetErrorMessage(CUI.GetLang("L_PdfTab_Pwd_Error"));
            }
        }

        private async void okBtn_Click(object sender, RoutedEventArgs e)
        {
           await CheckPassword();
        }

        private void cancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private async void passwordBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key triggers a check; other keys reach the box normally.
            if (e.Key == Key.Return)
                await CheckPassword();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Focusing the box on load lets the user type the password at once.
            passwordBox.Focus();
        }
    }
}
