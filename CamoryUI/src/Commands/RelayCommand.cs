/*
 * Wraps a delegate as a WPF command that can always run, converting the command parameter to the
 * delegate's type before calling it.
 */
using System;
using System.Windows.Input;

namespace CamoryUI.Commands
{
    /// <summary>
    /// A command that runs a delegate with its parameter converted to T.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        #region 字段
        private readonly Action<T> _execute;
        #endregion

        #region 事件
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }
        #endregion

        #region 构造方法
        public RelayCommand(Action<T> execute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }
        #endregion

        #region 方法
        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter)
        {
            if (parameter is T value)
            {
                _execute(value);
            }
            else if (parameter is IConvertible && typeof(IConvertible).IsAssignableFrom(typeof(T)) && !typeof(T).IsEnum)
            {
                // A value such as the string "3" for an int T goes through Convert.ChangeType.
                // Enums are kept out of this branch because ChangeType cannot produce one.
                _execute((T)Convert.ChangeType(parameter, typeof(T)));
            }
            else if (parameter is string text && typeof(T).IsEnum)
            {
                // An enum T takes a member name, such as a XAML CommandParameter string. An
                // unknown name throws.
                _execute((T)Enum.Parse(typeof(T), text));
            }
            else
            {
                // Null, or a parameter that fits no branch, runs the delegate with T's default
                // value, such as 0 or null.
                _execute(default);
            }
        }
        #endregion
    }
}
