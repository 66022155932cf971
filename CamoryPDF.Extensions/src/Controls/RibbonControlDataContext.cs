using CamoryUI;
using System.Collections.ObjectModel;
using TorlaVex.Tool.Enums;

namespace CamoryPDF.Extensions.Controls
{
    /// <summary>
    /// The ribbon tabs of one page, which the main window shows while that page is selected.
    /// </summary>
    public class RibbonControlDataContext
    {
        #region 属性
        public ObservableCollection<RibbonItem> Items { get; } = new ObservableCollection<RibbonItem>();
        #endregion

        #region 方法
        /// <summary>
        /// The header is the language text of key, as the main window lists it.
        /// </summary>
        public void AddRibbonItem(string key, object control, MainToolType toolType)
        {
            Items.Add(new RibbonItem()
            {
                Header = key.GetLang(),
                Content = control,
                ToolType = toolType
            });
        }
        #endregion
    }
}
