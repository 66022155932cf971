/*
 * A view model for a bulk print window. It loads files into XBulkPrintList through
 * LoadPrintDocumentFunc, shows a preview of one page of the current item, and prints every checked
 * item. Printer, paper, range, margin and watermark choices are held as view-model state.
 * SetPrintSettings copies that state into a document whenever the selection changes, a preview is
 * rendered, or printing starts. Setters that affect the preview call
 * TryRenderPageImageAsyncAndSetting, which pushes the settings and restarts a 100 ms
 * DispatcherTimer. A burst of changes therefore ends in one render of CurrentPageNo.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using TorlaVex.AccountPay;
using TorlaVex.AnalysisReport;
using Torlavex.AppBase;

namespace PdfPrint
{
    public class XBulkPrintWindowVm : ViewModelBase
    {
        /// <summary>
        /// File-dialog filter in "label|pattern" form; the default shows every file.
        /// </summary>
        public string Filter { get; set; } = "All Files|*.*";

        public XBulkPrintList XBulkPrintList { get; } = new XBulkPrintList();

        public ObservableCollection<string> PrinterCollection { get; } = new ObservableCollection<string>();

        public ObservableCollection<PaperSize> PaperSizeCollection { get; } = new ObservableCollection<PaperSize>();

        /// <summary>
        /// The duplex choices offered to the user. Duplex.Default is not listed, so a document
        /// whose printer reports Default falls back to the first entry in TryInitDuplex.
        /// </summary>
        public ObservableCollection<DuplexItem> DuplexCollection { get; } =
            new ObservableCollection<DuplexItem>()
            {
                new DuplexItem() {Value = Duplex.Simplex},
                new DuplexItem() {Value = Duplex.Vertical},
                new DuplexItem() {Value = Duplex.Horizontal}
            };

        public PrintAreaMargin Margin { get; } = new PrintAreaMargin();

        /// <summary>
        /// Both subscriptions last for the view model's lifetime: list changes may reset the print
        /// range, and margin edits refresh the preview.
        /// </summary>
        public XBulkPrintWindowVm()
        {
            XBulkPrintList.CollectionChanged += XBulkPrintList_CollectionChanged;
            Margin.PropertyChanged += Margin_PropertyChanged;
        }

        /// <summary>
        /// With more than one file, the range is forced to AllPages. The inequality check avoids
        /// raising PropertyChanged when the range is already AllPages.
        /// </summary>
        private void XBulkPrintList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (XBulkPrintList.Count > 1 && PrintRange != XPrintRange.AllPages)
            {
                PrintRange = XPrintRange.AllPages;
            }
        }

        public XBulkPrintWindow View { get; set; }

        private ICommand _previewImageFocusCommand;

        public ICommand PreviewImageFocusCommand => _previewImageFocusCommand ??
                                                    (_previewImageFocusCommand = new RelayCommand(PreviewImageFocus));

        /// <summary>
        /// Moves keyboard focus to the view's preview image; nothing happens when no view is
        /// attached.
        /// </summary>
        public void PreviewImageFocus()
        {
            View?.previewImage.Focus();
        }

        /// <summary>
        /// Turns a full file path into a printable document. Returning null skips the file.
        /// OpenFileDialog does nothing while this is unset.
        /// </summary>
        public Func<string, XPrintDocument> LoadPrintDocumentFunc { get; set; }

        private XBulkPrintListItem _currentPrintItem;
        /// <summary>
        /// The item whose document drives the preview, page numbers and printer lists.
        /// </summary>
        public XBulkPrintListItem CurrentPrintItem
        {
            get => _currentPrintItem;
            set
            {
                // Runs before the field changes, so the outgoing document keeps the settings the
                // user last chose for it.
                SetPrintSettings(_currentPrintItem?.Document);
                _currentPrintItem = value;
                RaisePropertyChanged("CurrentPrintItem");
                // Reads the new document's page numbers, then pushes the view-model settings into
                // it. The second refresh picks up page numbers after the document has received
                // settings such as PrintMode.
                UpdateUIPageNoInfo(_currentPrintItem?.Document);
                SetPrintSettings(_currentPrintItem?.Document);
                UpdateUIPageNoInfo(_currentPrintItem?.Document);
                PreviousPageCommand.RaiseCanExecuteChanged();
                NextPageCommand.RaiseCanExecuteChanged();
                // Only fills the printer list the first time; later items reuse it.
                TryInitPrinterCollection(_currentPrintItem?.Document);
            }
        }

        private RelayCommand _openFileDialogCommand;

        public RelayCommand OpenFileDialogCommand =>
            _openFileDialogCommand ?? (_openFileDialogCommand = new RelayCommand(OpenFileDialog));

        /// <summary>
        /// Adds every selected file that is not already listed, comparing paths case-insensitively.
        /// A load failure or null result skips only that file. The first item added becomes current
        /// only when nothing is current yet.
        /// </summary>
        public void OpenFileDialog()
        {
            if (LoadPrintDocumentFunc == null)
            {
                return;
            }
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = Filter;
            fileDialog.Multiselect = true;
            if (!fileDialog.ShowDialog().GetValueOrDefault() ||
                fileDialog.FileNames == null || fileDialog.FileNames.Count() < 1)
            {
                return;
            }
            foreach (var fullFileName in fileDialog.FileNames)
            {
                if (XBulkPrintList.Any(p => p.FullFileName?.Equals(fullFileName, StringComparison.OrdinalIgnoreCase)??false))
                {
                    continue;
                }
                try
                {
                    XPrintDocument document = LoadPrintDocumentFunc(fullFileName);
                    if (document == null)
                    {
                        continue;
                    }
                    XBulkPrintList.Add(new XBulkPrintListItem()
                    {
                        FullFileName = fullFileName,
                        Document = document,
                        IsChecked = true,
                    });
                    if (CurrentPrintItem == null)
                    {
                        CurrentPrintItem = XBulkPrintList.FirstOrDefault();
                    }
                }
                catch
                {
                    
                }
            }
        }

        private RelayCommand<XBulkPrintListItem> _removePrintItemCommand;

        public RelayCommand<XBulkPrintListItem> RemovePrintItemCommand =>
            _removePrintItemCommand ??
            (_removePrintItemCommand = new RelayCommand<XBulkPrintListItem>(RemovePrintItem));

        /// <summary>
        /// Removes one item. A new current item is picked only when CurrentPrintItem is already
        /// null; an empty list leaves it null.
        /// </summary>
        public void RemovePrintItem(XBulkPrintListItem item)
        {
            if (item == null)
            {
                return;
            }
            XBulkPrintList.Remove(item);
            if (CurrentPrintItem == null)
            {
                CurrentPrintItem = XBulkPrintList.FirstOrDefault();
            }
        }

        private RelayCommand _removeCheckedPrintItemsCommand;

        public RelayCommand RemoveCheckedPrintItemsCommand =>
            _removeCheckedPrintItemsCommand ??
            (_removeCheckedPrintItemsCommand = new RelayCommand(RemoveCheckedPrintItems));

        public void RemoveCheckedPrintItems()
        {
            // ToArray takes a snapshot so items can be removed from the list while looping over
            // the matches.
            var items = XBulkPrintList.Where(p => p.IsChecked).ToArray();
            if (items.Count() == 0)
            {
                return;
            }
            foreach (var item in items)
            {
                XBulkPrintList.Remove(item);
            }
            if (CurrentPrintItem == null)
            {
                CurrentPrintItem = XBulkPrintList.FirstOrDefault();
            }
        }

        /// <summary>
        /// Printer name and paper size read from the first document that fills the printer list.
        /// They are reused to preselect matching entries whenever the printer changes.
        /// </summary>
        private string _defaultPrinter;
        private PaperSize _defaultPaperSize;

        private int _currentPageNo;
        /// <summary>
        /// One-based page shown in the preview. It is clamped first to at least 1, then to at most
        /// MaximumPage. With no document MaximumPage is 0, so setting 0 gives 1 and then 0.
        /// </summary>
        public int CurrentPageNo
        {
            get => _currentPageNo;
            set
            {
                _currentPageNo = value;
                if (_currentPageNo < 1)
                {
                    _currentPageNo = 1;
                }
                if (_currentPageNo > MaximumPage)
                {
                    _currentPageNo = MaximumPage;
                }
                RaisePropertyChanged("CurrentPageNo");
                PreviousPageCommand.RaiseCanExecuteChanged();
                NextPageCommand.RaiseCanExecuteChanged();
                TryRenderPageImageAsyncAndSetting(CurrentPrintItem?.Document);
            }
        }

        private XPrintMode _printMode = XPrintMode.Page;

        private string _selectedPrinter;
        /// <summary>
        /// The printer name is written into the document before its paper sizes and duplex ability
        /// are read, so both lists reflect the newly chosen printer.
        /// </summary>
        public string SelectedPrinter
        {
            get => _selectedPrinter;
            set
            {
                _selectedPrinter = value;
                RaisePropertyChanged("SelectedPrinter");
                // Paper sizes and duplex depend on the printer, so both are rebuilt whenever the
                // printer changes, from the document once it names the new printer.
                var document = CurrentPrintItem?.Document;
                if (document != null)
                {
                    document.PrinterSettings.PrinterName = value;
                }
                TryInitPaperSizeCollection(document);
                TryInitDuplex(document);
            }
        }

        private short _copies;
        /// <summary>
        /// Copy count, copied into the document's printer settings by SetPrintSettings. It does not
        /// trigger a re-render.
        /// </summary>
        public short Copies
        {
            get => _copies;
            set
            {
                _copies = value;
                RaisePropertyChanged("Copies");
            }
        }

        private int _minimumPage;
        public int MinimumPage
        {
            get => _minimumPage;
            set
            {
                _minimumPage = value;
                RaisePropertyChanged("MinimumPage");
            }
        }

        private int _maximumPage;
        public int MaximumPage
        {
            get => _maximumPage;
            set
            {
                _maximumPage = value;
                RaisePropertyChanged("MaximumPage");
            }
        }

        private XPrintPaperOrientation _printPaperOrientation;
        public XPrintPaperOrientation PrintPaperOrientation
        {
            get => _printPaperOrientation;
            set
            {
                _printPaperOrientation = value;
                RaisePropertyChanged("PrintPaperOrientation");
                TryRenderPageImageAsyncAndSetting(CurrentPrintItem?.Document);
            }
        }

        private XPrintRange _printRange;
        /// <summary>
        /// Changing the range only stores it; the document receives it at the next SetPrintSettings
        /// call, such as a page change, preview render or print.
        /// </summary>
        public XPrintRange PrintRange
        {
            get => _printRange;
            set
            {
                _printRange = value;
                RaisePropertyChanged("PrintRange");
            }
        }

        private string _printRangeSomePagesText;
        /// <summary>
        /// Accepts only "N" or "N-M" in digits. A null value makes Regex.IsMatch throw, which the
        /// catch turns into an error.
        /// </summary>
        public string PrintRangeSomePagesText
        {
            get => _printRangeSomePagesText;
            set
            {
                _printRangeSomePagesText = value;
                try
                {
                    PrintRangeSomePagesTextError = !Regex.IsMatch(_printRangeSomePagesText, @"(^([0-9]+)(-)([0-9]+)$)|(^[0-9]+$)");
                    if (!PrintRangeSomePagesTextError)
                    {
                        // GetPrintRange reads the text just stored, but only when PrintRange is
                        // SomePages. Otherwise it returns the all-pages or current-page bounds, so
                        // the clamping applies to those instead.
                        GetPrintRange(CurrentPrintItem?.Document, out int fromPage, out int toPage);
                        bool needUpdateText = false;
                        // Both ends are clamped into MinimumPage..MaximumPage and the text is
                        // rewritten when anything moved. With pages 1..5, typing "3-9" becomes
                        // "3-5". With no document, "0-0" parses as 1..1, clamps to 0..0, and
                        // becomes "0".
                        if (fromPage < MinimumPage)
                        {
                            fromPage = MinimumPage;
                            needUpdateText = true;
                        }
                        if (fromPage > MaximumPage)
                        {
                            fromPage = MaximumPage;
                            needUpdateText = true;
                        }
                        if (toPage < MinimumPage)
                        {
                            toPage = MinimumPage;
                            needUpdateText = true;
                        }
                        if (toPage > MaximumPage)
                        {
                            toPage = MaximumPage;
                            needUpdateText = true;
                        }
                        // A reversed range such as "5-2" is flagged as an error but left as typed.
                        if (toPage < fromPage)
                        {
                            PrintRangeSomePagesTextError = true;
                        }
                        if (needUpdateText)
                        {
                            if (toPage == fromPage)
                            {
                                _printRangeSomePagesText = toPage.ToString();
                            }
                            else
                            {
                                _printRangeSomePagesText = $"{fromPage}-{toPage}";
                            }
                        }
                    }
                }
                catch
                {
                    PrintRangeSomePagesTextError = true;
                }
                RaisePropertyChanged("PrintRangeSomePagesText");
            }
        }

        private bool _printRangeSomePagesTextError;
        public bool PrintRangeSomePagesTextError
        {
            get => _printRangeSomePagesTextError;
            set
            {
                _printRangeSomePagesTextError = value;
                RaisePropertyChanged("PrintRangeSomePagesTextError");
            }
        }

        private PaperSize _selectedPaperSize;
        public PaperSize SelectedPaperSize
        {
            get => _selectedPaperSize;
            set
            {
                _selectedPaperSize = value;
                RaisePropertyChanged("SelectedPaperSize");
                TryRenderPageImageAsyncAndSetting(CurrentPrintItem?.Document);
            }
        }

        private DuplexItem _selectDuplex;
        public DuplexItem SelectedDuplex
        {
            get => _selectDuplex;
            set
            {
                _selectDuplex = value;
                RaisePropertyChanged("SelectedDuplex");
            }
        }

        private bool _canDuplex;
        public bool CanDuplex
        {
            get => _canDuplex;
            set
            {
                _canDuplex = value;
                RaisePropertyChanged("CanDuplex");
            }
        }

        private bool _marginEnabled;
        /// <summary>
        /// Margins are written into the document only while this is on; otherwise SetPrintSettings
        /// sets all four to zero.
        /// </summary>
        public bool MarginEnabled
        {
            get => _marginEnabled;
            set
            {
                _marginEnabled = value;
                RaisePropertyChanged("MarginEnabled");
                TryRenderPageImageAsyncAndSetting(_currentPrintItem?.Document);
            }
        }

        /// <summary>
        /// Any change to a margin value re-applies settings to the current document and schedules a
        /// preview render.
        /// </summary>
        private void Margin_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_currentPrintItem?.Document == null)
            {
                return;
            }
            XPrintDocument document = _currentPrintItem.Document;
            TryRenderPageImageAsyncAndSetting(document);
        }

        private bool _watermarkEnabled = false;
        public bool WatermarkEnabled
        {
            get => _watermarkEnabled;
            set
            {
                _watermarkEnabled = value;
                RaisePropertyChanged("WatermarkEnabled");
                TryRenderPageImageAsyncAndSetting(CurrentPrintItem?.Document);
            }
        }

        private string _watermarkText = "示例水印";
        public string WatermarkText
        {
            get => _watermarkText;
            set
            {
                _watermarkText = value;
                RaisePropertyChanged("WatermarkText");
                TryRenderPageImageAsyncAndSetting(CurrentPrintItem?.Document);
            }
        }

        private System.Drawing.FontFamily[] _fontFamilies;
        /// <summary>
        /// Built on first read. Reading it enumerates the installed fonts and selects a default
        /// family: a family with the given name if installed, otherwise the first one. Because that
        /// assignment goes through CurrentFontFamily, it also schedules a render.
        /// </summary>
        public System.Drawing.FontFamily[] FontFamilies
        {
            get
            {
                if (_fontFamilies == null)
                {
                    using (InstalledFontCollection fonts = new InstalledFontCollection())
                    {
                        _fontFamilies = fonts.Families;
                        CurrentFontFamily = _fontFamilies.FirstOrDefault(p => p.Name == "微软雅黑");
                        if (CurrentFontFamily == null)
                        {
                            CurrentFontFamily = _fontFamilies.FirstOrDefault();
                        }
                    }
                }
                return _fontFamilies;
            }
        }

        private System.Drawing.FontFamily _currentFontFamily;
        public System.Drawing.FontFamily CurrentFontFamily
        {
            get => _currentFontFamily;
            set
            {
                _currentFontFamily = value;
                RaisePropertyChanged("CurrentFontFamily");
                TryRenderPageImageAsyncAndSetting(CurrentPrintItem?.Document);
            }
        }

        private int _fontSize = 32;
        /// <summary>
        /// Kept within 1..72; for example, 100 is stored as 72 and 0 as 1.
        /// </summary>
        public int FontSize
        {
            get => _fontSize;
            set
            {
                if (value < 1)
                {
                    _fontSize = 1;
                }
                else if (value > 72)
                {
                    _fontSize = 72;
                }
                else
                {
                    _fontSize = value;
                }
                RaisePropertyChanged("FontSize");
                TryRenderPageImageAsyncAndSetting(CurrentPrintItem?.Document);
            }
        }

        /// <summary>
        /// Returns a new Font on each read, sized FontSize. The named family is used only when no
        /// family has been chosen yet.
        /// </summary>
        public Font CurrentFont
        {
            get
            {
                if (CurrentFontFamily == null)
                {
                    return new Font("微软雅黑",FontSize);
                }
                return new Font(CurrentFontFamily,FontSize);
            }
        }

        private int _watermarkAngle = 45;
        /// <summary>
        /// Clamped to 0..360 degrees; the default is 45.
        /// </summary>
        public int WatermarkAngle
        {
            get => _watermarkAngle;
            set
            {
                if (value < 0)
                {
                    _watermarkAngle = 0;
                }
                else if(value > 360)
                {
                    _watermarkAngle = 360;
                }
                else
                {
                    _watermarkAngle = value;
                }
                RaisePropertyChanged("WatermarkAngle");
                TryRenderPageImageAsyncAndSetting(CurrentPrintItem?.Document);
            }
        }

        private int _vGap = 40;
        /// <summary>
        /// Vertical spacing between watermark repeats; negative values become 0 and there is no
        /// upper limit.
        /// </summary>
        public int VGap
        {
            get => _vGap;
            set
            {
                if (value < 0)
                {
                    _vGap = 0;
                }
                else
                {
                    _vGap = value;
                }
                RaisePropertyChanged("VGap");
                TryRenderPageImageAsyncAndSetting(CurrentPrintItem?.Document);
            }
        }

        private int _hGap = 40;
        /// <summary>
        /// Horizontal spacing between watermark repeats, with the same rule as VGap.
        /// </summary>
        public int HGap
        {
            get => _hGap;
            set
            {
                if (value < 0)
                {
                    _hGap = 0;
                }
                else
                {
                    _hGap = value;
                }
                RaisePropertyChanged("HGap");
                TryRenderPageImageAsyncAndSetting(CurrentPrintItem?.Document);
            }
        }

        private SolidColorBrush _fontColor;
        public SolidColorBrush FontColor
        {
            // When unset, each read returns a fresh red brush. The field stays null until a colour
            // is assigned.
            get
            {
                if (_fontColor == null)
                {
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(255,0,0));
                }
                else
                {
                    return _fontColor;
                }
            }
            set
            {
                _fontColor = value;
                RaisePropertyChanged("FontColor");
                TryRenderPageImageAsyncAndSetting(CurrentPrintItem?.Document);
            }
        }

        private int _transparency = 50;
        /// <summary>
        /// Percentage 0..100, where 0 means the watermark is fully opaque.
        /// </summary>
        public int Transparency
        {
            get => _transparency;
            set
            {
                if (value < 0)
                {
                    _transparency = 0;
                }
                else if(value > 100)
                {
                    _transparency = 100;
                }
                else
                {
                    _transparency = value;
                }
                RaisePropertyChanged("Transparency");
                TryRenderPageImageAsyncAndSetting(CurrentPrintItem?.Document);
            }
        }

        /// <summary>
        /// Converts Transparency to an alpha value. At 50, 255 × (1 − 0.5) = 127.5, which truncates
        /// to 127. At 0 the alpha is 255, and at 100 it is 0.
        /// </summary>
        public SolidBrush FontBrush
        {
            get
            {
                return new SolidBrush(System.Drawing.Color.FromArgb(
                    (int)(255d*(1-((double)Transparency/100))),
                    FontColor.Color.R,
                    FontColor.Color.G,
                    FontColor.Color.B));
            }
        }

        private bool _showColorPicker;
        public bool ShowColorPicker
        {
            get => _showColorPicker;
            set
            {
                _showColorPicker = value;
                RaisePropertyChanged("ShowColorPicker");
            }
        }

        private ICommand _setFontColorCommand;

        public ICommand SetFontColorCommand => _setFontColorCommand ??
                                               (_setFontColorCommand =
                                                   new RelayCommand<SolidColorBrush>(SetFontColor));

        /// <summary>
        /// Closing the picker happens first, so even a null pick (for example, cancelling) hides it
        /// without changing the colour.
        /// </summary>
        public void SetFontColor(SolidColorBrush color)
        {
            ShowColorPicker = false;
            if (color == null)
            {
                return;
            }
            FontColor = color;
        }

        private ICommand _showColorPickerCommand;

        public ICommand ShowColorPickerCommand =>
            _showColorPickerCommand ?? (_showColorPickerCommand = new RelayCommand(() => ShowColorPicker = true));

        private XWatermarkDock _watermarkDock = XWatermarkDock.Tile;
        /// <summary>
        /// Defaults to Tile. Each change pushes settings and schedules a preview render.
        /// </summary>
        public XWatermarkDock WatermarkDock
        {
            get => _watermarkDock;
            set
            {
                _watermarkDock = value;
                RaisePropertyChanged("WatermarkDock");
                TryRenderPageImageAsyncAndSetting(CurrentPrintItem?.Document);
            }
        }

        /// <summary>
        /// Copies every view-model choice into the document. A null document is ignored, which lets
        /// callers pass CurrentPrintItem?.Document directly.
        /// </summary>
        private void SetPrintSettings(XPrintDocument document)
        {
            if (document == null)
            {
                return;
            }
            document.CurrentPrintNo = CurrentPageNo;
            document.XPrintSettings.PrintMode = PrintMode;
            document.PrinterSettings.Copies = Copies;
            document.PrinterSettings.PrinterName = SelectedPrinter;
            document.DefaultPageSettings.PaperSize = SelectedPaperSize;
            document.DefaultPageSettings.Landscape = PrintPaperOrientation == XPrintPaperOrientation.Horizontal;
            // Taken after the paper size and landscape flag are set, so the cached bounds match
            // the new page layout.
            document.PrinterSettingsCache.Bounds = document.DefaultPageSettings.Bounds;
            switch (PrintRange)
            {
                case XPrintRange.AllPages:
                    document.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.AllPages;
                    break;
                case XPrintRange.SomePages:
                    document.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.SomePages;
                    break;
                case XPrintRange.CurrentPage:
                    document.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.CurrentPage;
                    break;
                default:
                    document.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.CurrentPage;
                    break;
            }
            // FromPage and ToPage always come from GetPrintRange, so they follow the chosen range
            // even when the printer's own range type is AllPages.
            GetPrintRange(document, out int fromPage, out int toPage);
            document.PrinterSettings.FromPage = fromPage;
            document.PrinterSettings.ToPage = toPage;
            if (MarginEnabled)
            {
                document.DefaultPageSettings.Margins = Margin.ToDocumentPrintMargin();
            }
            else
            {
                document.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            }
            // Duplex is written only when the printer reported duplex support in TryInitDuplex and
            // something is selected; otherwise the document's own value stays.
            if (CanDuplex && SelectedDuplex != null)
            {
                document.PrinterSettings.Duplex = SelectedDuplex.Value;
            }
            document.WatermarkSettings.DrawWatermarkEnabled = WatermarkEnabled;
            document.WatermarkSettings.Text = WatermarkText;
            document.WatermarkSettings.Font = CurrentFont;
            document.WatermarkSettings.Angle = WatermarkAngle;
            document.WatermarkSettings.VGap = VGap;
            document.WatermarkSettings.HGap = HGap;
            document.WatermarkSettings.Brush = FontBrush;
            document.WatermarkSettings.Dock = WatermarkDock;
        }

        /// <summary>
        /// MaximumPage is set before CurrentPageNo because that setter clamps against it. The range
        /// text is set last because its setter clamps against both bounds.
        /// </summary>
        private void UpdateUIPageNoInfo(XPrintDocument document)
        {
            if (document == null)
            {
                MaximumPage = 0;
                MinimumPage = 0;
                CurrentPageNo = 0;
                PrintRangeSomePagesText = $"{MinimumPage}-{MaximumPage}";
                return;
            }
            MaximumPage = document.MaxPrintNo;
            MinimumPage = document.MinPrintNo;
            CurrentPageNo = document.CurrentPrintNo;
            PrintRangeSomePagesText = $"{MinimumPage}-{MaximumPage}";
        }

        /// <summary>
        /// Returns the page bounds for the current range choice. With a null document the result is
        /// 1..1. For SomePages, "4" gives 4..4 and "2-6" gives 2..6. Text that cannot be parsed,
        /// including digits too large for int, falls back to 1..1.
        /// </summary>
        private void GetPrintRange(XPrintDocument document, out int fromPage, out int toPage)
        {
            if (document == null)
            {
                fromPage = 1;
                toPage = 1;
            }
            else if (PrintRange == XPrintRange.AllPages)
            {
                fromPage = document.MinPrintNo;
                toPage = document.MaxPrintNo;
            }
            else if (PrintRange == XPrintRange.SomePages)
            {
                try
                {
                    string[] numbers = PrintRangeSomePagesText.Split('-');
                    if (numbers.Length == 1)
                    {
                        fromPage = int.Parse(numbers[0]);
                        toPage = int.Parse(numbers[0]);
                    }
                    else
                    {
                        fromPage = int.Parse(numbers[0]);
                        toPage = int.Parse(numbers[1]);
                    }
                }
                catch
                {
                    fromPage = 1;
                    toPage = 1;
                }
            }
            else if (PrintRange == XPrintRange.CurrentPage)
            {
                fromPage = CurrentPageNo;
                toPage = CurrentPageNo;
            }
            else
            {
                fromPage = 1;
                toPage = 1;
            }
        }

        /// <summary>
        /// Runs only while the printer list is empty. The first document seen therefore supplies
        /// the default printer and paper size.
        /// </summary>
        private void TryInitPrinterCollection(XPrintDocument document = null)
        {
            if (PrinterCollection.Count > 0)
            {
                return;
            }
            try
            {
                if (document != null)
                {
                    _defaultPrinter = document.PrinterSettings.PrinterName;
                    _defaultPaperSize = document.DefaultPageSettings.PaperSize;
                }
                PrinterCollection.Clear();
                var printers = System.Drawing.Printing.PrinterSettings.InstalledPrinters;
                // Every installed printer is offered except one with a specific fixed name.
                foreach (string printer in printers)
                {
                    if (!"导出为WPS PDF".Equals(printer))
                    {
                        PrinterCollection.Add(printer);
                    }
                }
                if (!string.IsNullOrWhiteSpace(_defaultPrinter))
                {
                    // FirstOrDefault gives null when the document's printer is not installed, so
                    // the next check falls back to the first printer. Each SelectedPrinter
                    // assignment also rebuilds the paper sizes and duplex state.
                    SelectedPrinter = PrinterCollection.FirstOrDefault(p => p == _defaultPrinter);
                }
                if (SelectedPrinter == null)
                {
                    SelectedPrinter = PrinterCollection.FirstOrDefault();
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Rebuilds the paper list from the document's current printer. It preselects the entry
        /// whose Kind matches the default paper size, for example the new printer's own A4 entry,
        /// otherwise the first entry.
        /// </summary>
        private void TryInitPaperSizeCollection(XPrintDocument document)
        {
            if (document == null)
            {
                return;
            }
            try
            {
                PaperSizeCollection.Clear();
                var paperSizes = document.PrinterSettings.PaperSizes;
                foreach (PaperSize item in paperSizes)
                {
                    PaperSizeCollection.Add(item);
                }
                if (_defaultPaperSize != null)
                {
                    SelectedPaperSize =
                        PaperSizeCollection.FirstOrDefault(p => p.Kind == _defaultPaperSize.Kind);
                }
                if (SelectedPaperSize == null)
                {
                    SelectedPaperSize = PaperSizeCollection.FirstOrDefault();
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Turns duplex off when there is no document or the printer cannot duplex. Otherwise it
        /// selects the entry matching the document's current duplex value, or the first entry
        /// (Simplex) when none matches.
        /// </summary>
        private void TryInitDuplex(XPrintDocument document)
        {
            if (document == null || !document.PrinterSettings.CanDuplex)
            {
                CanDuplex = false;
                return;
            }
            CanDuplex = true;
            SelectedDuplex = DuplexCollection.FirstOrDefault(p => p.Value == document.PrinterSettings.Duplex);
            if (SelectedDuplex == null)
            {
                SelectedDuplex = DuplexCollection.FirstOrDefault();
            }
        }

        /// <summary>
        /// Pushes the new mode into the document and then reloads the page numbers, which are read
        /// from the document after the mode is applied.
        /// </summary>
        public XPrintMode PrintMode
        {
            get => _printMode;
            set
            {
                _printMode = value;
                RaisePropertyChanged("PrintMode");
                SetPrintSettings(_currentPrintItem?.Document);
                UpdateUIPageNoInfo(_currentPrintItem?.Document);
            }
        }

        private object _renderLock = new object();

        private ImageSource _pageImage;
        public ImageSource PageImage
        {
            get => _pageImage;
            set
            {
                _pageImage = value;
                RaisePropertyChanged("PageImage");
            }
        }

        /// <summary>
        /// Debounces preview rendering. Settings are applied at once, but the render waits for the
        /// timer. Turning the timer off and on again restarts its 100 ms interval, so only the last
        /// change in a burst renders.
        /// </summary>
        private void TryRenderPageImageAsyncAndSetting(XPrintDocument document, bool updateSetting = true)
        {
            if (updateSetting)
            {
                SetPrintSettings(document);
            }
            if (_renderTimer == null)
            {
                // Double-checked creation so the timer and its Tick handler are set up exactly
                // once.
                lock (_renderLock)
                {
                    if (_renderTimer == null)
                    {
                        _renderTimer = new DispatcherTimer();
                        _renderTimer.Interval = TimeSpan.FromMilliseconds(100d);
                        _renderTimer.Tick += _renderTimer_Tick;
                    }
                }
            }
            _renderTimer.IsEnabled = false;
            _renderTimer.IsEnabled = true;
        }


        private DispatcherTimer _renderTimer;
        /// <summary>
        /// Stops the timer so it fires only once per restart, then renders the item that is current
        /// at tick time.
        /// </summary>
        private void _renderTimer_Tick(object sender, EventArgs e)
        {
            _renderTimer.IsEnabled = false;
            TryRenderPageImage(_currentPrintItem?.Document);
        }
        /// <summary>
        /// Renders CurrentPageNo to a PNG in memory. It builds the preview with
        /// BitmapCacheOption.OnLoad so the pixels are fully read before the stream is disposed. Any
        /// failure clears the preview.
        /// </summary>
        private void TryRenderPageImage(XPrintDocument document)
        {
            if (document == null)
            {
                PageImage = null;
            }
            else
            {
                try
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    using (var image = document.RenderPreviewImage(CurrentPageNo))
                    {
                        image.Save(memoryStream, ImageFormat.Png);
                        memoryStream.Position = 0;
                        PageImage = BitmapFrame.Create(memoryStream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                    }
                }
                catch
                {
                    PageImage = null;
                }
            }
        }

        public Action CloseAction { get; set; }

        private RelayCommand _closeCommand;
        public RelayCommand CloseCommand => _closeCommand ?? (_closeCommand = new RelayCommand(Close));

        /// <summary>
        /// Clears the preview and list and drops the current item, then lets the host close the
        /// window. It then runs a full collection, waits for finalizers, and collects again so that
        /// objects released by finalizers are also reclaimed.
        /// </summary>
        public void Close()
        {
            PageImage = null;
            XBulkPrintList.Clear();
            CurrentPrintItem = null;
            CloseAction?.Invoke();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        private RelayCommand _printCommand;
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print));

        /// <summary>
        /// Prints every checked item in list order. Each document first receives the current
        /// view-model settings.
        /// </summary>
        public void Print()
        {
            var items = XBulkPrintList.Where(p => p.IsChecked);
            if (items.Count() == 0)
            {
                return;
            }
            // An account that is not marked VIP is shown the VIP view from PayHelper instead, and
            // nothing is printed.
            if (!AppManager.Current.Account.User.IsVip)
            {
                PayHelper.Instance.ShowVipView("打印", "打印功能", "Main");
                return;
            }
            AnalysisReportHelper.ReportMainWinodw_ButtonClick("开始-PDF打印", "");
            foreach (var item in items)
            {
                try
                {
                    SetPrintSettings(item.Document);
                    item.Document.Print();
                }
                catch
                {
                    // A failure is reported with a message box that includes the file name, and
                    // printing continues with the next item.
                    MessageBox.Show("\"" + item.FileName + "\"打印失败" , "错误");
                }
            }
        }

        private RelayCommand _previousPageCommand;
        /// <summary>
        /// The CanExecute checks for both page commands are re-evaluated by the CurrentPageNo and
        /// CurrentPrintItem setters through RaiseCanExecuteChanged.
        /// </summary>
        public RelayCommand PreviousPageCommand => _previousPageCommand ?? (_previousPageCommand = new RelayCommand(PreviousPage, CanPreviousPage));

        private RelayCommand _nextPageCommand;
        public RelayCommand NextPageCommand => _nextPageCommand ?? (_nextPageCommand = new RelayCommand(NextPage, CanNextPage));

        public void PreviousPage()
        {
            if (CurrentPageNo > 1)
            {
                CurrentPageNo--;
            }
        }

        /// <summary>
        /// Enabled only with a document loaded and a page above 1.
        /// </summary>
        public bool CanPreviousPage()
        {
            if (CurrentPrintItem?.Document == null)
            {
                return false;
            }
            if (CurrentPageNo <= 1)
            {
                return false;
            }
            return true;
        }

        public void NextPage()
        {
            if (CurrentPageNo < MaximumPage)
            {
                CurrentPageNo++;
            }
        }

        /// <summary>
        /// Enabled only with a document loaded and a page below MaximumPage; with one page, both
        /// page commands stay disabled.
        /// </summary>
        public bool CanNextPage()
        {
            if (CurrentPrintItem?.Document == null)
            {
                return false;
            }
            if (CurrentPageNo >= MaximumPage)
            {
                return false;
            }
            return true;
        }
    }
}
