// Stand-in for SharpShell's context-menu server. Explorer (the host) hands the extension the selected
// paths (IShellExtInit.Initialize) and asks for its menu (IContextMenu.QueryContextMenu); here a host
// program makes those two calls itself and gets the WinForms menu back instead of a native one.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SharpShell.SharpContextMenu
{
    public abstract class SharpContextMenu
    {
        #region 属性
        /// <summary>
        /// The paths of the items selected in the host.
        /// </summary>
        protected IEnumerable<string> SelectedItemPaths { get; private set; } = Enumerable.Empty<string>();
        #endregion

        #region 方法
        /// <summary>
        /// The host hands over the selection.
        /// </summary>
        public void Initialize(IEnumerable<string> selectedItemPaths)
        {
            SelectedItemPaths = selectedItemPaths.ToList();
        }

        /// <summary>
        /// The host asks for the menu: null when the extension shows none for the selection.
        /// </summary>
        public ContextMenuStrip QueryContextMenu()
        {
            return CanShowMenu() ? CreateMenu() : null;
        }

        protected abstract bool CanShowMenu();

        protected abstract ContextMenuStrip CreateMenu();
        #endregion
    }
}
