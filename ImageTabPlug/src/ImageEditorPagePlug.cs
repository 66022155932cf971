/*
 * Lets the host open image files as tabs. CanOpenFile and LoadPage both read the path from the
 * first argument through TryGetPath. CanOpenFile also checks that path's extension against
 * SupportedFileInfos. CreatePageID keys each page by that path. LoadPage builds an ImageEditorPage
 * titled with the bare file name, and IsMyPage recognizes such pages by their exact type. The
 * plugin keeps no state of its own, and Init does nothing.
 */
using CamoryPDF.Extensions.Controls;
using CamoryPDF.Extensions.Plugs;
using CamoryUI;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace ImageTabPlug
{
    public class ImageEditorPagePlug : IPagePlug
    {
        public string Id
        {
            get
            {
                return "camory://image";
            }
        }

        /// <summary>
        /// A new array is built on every get, so each CanOpenFile call allocates one; all five
        /// extensions share the same description key.
        /// </summary>
        public SupportedFileInfo[] SupportedFileInfos
        {
            get
            {
                return new SupportedFileInfo[]
                {
                    new SupportedFileInfo()
                    {
                        FileExtension=".jpg",
                        Desc="L_ImageTab_Image_Desc"
                    },
                     new SupportedFileInfo()
                    {
                        FileExtension=".jpeg",
                        Desc="L_ImageTab_Image_Desc"
                    },
                      new SupportedFileInfo()
                    {
                        FileExtension=".bmp",
                        Desc="L_ImageTab_Image_Desc"
                    },
                       new SupportedFileInfo()
                    {
                        FileExtension=".png",
                        Desc="L_ImageTab_Image_Desc"
                    },
                   new SupportedFileInfo()
                   {
                       FileExtension=".jfif",
                       Desc="L_ImageTab_Image_Desc"
                   }
                };
            }
        }

        /// <summary>
        /// No shortcut keys are declared; the property is null rather than an empty array.
        /// </summary>
        public ShortcutsKeyInfo[] ShortcutsKeyInfos { get; } = null;

        public void Init()
        {

        }

        /// <summary>
        /// Only the first argument counts: a null or empty array, or a first element that is null,
        /// empty or whitespace such as " ", yields false with path left null.
        /// </summary>
        private bool TryGetPath(string[] args, out string path)
        {
            path = null;

            if (args == null || args.Length == 0 || string.IsNullOrWhiteSpace(args[0]))
                return false;

            path = args[0];
            return true;
        }

        public bool CanOpenFile(string[] args)
        {
            if (!TryGetPath(args, out var path))
                return false;

            foreach (var info in SupportedFileInfos)
            {
                // The test is a case-insensitive suffix match, so "C:\pics\Cat.JPG" matches ".jpg"
                // but "photo.jpg.bak" matches nothing.
                if (path.EndsWith(info.FileExtension, StringComparison.OrdinalIgnoreCase))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike TryGetPath, args is not checked for null here; an empty array gives a fresh GUID,
        /// so each call differs, while the same path always gives the same id, e.g.
        /// "file_C:\a.png".
        /// </summary>
        public string CreatePageID(string[] args)
        {
            if (args.Length == 0)
                return Guid.NewGuid().ToString();
            return "file_" + args[0];
        }

        public string GetIconPath(string[] args)
        {
            // Every page gets the same embedded icon, whatever args holds.
            return $"pack://application:,,,/{nameof(ImageTabPlug)};component/Resources/image.png";
        }

        public ResourceDictionary GetLangRes(string name)
        {
            // The name selects which XAML dictionary under Langs is loaded.
            return CUI.LoadXaml<ResourceDictionary>($"/{nameof(ImageTabPlug)};component/Langs/{name}.xaml");
        }

        public TabPage LoadPage(string[] args)
        {
            // Only a missing path is rejected here; the extension is not rechecked, so any
            // non-blank first argument produces a page.
            if (!TryGetPath(args, out var path))
                throw new ArgumentException();
            // Strips the directory, e.g. "C:\pics\cat.png" becomes "cat.png".
            string filename = System.IO.Path.GetFileName(path);
            var page = new ImageEditorPage()
            {
                Title = filename
            };
            return page;
        }

        public bool IsMyPage(Page page)
        {
            if (page == null)
                return false;
            // Exact type comparison, so pages derived from ImageEditorPage are not claimed.
            return page.GetType() == typeof(ImageEditorPage);
        }
    }
}
