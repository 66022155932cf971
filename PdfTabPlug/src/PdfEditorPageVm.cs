/*
 * Backs one PDF editor tab: LoadCore opens the path in Args[0] through PdfOpenHelper, and
 * assigning Document wires page-change events, fills the thumbnail and bookmark sidebars and sets
 * PageCount, while a null document closes the tab. Page edits such as insert, delete and rotate
 * are pushed to the editor as transactions through Messenger, and Undone and Redone replay their
 * effect on the thumbnail list. Zoom, view mode, size mode, edit tool and draw settings are kept
 * as bindable properties, and text formatting uses pairs of display-only and applying properties
 * fed from the caret. Saving is gated on VIP status, a first-run feature guide walks the live
 * visual tree to find its targets, and screenshots go through one static control shared by all
 * pages.
 */
using System;
using System.Runtime.InteropServices;
using PelroDor.Pdf.Wpf.Transactions;
using PdfTabPlug.Controls;
using PdfTabPlug.Enums;
using CamoryUI;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using PelroDor.Pdf;
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net;
using PelroDor.Pdf.Net.Exceptions;
using PelroDor.Pdf.Wpf;
using PelroDor.Pdf.Wpf.EditTools;
using PelroDor.Pdf.Wpf.Events;
using PelroDor.Pdf.Wpf.Extensions;
using PelroDor.Pdf.Wpf.Models;
using PdfPrint;
using PdfTabPlug.PdfEditPlugs;
using CamoryPDF.Extensions;
using CamoryPDF.Extensions.Controls;
using CamoryPDF.Extensions.Core;
using CamoryPDF.ViewModels;
using TorlaVex.AccountPay;
using TorlaVex.AnalysisReport;
using TorlaVex.Config;
using TorlaVex.Tool.Enums;
using Torlavex.AppBase;
using PdfTabPlug.Service;
using PdfTabPlug.StepGuideControl;
using ScreenshotTranslation.Enums;
using ScreenshotTranslation.Manager;
using ScreenshotTranslation.View;
using ScreenshotTranslation.ViewModel;
using Screenshots.Controls;
using Screenshots.Enums;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using MouseButtonEventArgs = System.Windows.Input.MouseButtonEventArgs;
using MouseWheelEventArgs = System.Windows.Input.MouseWheelEventArgs;
using Path = System.IO.Path;
using StepGuideManager = PdfTabPlug.StepGuideControl.StepGuideManager;
using Task = System.Threading.Tasks.Task;

#pragma warning disable CS8618

namespace PdfTabPlug
{
    /// <summary>
    /// One instance backs one editor tab. LoadCore reads the path from Args[0], and the FileName
    /// setter writes it back there, so page ids built from Args follow a save-as.
    /// </summary>
    public class PdfEditorPageVm : TabPageVm
    {
        /// <summary>
        /// Created by StartFeatureGuide and null until then; GlobalVm_PropertyChanged ends it once
        /// the user reaches the tool page.
        /// </summary>
        private StepGuideManager guide;

        private readonly ILogger _logger = AppRuntime.Default.CreateLogger<PdfEditorPageVm>();

        /// <summary>
        /// Win32 call used by FlushMemory to trim this process's working set after a forced
        /// collection.
        /// </summary>
        [DllImport("psapi.dll")]
        private static extern bool EmptyWorkingSet(IntPtr proc);

        /// <summary>
        /// One entry of the zoom drop-down. Value is a percent and Text renders it, e.g. 125 shows
        /// as "125%".
        /// </summary>
        public class ZoomItem
        {
            public int Value { get; set; }

            public string Text => $"{Value}%";

            /// <summary>
            /// True only for entries added by SetCustomZoomValue for a value not in the fixed list;
            /// at most one such entry exists, kept at index 0.
            /// </summary>
            public bool Custom
            {
                get;
                set;
            } = false;

            /// <summary>
            /// One-shot flag read by the SelectedZoomItem setter: true switches SizeModel to
            /// FitZoomSize, while false skips that once and is reset to true right there.
            /// </summary>
            public bool SetSizeModelToZoom
            {
                get;
                set;
            } = true;
        }

        /// <summary>
        /// Pairs a font family's en-US name, which the text tool compares and sets, with the
        /// family's default name for the list.
        /// </summary>
        public class FontItem
        {
            public string BaseName { get; set; }
            public string Name { get; set; }
        }

        public PdfEditorPageVm()
        {
            // One GUID feeds both group names, so each page instance gets its own pair and two
            // tabs never share a group name.
            var linkId = Guid.NewGuid().ToString();
            this.SidebarButtonGroup = $"SidebarButtonGroup-{linkId}";
            this.RightSidebarButtonGroup = $"RightSidebarButtonGroup-{linkId}";

            // The sidebar view models are built here, before any document is assigned, so
            // OnDocumentChanged can fill them as soon as Document is set.
            ThumbnailVm = new ThumbnailControlVm
            {
                PageVm = this,
            };

            BookmarkVm = new BookmarkControlVm();
            // Bookmark selection drives navigation through BookmarkVm_SelectedItemChanged.
            BookmarkVm.SelectedItemChanged += BookmarkVm_SelectedItemChanged;
            
            SearchVm = new SearchControlVm
            {
                PageVm = this
            };

            // _screenshot is static and shared by every page; assigning null drops handlers left
            // by earlier pages, so the remove-then-add leaves only this page's
            // ConfirmScreenshotEvent attached.
            _screenshot.ConfirmScreenshot = null;
            _screenshot.ConfirmScreenshot -= ConfirmScreenshotEvent;
            _screenshot.ConfirmScreenshot += ConfirmScreenshotEvent;
            // The reading-editor ribbon is always registered; the converter ribbon below is
            // registered only when the converter host answers a ping.
            RibbonControlDataContext.AddRibbonItem("L_PdfTab_ReadingEditor",
                new StartRibbonControl
                {
                    DataContext = new StartRibbonControlVm(this)
                }, MainToolType.Reader);
            string pingHost = SettingConfig.ConverterHost;

            using (Ping pingSender = new Ping())
            {
                try
                {
                    // Synchronous ping on the constructing thread, so page construction waits for
                    // the reply or the ping's timeout.
                    PingReply reply = pingSender.Send(pingHost);
                    // Any status other than Success, or a PingException, leaves the converter
                    // ribbon out for this page.
                    if (reply.Status == IPStatus.Success)
                        // 线上可以访问
                        RibbonControlDataContext.AddRibbonItem("L_PdfTab_FormatConverter",
                            new ConverterRibbonControl
                            {
                                DataContext = new ConverterRibbonControlVm(this)
                            }, MainToolType.Tool);
                }
                catch (PingException e)
                {
                    // 线上无法访问
                }
            }

            // Gives the select tool a way to put this page into text edit by setting EditMode,
            // which runs OnEditModeChanged.
            SelectEditTool.SetTextEditAction = () => EditMode = EditMode.TextEdit;

            // Fills FontNameCollection and picks the initial font before the caret handler is
            // attached, so the handler always has a list to match against.
            InitFontNameCollection();
            TextAreaEditTool.CaretPosChanged += TextAreaEditTool_CaretPosChanged;

            // Saved reading preferences: SetType picks the view mode and Scale picks the size mode
            // or zoom, and both are applied only when Scale is non-empty.
            var scale = AppRuntime.Default.Settings.Scale;
            var setType = AppRuntime.Default.Settings.SetType;

            if (!string.IsNullOrEmpty(scale))
            {
                // Only the two literal values map to a view mode; anything else keeps SinglePage.
                // Each assignment also goes through the ViewModel setter and its analytics report.
                switch (setType)
                {
                    case "单页":
                        ViewModel=ViewModes.SinglePage;
                        break;
                    case "双页":
                        ViewModel=ViewModes.MultiPage;
                        break;
                    default:
                        break;
                }
            }
            if (!string.IsNullOrEmpty(scale))
            {
                // Scale values containing the adaptive marker choose a fit mode by exact match; a
                // marker value matching neither case leaves SizeModel at FitWidthSize.
                if (scale.Contains("自适应"))
                {
                    switch (scale)
                    {
                        case "自适应宽高":
                            SizeModel = SizeModes.FitPageSize;
                            break;
                        case "自适应宽度":
                            SizeModel = SizeModes.FitWidthSize;
                            break;
                        default:
                            break;
                    }
                }
                else if(!string.IsNullOrWhiteSpace(scale))
                {
                    try
                    {
                        // Takes the first run of digits, e.g. "150%" gives 150, which selects the
                        // existing 150 item and switches SizeModel to FitZoomSize. A scale with no
                        // digits yields an empty match, int.Parse throws, and the catch keeps the
                        // defaults.
                        SetCustomZoomValue(int.Parse(Regex.Match(scale, @"\d+").Value));
                    }
                    catch 
                    {}
                }
            }
        }

        /// <summary>
        /// Single opener reused by LoadCore and handed to Print, which receives its OpenDocument
        /// method.
        /// </summary>
        public PdfOpenHelper PdfOpenHelper { get; } = new PdfOpenHelper();

        private Visibility _openFileBtnVisible = Visibility.Visible;

        /// <summary>
        /// 示例文件打开按钮是否可见
        /// </summary>
        public Visibility OpenFileBtnVisible
        {
            get => _openFileBtnVisible;
            set => SetValue(ref _openFileBtnVisible, value);
        }

        private string _fileName;

        /// <summary>
        /// 当前PDF文件名
        /// </summary>
        public string FileName
        {
            get => _fileName;

            // Private: only LoadCore and SaveAs change the path.
            private set
            {
                SetValue(ref _fileName, value);

                // Keeps Args[0] in step with the path, so a later LoadCore or
                // PagePlug.CreatePageID(Args) sees the current file.
                Args[0] = value;

                // The open-file button shows only while the current file's name contains the
                // sample file's name, so a name with extra text around the sample's name still
                // counts.
                if (Path.GetFileName(value).Contains(Path.GetFileName(AccountConfig.SampleFilePath)))
                    OpenFileBtnVisible = Visibility.Visible;
                else
                    OpenFileBtnVisible = Visibility.Collapsed;
            }
        }

        private PdfDocument _document;

        /// <summary>
        /// 当前PDF文档
        /// </summary>
        public PdfDocument Document
        {
            get => _document;
            // Assigning runs OnDocumentChanged with the new and old values, which disposes the
            // previous document.
            set => SetValue(ref _document, value, OnDocumentChanged);
        }

        /// <summary>
        /// Releases the old document, then either tears the page down on null or wires the new
        /// document into the sidebars and the page count.
        /// </summary>
        private void OnDocumentChanged(PdfDocument newDoc, PdfDocument oldDoc)
        {
            if (oldDoc != null)
                try
                {
                    // Unsubscribing before Dispose means a disposed document's page collection no
                    // longer reaches Pages_CurrentPageChanged; an exception while releasing does
                    // not stop the new document from being wired.
                    oldDoc.Pages.CurrentPageChanged -= Pages_CurrentPageChanged;
                    oldDoc.Dispose();
                }
                catch { }

            try
            {
                // A null document leaves nothing to show: the sidebars are emptied, PageCount goes
                // to 0, and this page's tab is closed.
                if (newDoc == null)
                {
                    ThumbnailVm.SetItemsByDocument(null);
                    BookmarkVm.SetItemsByDocument(null);

                    PageCount = 0;

                    // Invoke runs the close on the UI thread and waits for it; the tab is found by
                    // matching its page's PageVm to this instance.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        var tabItem = GlobalVm.Default.TabbarControlDataContext.TabItems
                            .FirstOrDefault(p => p.Page.PageVm == this);
                        GlobalVm.Default.TabbarControlDataContext.CloseTab(tabItem);
                    }));
                    return;
                }

                // Removing first keeps a single subscription even if the same document is assigned
                // again.
                newDoc.Pages.CurrentPageChanged -= Pages_CurrentPageChanged;
                newDoc.Pages.CurrentPageChanged += Pages_CurrentPageChanged;

                ThumbnailVm.SetItemsByDocument(newDoc);
                BookmarkVm.SetItemsByDocument(newDoc);

                // PageCount bounds GoNextPage and is refreshed only here and in
                // InsertThumbnailItem and DeleteThumbnailItem.
                PageCount = newDoc.Pages.Count;
            }
            catch (Exception e)
            {
                _logger.LogError(e, "OnDocumentChanged Error");
            }
        }

        /// <summary>
        /// Setting null goes through OnDocumentChanged, so closing also disposes the document and
        /// closes this page's tab.
        /// </summary>
        public void CloseDocument()
        {
            if (Document != null)
                Document = null;
        }


        /// <summary>
        /// Opens the path in Args[0] and returns true only when a document was opened.
        /// </summary>
        protected override bool LoadCore()
        {
            var fileName = Args[0];

            // Releases any document already open before opening again.
            CloseDocument();

            try
            {
                Document = PdfOpenHelper.OpenDocument(fileName);
                // A cancelled password leaves Document null as it was, which the setter doesn't
                // report: the null document closes the tab here.
                if (Document == null)
                {
                    OnDocumentChanged(null, null);
                    return false;
                }
                // FileName is set only after a successful open, so a failed load keeps the
                // previous name.
                FileName = fileName;


                // 文档加载完成后跳转到第1页
                Application.Current.Dispatcher.BeginInvoke(new Action(() => 
                { 
                    // Queued at Loaded priority so the scroll message goes out after the view has
                    // laid out; the document is checked again because it may have been closed in
                    // the meantime.
                    if (Document != null && Document.Pages.Count > 0)
                    {
                        Messenger.Default.Send(this, new ScrollToPageMessage(0));
                    }
                }),System.Windows.Threading.DispatcherPriority.Loaded);
                
                // 判断是否是使用说明文档
                if (fileName.Contains("CAJ阅读编辑器使用说明.pdf"))
                {
                    // The local-store key makes the guide a first-run event: StartFeatureGuide
                    // writes it, so later opens of the same file skip this block.
                    if (!AppManager.Current.DataManager.LocalStore.Has("HasSeenFeatureGuide"))
                    {
                        // 启动功能引导模式
                        FeatureGuideService.Instance.IsInFeatureGuideMode = true;
                        
                        // 延迟启动引导，确保界面已完全加载
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // ApplicationIdle runs after the pending layout and render work, and
                            // StartFeatureGuide depends on that because it searches the live
                            // visual tree.
                            StartFeatureGuide();
                        }), DispatcherPriority.ApplicationIdle);
                    }
                }

                return true;
            }
            catch (BadFormatException)
            {
                // 忽略示例文件加载错误
                if (fileName.Contains(Path.GetFileName(AccountConfig.SampleFilePath)))
                    return false;

                // Any other bad-format file flags the page with a localized error. Exception types
                // other than BadFormatException are not caught here and leave this method.
                LoadError = true;
                ErrorMessage = "L_PdfTab_Msg_InvalidPdfFile".GetLang();
            }

            return false;
        }
        
        /// <summary>
        /// 启动功能引导
        /// </summary>
        private void StartFeatureGuide()
        {
            // Written first, so the guide counts as seen even if no container is found and the
            // method returns early.
            AppManager.Current.DataManager.LocalStore.Set("HasSeenFeatureGuide", "true");
            
            // 获取主窗口
            var mainWindow = Application.Current.MainWindow;
            if (mainWindow == null) return;
            
            // Forces a layout pass so the elements searched below have realized visual children.
            mainWindow.UpdateLayout();
            
            // 查找所有需要引导的控件
            FrameworkElement container = null;
            
            // 优先使用主窗口内容作为容器
            if (mainWindow is Window win && win.Content is FrameworkElement content)
            {
                container = content;
            }
            else
            {
                container = mainWindow;
            }
            
            // 确保容器支持AdornerLayer
            var adornerLayer = AdornerLayer.GetAdornerLayer(container);
            // If the chosen container has no adorner layer, the first Grid in the window's visual
            // tree is used instead; if there is no Grid either, no guide is shown.
            if (adornerLayer == null)
            {
                // 尝试找到第一个可用的Panel
                container = FindFirstGrid(mainWindow);
                if (container == null)
                {
                    return;
                }
            }
            
            // 初始化并显示引导
            guide = new StepGuideManager(container);
            
            // 监听页面切换事件
            GlobalVm.Default.PropertyChanged += GlobalVm_PropertyChanged;

            // 查找PDF预览区域(重要:优先使用ScrollViewer容器而不是内部元素)
            var pdfEditorElement = FindPdfEditor(mainWindow);
            
            // 查找"+"按钮
            var addFileButton = FindAddFileButton(mainWindow);
            
            // 查找"格式转换"标签页
            var listBox = FindElementByName(mainWindow, "RibbonTabList") as System.Windows.Controls.ListBox;
            // The ListBox items are data objects, so the tab is matched on their Header property
            // through reflection, and the guide points at the realized container.
            UIElement converterTabElement = null;
            if (listBox != null)
            {
                listBox.UpdateLayout();
                foreach (var item in listBox.Items)
                {
                    // ContainerFromItem returns null for items whose container has not been
                    // generated, and those items are skipped.
                    var containerItem = listBox.ItemContainerGenerator.ContainerFromItem(item) as System.Windows.Controls.ListBoxItem;
                    if (containerItem != null)
                    {
                        // 获取数据项的Header属性
                        var header = item.GetType().GetProperty("Header")?.GetValue(item)?.ToString();
                        if (header != null && header.Contains("格式转换"))
                        {
                            converterTabElement = containerItem;
                            break;
                        }
                    }
                }
            }
            
            // 步骤0: 欢迎提示，指向PDF预览区域(不允许点击)
            if (pdfEditorElement != null)
            {
                // Steps are added only for the elements found, so step numbers shift: if the
                // editor area is missing, the add-file button becomes step 0.
                guide.AddStep(pdfEditorElement, new StepGuideOptions
                {
                    RecommendText = "欢迎使用CAJ阅读转换器",
                    TipText = "这是功能引导文档，帮助您快速了解如何使用本软件的核心功能",
                    ShowButton = true,
                    ButtonText = "下一步 >",
                    NotAllowClick = true,
                    TipPosition=new Point(400, 200)
                });
            }
            
            // 步骤1: 指向"+"按钮(不允许点击)
            if (addFileButton != null)
            {
                guide.AddStep(addFileButton, new StepGuideOptions
                {
                    TipText = "点击首页的\"打开文件\"按钮或者\"+\"按钮,即可添加CAJ/PDF等格式的文档进行阅读编辑",
                    ShowButton = true,
                    NotAllowClick = true,
                    ButtonText = "下一步 >"
                });
            }
            
            // 步骤2: 指向"格式转换"标签(允许点击)
            if (converterTabElement != null)
            {
                // This last step allows clicking. Its OnNextClick selects the first page whose
                // ToolType is Tool, which fires GlobalVm_PropertyChanged and ends the guide.
                guide.AddStep(converterTabElement, new StepGuideOptions
                {
                    TipText = "点击\"格式转换\"标签页，选择需要的输出格式(Word/PDF),一键转换为你想要的格式",
                    ShowButton = true,
                    NotAllowClick = false,
                    ButtonText = "开始使用 >",
                    OnNextClick = ()=>
                    {
                        var targetPage = GlobalVm.Default.PageCollection
                                .FirstOrDefault(p => p.ToolType == MainToolType.Tool);
                        if(targetPage is not null)
                        {
                            GlobalVm.Default.SelectPage = targetPage;
                        }
                    }
                });
            }
            
            // Runs however the guide finishes and writes the seen flag once more.
            guide.OnGuideEnd = () =>
            {
                AppManager.Current.DataManager.LocalStore.Set("HasSeenFeatureGuide", "true");
                // However the guide ends, the global view model lets go of this page.
                GlobalVm.Default.PropertyChanged -= GlobalVm_PropertyChanged;
            };
            
            // Starts at the first step that was added, whichever element it targets.
            guide.ShowStep(0);
        }

        /// <summary>
        /// 监听GlobalVm属性变化
        /// </summary>
        private void GlobalVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of SelectPage matters. The guide ends once the selected page's
            // ToolType is Tool, whether that comes from the final step's OnNextClick or from a
            // manual tab switch.
            if (e.PropertyName == nameof(CamoryPDF.ViewModels.GlobalVm.SelectPage))
            {
                // 检查是否切换到工具箱标签
                if (GlobalVm.Default.SelectPage?.ToolType == MainToolType.Tool)
                {
                    // guide is null until StartFeatureGuide has built one, and in that case the
                    // handler stays attached.
                    if(guide != null)
                    {
                        // 结束引导
                        guide.EndGuide();
                        
                        // 解绑事件
                        GlobalVm.Default.PropertyChanged -= GlobalVm_PropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// 根据Name查找元素
        /// </summary>
        private FrameworkElement FindElementByName(DependencyObject parent, string name)
        {
            if (parent == null) return null;

            // Depth-first walk: each child is tested before its own subtree, and the first match
            // in visual-tree order wins.
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                if (child is FrameworkElement fe && fe.Name == name)
                {
                    return fe;
                }
                
                var result = FindElementByName(child, name);
                if (result != null) return result;
            }
            
            return null;
        }

        /// <summary>
        /// 查找第一个Grid
        /// </summary>
        private FrameworkElement FindFirstGrid(DependencyObject parent)
        {
            // Same depth-first walk as FindElementByName, returning the first Grid met in
            // visual-tree order.
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                if (child is System.Windows.Controls.Grid grid)
                {
                    return grid;
                }
                
                var result = FindFirstGrid(child);
                if (result != null) return result;
            }
            
            return null;
        }

        /// <summary>
        /// 查找PdfEditor元素
        /// </summary>
        private UIElement FindPdfEditor(DependencyObject parent)
        {
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                // When the element named pdfEditor sits directly inside a ScrollViewer, the viewer
                // is returned in its place, so the guide highlights the whole scrolling area.
                if (child is FrameworkElement fe && fe.Name == "pdfEditor")
                {
                    var e = System.Windows.Media.VisualTreeHelper.GetParent(fe);
                    if (e is System.Windows.Controls.ScrollViewer scrollViewer)
                    {
                        return scrollViewer;
                    }
                    return fe;
                }
                
                var result = FindPdfEditor(child);
                if (result != null) return result;
            }
            
            return null;
        }

        /// <summary>
        /// 查找"+"按钮
        /// </summary>
        private UIElement FindAddFileButton(DependencyObject parent)
        {
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                // A button matches when any Image in its visual subtree has a source containing
                // the given file name. A button that does not match is still searched for nested
                // buttons.
                if (child is System.Windows.Controls.Button btn)
                {
                    // 查找Image的Source是否包含"新增@2x.png"
                    var image = FindImageInButton(btn, "新增@2x.png");
                    if (image != null)
                    {
                        return btn;
                    }
                }
                
                var result = FindAddFileButton(child);
                if (result != null) return result;
            }
            
            return null;
        }

        /// <summary>
        /// 在Button中查找指定图片
        /// </summary>
        private System.Windows.Controls.Image FindImageInButton(DependencyObject parent, string imageName)
        {
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                if (child is System.Windows.Controls.Image image && image.Source != null)
                {
                    // For a bitmap source, ToString yields the image's URI text, so the name is
                    // matched as a substring of that path.
                    if (image.Source.ToString().Contains(imageName))
                    {
                        return image;
                    }
                }
                
                var result = FindImageInButton(child, imageName);
                if (result != null) return result;
            }
            
            return null;
        }

        /// <summary>
        /// 查找"格式转换"选项卡
        /// </summary>
        private UIElement FindConverterTab(DependencyObject parent)
        {
            // Looks first for a TabItem whose header text contains the marker, then for a
            // TextBlock with that text, and for a TextBlock returns its nearest TabItem or
            // RadioButton ancestor.
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                
                // 先尝试找TabItem
                if (child is System.Windows.Controls.TabItem tabItem)
                {
                    if (tabItem.Header != null && tabItem.Header.ToString().Contains("格式转换"))
                    {
                        return tabItem;
                    }
                }
                
                // 找TextBlock(因为header是string)
                if (child is System.Windows.Controls.TextBlock text)
                {
                    // A matching TextBlock ends the search even when it has no such ancestor; in
                    // that case FindParentTabItem returns null and so does this method.
                    if (text.Text != null && text.Text.Contains("格式转换"))
                    {
                        // TextBlock的父元素链: TextBlock -> ... -> TabItem/RadioButton
                        return FindParentTabItem(text);
                    }
                }
                
                var result = FindConverterTab(child);
                if (result != null) return result;
            }
            
            return null;
        }
        
        /// <summary>
        /// 查找父级TabItem或RadioButton
        /// </summary>
        private UIElement FindParentTabItem(DependencyObject child)
        {
            // Walks the visual parents upward and stops at the first TabItem or RadioButton;
            // reaching the root returns null.
            var parent = System.Windows.Media.VisualTreeHelper.GetParent(child);
            while (parent != null)
            {
                if (parent is System.Windows.Controls.TabItem || parent is System.Windows.Controls.RadioButton)
                    return parent as UIElement;
                parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);
            }
            return null;
        }

        protected override void UnloadCore()
        {
            // Disposes the document through the Document setter before the base unload runs.
            CloseDocument();
            base.UnloadCore();
        }

        public override BitmapSource GetPreviewImage()
        {
            // The preview is the first page rendered through RenderImage; a missing document or a
            // document with no pages falls back to the base preview.
            if (Document != null && Document.Pages.Count > 0)
                return Document.Pages[0].RenderImage(200) as BitmapSource;

            return base.GetPreviewImage();
        }

        /// <summary>
        /// Gate for save operations: false with no open file, true for VIP accounts, and otherwise
        /// the upgrade view is shown with the given source label and false is returned.
        /// </summary>
        private bool CanDoVipFunc(string source)
        {
            if (string.IsNullOrEmpty(FileName))
                return false;

            var userIsVip = AppManager.Current.Account.User.IsVip;
            if (userIsVip) return true;

            PayHelper.Instance.ShowVipView(source, "PDF编辑（保存/另存为）", "Main");
            return false;
        }

        public override bool Save()
        {
            if(!CanDoVipFunc("保存"))
                return false;

            try
            {
                // Both metadata fields are stamped with the app name on every save.
                Document.Creator = AppRuntime.Default.AppName;
                Document.Producer = AppRuntime.Default.AppName;

                Document.Pages.CurrentPage.Dispose();

                // Writes over FileName, which SaveAs may have just pointed at a new path; the
                // recent-file entry is updated right after the write.
                Document.Save(FileName, SaveFlags.NoOriginal | SaveFlags.All_Options, 0);
                GlobalVm.Default.TrySaveRecentItemFromPageVm(this);

                // Cleared only after the write returns, so an exception skips this and keeps the
                // page marked as changed.
                HasContentChanged = false;

                // Thumbnails are re-rendered so they show the saved content.
                foreach (var item in ThumbnailVm.Items)
                    item.UpdateSource();

                //使用转换而来的附件预览功能,保存时文件不应被覆盖保存,应为"另存为"功能
                if (FileName.Contains(AccountConfig.PackageName + "\\CajConvert")==true)
                    SaveAs();

                return true;
            }
            catch (Exception e)
            {
                // Any failure is logged, reported in a localized message box, and returned as
                // false, which SaveAs uses to restore the old path.
                _logger.LogError(e, "Save Error");
                CUI.ShowErrorMessageBox("L_Msg_FileSaveError".GetLang());
                return false;
            }
        }

        public override void SaveAs()
        {
            // The VIP check runs here and again inside Save.
            if(!CanDoVipFunc("另存为"))
                return;

            var dlg = new SaveFileDialog();
            dlg.Filter = "L_PdfTab_Pdf_Desc".GetLang() + "|*.pdf";
            dlg.FileName = Path.GetFileName(FileName);
            // Cancelling the dialog leaves everything unchanged.
            if (dlg.ShowDialog() == true)
            {
                //当另存为已存在文件时，判断是否被打开
                if (PagePlug != null && !dlg.FileName.Equals(FileName, StringComparison.OrdinalIgnoreCase))
                {
                    string pageId = PagePlug.CreatePageID(dlg.FileName);

                    if (GlobalVm.Default.TabbarControlDataContext.TabIsOpened(pageId))
                    {
                        CUI.ShowNoticeMessageBox("L_Msg_FileIsOpened_CannotSave".GetLang());
                        return;
                    }
                }

                // FileName is swapped before Save because Save writes to FileName; the backup puts
                // the old path back if the save fails.
                string bakFileName = FileName;
                FileName = dlg.FileName;

                bool isSuccess = Save();
                if (isSuccess)
                {
                    // The selected tab gets a new id built from Args, which the FileName setter
                    // has pointed at the new path, and the new file name as its title.
                    var tabItem = GlobalVm.Default.TabbarControlDataContext.TabItems.SelectedItem;

                    if (tabItem != null)
                    {
                        if (PagePlug != null)
                            tabItem.Id = PagePlug.CreatePageID(Args);

                        tabItem.Page.Title = Path.GetFileName(dlg.FileName);
                    }
                }
                else
                {
                    FileName = bakFileName;
                }
            }
        }

        public override void Undo()
        {

            

            // The editor that receives this message performs the undo; the thumbnails are brought
            // in step separately through Undone.
            Messenger.Default.Send(this, new PdfEditorUndoMessage());
            AnalysisReportHelper.ReportReadingEditor_ButtonClick("撤销");
        }

        public override void Redo()
        {
            Messenger.Default.Send(this, new PdfEditorRedoMessage());
            AnalysisReportHelper.ReportReadingEditor_ButtonClick("重做");
        }



        private SizeModes _sizeModel = SizeModes.FitWidthSize;
        public SizeModes SizeModel
        {
            get => this._sizeModel;
            set => this.SetValue(ref this._sizeModel, value, OnSizeModelChanged);
        }
        /// <summary>
        /// Only the two fit modes are reported; FitZoomSize, which zoom selection sets, is not.
        /// </summary>
        private void OnSizeModelChanged(SizeModes newValue, SizeModes oldValue)
        {
            switch (newValue)
            {
                case SizeModes.FitPageSize:
                    AnalysisReportHelper.ReportReadingEditor_ButtonClick("自适应宽高");
                    break;
                case SizeModes.FitWidthSize:
                    AnalysisReportHelper.ReportReadingEditor_ButtonClick("自适应宽度");
                    break;
                default:
                    break;
            }
        }

        private MouseModes _mouseMode;

        public MouseModes MouseMode
        {
            get => _mouseMode;
            set => SetValue(ref _mouseMode, value);
        }



        /// <summary>
        /// Percent step for the zoom buttons, e.g. 100 becomes 105 on ZoomIn.
        /// </summary>
        public int ZoomInOutStepValue { get; set; } = 5;
        /// <summary>
        /// Percent step per wheel notch while Ctrl is held, e.g. 100 becomes 101.
        /// </summary>
        public int MouseWheelZoomInOutStepValue { get; set; } = 1;

        /// <summary>
        /// 缩放级别列表
        /// </summary>
        public ObservableCollection<ZoomItem> ZoomItems { get; }
            = new ObservableCollection<ZoomItem>()
            {
                new ZoomItem() { Value = 10 },
                new ZoomItem() { Value = 20 },
                new ZoomItem() { Value = 30 },
                new ZoomItem() { Value = 40 },
                new ZoomItem() { Value = 50 },
                new ZoomItem() { Value = 60 },
                new ZoomItem() { Value = 70 },
                new ZoomItem() { Value = 80 },
                new ZoomItem() { Value = 90 },
                new ZoomItem() { Value = 100 },
                new ZoomItem() { Value = 110 },
                new ZoomItem() { Value = 120 },
                new ZoomItem() { Value = 130 },
                new ZoomItem() { Value = 140 },
                new ZoomItem() { Value = 150 },
                new ZoomItem() { Value = 160 },
                new ZoomItem() { Value = 170 },
                new ZoomItem() { Value = 180 },
                new ZoomItem() { Value = 190 },
                new ZoomItem() { Value = 200 }
            };

        /// <summary>
        /// 缩放比例
        /// </summary>
        private ZoomItem _selectedZoomItem;

        /// <summary>
        /// 选中的缩放项
        /// </summary>
        public ZoomItem SelectedZoomItem
        {
            // With nothing selected yet this reads as the 100 item, so ZoomValue and the step
            // methods always have a base value.
            get => _selectedZoomItem ?? ZoomItems.FirstOrDefault(p => p.Value == 100);
            set
            {
                // A null value goes straight to SetValue without touching SizeModel.
                if (value != null)
                {
                    if (value.SetSizeModelToZoom)
                        SizeModel = SizeModes.FitZoomSize;
                    else
                        value.SetSizeModelToZoom = true;
                }

                SetValue(ref _selectedZoomItem, value, OnSelectedZoomItemChanged);
            }
        }

        private void OnSelectedZoomItemChanged(ZoomItem newValue, ZoomItem oldValue)
        {
            // ZoomValue is derived from SelectedZoomItem, so its change notice is raised here.
            OnPropertyChanged(nameof(ZoomValue));
        }

        /// <summary>
        /// 缩放比例
        /// </summary>
        public int ZoomValue
        {
            get => SelectedZoomItem.Value;
            // Passes false, so setting ZoomValue changes the zoom without switching SizeModel to
            // FitZoomSize.
            set => SetCustomZoomValue(value, false);
        }


        public ICommand SetOriginalSizeCommand => EnsureCommand(SetOriginalSize);

        private void SetOriginalSize()
        {
            AnalysisReportHelper.ReportReadingEditor_ButtonClick("原尺寸");
            // Selects the fixed 100 item and switches to FitZoomSize.
            SetCustomZoomValue(100);
        }



        public ICommand ZoomInCommand => EnsureCommand(ZoomIn);

        /// <summary>
        /// 放大
        /// </summary>
        public void ZoomIn()
        {
            AnalysisReportHelper.ReportReadingEditor_ButtonClick("放大");
            // The step is added to the current value, then clamped, and the result may become the
            // custom entry, e.g. 100 + 5 = 105.
            SetCustomZoomValue(SelectedZoomItem.Value + ZoomInOutStepValue);
        }

        public ICommand ZoomOutCommand => EnsureCommand(ZoomOut);

        /// <summary>
        /// 缩小
        /// </summary>
        public void ZoomOut()
        {
            AnalysisReportHelper.ReportReadingEditor_ButtonClick("缩小");
            // E.g. at 12 a step of 5 gives 7, which SetCustomZoomValue raises to the floor of 10.
            SetCustomZoomValue(SelectedZoomItem.Value - ZoomInOutStepValue);
        }

        internal void MouseWheel(MouseWheelEventArgs e)
        {
            // Wheel zoom applies only while either Ctrl key is down; otherwise the event is left
            // for normal scrolling.
            var ctrlState = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);

            if (ctrlState)
            {
                // The sign of Delta picks the direction and a zero delta does nothing; Handled
                // keeps later handlers in the route from acting on the same wheel event.
                if (e.Delta > 0)
                {
                    SetCustomZoomValue(SelectedZoomItem.Value + MouseWheelZoomInOutStepValue);
                    e.Handled = true;
                }
                else if (e.Delta < 0)
                {
                    SetCustomZoomValue(SelectedZoomItem.Value - MouseWheelZoomInOutStepValue);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 设置自定义缩放比例值
        /// </summary>
        /// <param name="value">比例值10~1000</param>
        /// <param name="setSizeModelToZoom">同时设置为按缩放大小显示</param>
        public void SetCustomZoomValue(int value, bool setSizeModelToZoom = true)
        {
            // Clamped to 10..1000 although the fixed list stops at 200, e.g. 1500 becomes 1000 and
            // 3 becomes 10.
            if (value < 10)
                value = 10;

            if (value > 1000)
                value = 1000;

            // 如果列表中有，则直接选中
            ZoomItem item = ZoomItems.FirstOrDefault(p => p.Value == value);

            // 否则进行添加
            if (item == null)
            {
                // A value not in the list becomes the single custom entry at index 0 and replaces
                // any earlier custom entry, e.g. choosing 125 and then 135 leaves only 135 added
                // to the fixed items.
                item = new ZoomItem() { Value = value, Custom = true };

                // 当前有自定义时替换当前项
                ZoomItem firstItem = ZoomItems.First();
                if (firstItem.Custom)
                    ZoomItems.Remove(firstItem);

                ZoomItems.Insert(0, item);
            }

            // Stored on the item so the SelectedZoomItem setter knows whether to switch SizeModel.
            item.SetSizeModelToZoom = setSizeModelToZoom;
            SelectedZoomItem = item;
        }

        /// <summary>
        /// Copies the document's own current page into CurrentPageIndex.
        /// </summary>
        private void Pages_CurrentPageChanged(object sender, EventArgs e)
        {
            CurrentPageIndex = Document.Pages.CurrentIndex;
        }

        private int _currentPageIndex;

        public int CurrentPageIndex
        {
            get => _currentPageIndex;
            set => SetValue(ref _currentPageIndex, value, OnCurrentPageIndexChanged);
        }

        private void OnCurrentPageIndexChanged(int newIndex, int oldIndex)
        {
            // Writes back only when the document's index differs, so a change that came from
            // Pages_CurrentPageChanged does not loop; the thumbnail selection is synced either
            // way.
            if (Document.Pages.CurrentIndex != newIndex)
                Document.Pages.CurrentIndex = newIndex;

            ThumbnailVm.SetSelectedItemByPage(Document.Pages.CurrentPage);
        }

        private int _pageCount;

        public int PageCount
        {
            get => _pageCount;
            set => SetValue(ref _pageCount, value);
        }

        public ICommand GoPreviousPageCommand => EnsureCommand(GoPreviousPage);

        public void GoPreviousPage()
        {
            AnalysisReportHelper.ReportReadingEditor_ButtonClick("上一页");
            // The click is reported even on the first page, where the index stays at 0.
            if (CurrentPageIndex <= 0) return;

            CurrentPageIndex--;
        }

        public ICommand GoNextPageCommand => EnsureCommand(GoNextPage);

        public void GoNextPage()
        {
            AnalysisReportHelper.ReportReadingEditor_ButtonClick("下一页");
            // The upper bound is PageCount - 1; with PageCount 0 the index does not move.
            if (CurrentPageIndex >= PageCount - 1) return;

            CurrentPageIndex++;
        }

        private ViewModes _viewModel = ViewModes.SinglePage;

        public ViewModes ViewModel
        {
            get => _viewModel;
            set
            {
                // Every set is reported, including an unchanged value and the constructor's
                // assignment.
                SetValue(ref _viewModel, value);
                switch (_viewModel)
                {
                    case ViewModes.SinglePage:
                        AnalysisReportHelper.ReportReadingEditor_ButtonClick("单页");
                        break;
                    case ViewModes.MultiPage:
                        AnalysisReportHelper.ReportReadingEditor_ButtonClick("双页");
                        break;
                    default:
                        break;
                }
            }
        }

        public void SetPageRotate(int pageIndex, PageRotate pageRotate)
        {
            // The rotation is pushed as a single-page transaction so it can be undone like other
            // edits; the thumbnail, the current page and the layout are refreshed after it.
            var transaction = new RotatePagesTransaction(new[] { pageIndex }, pageRotate);

            Messenger.Default.Send(this, new PdfEditorPushTransactionMessage(transaction));

            ThumbnailVm.UpdateItemSourceByPage(pageIndex);
            CurrentPageIndex = pageIndex;

            Messenger.Default.Send(this, new PdfEditorUpdateDocLayoutMessage());
        }

        public void SetCurrentPageRotate(PageRotate pageRotate)
        {
            // Without an open document or a current page nothing is rotated.
            if (Document == null || Document.Pages.CurrentPage == null)
                return;

            // Sets the page at CurrentPageIndex to the absolute rotation given.
            SetPageRotate(CurrentPageIndex, pageRotate);
        }

        /// <summary>
        /// Turns the current page a quarter turn from its present rotation.
        /// </summary>
        public void SetCurrentPageRotate(bool clockwise)
        {
            if (Document == null || Document.Pages.CurrentPage == null)
                return;

            var page = Document.Pages.CurrentPage;
            var pageRotate = page.Rotation;

            // Clockwise adds one quarter turn and wraps with % 4. Counter-clockwise maps Normal to
            // Rotate270 explicitly, because % 4 in C# keeps a negative remainder when one is
            // subtracted from the lowest value.
            if (clockwise)
                pageRotate = (PageRotate)((int)(pageRotate + 1) % 4);
            else
            {
                if (pageRotate == PageRotate.Normal)
                    pageRotate = PageRotate.Rotate270;
                else
                    pageRotate = (PageRotate)((int)(page.Rotation - 1) % 4);
            }

            SetCurrentPageRotate(pageRotate);
        }

        public void CurrentPageRotateLeft()
        {
            AnalysisReportHelper.ReportReadingEditor_ButtonClick("向左旋转");
            SetCurrentPageRotate(false);
        }

        public void CurrentPageRotateRight()
        {
            AnalysisReportHelper.ReportReadingEditor_ButtonClick("向右旋转");
            SetCurrentPageRotate(true);
        }

        public ICommand CurrentPageRotateLeftCommand => EnsureCommand(CurrentPageRotateLeft);
        public ICommand CurrentPageRotateRightCommand => EnsureCommand(CurrentPageRotateRight);

        public ICommand InsertPageAfterCommand => EnsureCommand<int>(InsertPageAfter);
        public ICommand InsertPageBeforeCommand => EnsureCommand<int>(InsertPageBefore);

        public void InsertPageAfter(int index) => InsertPage(index, true);
        public void InsertPageBefore(int index) => InsertPage(index, false);

        /// <summary>
        /// Inserts a page with the width and height of the page at index, before or after it; the
        /// click is reported even when the document or the index turns out to be invalid.
        /// </summary>
        public void InsertPage(int index, bool addAfter)
        {
            if (addAfter)
            {
                AnalysisReportHelper.ReportReadingEditor_ButtonClick("在此页之后插入");
            }
            else
            {
                AnalysisReportHelper.ReportReadingEditor_ButtonClick("在此页之前插入");
            }
                

            if (Document == null)
                return;

            // Valid indexes are 0..Count-1 of existing pages; the after case then moves the target
            // one forward, e.g. inserting after page 4 of 5 inserts at 5.
            if (index < 0 || index > Document.Pages.Count - 1)
                return;

            var page = Document.Pages[index];

            var pageSize = new FS_SIZEF(page.Width, page.Height);
            if (addAfter)
                index++;

            var transaction = new InsertPageTransaction(index, pageSize);

            Messenger.Default.Send(this, new PdfEditorPushTransactionMessage(transaction));

            // Runs after the transaction message and reads the new page from the document at the
            // insert index.
            InsertThumbnailItem(index);
        }

        /// <summary>
        /// Mirrors a page already inserted into the document by adding its thumbnail and selecting
        /// it; the page must be in the document before this runs.
        /// </summary>
        private void InsertThumbnailItem(int index)
        {
            PageCount = Document.Pages.Count;

            var item = new ThumbnailItem(Document.Pages[index]);
            // An index equal to the item count appends, e.g. index 5 with 5 items; any smaller
            // index inserts in place.
            if (index == ThumbnailVm.Items.Count)
                ThumbnailVm.Items.Add(item);
            else
                ThumbnailVm.Items.Insert(index, item);

            ThumbnailVm.SelectedItem = item;
            // Every later item's number has shifted, so each item recomputes its page index.
            foreach (var thumbnailItem in ThumbnailVm.Items)
                thumbnailItem.UpdatePageIndex();
        }

        /// <summary>
        /// Keeps the thumbnails in step after the editor undoes a transaction: an undone insert
        /// removes its thumbnail, an undone delete restores the deleted ones, and an undone
        /// rotation re-renders the pages involved.
        /// </summary>
        public void Undone(TransactionUndoneEventArgs e)
        {
            if (e.Transaction is InsertPageTransaction insertTrans)
            {
                DeleteThumbnailItem(insertTrans.InsertIndex);
                Messenger.Default.Send(this, new PdfEditorUpdateDocLayoutMessage());
            }
            else if (e.Transaction is DeletePagesTransaction deleteTrans)
            {
                // Restores thumbnails in the order the list holds the indexes.
                foreach (int index in deleteTrans.PageIndexList)
                    InsertThumbnailItem(index);

                Messenger.Default.Send(this, new PdfEditorUpdateDocLayoutMessage());
            }
            else if (e.Transaction is RotatePagesTransaction rotateTrans)
            {
                foreach (int index in rotateTrans.PageIndexList)
                    ThumbnailVm.Items[index].UpdateSource();

                Messenger.Default.Send(this, new PdfEditorUpdateDocLayoutMessage());
            }
        }

        /// <summary>
        /// Redo repeats the original effect on the thumbnails: an insert adds its thumbnail back, a
        /// delete removes, and a rotation re-renders.
        /// </summary>
        public void Redone(TransactionDoneEventArgs e)
        {
            if (e.Transaction is InsertPageTransaction insertTrans)
            {
                InsertThumbnailItem(insertTrans.InsertIndex);
                Messenger.Default.Send(this, new PdfEditorUpdateDocLayoutMessage());
            }
            else if (e.Transaction is DeletePagesTransaction deleteTrans)
            {
                foreach (int index in deleteTrans.PageIndexList)
                    DeleteThumbnailItem(index);

                Messenger.Default.Send(this, new PdfEditorUpdateDocLayoutMessage());
            }
            else if (e.Transaction is RotatePagesTransaction rotateTrans)
            {
                foreach (int index in rotateTrans.PageIndexList)
                    ThumbnailVm.Items[index].UpdateSource();

                Messenger.Default.Send(this, new PdfEditorUpdateDocLayoutMessage());
            }
        }

        public ICommand DeletePageCommand => EnsureCommand<int>(DeletePage);

        /// <summary>
        /// Refuses when there is no document, when only one page is left, or when the index is
        /// outside 0..Count-1.
        /// </summary>
        public void DeletePage(int index)
        {
            if (Document == null)
                return;

            if (Document.Pages.Count == 1)
                return;

            if (index < 0 || index > Document.Pages.Count - 1)
                return;

            var transaction = new DeletePagesTransaction(new[] { index });
            // Only deletions that pass the checks are reported, after the transaction has been
            // pushed.
            Messenger.Default.Send(this, new PdfEditorPushTransactionMessage(transaction));
            AnalysisReportHelper.ReportReadingEditor_ButtonClick("删除页面");

            DeleteThumbnailItem(index);
        }

        /// <summary>
        /// Removes the thumbnail at index and, if it was the selected one, moves the selection to a
        /// neighbour.
        /// </summary>
        private void DeleteThumbnailItem(int index)
        {
            PageCount = Document.Pages.Count;

            try
            {
                if (ThumbnailVm.SelectedItem.PageIndex == index)
                {
                    ThumbnailVm.Items.RemoveAt(index);

                    // Selection after removing the selected item: index 0 picks the new first
                    // item, an index equal to the new count (the old last) picks the new last, and
                    // otherwise the item that slid into index is chosen, e.g. removing 2 of 5
                    // selects the old 3.
                    if (index == 0)
                        ThumbnailVm.SelectedItem = ThumbnailVm.Items.FirstOrDefault();
                    else if (index == ThumbnailVm.Items.Count)
                        ThumbnailVm.SelectedItem = ThumbnailVm.Items.LastOrDefault();
                    else
                        ThumbnailVm.SelectedItem = ThumbnailVm.Items[index];
                }
                else
                    ThumbnailVm.Items.RemoveAt(index);

                foreach (var item in ThumbnailVm.Items)
                    item.UpdatePageIndex();
            }
            catch (Exception e)
            {
            }
        }

        private IEditTool _editTool;

        public IEditTool EditTool
        {
            // Reads as SelectEditTool whenever no tool is stored, e.g. after the default case of
            // OnEditModeChanged stores null.
            get => _editTool ?? SelectEditTool;
            set => SetValue(ref _editTool, value);
        }

        private SelectEditTool _selectEditTool;

        public SelectEditTool SelectEditTool
        {
            get
            {
                // Built on first use around TextAreaEditTool, so selection and text editing share
                // one text tool.
                if (_selectEditTool == null)
                    _selectEditTool = new SelectEditTool(TextAreaEditTool);

                return _selectEditTool;
            }
        }

        private TextAreaEditToolV4 _textAreaEditTool;

        public TextAreaEditToolV4 TextAreaEditTool
        {
            get
            {
                // Created lazily and shared with SelectEditTool and with the formatting properties
                // below.
                if (_textAreaEditTool == null)
                    _textAreaEditTool = new TextAreaEditToolV4();

                return _textAreaEditTool;
            }
        }

        /// <summary>
        /// The remaining tools are created with the page and reused across mode switches;
        /// SetDrawMode reconfigures the draw tools each time it picks one.
        /// </summary>
        public HandEditTool HandEditTool { get; } = new HandEditTool();

        public LineDrawEditTool LineDrawEditTool { get; } = new LineDrawEditTool();
        public CircleDrawEditTool CircleDrawEditTool { get; } = new CircleDrawEditTool();
        public SquareDrawEditTool SquareDrawEditTool { get; } = new SquareDrawEditTool();
        public InkDrawEditTool InkDrawEditTool { get; } = new InkDrawEditTool();
        public AddTextAnnotationEditTool AddTextAnnotationEditTool { get; } = new AddTextAnnotationEditTool();
        public ImageEditTool ImageEditTool { get; } = new ImageEditTool();

        public ICommand InsertImageCommand => EnsureCommand(InsertImage);

        // Text edit and draw hand their mode here on every click: again leaves text edit, or reopens the shape picker.
        public ICommand SelectEditModeCommand => EnsureCommand<EditMode>(p => EditMode = p);

        private EditMode _editMode = EditMode.Select;

        public EditMode EditMode
        {
            get => _editMode;
            set
            {
                // SetValue reports a change: a new mode returns here after OnEditModeChanged has
                // run, and the lines below run only when the current mode is set again.
                if (SetValue(ref _editMode, value, OnEditModeChanged))
                    return;

                // Setting text edit a second time switches back to Select.
                if (_editMode == EditMode.TextEdit)
                    SetValue(ref _editMode, EditMode.Select, OnEditModeChanged);

                // Setting Draw a second time reopens the shape popup; repeating any other mode
                // hides it.
                ShowDrawToolPopup = value == EditMode.Draw;

                TextEditModeButtonText = _editMode == EditMode.TextEdit ? "L_PdfTab_ExitEditText" : "L_PdfTab_EditText";
            }
        }

        private string _textEditModeButtonText = "L_PdfTab_EditText";

        public string TextEditModeButtonText
        {
            get => _textEditModeButtonText;
            set => SetValue(ref _textEditModeButtonText, value);
        }

        //在文档上插入图片
        public void InsertImage()
        {
            // Single-file picker limited to common raster image formats.
            var ofd = new OpenFileDialog();
            ofd.Multiselect = false;
            ofd.Filter = "All Image Files|*.bmp;*.jpeg;*.jpg;*.png;*.tif;*.tiff";
            float width;
            float height;
            string imgPath = string.Empty;

            if (ofd.ShowDialog() == true)
            {
                imgPath = ofd.FileName;

                // The image is opened only to read its pixel size and is disposed before its path
                // is handed to ImageEditTool.
                using (var img = System.Drawing.Image.FromFile(imgPath))
                {
                    width = img.Width;
                    height = img.Height;
                }

                // Placed on the current page with the image's pixel width and height.
                ImageEditTool.AddImage(CurrentPageIndex, width, height, ofd.FileName);
            }
        }

        private void OnEditModeChanged(EditMode newValue, EditMode oldValue)
        {
            // Every switch starts from the scrolling mouse mode with the right sidebar closed, and
            // the cases below override these as needed.
            MouseMode = MouseModes.ScrollViewer;
            RightSidebar = RightSidebarTypes.None;

            switch (newValue)
            {
                case EditMode.Hand:
                    EditTool = HandEditTool;
                    //添加埋点
                    AnalysisReportHelper.ReportReadingEditor_ButtonClick("手型");
                    break;

                case EditMode.Select:
                    EditTool = SelectEditTool;
                    //添加埋点
                    AnalysisReportHelper.ReportReadingEditor_ButtonClick("选择");
                    break;

                case EditMode.TextEdit:
                    EditTool = TextAreaEditTool;
                    TextAreaEditTool.SelectionMode = false;
                    MouseMode = MouseModes.HandTool;

                    //添加埋点
                    AnalysisReportHelper.ReportReadingEditor_ButtonClick("编辑文字");
                    break;

                case EditMode.ImageEdit:
                    EditTool = ImageEditTool;

                    //添加埋点
                    AnalysisReportHelper.ReportReadingEditor_ButtonClick("编辑图片");
                    MouseMode = MouseModes.HandTool;
                    break;

                case EditMode.Draw:

                    RightSidebar = RightSidebarTypes.Properties;
                    //添加埋点
                    AnalysisReportHelper.ReportReadingEditor_ButtonClick("插入形状");

                    // Draw has no single tool: assigning the remembered shape runs SetDrawMode,
                    // which picks and configures the tool.
                    DrawMode = _lastDrawMode;
                    MouseMode = MouseModes.HandTool;

                    break;

                case EditMode.AnnotEdit:
                    EditTool = AddTextAnnotationEditTool;

                    //添加埋点
                    AnalysisReportHelper.ReportReadingEditor_ButtonClick("插入注释");
                    break;

                // Any other mode clears the stored tool, and EditTool then reads as
                // SelectEditTool.
                default:
                    EditTool = null;
                    break;
            }
        }

        /// <summary>
        /// Last shape chosen while in Draw mode, restored each time Draw is entered.
        /// </summary>
        private DrawMode _lastDrawMode = DrawMode.Line;

        private DrawMode _drawMode = DrawMode.Line;

        public DrawMode DrawMode
        {
            get => _drawMode;
            set
            {
                // SetDrawMode runs even when the value is unchanged, so picking the same shape
                // again reapplies the colour and width; the popup closes either way.
                SetValue(ref _drawMode, value);
                SetDrawMode(value);
                ShowDrawToolPopup = false;
            }
        }

        private void SetDrawMode(DrawMode newValue)
        {
            // Outside Draw mode a shape choice is only kept in DrawMode; it is neither remembered
            // nor activated.
            if (EditMode != EditMode.Draw) return;

            _lastDrawMode = newValue;
            switch (newValue)
            {
                // Each case copies the current colour and width into its tool before making it
                // active; line and arrow share LineDrawEditTool and differ only in the end style.
                case DrawMode.Line:
                    ShowFillColorProp = false;
                    LineDrawEditTool.EndEndingStyles = LineEndingStyles.None;
                    LineDrawEditTool.Color = DrawColor.Color;
                    LineDrawEditTool.Width = DrawLineWidth;
                    EditTool = LineDrawEditTool;
                    break;

                case DrawMode.Arrow:
                    ShowFillColorProp = false;
                    LineDrawEditTool.EndEndingStyles = LineEndingStyles.OpenArrow;
                    LineDrawEditTool.Color = DrawColor.Color;
                    LineDrawEditTool.Width = DrawLineWidth;
                    EditTool = LineDrawEditTool;
                    break;

                case DrawMode.Rect:
                    // The fill colour option is shown only for shapes that have an interior.
                    ShowFillColorProp = true;
                    SquareDrawEditTool.StrokeColor = DrawColor.Color;
                    SquareDrawEditTool.FillColor = DrawFillColor.Color;
                    SquareDrawEditTool.Width = DrawLineWidth;
                    EditTool = SquareDrawEditTool;
                    break;

                case DrawMode.Circle:
                    ShowFillColorProp = true;
                    CircleDrawEditTool.StrokeColor = DrawColor.Color;
                    CircleDrawEditTool.FillColor = DrawFillColor.Color;
                    CircleDrawEditTool.Width = DrawLineWidth;
                    EditTool = CircleDrawEditTool;
                    break;

                case DrawMode.Pen:
                    ShowFillColorProp = false;
                    InkDrawEditTool.Color = DrawColor.Color;
                    InkDrawEditTool.Width = DrawLineWidth;
                    EditTool = InkDrawEditTool;
                    break;
            }
        }

        private bool _showDrawToolPopup;

        public bool ShowDrawToolPopup
        {
            get => _showDrawToolPopup;
            set => SetValue(ref _showDrawToolPopup, value);
        }

        private SolidColorBrush _drawColor = Brushes.Red;
        public SolidColorBrush DrawColor
        {
            // A null brush reads as red and is applied as red.
            get => _drawColor ?? Brushes.Red;
            set => SetValue(ref _drawColor, value, OnDrawColorChanged);
        }

        private void OnDrawColorChanged(SolidColorBrush newValue, SolidColorBrush oldValue)
        {
            if (newValue == null)
                newValue = Brushes.Red;

            // Only the active draw tool is updated; the other tools pick up the colour when
            // SetDrawMode next selects them.
            if (EditTool is LineDrawEditTool lineTool)
                lineTool.Color = newValue.Color;
            else if (EditTool is SquareDrawEditTool rectTool)
                rectTool.StrokeColor = newValue.Color;
            else if (EditTool is CircleDrawEditTool circleTool)
                circleTool.StrokeColor = newValue.Color;
            else if (EditTool is InkDrawEditTool penTool)
                penTool.Color = newValue.Color;
        }

        private SolidColorBrush _drawFillColor = Brushes.Transparent;
        public SolidColorBrush DrawFillColor
        {
            get => _drawFillColor ?? Brushes.Transparent;
            set => SetValue(ref _drawFillColor, value, OnDrawFillColorChanged);
        }

        private void OnDrawFillColorChanged(SolidColorBrush newValue, SolidColorBrush oldValue)
        {
            if (newValue == null)
                newValue = Brushes.Transparent;

            // Only the rectangle and circle tools have a fill.
            if (EditTool is SquareDrawEditTool rectTool)
                rectTool.FillColor = newValue.Color;
            else if (EditTool is CircleDrawEditTool circleTool)
                circleTool.FillColor = newValue.Color;
        }

        private int _drawLineWidth = 1;
        public int DrawLineWidth
        {
            get => _drawLineWidth;
            set
            {
                int newValue = value;

                // Clamped to 1..10 before reaching the tools, e.g. 0 becomes 1 and 15 becomes 10.
                if (newValue < 1)
                    newValue = 1;
                else if (newValue > 10)
                    newValue = 10;

                SetValue(ref _drawLineWidth, newValue, OnDrawLineWidthChanged);
            }
        }

        private void OnDrawLineWidthChanged(int newValue, int oldValue)
        {
            if (EditTool is LineDrawEditTool lineTool)
                lineTool.Width = newValue;
            else if (EditTool is SquareDrawEditTool rectTool)
                rectTool.Width = newValue;
            else if (EditTool is CircleDrawEditTool circleTool)
                circleTool.Width = newValue;
            else if (EditTool is InkDrawEditTool penTool)
                penTool.Width = newValue;
        }

        private bool _showFillColorProp;

        public bool ShowFillColorProp
        {
            get => _showFillColorProp;
            set => SetValue(ref _showFillColorProp, value);
        }

        /// <summary>
        /// The OnlyUI properties hold what the formatting controls show. Setting one raises change
        /// for itself and for its paired public property but does not touch the text; the public
        /// setters also push the value into the selection.
        /// </summary>
        private FontItem _selectedFontItemOnlyUI;

        public FontItem SelectedFontItemOnlyUI
        {
            get => _selectedFontItemOnlyUI;
            set
            {
                // Raising SelectedFontItem as well keeps bindings to either name in step.
                if (SetValue(ref _selectedFontItemOnlyUI, value))
                    OnPropertyChanged(nameof(SelectedFontItem));
            }
        }

        public FontItem SelectedFontItem
        {
            get => SelectedFontItemOnlyUI;
            set
            {
                SelectedFontItemOnlyUI = value;
                OnSelectedFontItemChanged(value);
            }
        }

        /// <summary>
        /// A null selection is ignored.
        /// </summary>
        private void OnSelectedFontItemChanged(FontItem newValue)
        {
            if (newValue == null)
                return;

            // Applied only when caret info is available and the font differs, so echoing the
            // current font back changes nothing.
            if (TextAreaEditTool.TryGetCaretFontInfo(out var settings))
                if (settings.FontName != newValue.BaseName)
                    TextAreaEditTool.ChangeSelectionTextFont(new TextSettings
                    {
                        FontName = newValue.BaseName
                    });
        }

        public ObservableCollection<FontItem> FontNameCollection { get; }
            = new ObservableCollection<FontItem>();

        private void InitFontNameCollection()
        {
            // Font list from System.Drawing, disposed once the families have been copied into
            // FontItems.
            using var installFonts = new InstalledFontCollection();

            foreach (var fontFamily in installFonts.Families)
            {
                // BaseName is the family name in the en-US culture, which the text tool compares
                // and sets; Name is the family's default name shown in the list.
                var item = new FontItem
                {
                    BaseName = fontFamily.GetName(new CultureInfo("en-US").LCID),
                    Name = fontFamily.Name
                };

                FontNameCollection.Add(item);
            }

            // Prefers one named family and falls back to the first installed one; set through the
            // OnlyUI property so no text is changed.
            SelectedFontItemOnlyUI = FontNameCollection.FirstOrDefault(p => p.Name == "微软雅黑");

            if (SelectedFontItemOnlyUI == null)
                SelectedFontItemOnlyUI = FontNameCollection.FirstOrDefault();
        }

        private SolidColorBrush _fontColorOnlyUI;

        public SolidColorBrush FontColorOnlyUI
        {
            // An unset colour reads as black.
            get => _fontColorOnlyUI ?? Brushes.Black;
            set
            {
                if (SetValue(ref _fontColorOnlyUI, value))
                    OnPropertyChanged(nameof(FontColor));
            }
        }

        public SolidColorBrush FontColor
        {
            get => FontColorOnlyUI;
            set
            {
                FontColorOnlyUI = value;
                OnFontColorChanged(value);
            }
        }

        private void OnFontColorChanged(SolidColorBrush newValue)
        {
            if (newValue != null)
            {
                // The WPF colour is converted to the engine's FS_COLOR before it is compared with
                // the caret's fill.
                var color = newValue.Color.ConvertToFSCOLOR();

                if (TextAreaEditTool.TryGetCaretFontInfo(out var settings))
                    if (settings.FillColor != color)
                        TextAreaEditTool.ChangeSelectionTextFont(new TextSettings
                        {
                            FillColor = color
                        });
            }
        }
        private bool _isBoldOnlyUI;

        public bool IsBoldOnlyUI
        {
            get => _isBoldOnlyUI;
            set
            {
                if (SetValue(ref _isBoldOnlyUI, value))
                    OnPropertyChanged(nameof(IsBold));
            }
        }

        public bool IsBold
        {
            get => IsBoldOnlyUI;
            set
            {
                IsBoldOnlyUI = value;
                OnIsBoldChanged(value);
            }
        }

        private void OnIsBoldChanged(bool newValue)
        {
            // Same pattern as the font: the value is pushed only when caret info is available and
            // the current setting differs.
            if (TextAreaEditTool.TryGetCaretFontInfo(out var settings))
                if (settings.IsBold != newValue)
                    TextAreaEditTool.ChangeSelectionTextFont(new TextSettings
                    {
                        IsBold = newValue
                    });
        }

        private bool _isItalicOnlyUI;

        public bool IsItalicOnlyUI
        {
            get => _isItalicOnlyUI;
            set
            {
                if (SetValue(ref _isItalicOnlyUI, value))
                    OnPropertyChanged(nameof(IsItalic));
            }
        }

        public bool IsItalic
        {
            get => IsItalicOnlyUI;
            set
            {
                IsItalicOnlyUI = value;
                OnIsItalicChanged(value);
            }
        }

        private void OnIsItalicChanged(bool newValue)
        {
            if (TextAreaEditTool.TryGetCaretFontInfo(out var settings))
                if (settings.IsItalic != newValue)
                    TextAreaEditTool.ChangeSelectionTextFont(new TextSettings
                    {
                        IsItalic = newValue
                    });
        }

        private float _charSpacingOnlyUI;

        public float CharSpacingOnlyUI
        {
            get => _charSpacingOnlyUI;
            set
            {
                if (SetValue(ref _charSpacingOnlyUI, value))
                    OnPropertyChanged(nameof(CharSpacing));
            }
        }

        public float CharSpacing
        {
            get => CharSpacingOnlyUI;
            set
            {
                CharSpacingOnlyUI = value;
                OnCharSpacingChanged(value);
            }
        }

        private void OnCharSpacingChanged(float newValue)
        {
            // Compared with the caret's own spacing, so an unchanged value is not re-applied.
            if (TextAreaEditTool.TryGetCaretFontInfo(out var settings))
                if (settings.CharSpacing != newValue)
                    TextAreaEditTool.ChangeSelectionTextFont(new TextSettings
                    {
                        CharSpacing = newValue
                    });
        }

        private float _lineSpacingOnlyUI;

        public float LineSpacingOnlyUI
        {
            get => _lineSpacingOnlyUI;
            set
            {
                if (SetValue(ref _lineSpacingOnlyUI, value))
                    OnPropertyChanged(nameof(LineSpacing));
            }
        }

        public float LineSpacing
        {
            get => LineSpacingOnlyUI;
            set
            {
                LineSpacingOnlyUI = value;
                OnLineSpacingChanged(value);
            }
        }

        private void OnLineSpacingChanged(float newValue)
        {
            // Line spacing has its own caret query and change call instead of going through
            // TextSettings.
            if (TextAreaEditTool.TryGetCaretLineSpacing(out var lineSpacing))
                if (lineSpacing != newValue)
                    TextAreaEditTool.ChangeLineSpacing(newValue);
        }

        private float? _fontSizeOnlyUI;

        public float? FontSizeOnlyUI
        {
            get => _fontSizeOnlyUI;
            set
            {
                // Null and values below 8 become 8, and values above 72 become 72.
                float? newValue = value;
                if (newValue == null)
                    newValue = 8;
                else if (newValue < 8)
                    newValue = 8;
                else if (newValue > 72)
                    newValue = 72;

                if (newValue != null)
                {
                    var val = newValue.Value;
                    string strVal = val.ToString();
                    // A value printing more than one decimal is rounded to one, e.g. 12.345
                    // becomes 12.3, while 12.5 is kept as it is.
                    if (strVal.Contains('.') && strVal.Split('.')[1].Length > 1)
                    {
                        // 四舍五入到一个小数点
                        newValue = (float)Math.Round(newValue.Value, 1);
                    }

                }

                // The change notice for FontSize is raised only when the stored value actually
                // changed.
                if (SetValue(ref _fontSizeOnlyUI, newValue))
                    OnPropertyChanged(nameof(FontSize));
            }
        }

        public float? FontSize
        {
            get => FontSizeOnlyUI;
            set
            {
                FontSizeOnlyUI = value;
                OnFontSizeChanged(value);
            }
        }

        private void OnFontSizeChanged(float? newValue)
        {
            if (TextAreaEditTool.TryGetCaretFontInfo(out var settings))
                if (settings.FontSize != newValue)
                    TextAreaEditTool.ChangeSelectionTextFont(new TextSettings
                    {
                        FontSize = newValue
                    });
        }

        public void IncrementFontSize()
        {
            // Steps by one point through the FontSize setter; a null size is left alone.
            if (FontSize != null)
                FontSize += 1;
        }

        public void DecrementFontSize()
        {
            if (FontSize != null)
                FontSize -= 1;
        }

        public ICommand IncrementFontSizeCommand => EnsureCommand(IncrementFontSize);
        public ICommand DecrementFontSizeCommand => EnsureCommand(DecrementFontSize);

        /// <summary>
        /// Reads the formatting at the caret into the OnlyUI properties only, so displaying it
        /// never writes back to the text.
        /// </summary>
        private void TextAreaEditTool_CaretPosChanged(object sender, EventArgs e)
        {
            if (TextAreaEditTool.TryGetCaretTextInfo(out var settings, out var lineSpacing))
            {
                // Spaces are removed from the list names before a case-insensitive match, e.g.
                // "Times New Roman" matches "TimesNewRoman"; no match clears the font selection.
                SelectedFontItemOnlyUI = FontNameCollection.FirstOrDefault(
                    p => p.BaseName.Replace(" ", "").Equals(settings.FontName, StringComparison.OrdinalIgnoreCase)
                );

                FontSizeOnlyUI = settings.FontSize;
                // Unknown values show as 0, false or black, and a null size becomes 8 through
                // FontSizeOnlyUI.
                CharSpacingOnlyUI = settings.CharSpacing == null ? 0 : settings.CharSpacing.Value;
                IsBoldOnlyUI = settings.IsBold != null && settings.IsBold.Value;
                IsItalicOnlyUI = settings.IsItalic != null && settings.IsItalic.Value;
                LineSpacingOnlyUI = lineSpacing == null ? 0 : lineSpacing.Value;

                FontColorOnlyUI = new SolidColorBrush(settings.FillColor == null
                    ? Colors.Black
                    : settings.FillColor.Value.ConvertToColor());
            }
        }

        public ThumbnailControlVm ThumbnailVm { get; }
        public BookmarkControlVm BookmarkVm { get; }
        public SearchControlVm SearchVm { get; }

        private SidebarTypes _sidebar = SidebarTypes.Thumbnail;

        public SidebarTypes Sidebar
        {
            get => _sidebar;
            set
            {
                // Assigning the open panel again closes it, and the report below then sees None
                // and records nothing.
                if (!SetValue(ref _sidebar, value))
                    SetValue(ref _sidebar, SidebarTypes.None);

                switch (Sidebar)
                {
                    case SidebarTypes.Thumbnail:
                        AnalysisReportHelper.ReportReadingEditor_ButtonClick("缩略图");
                        break;
                    case SidebarTypes.Contents:
                        AnalysisReportHelper.ReportReadingEditor_ButtonClick("目录");
                        break;
                    case SidebarTypes.Search:
                        AnalysisReportHelper.ReportReadingEditor_ButtonClick("搜索");
                        break;
                    default:
                        break;
                }
            }
        }

        private RightSidebarTypes _rightSidebar;

        public RightSidebarTypes RightSidebar
        {
            get => _rightSidebar;
            set
            {
                // Same toggle as Sidebar, without any report.
                if (!SetValue(ref _rightSidebar, value))
                    SetValue(ref _rightSidebar, RightSidebarTypes.None);
            }
        }

        private void BookmarkVm_SelectedItemChanged(object sender, EventArgs e)
        {
            // Bookmarks without a PdfBookmark tag are ignored. A missing Left scrolls to 0; a missing
            // Top to the page's top, its height, since page y runs up from the bottom.
            if (!(BookmarkVm.SelectedItem?.Tag is PdfBookmark bookmark))
                return;

            // 触发跳转
            int pageIndex = bookmark.Destination.PageIndex;
            float top = bookmark.Destination.Top ?? Document.Pages.ElementAtOrDefault(pageIndex)?.Height ?? 0;
            float left = bookmark.Destination.Left ?? 0;

            // The editor view performs the scroll; this only sends the page, the y and the x.
            Messenger.Default.Send(this, new ScrollToPagePointMessage(pageIndex, top, left));
        }

        /// <summary>
        /// Unique per instance through the constructor's GUID suffix.
        /// </summary>
        public string SidebarButtonGroup { get; }

        public string RightSidebarButtonGroup { get; }

        // The side-panel buttons hand their panel here on every click, so a second click closes it.
        public ICommand SelectSidebarCommand => EnsureCommand<SidebarTypes>(p => Sidebar = p);

        public ICommand SelectRightSidebarCommand => EnsureCommand<RightSidebarTypes>(p => RightSidebar = p);

        public void OpenSearchSidebar()
        {
            AnalysisReportHelper.ReportReadingEditor_ButtonClick("搜索");
            Sidebar = SidebarTypes.Search;
        }
        public ICommand OpenSearchSidebarCommand => EnsureCommand(OpenSearchSidebar);

        public ICommand PdfEditorFocusCommand => EnsureCommand(PdfEditorFocus);

        private void PdfEditorFocus()
        {
            Messenger.Default.Send(this, new PdfEditorFocusMessage());
        }



        public override void Print()
        {
            // Nothing is printed without an open file.
            if (string.IsNullOrEmpty(FileName))
                return;

            AnalysisReportHelper.ReportReadingEditor_ButtonClick("打印");
            XPrintHelper printHelper = new XPrintHelper();
            // The helper receives the opener method, the path and the live document.
            printHelper.Print(PdfOpenHelper.OpenDocument, FileName,Document);
        }

        /// <summary>
        /// Static, so one screenshot control and its ConfirmScreenshot handler are shared by every
        /// page.
        /// </summary>
        private static ScreenshotControl _screenshot = new ScreenshotControl();
        private static DateTime _lastTime = DateTime.Now;

        public ICommand ScreenshotAndExtractionCommand => EnsureCommand(ScreenshotAndExtraction);
        public ICommand ScreenshotComparisonCommand => EnsureCommand(ScreenshotComparison);
        public ICommand ScreenshotOcrTranslateCommand => EnsureCommand(ScreenshotOcrTranslate);

        public ICommand FullTextTranslationCommand => EnsureCommand(FullTextTranslation);

        private void FullTextTranslation()
        {
            var translation = new FullTextTranslationView
            {
                Owner = Application.Current.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ShowInTaskbar = false
            };
            // The dialog's view model gets the current path before the modal dialog opens.
            var vm = translation.DataContext as FullTextTranslationViewModel;
            vm.FilePath = FileName;

            translation.ShowDialog();
        }

        private void ScreenshotComparison()
        {
            Screenshot(ScreenshotType.All, ScreenshotUsage.Contrast);
        }

        public void ScreenshotAndExtraction()
        {
            Screenshot(ScreenshotType.All, ScreenshotUsage.OCRExtraction);
        }

        public void ScreenshotOcrTranslate()
        {
            Screenshot(ScreenshotType.All, ScreenshotUsage.TextTranslation);
        }

        /// <summary>
        /// Called by the shared screenshot control with the captured image; contrast captures are
        /// not handled here.
        /// </summary>
        private void ConfirmScreenshotEvent(BitmapSource source, ScreenshotUsage usage)
        {
            switch (usage)
            {
                case ScreenshotUsage.Contrast:
                    break;
                case ScreenshotUsage.OCRExtraction:
                    OcrWindowManager.Instance.OpenOcrWindow(source, IdentifyType.OCR_Normal);
                    break;
                case ScreenshotUsage.TextTranslation:
                    OcrWindowManager.Instance.OpenOcrWindow(source, IdentifyType.OCR_Translate);
                    break;
            }
        }

        public async void Screenshot(ScreenshotType screenshotType, ScreenshotUsage usage)
        {
            try
            {
                // If a window with this name is open, it is hidden and the capture starts 250 ms
                // later on the UI thread; otherwise the capture starts at once.
                var winOcr = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Name == "OcrTranslationWin");
                if (winOcr != null)
                {
                    winOcr.Hide();
                    await Task.Delay(TimeSpan.FromMilliseconds(250)).ContinueWith((_) =>
                   {
                       // The delayed start is skipped unless more than one second has passed since
                       // _lastTime.
                       if (DateTime.Now.Subtract(_lastTime) > new TimeSpan(0, 0, 1))
                           _screenshot.Start(screenshotType, usage);
                   }, TaskScheduler.FromCurrentSynchronizationContext());
                }
                else
                {
                    _screenshot.Start(screenshotType, usage);
                }
            }
            catch (Exception e)
            {
                //未捕获异常，避免退出
            }
            finally
            {
                // Runs once the capture has been started or skipped, including after the delay.
                FlushMemory();
            }
        }

        /// <summary>
        /// Forces a full collection and a finalizer pass, then on Windows NT asks the OS to trim
        /// this process's working set.
        /// </summary>
        private static void FlushMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();

            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                EmptyWorkingSet(Process.GetCurrentProcess().Handle);
            }
        }
    }
}
