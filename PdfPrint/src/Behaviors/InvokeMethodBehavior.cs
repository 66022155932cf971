/*
 * Exposes a public method of the element this behavior is attached to as a bindable Action, so a
 * view model holding that Action can call the method without a reference to the element. On
 * attach, the Action property is set to a delegate that looks up MethodName by reflection on the
 * element's runtime type and invokes it with the bound parameters. On detach, the property is
 * reset to null. All three dependency properties bind two-way by default, so the delegate flows
 * back to the bound view model property.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using HandyControl.Interactivity;

namespace PdfPrint.Behaviors
{
    internal class InvokeMethodBehavior : Behavior<DependencyObject>
    {
        #region dependency property

        /// <summary>
        /// Plain CLR property, not a dependency property, so it is set as a literal in markup and
        /// cannot be bound.
        /// </summary>
        public string MethodName { get; set; }

        public Action Action
        {
            get { return (Action)GetValue(ActionProperty); }
            set { SetValue(ActionProperty, value); }
        }

        /// <summary>
        /// Two-way by default, so the delegate assigned in OnAttached is pushed back to the bound
        /// source without the binding declaring Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty ActionProperty =
            DependencyProperty.Register(
                "Action",
                typeof(Action),
                typeof(InvokeMethodBehavior),
                new FrameworkPropertyMetadata((object)null) { BindsTwoWayByDefault = true }
            );

        public object[] ActionParameters
        {
            get { return (object[])GetValue(ActionParametersProperty); }
            set { SetValue(ActionParametersProperty, value); }
        }

        public static readonly DependencyProperty ActionParametersProperty =
            DependencyProperty.Register(
                "ActionParameters",
                typeof(object[]),
                typeof(InvokeMethodBehavior),
                new FrameworkPropertyMetadata((object)null) { BindsTwoWayByDefault = true }
            );

        public object ActionParameter
        {
            get { return GetValue(ActionParameterProperty); }
            set { SetValue(ActionParameterProperty, value); }
        }

        public static readonly DependencyProperty ActionParameterProperty =
            DependencyProperty.Register(
                "ActionParameter",
                typeof(object),
                typeof(InvokeMethodBehavior),
                new FrameworkPropertyMetadata((object)null) { BindsTwoWayByDefault = true }
            );
        #endregion

        //注册方法到Action
        protected override void OnAttached()
        {
            Action = new Action(InvokeMethod);
            base.OnAttached();
        }
        //重置Action
        protected override void OnDetaching()
        {
            Action = null;
            base.OnDetaching();
        }
        /// <summary>
        /// 反射执行方法，传有参数就代参数，有值参数优先
        /// </summary>
        private void InvokeMethod()
        {
            try
            {
                if (string.IsNullOrEmpty(MethodName))
                {
                    Trace.TraceError("MethodName can not be null or empty.");
                    return;
                }

                // GetMethod searches public methods by name only. If none matches, mi is null and
                // the Invoke below throws. If several overloads share the name, GetMethod itself
                // throws. Either way the catch only traces the error.
                MethodInfo mi = AssociatedObject.GetType().GetMethod(MethodName);
                // A non-null ActionParameters array wins over ActionParameter. With neither set,
                // the method is invoked with no arguments.
                if (ActionParameters != null)
                {
                    mi.Invoke(AssociatedObject, ActionParameters);
                }
                else if (ActionParameter != null)
                {
                    mi.Invoke(AssociatedObject, new object[] { ActionParameter });
                }
                else
                {
                    mi.Invoke(AssociatedObject, null);
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error occured while executing InvokeMethod,MethodName:" + MethodName + ".");
                Trace.TraceError(ex.Message);
            }
        }
    }
}
