/*
 * Base of the view models. SetValue stores a property's value and raises PropertyChanged only on a
 * real change. EnsureCommand builds one RelayCommand per calling member name and returns that same
 * instance on later calls.
 */
using CamoryUI.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace CamoryUI
{
    /// <summary>
    /// Base of the view models: change notification, and commands made once per property.
    /// </summary>
    public class UIVm : INotifyPropertyChanged
    {
        #region 字段
        /// <summary>
        /// Keyed by the name of the member that asked, so a command getter returns the same object
        /// on every read.
        /// </summary>
        private readonly Dictionary<string, ICommand> _commands = new Dictionary<string, ICommand>();
        #endregion

        #region 属性
        /// <summary>
        /// Uses a fresh DependencyObject, so this is true only inside a XAML designer.
        /// </summary>
        public static bool IsInDesignMode => DesignerProperties.GetIsInDesignMode(new DependencyObject());
        #endregion

        #region 事件
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region 方法
        /// <summary>
        /// Stores the value and notifies when it differs; onChanged gets the new and the old value.
        /// </summary>
        protected bool SetValue<T>(ref T field, T value, Action<T, T> onChanged = null, [CallerMemberName] string propertyName = null)
        {
            // Uses default equality: equal strings or equal struct contents count as no change,
            // and so does null over null.
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;

            var oldValue = field;
            field = value;
            OnPropertyChanged(propertyName);
            // PropertyChanged listeners have already run, with the field set, before onChanged
            // gets the new and the old value.
            onChanged?.Invoke(value, oldValue);
            return true;
        }

        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void OnPropertiesChanged(params string[] propertyNames)
        {
            foreach (var name in propertyNames)
            {
                OnPropertyChanged(name);
            }
        }

        protected ICommand EnsureCommand(Action execute, [CallerMemberName] string commandName = null)
        {
            return EnsureCommand<object>(_ => execute(), commandName);
        }

        protected ICommand EnsureCommand<T>(Action<T> execute, [CallerMemberName] string commandName = null)
        {
            // Only the first delegate given for a name is kept. A later call for that name returns
            // the stored command and ignores its own execute.
            if (!_commands.TryGetValue(commandName, out var command))
            {
                command = new RelayCommand<T>(execute);
                _commands[commandName] = command;
            }
            return command;
        }
        #endregion
    }
}
