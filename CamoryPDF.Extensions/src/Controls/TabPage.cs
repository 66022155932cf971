using CamoryPDF.Extensions.Plugs;
using System;
using System.Windows.Controls;

namespace CamoryPDF.Extensions.Controls
{
    /// <summary>
    /// A page shown in a tab of the main window, with its view model.
    /// </summary>
    public class TabPage : Page
    {
        #region 属性
        public TabPageVm PageVm { get; set; }
        #endregion

        #region 方法
        /// <summary>
        /// Gives the page a plug's LoadPage returned its view model, the page type's name plus "Vm"
        /// (ImageEditorPage, ImageEditorPageVm), and loads args into it. False when they did not load.
        /// </summary>
        public bool LoadPageVm(IPagePlug pagePlug, string[] args)
        {
            var pageType = GetType();
            var vmType = pageType.Assembly.GetType(pageType.FullName + "Vm", true);
            var vm = (TabPageVm)Activator.CreateInstance(vmType);
            vm.Args = args;
            vm.PagePlug = pagePlug;
            DataContext = vm;
            PageVm = vm;
            return vm.Load();
        }
        #endregion
    }
}
