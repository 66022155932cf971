/*
 * Adds a right-click menu in Windows Explorer that offers editing and format conversion for the
 * selected files, and starts an installed desktop program to do the work. CanShowMenu decides
 * first whether any menu may appear. CreateMenu then groups the selection by lowercased extension
 * and adds only the items that fit every selected file. Each item's label comes from a
 * per-language dictionary keyed by the two-letter UI language. A click resolves the program's path
 * from the registry and launches it with a command key plus the pipe-joined selected paths. Launch
 * failures end in a localized message box.
 */
using Microsoft.Win32;
using SharpShell.Attributes;
using SharpShell.SharpContextMenu;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TorlaVex.Tool.Enums;

namespace CytaNia
{
    /// <summary>
    /// COM-visible and associated with all file types, so the shell asks this extension about any
    /// file. CreateMenu and CanShowMenu do the actual filtering.
    /// </summary>
    [ComVisible(true)]
    [COMServerAssociationAttribute(AssociationType.AllFiles)]
    public class PDFConvertShell : SharpContextMenu
    {
        /// <summary>
        /// Executable base name without extension; the registry fallback lookups append ".exe" to
        /// it.
        /// </summary>
        private string EdittorExeName = "CamoryPDF";

        /// <summary>
        /// Channel key that GetPlatform maps to an uninstall registry subkey; with this value the
        /// "YS2345A" case is chosen.
        /// </summary>
        public static readonly string PackageChannel = "YS2345A";

        /// <summary>
        /// A constant false in this class.
        /// </summary>
        private bool ChannelIsGalvorio => false;
        #region Context Menu Conditions

        /// <summary>
        /// Return true if the context menu should be shown, otherwise false.
        /// </summary>
        /// <returns></returns>
        protected override bool CanShowMenu()
        {
            // Get the count of selected files
            int selectedCount = SelectedItemPaths.Count();

            // Only a single-item selection can be rejected here; multi-selections always pass and
            // are filtered later by CreateMenu.
            if (selectedCount == 1)
            {
                string filename = SelectedItemPaths.First();
                // Folders fail File.Exists, so a single selected folder still returns true.
                if (File.Exists(filename))
                {
                    // Lowercasing makes ".LNK" and ".lnk" match alike, so a single shortcut file
                    // of any casing gets no menu.
                    var ext = Path.GetExtension(filename).ToLower();
                    if (ext == ".lnk")
                    {
                        return false;
                    }
                }
            }
            // Returning true does not guarantee a visible menu: CreateMenu returns null when no
            // item fits the selection.
            return true;
        }
        /// <summary>
        /// Appends a timestamped line to a text file on the current user's desktop; any failure,
        /// such as a missing desktop folder or a locked file, is swallowed so logging can never
        /// break the menu.
        /// </summary>
        private void WriteDebugLog(string message)
        {
            try
            {
                var desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                var logPath = Path.Combine(desktop, "LantanexPDF_Shell_Debug.txt");
                // Produces a line like "[date time.milliseconds] message" followed by the platform
                // newline.
                var logEntry = string.Format("[{0:yyyy-MM-dd HH:mm:ss.fff}] {1}{2}", DateTime.Now, message, Environment.NewLine);
                File.AppendAllText(logPath, logEntry);
            }
            catch
            {
                // 忽略日志写入失败
            }
        }

        #endregion

        /// <summary>
        /// Creates the context menu. This can be a single menu item or a tree of them.
        /// </summary>
        /// <returns></returns>
        protected override ContextMenuStrip CreateMenu()
        {
            // Every msgDict lookup in the item builders depends on this fallback: any language
            // outside the eleven keys becomes "en", so the indexer never misses.
            string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            string[] supportedLanguages = new[] { "de", "en", "es", "fr", "ja", "ko", "pt", "ru", "th", "vi", "zh" };
            if (!supportedLanguages.Contains(language)) language = "en";

            // Extension groups are compared against lowercased extensions, so every entry must be
            // lowercase with a leading dot.
            string[] pdfExtensions = { ".pdf" };
            string[] wordExtensions = { ".docx", ".doc" };
            string[] excelExtensions = { ".xls", ".xlsx", ".csv" };
            string[] pptExtensions = { ".pptx", ".ppt" };
            string[] pictureExtensions = { ".jpg", ".png", ".jpeg", ".bmp" };
            string[] cadExtensions = { ".dxf", ".dwg" };
            string[] ofdExtensions = { ".ofd" };
            string[] cajExtensions = { ".caj" };
            // Union of the Word, Excel, PowerPoint, picture, OFD and CAD groups; a selection must
            // fall entirely inside it before the single-format "to PDF" checks below run.
            string[] fileExtensionToPDF = { ".docx", ".doc", ".xls", ".xlsx", ".csv", ".pptx", ".ppt", ".jpg", ".png", ".jpeg", ".bmp", ".ofd", ".dxf", ".dwg" };
            // Formats that get the edit item; a selection mixing these, such as a.pdf with b.caj,
            // still qualifies.
            string[] EditingExtensions = { ".pdf", ".caj", ".ofd" };
            // The two placeholder items are replaced by builder results before use and are added
            // only in the branches that assign them.
            var popupMenu = new ContextMenuStrip();
            var fileEditorItem = new ToolStripMenuItem();
            var pdf2OtherItem = new ToolStripMenuItem();
            // Guards the All checks below, which would return true on an empty list and add every
            // matching item.
            if (SelectedItemPaths.Count() <= 0) { return popupMenu; }
            // One entry per selected path; a file without extension contributes an empty string,
            // which matches no group and suppresses all items.
            List<string> fileExtensions = new List<string>();
            foreach (string path in SelectedItemPaths)
                fileExtensions.Add(Path.GetExtension(path).ToLower());
            // The edit item's label uses only the first extension, so a.pdf with b.caj is labeled
            // as PDF editing; clicking sends every selected path with the open-file key.
            if (fileExtensions.All(@extension => EditingExtensions.Contains(@extension)))
            {
                // Reassigns the placeholder, so the object created before is discarded.
                fileEditorItem = EditingParentItem(language, fileExtensions.FirstOrDefault());
                fileEditorItem.Click += (sender, e) => { OpenFileRunCommand(); };
                popupMenu.Items.Add(fileEditorItem);
            }
            // PDF and CAJ selections are mutually exclusive, so at most one conversion submenu is
            // built; a .pdf or .caj selection can also carry the edit item above.
            if (fileExtensions.All(@extension => pdfExtensions.Contains(@extension)))
            {
                pdf2OtherItem = CreateParentItem(language);
                popupMenu.Items.Add(pdf2OtherItem);
                // 创建PDF转格式子菜单
                var pdf2wordItem = CreatePDF2OtherItem(language, ConvertType.PDF2Word);
                // Each submenu entry wires its own click handler inside CreatePDF2OtherItem, so
                // the parent item needs none.
                var pdf2excelItem = CreatePDF2OtherItem(language, ConvertType.PDF2Excel);
                var pdf2pptItem = CreatePDF2OtherItem(language, ConvertType.PDF2Ppt);
                var pdf2imageItem = CreatePDF2OtherItem(language, ConvertType.PDF2Image);
                {

                    pdf2OtherItem.DropDownItems.Add(pdf2wordItem);
                    pdf2OtherItem.DropDownItems.Add(pdf2excelItem);
                    pdf2OtherItem.DropDownItems.Add(pdf2pptItem);
                    pdf2OtherItem.DropDownItems.Add(pdf2imageItem);
                }

            }          
            else if (fileExtensions.All(@extension => cajExtensions.Contains(@extension)))
            {
                // CAJ uses a separate parent label and five entries, including CAJ to PDF.
                pdf2OtherItem = CAJCreateParentItem(language);
                popupMenu.Items.Add(pdf2OtherItem);
                // 创建CAJ转格式子菜单
                var CAJ2PDFItem = CreateCAJ2OtherItem(language, ConvertType.CAJ2PDF);
                var CAJ2wordItem = CreateCAJ2OtherItem(language, ConvertType.CAJ2Word);
                var CAJ2excelItem = CreateCAJ2OtherItem(language, ConvertType.CAJ2Excel);
                var CAJ2pptItem = CreateCAJ2OtherItem(language, ConvertType.CAJ2Ppt);
                var CAJ2imageItem = CreateCAJ2OtherItem(language, ConvertType.CAJ2Image);

                {
                    pdf2OtherItem.DropDownItems.Add(CAJ2PDFItem);
                    pdf2OtherItem.DropDownItems.Add(CAJ2wordItem);
                    pdf2OtherItem.DropDownItems.Add(CAJ2excelItem);
                    pdf2OtherItem.DropDownItems.Add(CAJ2pptItem);
                    pdf2OtherItem.DropDownItems.Add(CAJ2imageItem);
                }
            }

            // Mixed groups fail here, for example a.docx with b.xlsx, because each inner branch
            // needs every file in one group; the union check only rules out foreign extensions
            // early.
            if (fileExtensions.All(@extension => fileExtensionToPDF.Contains(@extension)))
            {
                // The branches are exclusive, so at most one "to PDF" item is added, and its click
                // sends the matching ConvertType for all selected paths.
                if (fileExtensions.All(@extension => wordExtensions.Contains(@extension)))
                {
                    pdf2OtherItem = this.WordToPDFParentItem(language);
                    pdf2OtherItem.Click += (sender, e) => { RunCommand(ConvertType.Word2PDF); };
                    popupMenu.Items.Add(pdf2OtherItem);

                }
                else if (fileExtensions.All(@extension => excelExtensions.Contains(@extension)))
                {
                    pdf2OtherItem = this.ExcelToPDFParentItem(language);
                    pdf2OtherItem.Click += (sender, e) => { RunCommand(ConvertType.Excel2PDF); };
                    popupMenu.Items.Add(pdf2OtherItem);
                }
                else if (fileExtensions.All(@extension => pptExtensions.Contains(@extension)))
                {
                    pdf2OtherItem = this.PPTToPDFParentItem(language);
                    pdf2OtherItem.Click += (sender, e) => { RunCommand(ConvertType.Ppt2PDF); };
                    popupMenu.Items.Add(pdf2OtherItem);

                }
                else if (fileExtensions.All(@extension => pictureExtensions.Contains(@extension)))
                {
                    pdf2OtherItem = this.ImageToPDFParentItem(language);
                    pdf2OtherItem.Click += (sender, e) => { RunCommand(ConvertType.Image2PDF); };
                    popupMenu.Items.Add(pdf2OtherItem);

                }
                else if (fileExtensions.All(@extension => ofdExtensions.Contains(@extension)))
                {
                    pdf2OtherItem = this.OFDToPDFParentItem(language);
                    pdf2OtherItem.Click += (sender, e) => { RunCommand(ConvertType.Ofd2PDF); };
                    popupMenu.Items.Add(pdf2OtherItem);

                }
                else if (fileExtensions.All(@extension => cadExtensions.Contains(@extension)))
                {
                    pdf2OtherItem = this.CADoPDFParentItem(language);
                    pdf2OtherItem.Click += (sender, e) => { RunCommand(ConvertType.Cad2PDF); };
                    popupMenu.Items.Add(pdf2OtherItem);

                }
            }
            // Returning null instead of an empty strip covers selections such as .pdf mixed with
            // .docx, or unsupported extensions like .txt.
            if (popupMenu.Items.Count == 0)
            {
                return null;
            }
            return popupMenu;
        }
        /// <summary>
        /// Builds the parent item for the PDF conversion submenu; the indexer throws
        /// KeyNotFoundException for a language that is not one of the eleven keys, which CreateMenu
        /// prevents.
        /// </summary>
        private ToolStripMenuItem CreateParentItem(string language)
        {
            var msgDict = new Dictionary<string, string>
            {
                { "de", "PDF-Konvertierung"},

                { "en", "PDF Convert"},

                { "es", "Convertir PDF"},

                { "fr", "Conversion PDF"},

                { "ja", "PDF変換"},

                { "ko", "PDF 변환"},

                { "pt", "Converter PDF"},

                { "ru", "Преобразование PDF"},

                { "th", "แปลง PDF"},

                { "vi", "Chuyển đổi PDF"},

                { "zh", "PDF格式转换"}
            };

            // Carries no click handler; its children in DropDownItems start the conversions.
            return new ToolStripMenuItem
            {
                Text = msgDict[language],
                Image = Properties.Resource.easyicon
            };
        }
        /// <summary>
        /// Builds the edit item for a lowercased extension; an extension outside the three cases
        /// leaves the type empty, giving a label such as " edit".
        /// </summary>
        private ToolStripMenuItem EditingParentItem(string language, string targetType)
        {
            string ConverToType = string.Empty;
            // Matching is exact, so the caller must pass a lowercased extension with its dot, as
            // CreateMenu does.
            switch (targetType)
            {
                // 根据目标类型设置菜单文本
                case ".pdf":
                    ConverToType = "PDF";
                    break;
                case ".caj":
                    ConverToType = "CAJ";
                    break;
                case ".ofd":
                    ConverToType = "OFD";

                    break;
                default:
                    break;
            }
            // Word order differs by language, for example "PDF edit" in English and "Editar PDF"
            // in Spanish.
            var msgDict = new Dictionary<string, string>
            {
                { "de", $"{ConverToType} bearbeiten"},

                { "en", $"{ConverToType} edit"},

                { "es", $"Editar {ConverToType}"},

                { "fr", $"Éditer {ConverToType}"},

                { "ja", $"{ConverToType}編集"},

                { "ko", $"{ConverToType} 편집"},

                { "pt", $"Editar {ConverToType}"},

                { "ru", $"Редактировать {ConverToType}"},

                { "th", $"แก้ไข {ConverToType}"},

                { "vi", $"Chỉnh sửa {ConverToType}"},

                { "zh", $"{ConverToType}编辑"}
            };
            return new ToolStripMenuItem
            {
                Text = msgDict[language],
                Image = Properties.Resource.easyicon
            };
        }

        /// <summary>
        /// Same pattern as CreateParentItem but labeled for the CAJ conversion submenu.
        /// </summary>
        private ToolStripMenuItem CAJCreateParentItem(string language)
        {
            var msgDict = new Dictionary<string, string>
            {
                { "de", "CAJ-Konvertierung"},

                { "en", "CAJ Convert"},

                { "es", "Convertir CAJ"},

                { "fr", "Conversion CAJ"},

                { "ja", "CAJ変換"},

                { "ko", "CAJ 변환"},

                { "pt", "Converter CAJ"},

                { "ru", "Преобразование CAJ"},

                { "th", "แปลง CAJ"},

                { "vi", "Chuyển đổi CAJ"},

                { "zh", "CAJ格式转换"}
            };

            return new ToolStripMenuItem
            {
                Text = msgDict[language],
                Image = Properties.Resource.easyicon
            };
        }
        /// <summary>
        /// Builds the single Word to PDF item; CreateMenu attaches its click handler, not this
        /// method.
        /// </summary>
        private ToolStripMenuItem WordToPDFParentItem(string language)
        {
            var msgDict = new Dictionary<string, string>
            {
                { "de", "Word in PDF konvertieren"},

                { "en", "Convert Word to PDF"},

                { "es", "Convertir Word a PDF"},

                { "fr", "Convertir Word en PDF"},

                { "ja", "WordをPDFに変換"},

                { "ko", "Word를 PDF로 변환"},

                { "pt", "Converter Word para PDF"},

                { "ru", "Конвертировать Word в PDF"},

                { "th", "แปลง Word เป็น PDF"},

                { "vi", "Chuyển Word sang PDF"},

                { "zh", "Word转PDF"}
            };
            return new ToolStripMenuItem
            {
                Text = msgDict[language],
                Image = Properties.Resource.easyicon
            };
        }
        /// <summary>
        /// Same pattern as WordToPDFParentItem, for spreadsheet and CSV files; the click handler is
        /// attached by CreateMenu.
        /// </summary>
        private ToolStripMenuItem ExcelToPDFParentItem(string language)
        {
            var msgDict = new Dictionary<string, string>
            {
                { "de", "Excel in PDF konvertieren"},

                { "en", "Convert Excel to PDF"},

                { "es", "Convertir Excel a PDF"},

                { "fr", "Convertir Excel en PDF"},

                { "ja", "ExcelをPDFに変換"},

                { "ko", "Excel를 PDF로 변환"},

                { "pt", "Converter Excel para PDF"},

                { "ru", "Конвертировать Excel в PDF"},

                { "th", "แปลง Excel เป็น PDF"},

                { "vi", "Chuyển Excel sang PDF"},

                { "zh", "Excel转PDF"}
            };
            return new ToolStripMenuItem
            {
                Text = msgDict[language],
                Image = Properties.Resource.easyicon
            };
        }
        /// <summary>
        /// Same pattern, labeled for PowerPoint files.
        /// </summary>
        private ToolStripMenuItem PPTToPDFParentItem(string language)
        {
            var msgDict = new Dictionary<string, string>
            {
                { "de", "PPT in PDF konvertieren"},

                { "en", "Convert PPT to PDF"},

                { "es", "Convertir PPT a PDF"},

                { "fr", "Convertir PPT en PDF"},

                { "ja", "PPTをPDFに変換"},

                { "ko", "PPT를 PDF로 변환"},

                { "pt", "Converter PPT para PDF"},

                { "ru", "Конвертировать PPT в PDF"},

                { "th", "แปลง PPT เป็น PDF"},

                { "vi", "Chuyển PPT sang PDF"},

                { "zh", "PPT转PDF"}
            };
            return new ToolStripMenuItem
            {
                Text = msgDict[language],
                Image = Properties.Resource.easyicon
            };
        }
        /// <summary>
        /// Same pattern, labeled for picture files.
        /// </summary>
        private ToolStripMenuItem ImageToPDFParentItem(string language)
        {
            var msgDict = new Dictionary<string, string>
            {
                { "de", "Bild in PDF konvertieren"},

                { "en", "Convert image to PDF"},

                { "es", "Convertir imagen a PDF"},

                { "fr", "Convertir image en PDF"},

                { "ja", "画像をPDFに変換"},

                { "ko", "이미지를 PDF로 변환"},

                { "pt", "Converter imagem para PDF"},

                { "ru", "Конвертировать изображение в PDF"},

                { "th", "แปลงรูปภาพเป็น PDF"},

                { "vi", "Chuyển ảnh sang PDF"},

                { "zh", "图片转PDF"}
            };
            return new ToolStripMenuItem
            {
                Text = msgDict[language],
                Image = Properties.Resource.easyicon
            };
        }
        /// <summary>
        /// Same pattern, labeled for OFD files.
        /// </summary>
        private ToolStripMenuItem OFDToPDFParentItem(string language)
        {
            var msgDict = new Dictionary<string, string>
            {
                { "de", "OFD in PDF konvertieren"},

                { "en", "Convert OFD to PDF"},

                { "es", "Convertir OFD a PDF"},

                { "fr", "Convertir OFD en PDF"},

                { "ja", "OFDをPDFに変換"},

                { "ko", "OFD를 PDF로 변환"},

                { "pt", "Converter OFD para PDF"},

                { "ru", "Конвертировать OFD в PDF"},

                { "th", "แปลง OFD เป็น PDF"},

                { "vi", "Chuyển OFD sang PDF"},

                { "zh", "OFD转PDF"}
            };
            return new ToolStripMenuItem
            {
                Text = msgDict[language],
                Image = Properties.Resource.easyicon
            };
        }
        /// <summary>
        /// Same pattern, labeled for DXF and DWG files.
        /// </summary>
        private ToolStripMenuItem CADoPDFParentItem(string language)
        {
            var msgDict = new Dictionary<string, string>
            {
                { "de", "CAD in PDF konvertieren"},

                { "en", "Convert CAD to PDF"},

                { "es", "Convertir CAD a PDF"},

                { "fr", "Convertir CAD en PDF"},

                { "ja", "CADをPDFに変換"},

                { "ko", "CAD를 PDF로 변환"},

                { "pt", "Converter CAD para PDF"},

                { "ru", "Конвертировать CAD в PDF"},

                { "th", "แปลง CAD เป็น PDF"},

                { "vi", "Chuyển CAD sang PDF"},

                { "zh", "CAD转PDF"}
            };
            return new ToolStripMenuItem
            {
                Text = msgDict[language],
                Image = Properties.Resource.easyicon
            };
        }
        /// <summary>
        /// Builds one PDF conversion submenu entry with its own label, icon and click handler.
        /// </summary>
        private ToolStripMenuItem CreatePDF2OtherItem(string language, ConvertType targetType)
        {
            string ConverToType = string.Empty;
            // A value outside the four PDF cases leaves the label type empty, for example "PDF to
            // ".
            switch (targetType)
            {
                // 根据目标类型设置菜单文本
                case ConvertType.PDF2Word:
                    ConverToType = "Word";
                    break;
                case ConvertType.PDF2Ppt:
                    ConverToType = "PPT";
                    break;
                case ConvertType.PDF2Excel:
                    ConverToType = "Excel";
                    break;
                case ConvertType.PDF2Image:
                    ConverToType = "Image";
                    break;
            }
            var msgDict = new Dictionary<string, string>
            {
                { "de", $"PDF to {ConverToType}"},

                { "en", $"PDF to {ConverToType}"},

                { "es", $"PDF a {ConverToType}"},

                { "fr", $"PDF vers {ConverToType}"},

                { "ja", $"{ConverToType}へのPDF"},

                { "ko", $"PDF를 {ConverToType}으로"},

                { "pt", $"PDF para {ConverToType}"},

                { "ru", $"PDF в {ConverToType}"},

                { "th", $"PDF ถึง {ConverToType}"},

                { "vi", $"PDF sang {ConverToType}"},

                { "zh", $"PDF转换为{ConverToType}"}
            };
            // Default icon; the switch below overwrites it in every case.
            Image otherimage = Properties.Resource.ic_word;
            switch (targetType)
            {
                // 根据目标类型设置菜单图标
                case ConvertType.PDF2Word:
                    otherimage = Properties.Resource.ic_word;
                    break;
                case ConvertType.PDF2Excel:
                    otherimage = Properties.Resource.ic_excel;
                    break;
                case ConvertType.PDF2Ppt:
                    otherimage = Properties.Resource.ic_ppt;
                    break;
                case ConvertType.PDF2Image:
                    otherimage = Properties.Resource.ic_picture;
                    break;
                default:
                    otherimage = Properties.Resource.ic_word;
                    // Changes the value the click handler captures, so any value outside the four
                    // cases launches with PDF2Word.
                    targetType = ConvertType.PDF2Word;
                    break;
            }
            var pdf2OtherItem = new ToolStripMenuItem
            {
                Text = msgDict[language],
                Image = otherimage
            };
            // The lambda captures targetType after the switch, so it uses the possibly reset
            // value.
            pdf2OtherItem.Click += (sender, e) => { RunCommand(targetType); };
            return pdf2OtherItem;
        }
        /// <summary>
        /// Builds one CAJ submenu entry; it mirrors CreatePDF2OtherItem with five CAJ targets.
        /// </summary>
        private ToolStripMenuItem CreateCAJ2OtherItem(string language, ConvertType targetType)
        {
            string ConverToType = string.Empty;
            switch (targetType)
            {
                // 根据目标类型设置菜单文本
                case ConvertType.CAJ2PDF:
                    ConverToType = "PDF";
                    break;
                case ConvertType.CAJ2Word:
                    ConverToType = "Word";
                    break;
                case ConvertType.CAJ2Excel:
                    ConverToType = "Excel";
                    break;
                case ConvertType.CAJ2Ppt:
                    ConverToType = "PPT";
                    break;
                case ConvertType.CAJ2Image:
                    ConverToType = "Image";
                    break;
            }
            var msgDict = new Dictionary<string, string>
            {
                { "de", $"CAJ to {ConverToType}"},

                { "en", $"CAJ to {ConverToType}"},

                { "es", $"CAJ a {ConverToType}"},

                { "fr", $"CAJ vers {ConverToType}"},

                { "ja", $"{ConverToType}へのCAJ"},

                { "ko", $"CAJ를 {ConverToType}으로"},

                { "pt", $"CAJ para {ConverToType}"},

                { "ru", $"CAJ в {ConverToType}"},

                { "th", $"CAJ ถึง {ConverToType}"},

                { "vi", $"CAJ sang {ConverToType}"},

                { "zh", $"CAJ转换为{ConverToType}"}
            };
            Image otherimage = Properties.Resource.ic_word;
            // CAJ2PDF shares the Word icon through the case fall-through.
            switch (targetType)
            {
                // 根据目标类型设置菜单图标
                case ConvertType.CAJ2PDF:
                case ConvertType.CAJ2Word:
                    otherimage = Properties.Resource.ic_word;
                    break;
                case ConvertType.CAJ2Excel:
                    otherimage = Properties.Resource.ic_excel;
                    break;
                case ConvertType.CAJ2Ppt:
                    otherimage = Properties.Resource.ic_ppt;
                    break;
                case ConvertType.CAJ2Image:
                    otherimage = Properties.Resource.ic_picture;
                    break;
                default:
                    otherimage = Properties.Resource.ic_word;
                    // For values outside the five CAJ cases the captured command becomes PDF2Word.
                    targetType = ConvertType.PDF2Word;
                    break;
            }
            var pdf2OtherItem = new ToolStripMenuItem
            {
                Text = msgDict[language],
                Image = otherimage
            };
            pdf2OtherItem.Click += (sender, e) => { RunCommand(targetType); };
            return pdf2OtherItem;
        }
        /// <summary>
        /// Builds a "to PDF" item with its own click handler: the Caj2PDF value gets the CAJ label
        /// and the picture-convert icon, and every other value gets the Word label and the
        /// Word-convert icon.
        /// </summary>
        private ToolStripMenuItem CreateOther2PDFItem(string language, ConvertType convertType)
        {
            string ConverToType = string.Empty;
            // Compares against Caj2PDF, an enum member spelled differently from CAJ2PDF used by
            // the CAJ submenu.
            if (ConvertType.Caj2PDF == convertType)
            {
                ConverToType = "CAJ";
            }
            else
            {
                ConverToType = "Word";
            }
            var msgDict = new Dictionary<string, string>
            {
                { "de", $"{ConverToType} to PDF"},

                { "en", $"{ConverToType} to PDF"},

                { "es", $"{ConverToType} a PDF"},

                { "fr", $"{ConverToType} vers PDF"},

                { "ja", $"PDFへの{ConverToType}"},

                { "ko", $"{ConverToType}를 PDF으로"},

                { "pt", $"{ConverToType} para PDF"},

                { "ru", $"{ConverToType} в PDF"},

                { "th", $"{ConverToType} ถึง PDF"},

                { "vi", $"{ConverToType} sang PDF"},

                { "zh", $"{(ConverToType.Equals("Image") ? "图片" : ConverToType)}转换为PDF"}
            };
            // Caj2PDF replaces this icon below.
            Image otherimage = Properties.Resource.ic_word_convert;
            if (ConvertType.Caj2PDF == convertType)
            {
                otherimage = Properties.Resource.ic_picture_convert;
            }
            var pdf2OtherItem = new ToolStripMenuItem
            {
                Text = msgDict[language],
                Image = otherimage
            };
            pdf2OtherItem.Click += (sender, e) => { RunCommand(convertType); };
            return pdf2OtherItem;
        }
        /// <summary>
        /// Builds a PDF edit item with the editor icon and no click handler.
        /// </summary>
        private ToolStripMenuItem CreatePDFEditItem(string language)
        {
            var msgDict = new Dictionary<string, string>
            {
                { "de", "PDF-Bearbeitung"},

                { "en", "PDF edit"},

                { "es", "edición de PDF"},

                { "fr", "Édition PDF"},

                { "ja", "PDF編集"},

                { "ko", "PDF 편집"},

                { "pt", "Edição de PDF"},

                { "ru", "Редактирование PDF"},

                { "th", "การแก้ไข PDF"},

                { "vi", "Chỉnh sửa PDF"},

                { "zh", "PDF编辑"}
            };

            return new ToolStripMenuItem
            {
                Text = msgDict[language],
                Image = Properties.Resource.ic_editor
            };
        }

        /// <summary>
        /// Starts the installed program with the conversion command for the selected files.
        /// </summary>
        /// <param name="convertType"></param>
        private void RunCommand(ConvertType convertType)
        {
            // The enum member name becomes the first command-line token, for example "PDF2Word".
            string key = convertType.ToString();
            try
            {
                // May return null or an empty string when nothing is registered; File.Exists
                // returns false for both, so the not-found message is shown.
                var programPath = FindInstallPath();
                if (!File.Exists(programPath))
                {
                    ShowNotFoundMessage();
                    return;
                }

                // Disposing the Process object only frees its handle; the started program keeps
                // running.
                using (Process process = new Process())
                {
                    // Paths are joined with '|' inside one pair of quotes, for example: PDF2Word
                    // "C:\a.pdf|C:\b.pdf". This relies on '|' never appearing in Windows paths.
                    process.StartInfo = new ProcessStartInfo { FileName = programPath, Arguments = string.Format("{0} {1}", key, "\"" + string.Join("|", SelectedItemPaths) + "\"") };
                    process.Start();
                }
            }
            catch (Exception)
            {
                ShowRestartMessage();
            }
        }

        /// <summary>
        /// Same launch sequence as RunCommand, but with a fixed key instead of a ConvertType name;
        /// used by the edit item.
        /// </summary>
        private void OpenFileRunCommand()
        {
            // The key is passed literally as written, including its casing.
            string key = "OpenFIle";
            try
            {
                var programPath = FindInstallPath();
                if (!File.Exists(programPath))
                {
                    ShowNotFoundMessage();
                    return;
                }

                using (Process process = new Process())
                {
                    process.StartInfo = new ProcessStartInfo { FileName = programPath, Arguments = string.Format("{0} {1}", key, "\"" + string.Join("|", SelectedItemPaths) + "\"") };
                    process.Start();
                }
            }
            catch (System.Exception)
            {

                ShowRestartMessage();
            }
        }

        /// <summary>
        /// 查找程序安装路径，返回主程序路径。
        /// </summary>
        private string FindInstallPath()
        {
            // Resolves the main executable path in two steps: the uninstall entry's DisplayIcon
            // value first, then the product's install folder under the 32-bit registry view.
            string retPath = string.Empty;
            string platform = GetPlatform(PackageChannel);
            // Registry.GetValue returns null when the key is missing, and "as string" gives null
            // for non-string values, so both cases reach the fallback.
            retPath = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + platform, "DisplayIcon", null) as string;
            // The DisplayIcon value, when present, is returned unchanged as the program path.
            if (string.IsNullOrEmpty(retPath))
            {
                // Calls the overload with RegistryView.Registry32, which searches the product
                // subkeys by name.
                retPath = FindInstallPath(RegistryView.Registry32);
                if (!string.IsNullOrEmpty(retPath))
                {
                    // The fallback returns a folder, so the executable name is appended here; the
                    // caller still checks that the file exists.
                    retPath = Path.Combine(retPath, $"{EdittorExeName}.exe");
                }
            }
            return retPath;
        }
        /// <summary>
        /// Maps a channel string to the uninstall subkey name read by FindInstallPath; an unknown
        /// channel gets the same key as the first case.
        /// </summary>
        private string GetPlatform(string platform)
        {
            switch (platform)
            {
                case "EvritraIntermodal":
                    return "{223BE0BC-14A6-4C02-AB00-F5CD7A4B00DE}";
                case "Tencent":
                    return "{DE11D81C-D9D2-4F7A-9317-0B34F97A362E}";
                case "Evritra":
                    return "{D2E995B3-FB29-49C5-98CB-A9D7D81821B6}";
                case "Galvorio":
                    return "{6D334454-A1C0-44BE-B5D9-DA3D571D368D}";
                case "FenvitorIntermodal":
                    return "{B7A3A36B-0E34-4CD3-8EAE-04BBF2F344F6}";
                case "YS2345A":
                    return "{8F0DD313-F910-49BD-AE83-7949B805783A}";
                case "BDSEM":
                    return "{ABF12E11-B65B-486A-B531-25BB7D97A846}";
                case "Fenvitor360SEM1001":
                    return "{F89CBE54-D347-4090-B76F-33DFCAE233BF}";
                case "Fenvitor360SEM1011":
                    return "{03059A46-D6E3-4E97-AB55-C14FB284B099}";
                default:
                    return "{223BE0BC-14A6-4C02-AB00-F5CD7A4B00DE}";
            }
        }
        /// <summary>
        /// 在注册表中查找安装路径
        /// </summary>
        /// <param name="registryView">32位填Registry32,64位填Registry64</param>
        /// <returns></returns>
        private string FindInstallPath(RegistryView registryView)
        {
            string retPath = string.Empty;

            // OpenBaseKey with an explicit view selects the 32-bit or 64-bit hive regardless of
            // the process bitness; a missing vendor key gives null and an empty result.
            using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
            using (RegistryKey softwareKey = localKey?.OpenSubKey(@"SOFTWARE\武汉网幂科技有限公司"))
            {
                // Without the vendor key the method returns the empty string it started with.
                if (null != softwareKey)
                {
                    // 产品名称
                    var productName = GetPossibleProductNames();
                    // The first subkey whose Path folder contains the executable wins; a
                    // nonmatching name skips both checks.
                    foreach (var name in softwareKey.GetSubKeyNames())
                    {
                        // A name matches if its lowercase or its uppercase form is in the product
                        // list, so the two checks below cover either form.
                        string casedName = name.ToLower();
                        if (productName.Contains(casedName))
                        {
                            using (RegistryKey productKey = softwareKey.OpenSubKey(name))
                            {
                                retPath = productKey.GetValue("Path") as string;
                                // continue inside using disposes productKey before the loop moves
                                // on; retPath still holds the blank value just read.
                                if (string.IsNullOrWhiteSpace(retPath)) continue;

                                // A registered folder lacking the executable is skipped, but
                                // retPath keeps that folder unless a later subkey overwrites it.
                                if (!File.Exists(Path.Combine(retPath, $"{EdittorExeName}.exe"))) continue;
                                // Ends the search; retPath holds the folder that contains the
                                // executable.
                                break;
                            }
                        }
                        // Same lookup repeated for the uppercase form of the subkey name.
                        casedName = name.ToUpper();
                        if (productName.Contains(casedName))
                        {
                            using (RegistryKey productKey = softwareKey.OpenSubKey(name))
                            {
                                retPath = productKey.GetValue("Path") as string;
                                if (string.IsNullOrWhiteSpace(retPath)) continue;

                                if (!File.Exists(Path.Combine(retPath, $"{EdittorExeName}.exe"))) continue;
                                break;
                            }
                        }
                    }
                }
            }
            // Returns a folder path, not the executable, or an empty string when no subkey
            // matched; the caller appends the executable name.
            return retPath;
        }

        /// <summary>
        /// Product subkey names accepted by the registry search, compared exactly against the
        /// lowercase or uppercase form of each subkey name.
        /// </summary>
        public static string[] GetPossibleProductNames()
        {
            return new[]
            {
                "CAJ阅读转换器"
            };
        }
        /// <summary>
        /// Shows the restart message.
        /// </summary>
        private void ShowRestartMessage()
        {
            // Looked up directly rather than through CreateMenu, so the ContainsKey fallback below
            // is needed.
            var language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            var msgDict = new Dictionary<string, string>
            {
                // 德语
                { "de", "Bitte starten Sie den Computer oder Windows Explorer neu, um die Rechtsklick-Verknüpfungsfunktion wiederherzustellen." },
                // 英语
                { "en", "Please restart the computer or Windows Explorer to restore the right-click shortcut function." },
                // 西班牙语
                { "es", "Reinicie la computadora o el Explorador de Windows para restaurar la función de acceso directo del botón derecho." },
                // 法语
                { "fr", "Veuillez redémarrer l'ordinateur ou l'Explorateur Windows pour restaurer la fonction de raccourci du clic droit." },
                // 日语
                { "ja", "コンピュータまたはWindowsエクスプローラを再起動して、右クリックショートカット機能を復元してください。" },
                // 韩语
                { "ko", "마우스 오른쪽 버튼 클릭 바로 가기 기능을 복원하려면 컴퓨터 또는 Windows 탐색기를 다시 시작하십시오." },
                // 葡萄牙语
                { "pt", "Reinicie o computador ou o Windows Explorer para restaurar a função de atalho do botão direito." },
                // 俄语
                { "ru", "Пожалуйста, перезагрузите компьютер или проводник Windows, чтобы восстановить функцию быстрого щелчка правой кнопкой мыши." },
                // 泰语
                { "th", "โปรดรีสตาร์ทคอมพิวเตอร์หรือ Windows Explorer เพื่อคืนค่าฟังก์ชันทางลัดคลิกขวา" },
                // 越南语
                { "vi", "Vui lòng khởi động lại máy tính hoặc Windows Explorer để khôi phục chức năng phím tắt khi nhấp chuột phải." },
                // 中文 (简体)
                { "zh", "请重新启动电脑或Windows资源管理器，即可恢复右键快捷功能。" }
            };
            // Any language without an entry falls back to English, so the indexer cannot miss.
            if (!msgDict.ContainsKey(language)) language = "en";

            MessageBox.Show(msgDict[language]);
        }
        /// <summary>
        /// Shown when the resolved program path does not exist; it uses the same language fallback
        /// as ShowRestartMessage.
        /// </summary>
        private void ShowNotFoundMessage()
        {
            var language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            var msgDict = new Dictionary<string, string>
            {
                { "de", "Ausführbare Datei nicht gefunden" },
                { "en", "Executable not found" },
                { "es", "Ejecutable no encontrado" },
                { "fr", "Exécutable non trouvé" },
                { "ja", "実行可能ファイルが見つかりません" },
                { "ko", "실행 파일을 찾을 수 없음" },
                { "pt", "Executável não encontrado" },
                { "ru", "Исполняемый файл не найден" },
                { "th", "ไม่พบปฏิบัติการ" },
                { "vi", "Không thể thực thi" },
                { "zh", "未找到可执行文件123" }
            };
            // Unsupported UI languages fall back to English.
            if (!msgDict.ContainsKey(language)) language = "en";

            MessageBox.Show(msgDict[language]);
        }
    }
}
