// Stand-in for HandyControl's Interactivity Behavior<T> (HandyControl is not served): a piece of
// behaviour attached to one element, told when it is attached and detached.
using System;
using System.Windows;

namespace HandyControl.Interactivity
{
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject
    {
        #region 属性
        public T AssociatedObject { get; private set; }
        #endregion

        #region 方法
        public void Attach(DependencyObject dependencyObject)
        {
            if (AssociatedObject != null)
            {
                throw new InvalidOperationException("The behavior is already attached.");
            }
            AssociatedObject = (T)dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            if (AssociatedObject == null)
            {
                return;
            }
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
        #endregion
    }
}
