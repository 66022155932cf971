/*
 * Shows page thumbnails of a PDF document and keeps the list selection and the document's current
 * page in step. ThumbnailControlVm builds one ThumbnailItem per page and moves the document's
 * current index when the selection changes; callers move the selection with SetSelectedItemByPage
 * and refresh one page with UpdateItemSourceByPage. Each item renders its image once, on first
 * read, 180 wide with the page's proportions.
 */
using CamoryPDF.Extensions.Core;
using CamoryUI;
using Microsoft.Extensions.Logging;
using TorlaVex.AnalysisReport;
using PelroDor.Pdf.Net;
using PelroDor.Pdf.Wpf.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace PdfTabPlug.Controls
{
    public partial class ThumbnailControl : UserControl
    {
        public ThumbnailControl()
        {
            InitializeComponent();
        }

        public ThumbnailControlVm Vm => this.DataContext as ThumbnailControlVm;

        private void listBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BringSelectedItemIntoView();
        }

        private void BringSelectedItemIntoView()
        {
            if (listBox.SelectedItem != null)
            {
                // Deferred through the dispatcher and preceded by UpdateLayout, so the item's
                // container exists before ScrollIntoView runs.
                listBox.Dispatcher.BeginInvoke(new Action(() =>
                {
                    listBox.UpdateLayout();
                    listBox.ScrollIntoView(listBox.SelectedItem);
                }));
            }
        }

        /// <summary>
        /// Builds a fresh menu per click whose two entries pass the clicked thumbnail's page index
        /// to the insert-before and insert-after commands; a button without a ThumbnailItem gets an
        /// empty menu.
        /// </summary>
        private ContextMenu CreateInsertPageMenu(Button btn)
        {
            var m = new ContextMenu();
            if (btn.DataContext is ThumbnailItem item)
            {
                m.Items.Add(new MenuItem() { Header = CUI.GetLang("L_PdfTab_InsertPage_Before"), Command = Vm.PageVm.InsertPageBeforeCommand, CommandParameter = item.PageIndex });
                m.Items.Add(new MenuItem() { Header = CUI.GetLang("L_PdfTab_InsertPage_After"), Command = Vm.PageVm.InsertPageAfterCommand, CommandParameter = item.PageIndex });
            }

            m.PlacementTarget = btn;
            return m;
        }

        private void insertPageBtn_Click(object sender, RoutedEventArgs e)
        {
            AnalysisReportHelper.ReportReadingEditor_ButtonClick("插入新页", "");
            var btn = sender as Button;
            btn.ContextMenu = CreateInsertPageMenu(btn);
            btn.ContextMenu.IsOpen = true;
        }
    }

    public class ThumbnailControlVm : UIVm
    {
        private ThumbnailItem _selectedItem;

        public ThumbnailItem SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                SetValue(ref _selectedItem, value, OnSelectedItemChanged);
            }
        }

        /// <summary>
        /// A null selection leaves the document alone; the index is written only when it differs
        /// from the current one.
        /// </summary>
        private void OnSelectedItemChanged(ThumbnailItem newItem, ThumbnailItem oldItem)
        {
            if (newItem is null)
            {
                return;
            }
            var page = newItem.Page;
            var doc = page.Document;
            if (doc.Pages.CurrentIndex != page.PageIndex)
            {
                doc.Pages.CurrentIndex = page.PageIndex;
            }
        }

        public PdfEditorPageVm PageVm { get; set; }

        public ObservableCollection<ThumbnailItem> Items { get; } = new ObservableCollection<ThumbnailItem>();


        public ThumbnailControlVm()
        {
            // Bound views lock this view model while reading Items, so code that locks it can
            // change the list from another thread.
            BindingOperations.EnableCollectionSynchronization(Items, this);

            // Designer preview only: two blank 180 by 220 pages in a new document.
            if (UIVm.IsInDesignMode)
            {
                var document = PdfDocument.CreateNew(null);
                for (int i = 0; i < 2; i++)
                {
                    var page = document.Pages.InsertPageAt(i, 180, 220);
                    Items.Add(new ThumbnailItem(page));
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch; a missing or empty document also drops the selection.
        /// The current page's item is selected while filling, and since its index already matches,
        /// nothing is written back to the document.
        /// </summary>
        public void SetItemsByDocument(PdfDocument doc)
        {
            if (doc is null || doc.Pages.Count == 0)
            {
                SelectedItem = null;
                Items.Clear();
            }
            else
            {
                Items.Clear();
                foreach (var page in doc.Pages)
                {
                    var item = new ThumbnailItem(page);
                    Items.Add(item);
                    //设置选中页
                    if (doc.Pages.CurrentPage == page)
                    {
                        SelectedItem = item;
                    }
                }
            }
        }

        public void SetSelectedItemByPage(PdfPage page)
        {
            // Selects the item with the same page index, or clears the selection when none has it.
            SelectedItem = Items.FirstOrDefault(p => p.PageIndex == page.PageIndex);
        }

        public void UpdateItemSourceByPage(int pageIndex)
        {
            // An index with no item is ignored.
            var foundItem = Items.FirstOrDefault(p => p.PageIndex == pageIndex);
            if (foundItem != null)
            {
                foundItem.UpdateSource();
            }
        }
    }

    public class ThumbnailItem : UIVm
    {
        public ThumbnailItem(PdfPage page)
        {
            if (page is null)
            {
                throw new ArgumentNullException(nameof(page));
            }
            Page = page;
        }

        public PdfPage Page { get; }

        public int PageIndex => Page.PageIndex;

        /// <summary>
        /// Fixed width, also the pixel width passed to RenderImage.
        /// </summary>
        public double Width => 180;

        /// <summary>
        /// Keeps the page's aspect ratio at width 180: a 612 by 792 page gives 792 / 612 × 180 ≈
        /// 233; a zero-width page gives a 180 square instead of dividing by zero.
        /// </summary>
        public double Height
        {
            get
            {
                if (Page.Width == 0)
                {
                    return Width;
                }

                return Page.Height / Page.Width * Width;
            }
        }

        private ImageSource _source;
        public ImageSource Source
        {
            get
            {
                if (_source != null)
                {
                    return _source;
                }
                // Checked again under a lock on the page's document, so one thread renders at a
                // time per document and a page rendered while waiting is not rendered twice.
                lock (Page.Document)
                {
                    if (_source != null)
                    {
                        return _source;
                    }
                    if (AppRuntime.Default.Host.Env.IsDevelopment)
                    {
                        AppRuntime.Default.Logger.LogDebug($"Thumbnail Page {Page.PageIndex} Render");
                    }

                    try
                    {
                        // A failed render leaves _source null, so the next read tries again.
                        _source = Page.RenderImage((int)Width);
                    }
                    catch
                    {

                    }

                    return _source;
                }
            }
        }

        /// <summary>
        /// Reloads the page and drops the cached image; Height is raised too, as the reloaded page
        /// may have a new size.
        /// </summary>
        public void UpdateSource()
        {
            Page.ReloadPage();
            _source = null;
            OnPropertiesChanged(nameof(Source), nameof(Height));
        }
        /// <summary>
        /// PageIndex is read from Page each time, so after pages move only the notice is needed.
        /// </summary>
        public void UpdatePageIndex()
        {
            OnPropertyChanged(nameof(PageIndex));
        }
    }
}
