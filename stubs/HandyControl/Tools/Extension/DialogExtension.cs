// Stand-in for HandyControl's dialog extensions (HandyControl is not served): configure the dialog's
// view model and wait for its result.
using System;
using System.Threading.Tasks;
using System.Windows;
using HandyControl.Controls;

namespace HandyControl.Tools.Extension
{
    public interface IDialogResultable<T>
    {
        T Result { get; set; }

        Action CloseAction { get; set; }
    }

    public static class DialogExtension
    {
        /// <summary>
        /// Runs configure on the view model that is the DataContext of the dialog's content.
        /// </summary>
        public static Dialog Initialize<TViewModel>(this Dialog dialog, Action<TViewModel> configure)
        {
            if (dialog.Content is FrameworkElement element && element.DataContext is TViewModel vm)
            {
                configure?.Invoke(vm);
            }
            return dialog;
        }

        /// <summary>
        /// Completes with the view model's Result when it calls CloseAction, or with the default when
        /// the dialog is closed otherwise.
        /// </summary>
        public static Task<TResult> GetResultAsync<TResult>(this Dialog dialog)
        {
            var tcs = new TaskCompletionSource<TResult>();
            if (dialog.Content is FrameworkElement element && element.DataContext is IDialogResultable<TResult> vm)
            {
                vm.CloseAction = () =>
                {
                    tcs.TrySetResult(vm.Result);
                    dialog.Close();
                };
            }
            dialog.Closed += (s, e) => tcs.TrySetResult(default);
            return tcs.Task;
        }
    }
}
