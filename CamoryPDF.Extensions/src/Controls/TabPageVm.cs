using CamoryPDF.Extensions.Plugs;
using CamoryUI;
using System.Windows.Media.Imaging;

namespace CamoryPDF.Extensions.Controls
{
    /// <summary>
    /// Base of a tab page's view model: the arguments it was opened with, its plug, loading, and
    /// the file commands the main window sends to the selected page.
    /// </summary>
    public class TabPageVm : UIVm
    {
        #region 字段
        private bool _hasContentChanged;
        private bool _loadError;
        private string _errorMessage;
        private bool _canUndo;
        private bool _canRedo;
        #endregion

        #region 属性
        public string[] Args { get; set; }

        public IPagePlug PagePlug { get; set; }

        public RibbonControlDataContext RibbonControlDataContext { get; } = new RibbonControlDataContext();

        public bool HasContentChanged
        {
            get => _hasContentChanged;
            set => SetValue(ref _hasContentChanged, value);
        }

        public bool LoadError
        {
            get => _loadError;
            set => SetValue(ref _loadError, value);
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            set => SetValue(ref _errorMessage, value);
        }

        public bool CanUndo
        {
            get => _canUndo;
            set => SetValue(ref _canUndo, value);
        }

        public bool CanRedo
        {
            get => _canRedo;
            set => SetValue(ref _canRedo, value);
        }
        #endregion

        #region 方法
        /// <summary>
        /// Opens Args; false when the page could not load them.
        /// </summary>
        public bool Load()
        {
            return LoadCore();
        }

        /// <summary>
        /// Releases what Load opened, when the tab closes.
        /// </summary>
        public void Unload()
        {
            UnloadCore();
        }

        protected virtual bool LoadCore()
        {
            return true;
        }

        protected virtual void UnloadCore()
        {
        }

        /// <summary>
        /// The tab's preview; none by default.
        /// </summary>
        public virtual BitmapSource GetPreviewImage()
        {
            return null;
        }

        // A page that edits nothing has nothing to save, undo or print.
        public virtual bool Save()
        {
            return false;
        }

        public virtual void SaveAs()
        {
        }

        public virtual void Undo()
        {
        }

        public virtual void Redo()
        {
        }

        public virtual void Print()
        {
        }
        #endregion
    }
}
