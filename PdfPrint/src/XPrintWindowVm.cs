/*
 * View model of a print dialog built around an XPrintDocument. Assigning PrintDocument copies its
 * name, copies, page limits, orientation and range into bindable properties. It then fills the
 * printer list; selecting a printer fills the paper size list and selects a size. Changing the
 * current page, orientation or paper size starts a background preview render, which first writes
 * the dialog settings back into the document through SetPrintSettings and then turns the page into
 * a bitmap. Print performs the same write-back and calls the document's Print. The window supplies
 * CloseAction and FocusAction so commands can close it or move focus.
 */
using System;
using System.Drawing.Printing;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.Windows.Media.Imaging;
using System.Threading.Tasks;
using System.Windows;
using System.Drawing;
using System.Linq;

namespace PdfPrint
{
    /// <summary>
    /// 打印窗口
    /// </summary>
    public class XPrintWindowVm : ViewModelBase
    {
        /// <summary>
        /// Printer name the document held when it was assigned. TryInitPrinterCollection reselects
        /// this printer if it is installed.
        /// </summary>
        private string _defaultPrinter;

        /// <summary>
        /// Paper size the document held when the printer list was built. Each rebuild of the paper
        /// list reselects a size of the same Kind.
        /// </summary>
        private PaperSize _defaultPaperSize;

        private XPrintDocument _printDocument;
        /// <summary>
        /// 绑定的打印文档
        /// </summary>
        public XPrintDocument PrintDocument
        {
            get
            {
                return _printDocument;
            }
            set
            {
                _printDocument = value;
                // Captured before SetPrintSettingsToSource runs, because selecting a printer there
                // writes the selected name into this same PrinterSettings.
                _defaultPrinter = _printDocument.PrinterSettings.PrinterName;
                RaisePropertyChanged("PrintDocument");
                SetPrintSettingsToSource();
                // Both page commands return false while PrintDocument is null, so they must be
                // re-queried once a document arrives.
                PreviousPageCommand.RaiseCanExecuteChanged();
                NextPageCommand.RaiseCanExecuteChanged();
            }
        }

        private string _documentName;
        /// <summary>
        /// 文档名称
        /// </summary>
        public string DocumentName
        {
            get
            {
                return _documentName;
            }
            set { _documentName = value; RaisePropertyChanged("DocumentName"); }
        }

        private int _currentPageNo;
        /// <summary>
        /// 当前页
        /// </summary>
        public int CurrentPageNo
        {
            get
            {
                return _currentPageNo;
            }
            set
            {
                // Clamped to 1..MaximumPage, and the upper check runs last. For example, 7 with
                // MaximumPage 5 becomes 5, and 0 becomes 1. While MaximumPage is still 0, any
                // value ends as 0.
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
                // There is no equality check, so every set, even one clamped back to the same
                // number, starts a new preview render.
                TryRenderPageImageAsync();
            }
        }

        private string _selectedPrinter;
        /// <summary>
        /// 选择的打印机
        /// </summary>
        public string SelectedPrinter
        {
            get { return _selectedPrinter; }
            set
            {
                _selectedPrinter = value;
                RaisePropertyChanged("SelectedPrinter");
                // Selecting a printer rebuilds the paper size list for that printer. That also
                // reselects a paper size, which starts a preview render.
                TryInitPaperSizeCollection();
            }
        }

        /// <summary>
        /// A short to match PrinterSettings.Copies, which it is copied from and written back to.
        /// </summary>
        private short _copies;
        /// <summary>
        /// 份数
        /// </summary>
        public short Copies
        {
            get { return _copies; }
            set
            {
                _copies = value;
                RaisePropertyChanged("Copies");
            }
        }

        private int _minimumPage;
        /// <summary>
        /// 最小页码
        /// </summary>
        public int MinimumPage
        {
            get { return _minimumPage; }
            set
            {
                _minimumPage = value;
                RaisePropertyChanged("MinimumPage");
            }
        }

        /// <summary>
        /// MinimumPage and MaximumPage are read from the document's PrinterSettings and used to
        /// clamp the current page and the custom range. SetPrintSettings never writes them back.
        /// </summary>
        private int _maximumPage;
        /// <summary>
        /// 最大页码
        /// </summary>
        public int MaximumPage
        {
            get { return _maximumPage; }
            set
            {
                _maximumPage = value;
                RaisePropertyChanged("MaximumPage");
            }
        }

        private XPrintPaperOrientation _printPaperOrientation;
        /// <summary>
        /// 打印纸方向
        /// </summary>
        public XPrintPaperOrientation PrintPaperOrientation
        {
            get { return _printPaperOrientation; }
            set
            {
                _printPaperOrientation = value;
                RaisePropertyChanged("PrintPaperOrientation");
                // Orientation feeds DefaultPageSettings.Landscape in SetPrintSettings, so the
                // preview is rendered again.
                TryRenderPageImageAsync();
            }
        }

        private XPrintRange _printRange;
        /// <summary>
        /// 范围（全部页，当前页，某些页）
        /// </summary>
        public XPrintRange PrintRange
        {
            get { return _printRange; }
            set
            {
                _printRange = value;
                // Changing the range neither re-renders nor revalidates PrintRangeSomePagesText.
                // The new value is read at the next SetPrintSettings or text change.
                RaisePropertyChanged("PrintRange");
            }
        }

        private string _printRangeSomePagesText;
        /// <summary>
        /// 范围自定义页内容
        /// </summary>
        public string PrintRangeSomePagesText
        {
            get { return _printRangeSomePagesText; }
            set
            {
                _printRangeSomePagesText = value;

                try
                {
                    // The pattern accepts only a single number such as "5" or a dash range such as
                    // "2-8", with no spaces. Other text only sets the error flag and is kept as
                    // typed. A null value throws inside IsMatch and is caught below, which also
                    // sets the flag.
                    PrintRangeSomePagesTextError = !Regex.IsMatch(_printRangeSomePagesText, @"(^([0-9]+)(-)([0-9]+)$)|(^[0-9]+$)");
                    if (!PrintRangeSomePagesTextError)
                    {
                        // GetPrintRange parses this text only when PrintRange is SomePages. In any
                        // other mode it returns that mode's range, and the clamping below applies
                        // to that range instead.
                        GetPrintRange(out int start, out int end);

                        bool convert = false;
                        // Each end is clamped into MinimumPage..MaximumPage, and the text is
                        // rewritten in clamped form. With pages 1..10 and SomePages, "0-15"
                        // becomes "1-10", and "12-15" becomes "10" because both ends clamp to 10.
                        if (start < MinimumPage)
                        {
                            start = MinimumPage;
                            convert = true;
                        }
                        if (start > MaximumPage)
                        {
                            start = MaximumPage;
                            convert = true;
                        }
                        if (end < MinimumPage)
                        {
                            end = MinimumPage;
                            convert = true;
                        }
                        if (end > MaximumPage)
                        {
                            end = MaximumPage;
                            convert = true;
                        }

                        // A reversed range such as "8-3" with pages 1..10 needs no clamping, so it
                        // stays as typed and only the error flag is set.
                        if (end < start)
                        {
                            PrintRangeSomePagesTextError = true;
                        }

                        if (convert)
                        {
                            if (end == start)
                            {
                                _printRangeSomePagesText = end.ToString();
                            }
                            else
                            {
                                _printRangeSomePagesText = $"{start}-{end}";
                            }
                        }
                    }
                }
                catch
                {
                    PrintRangeSomePagesTextError = true;
                }
                // Raised after any rewrite, so bindings read the clamped text rather than what was
                // typed.
                RaisePropertyChanged("PrintRangeSomePagesText");
            }
        }

        private bool _printRangeSomePagesTextError;
        /// <summary>
        /// 范围自定义页内容格式无效
        /// </summary>
        public bool PrintRangeSomePagesTextError
        {
            get { return _printRangeSomePagesTextError; }
            set
            {
                _printRangeSomePagesTextError = value;
                RaisePropertyChanged("PrintRangeSomePagesTextError");
            }
        }

        private PaperSize _selectedPaperSize;
        /// <summary>
        /// 选择的打印纸
        /// </summary>
        public PaperSize SelectedPaperSize
        {
            get { return _selectedPaperSize; }
            set
            {
                _selectedPaperSize = value;
                RaisePropertyChanged("SelectedPaperSize");
                TryRenderPageImageAsync();
            }
        }

        private BitmapFrame _pageImage;
        /// <summary>
        /// 当前页预览图
        /// </summary>
        public BitmapFrame PageImage
        {
            get { return _pageImage; }
            set
            {
                _pageImage = value;
                RaisePropertyChanged("PageImage");
            }
        }


        /// <summary>
        /// Both lists are cleared and refilled in place, so the get-only instances the view binds
        /// to never change.
        /// </summary>
        public ObservableCollection<string> PrinterCollection { get; } = new ObservableCollection<string>();
        public ObservableCollection<PaperSize> PaperSizeCollection { get; } = new ObservableCollection<PaperSize>();

        /// <summary>
        /// 关闭窗口的方法
        /// </summary>
        public Action CloseAction { get; set; }

        private RelayCommand _printCommand;
        /// <summary>
        /// 打印命令
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print));

        private RelayCommand _closeCommand;
        /// <summary>
        /// 关闭窗口命令
        /// </summary>
        public RelayCommand CloseCommand => _closeCommand
            ?? (_closeCommand = new RelayCommand(() =>
            {
                CloseAction?.Invoke();
            }));

        private RelayCommand _previousPageCommand;
        /// <summary>
        /// 上一页命令
        /// </summary>
        public RelayCommand PreviousPageCommand => _previousPageCommand
            ?? (_previousPageCommand = new RelayCommand(PreviousPage, CanPreviousPage));
        /// <summary>
        /// 上一页
        /// </summary>
        public void PreviousPage()
        {
            if (CurrentPageNo > 1)
            {
                CurrentPageNo--;
            }
        }
        /// <summary>
        /// 能否（运行）上一页
        /// </summary>
        /// <returns></returns>
        public bool CanPreviousPage()
        {
            // The PrintDocument and CurrentPageNo setters raise CanExecuteChanged, so this check
            // is re-queried after either one changes.
            if (PrintDocument == null)
            {
                return false;
            }
            if (!(CurrentPageNo > 1))
            {
                return false;
            }
            return true;
        }

        private RelayCommand _nextPageCommand;
        /// <summary>
        /// 下一页命令
        /// </summary>
        public RelayCommand NextPageCommand => _nextPageCommand
            ?? (_nextPageCommand = new RelayCommand(NextPage, CanNextPage));
        /// <summary>
        /// 下一页
        /// </summary>
        public void NextPage()
        {
            if (CurrentPageNo < MaximumPage)
            {
                CurrentPageNo++;
            }
        }
        /// <summary>
        /// 能否（运行）下一页
        /// </summary>
        /// <returns></returns>
        public bool CanNextPage()
        {
            if (PrintDocument == null)
            {
                return false;
            }
            if (!(CurrentPageNo < MaximumPage))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 使当前页For控件获取焦点的方法
        /// </summary>
        public Action FocusAction { get; set; }

        private RelayCommand<KeyEventArgs> _pageTextBoxKeyDownCommand;
        /// <summary>
        /// 当前页文本框按下键命令
        /// </summary>
        public RelayCommand<KeyEventArgs> PageTextBoxKeyDownCommand =>
            _pageTextBoxKeyDownCommand ??
            (_pageTextBoxKeyDownCommand = new RelayCommand<KeyEventArgs>(PageTextBoxKeyDown));
        /// <summary>
        /// 当前页文本框按下键
        /// </summary>
        /// <param name="e"></param>
        public void PageTextBoxKeyDown(KeyEventArgs e)
        {
            // Enter hands focus to whatever the window's FocusAction targets. Other keys are
            // ignored.
            if (e.Key == Key.Return)
            {
                FocusAction?.Invoke();
            }
        }

        public XPrintWindowVm()
        {
        }

        /// <summary>
        /// 打印
        /// </summary>
        public void Print()
        {
            // Settings are written into the document just before printing, so the dialog values
            // override anything set on the document since it was assigned.
            SetPrintSettings();
            PrintDocument.Print();
        }

        /// <summary>
        /// 设置打印参数
        /// </summary>
        private void SetPrintSettings()
        {
            // Also called by each preview render on a worker thread, so the document carries the
            // dialog values for both preview and printing.
            PrintDocument.PrinterSettings.Copies = Copies;
            PrintDocument.PrinterSettings.PrinterName = SelectedPrinter;
            PrintDocument.DefaultPageSettings.PaperSize = SelectedPaperSize;
            // Landscape is set only for Horizontal; Vertical means portrait.
            PrintDocument.DefaultPageSettings.Landscape = PrintPaperOrientation == XPrintPaperOrientation.Horizontal;
            switch (PrintRange)
            {
                case XPrintRange.AllPages:
                    PrintDocument.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.AllPages;
                    break;
                case XPrintRange.SomePages:
                    PrintDocument.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.SomePages;
                    break;
                case XPrintRange.CurrentPage:
                    PrintDocument.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.CurrentPage;
                    break;
                default:
                    // Any value outside the three members maps to CurrentPage, matching the
                    // reverse mapping in SetPrintSettingsToSource.
                    PrintDocument.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.CurrentPage;
                    break;
            }

            // For AllPages these are the document's own limits. For SomePages they are the parsed
            // text. For CurrentPage both are CurrentPageNo.
            GetPrintRange(out int fromPage, out int toPage);
            PrintDocument.PrinterSettings.FromPage = fromPage;
            PrintDocument.PrinterSettings.ToPage = toPage;
            PrintDocument.CurrentPrintNo = fromPage;
            // Margins are forced to zero on every call, overwriting whatever the document had.
            PrintDocument.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
        }

        /// <summary>
        /// 设置打印参数到当前绑定的组件
        /// </summary>
        private void SetPrintSettingsToSource()
        {
            if (PrintDocument == null)
            {
                return;
            }
            DocumentName = PrintDocument.DocumentName;
            // The page limits are set before CurrentPageNo and the range text because both setters
            // clamp against them.
            Copies = PrintDocument.PrinterSettings.Copies;
            MaximumPage = PrintDocument.PrinterSettings.MaximumPage;
            MinimumPage = PrintDocument.PrinterSettings.MinimumPage;
            // This set also starts the first preview render.
            CurrentPageNo = PrintDocument.CurrentPrintNo;
            PrintPaperOrientation = PrintDocument.DefaultPageSettings.Landscape ? XPrintPaperOrientation.Horizontal : XPrintPaperOrientation.Vertical;
            // The custom range starts as the full span, for example "1-12" for a 12-page document.
            // It is validated against PrintRange as it stands here, before the switch below
            // assigns PrintRange.
            PrintRangeSomePagesText = $"{MinimumPage}-{MaximumPage}";
            switch (PrintDocument.PrinterSettings.PrintRange)
            {
                case System.Drawing.Printing.PrintRange.AllPages:
                    PrintRange = XPrintRange.AllPages;
                    break;
                case System.Drawing.Printing.PrintRange.SomePages:
                    PrintRange = XPrintRange.SomePages;
                    break;
                case System.Drawing.Printing.PrintRange.CurrentPage:
                    PrintRange = XPrintRange.CurrentPage;
                    break;
                default:
                    PrintRange = XPrintRange.CurrentPage;
                    break;
            }
            // Runs last. Selecting a printer in here fills the paper list and selects a paper
            // size.
            TryInitPrinterCollection();
        }

        /// <summary>
        /// 获取打印范围
        /// </summary>
        /// <param name="fromPage"></param>
        /// <param name="toPage"></param>
        private void GetPrintRange(out int fromPage, out int toPage)
        {
            if (PrintRange == XPrintRange.AllPages)
            {
                // Reads the limits from the document rather than from the MinimumPage and
                // MaximumPage properties.
                fromPage = PrintDocument.PrinterSettings.MinimumPage;
                toPage = PrintDocument.PrinterSettings.MaximumPage;
            }
            else if (PrintRange == XPrintRange.SomePages)
            {
                try
                {
                    // "3" gives one part, used for both ends, and "2-5" gives 2 to 5. With more
                    // dashes only the first two parts count, so "2-5-9" gives 2 to 5. Null text or
                    // any part that is not an integer falls back to page 1 to 1.
                    string[] ps = PrintRangeSomePagesText.Split('-');
                    if (ps.Length == 1)
                    {
                        fromPage = int.Parse(ps[0]);
                        toPage = int.Parse(ps[0]);
                    }
                    else
                    {
                        fromPage = int.Parse(ps[0]);
                        toPage = int.Parse(ps[1]);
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
        /// 尝试异步执行生成当前页预览图
        /// </summary>
        private void TryRenderPageImageAsync()
        {
            // The render itself runs on a thread-pool thread; each property change starts another
            // render with no cancellation. The renders take turns on the shared document, each
            // reading the values current when it starts, so the last one to finish shows them.
            Application.Current.Dispatcher.Invoke(async () =>
            {
                await Task.Run(() =>
                {
                    lock (_renderLock)
                    {
                        TryRenderPageImage();
                    }
                });
            });
        }

        /// <summary>
        /// Held by each render task around both SetPrintSettings and the rendering.
        /// </summary>
        private readonly object _renderLock = new object();

        /// <summary>
        /// 尝试生成当前页预览图
        /// </summary>
        private void TryRenderPageImage()
        {
            // Any failure, including one in SetPrintSettings, is swallowed and leaves PageImage
            // unchanged.
            try
            {
                if (PrintDocument != null)
                {
                    // Written first so the preview reflects the dialog's printer, paper size,
                    // orientation and range.
                    SetPrintSettings();
                    using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                    {
                        using (Image img = PrintDocument.RenderPreviewImage(CurrentPageNo))
                        {
                            img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                            // Rewound so BitmapFrame reads the PNG from its start. OnLoad decodes
                            // it at once, which is needed because the stream is disposed when the
                            // using block ends.
                            ms.Position = 0;

                            PageImage = BitmapFrame.Create(ms, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 尝试初始化打印机集合
        /// </summary>
        private void TryInitPrinterCollection()
        {
            if (PrintDocument == null)
            {
                return;
            }
            try
            {
                PrinterCollection.Clear();
                var printerSettingsStringCollection = PrinterSettings.InstalledPrinters;
                foreach (string item in printerSettingsStringCollection)
                {
                    // One printer name is left out of the list by exact match.
                    if (item != "导出为WPS PDF")
                    {
                        PrinterCollection.Add(item);
                    }
                }
                // Captured before a printer is selected, because the selection leads to renders
                // that write SelectedPaperSize into these page settings.
                _defaultPaperSize = PrintDocument.DefaultPageSettings.PaperSize;
                if (!string.IsNullOrWhiteSpace(_defaultPrinter))
                {
                    // FirstOrDefault returns null when the original printer is not installed. The
                    // next check then falls back to the first listed printer, or leaves null when
                    // no printer is installed.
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
        /// 尝试初始化纸张大小集合
        /// </summary>
        private void TryInitPaperSizeCollection()
        {
            if (PrintDocument == null)
            {
                return;
            }
            try
            {
                PaperSizeCollection.Clear();
                if (!string.IsNullOrEmpty(SelectedPrinter))
                {
                    // Switching PrinterName makes PaperSizes below list that printer's sizes. With
                    // no printer selected, the document's current printer is queried.
                    PrintDocument.PrinterSettings.PrinterName = SelectedPrinter;
                }
                var paperSizeCollection = PrintDocument.PrinterSettings.PaperSizes;
                foreach (PaperSize item in paperSizeCollection)
                {
                    PaperSizeCollection.Add(item);
                }

                if (_defaultPaperSize != null)
                {
                    // Matching is by Kind: an A4 size on the old printer selects the Kind A4 entry
                    // of the new one. All sizes of Kind Custom match one another, so the first
                    // custom entry is taken.
                    SelectedPaperSize = PaperSizeCollection.FirstOrDefault(p => p.Kind == _defaultPaperSize.Kind);
                }
                if (SelectedPaperSize == null)
                {
                    // When no entry matched, the first size the printer reports is selected, or
                    // null if it reports none.
                    SelectedPaperSize = PaperSizeCollection.FirstOrDefault();
                }
            }
            catch
            {
            }
        }
    }
}
