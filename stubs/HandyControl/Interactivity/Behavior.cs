// Stand-in for HandyControl's Interactivity Behavior<T> (HandyControl is not served): a piece of
// behaviour attached to one element, told when it is attached and detached. No XAML here attaches
// one, so the interaction framework that would call the attach and detach is not rebuilt.
using System.Windows;

namespace HandyControl.Interactivity
{
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject
    {
        #region 属性
        public T AssociatedObject { get; }
        #endregion

        #region 方法
        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
        #endregion
    }
}
