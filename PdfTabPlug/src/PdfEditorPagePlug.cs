/*
 * Adds PDF support to the tab host: it identifies itself with a fixed Id, claims the .pdf
 * extension, and creates PdfEditorPage tabs. One helper parses the open arguments as a path
 * followed by an optional password. CanOpenFile and LoadPage both rely on that helper, so
 * arguments accepted by one pass the argument check in the other. IsMyPage lets the host recognise
 * tabs created here.
 */
using CamoryPDF.Extensions.Controls;
using CamoryPDF.Extensions.Plugs;
using CamoryUI;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Page = System.Windows.Controls.Page;

namespace PdfTabPlug
{
    public class PdfEditorPagePlug : IPagePlug
    {
        public string Id
        {
            get { return "camory://pdf"; }
        }

        public SupportedFileInfo[] SupportedFileInfos
        {
            get
            {
                return new SupportedFileInfo[]
                {
                    new SupportedFileInfo()
                    {
                        FileExtension = ".pdf",
                        Desc = "L_PdfTab_Pdf_Desc"
                    }
                };
            }
        }

        public ShortcutsKeyInfo[] ShortcutsKeyInfos { get; }

        public void Init()
        {
        }

        /// <summary>
        /// Reads args[0] as the path and args[1], if present, as the password; any later entries
        /// are ignored. A null array, an empty array or a blank first argument returns false with
        /// both outputs null.
        /// </summary>
        private bool TryGetPathAndPassword(string[] args, out string path, out string password)
        {
            path = null;
            password = null;

            if (args == null || args.Length == 0 || string.IsNullOrWhiteSpace(args[0]))
            {
                return false;
            }

            path = args[0];

            if (args.Length > 1)
            {
                password = args[1];
            }

            return true;
        }

        public bool CanOpenFile(string[] args)
        {
            if (!TryGetPathAndPassword(args, out var path, out _))
            {
                return false;
            }

            foreach (var item in SupportedFileInfos)
            {
                // Suffix match that ignores case: "Report.PDF" is accepted, "notes.pdfx" is not.
                if (path.EndsWith(item.FileExtension, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With no arguments, a fresh GUID keeps each blank tab distinct. Otherwise the id is
        /// "file_" plus the raw path, so the same path string gives the same id, while the same
        /// file spelled differently gives another.
        /// </summary>
        public string CreatePageID(string[] args)
        {
            if (args.Length == 0)
            {
                return Guid.NewGuid().ToString();
            }
            return $"file_{args[0]}";
        }

        public string GetIconPath(string[] args)
        {
            return "pack://application:,,,/PdfTabPlug;component/Resources/pdf.ico";
        }

        public ResourceDictionary GetLangRes(string name)
        {
            return CUI.LoadXaml<ResourceDictionary>($"/PdfTabPlug;component/Langs/{name}.xaml");
        }

        public TabPage LoadPage(string[] args)
        {
            // Rejects the same arguments CanOpenFile rejects, but throws instead of returning
            // false.
            if (!TryGetPathAndPassword(args, out var pdfPath, out _))
            {
                throw new ArgumentException();
            }

            // Only the file name becomes the title; for example "docs/a.pdf" gives "a.pdf".
            var title = Path.GetFileName(pdfPath);
            return new PdfEditorPage()
            {
                Title = title,
            };
        }

        public bool IsMyPage(Page page)
        {
            if (page == null)
            {
                return false;
            }
            // Exact type comparison, so a page derived from PdfEditorPage is not claimed.
            return page.GetType() == typeof(PdfEditorPage);
        }
    }
}
