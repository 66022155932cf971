using System.Windows.Controls;

namespace CamoryUI
{
    /// <summary>
    /// A horizontal row of ribbon buttons.
    /// </summary>
    public class RibbonPanel : StackPanel
    {
        #region 构造方法
        public RibbonPanel()
        {
            Orientation = Orientation.Horizontal;
        }
        #endregion
    }
}
