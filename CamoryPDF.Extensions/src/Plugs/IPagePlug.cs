using CamoryPDF.Extensions.Controls;
using System.Windows;
using System.Windows.Controls;

namespace CamoryPDF.Extensions.Plugs
{
    /// <summary>
    /// A tab plug-in: which files it opens and the page it shows them in.
    /// </summary>
    public interface IPagePlug
    {
        string Id { get; }

        SupportedFileInfo[] SupportedFileInfos { get; }

        ShortcutsKeyInfo[] ShortcutsKeyInfos { get; }

        void Init();

        bool CanOpenFile(string[] args);

        // params: a page's view model asks with a single new path.
        string CreatePageID(params string[] args);

        string GetIconPath(string[] args);

        ResourceDictionary GetLangRes(string name);

        TabPage LoadPage(string[] args);

        bool IsMyPage(Page page);
    }
}
