// Stand-in for HandyControl's FunctionEventArgs<T> (HandyControl is not served): event data carrying
// one value, as the colour picker's Confirmed event hands it on.
using System.Windows;

namespace HandyControl.Data
{
    public class FunctionEventArgs<T> : RoutedEventArgs
    {
        #region 属性
        public T Info { get; set; }
        #endregion

        #region 构造方法
        public FunctionEventArgs(T info)
        {
            Info = info;
        }
        #endregion
    }
}
