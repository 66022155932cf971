// Stand-in for the Torlavex SDK's view-model base: change notification.
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Torlavex.UI.Mvvm
{
    public class BindableBase : INotifyPropertyChanged
    {
        #region 属性
        public bool IsInDesignMode => DesignerProperties.GetIsInDesignMode(new DependencyObject());
        #endregion

        #region 事件
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region 方法
        /// <summary>
        /// Stores the value and notifies when it differs.
        /// </summary>
        public bool SetValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;

            field = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        public void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
