using CamoryPDF.Extensions.Controls;
using CamoryUI;

namespace CamoryPDF.ViewModels
{
    /// <summary>
    /// One tab: the page it shows and the id its plug made for it (the same file gives the same id).
    /// </summary>
    public class TabItemVm : UIVm
    {
        #region 字段
        private string _id;
        #endregion

        #region 属性
        public string Id
        {
            get => _id;
            set => SetValue(ref _id, value);
        }

        public TabPage Page { get; set; }
        #endregion
    }
}
