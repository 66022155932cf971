// Stand-in for HandyControl's ControlCommands (HandyControl is not served): the routed command that
// closes the Dialog holding the element that raises it.
using System.Windows.Input;

namespace HandyControl.Interactivity
{
    public static class ControlCommands
    {
        #region 属性
        public static RoutedCommand Close { get; } = new RoutedCommand(nameof(Close), typeof(ControlCommands));
        #endregion
    }
}
