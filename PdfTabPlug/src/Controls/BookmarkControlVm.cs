/*
 * Holds the bookmark tree shown by the bookmark panel. SetItemsByDocument clears Items and
 * rebuilds them from a PdfDocument's bookmarks, recursing through each bookmark's Childs into
 * BookmarkItem.Children. Each BookmarkItem keeps its source PdfBookmark in Tag, so a selection can
 * be traced back to the document. The view pushes its tree selection into SelectedItem, and a
 * change there raises SelectedItemChanged for listeners. In design mode the constructor fills
 * Items with sample entries, and every item reports itself as expanded.
 */
using CamoryUI;
using PelroDor.Pdf.Net;
using System;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace PdfTabPlug.Controls
{
    public class BookmarkControlVm : UIVm
    {

        /// <summary>
        /// Holds only the top-level bookmarks; nested ones live in each item's Children. Every
        /// SetItemsByDocument call clears and refills it.
        /// </summary>
        public ObservableCollection<BookmarkItem> Items { get; } = [];

        /// <summary>
        /// Raised with empty args, so handlers read SelectedItem to get the new value.
        /// </summary>
        public event EventHandler? SelectedItemChanged;


        public BookmarkControlVm()
        {
            // Registers this instance as the lock for Items so WPF can read the collection while
            // it is changed from another thread. Code that changes Items off the UI thread needs
            // to lock on this same object.
            BindingOperations.EnableCollectionSynchronization(Items, this); // 允许集合同步以便在异步操作中安全更新
            // Sample tree for the designer only; at run time Items stays empty until
            // SetItemsByDocument fills it.
            if (IsInDesignMode) // 设计模式下添加一些示例数据
            {
                Items.Clear();
                var item1 = new BookmarkItem() { Text = "一、引言" };
                var item2 = new BookmarkItem() { Text = "二、社会主义的理念和意义" };
                item2.Children.Add(new BookmarkItem() { Text = "1.社会主义的起源和发展" });
                item2.Children.Add(new BookmarkItem() { Text = "2.社会主义的基本理念" });
                item2.Children.Add(new BookmarkItem() { Text = "3.社会主义的历史意义和现实意义" });

                var item3 = new BookmarkItem() { Text = "三、社会主义的特点和优势" };
                item3.Children.Add(new BookmarkItem() { Text = "1.社会主义的公有制和计划经济" });
                item3.Children.Add(new BookmarkItem() { Text = "1.社会主义的公有制和计划经济" });
                item3.Children.Add(new BookmarkItem() { Text = "3.社会主义的科技创新和可持续发展" });

                var item4 = new BookmarkItem() { Text = "四、社会主义制度的实践与成果" };
                item4.Children.Add(new BookmarkItem() { Text = "1.社会主义国家和社会主义建设的经验" });
                item4.Children.Add(new BookmarkItem() { Text = "2.社会主义国家在科技、教育、文化等领域的成果" });
                item4.Children.Add(new BookmarkItem() { Text = "3.社会主义制度对世界的影响" });

                var item5 = new BookmarkItem() { Text = "五、面对新时代社会主义的课题与发展" };
                item5.Children.Add(new BookmarkItem() { Text = "1.新时代中国特色社会主义的新阶段" });
                item5.Children.Add(new BookmarkItem() { Text = "2.中国特色社会主义实践的挑战和机遇" });
                item5.Children.Add(new BookmarkItem() { Text = "3.面对新时代中国特色社会主义的不断前进" });

                var item6 = new BookmarkItem() { Text = "六、结语" };
                Items.Add(item1);
                Items.Add(item2);
                Items.Add(item3);
                Items.Add(item4);
                Items.Add(item5);
                Items.Add(item6);
            }
        }

        private BookmarkItem? _selectedItem;
        public BookmarkItem? SelectedItem
        {
            get => _selectedItem;
            // OnSelectedItemChanged is passed to SetValue as the change callback, which is how
            // SelectedItemChanged follows an assignment.
            set => SetValue(ref _selectedItem, value, OnSelectedItemChanged);
        }

        private void OnSelectedItemChanged(BookmarkItem? newItem, BookmarkItem? oldItem)
        {
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Items is cleared before the checks, so a null document or one without bookmarks leaves
        /// the panel empty instead of keeping the previous document's tree. A document with three
        /// top-level bookmarks, one of which has two children, gives three Items and two nested
        /// items.
        /// </summary>
        public void SetItemsByDocument(PdfDocument doc)
        {
            Items.Clear();
            if (doc == null || doc.Bookmarks == null || doc.Bookmarks.Count == 0) { return; }
            foreach (var bookMark in doc.Bookmarks)
            {
                Items.Add(CreateBookmarkItem(bookMark));
            }
        }

        /// <summary>
        /// Builds a depth-first copy of one bookmark and its whole subtree. A null or empty Childs
        /// gives a leaf whose Children collection is empty.
        /// </summary>
        private BookmarkItem CreateBookmarkItem(PdfBookmark bookmark)
        {
            var item = new BookmarkItem()
            {
                Tag = bookmark,
                Text = bookmark.Title,
            };

            if (bookmark.Childs?.Count > 0)
            {
                foreach (var child in bookmark.Childs)
                {
                    item.Children.Add(CreateBookmarkItem(child));
                }
            }

            return item;
        }
    }

    /// <summary>
    /// A node of the bookmark tree whose Children is created on first read, so a leaf returns an
    /// empty collection rather than null.
    /// </summary>
    public class BookmarkItem : UIVm
    {
        public object? Tag { get; set; }

        private string _text;
        public string Text
        {
            get => _text;
            set => SetValue(ref _text, value);
        }
        private ObservableCollection<BookmarkItem>? _children;
        public ObservableCollection<BookmarkItem> Children
        {
            get
            {
                // Double-checked creation: the lock on the item keeps two threads from each
                // creating a collection, which would lose children added to the one that gets
                // replaced.
                if (_children == null)
                {
                    lock (this)
                    {
                        _children ??= new ObservableCollection<BookmarkItem>();
                    }
                }
                return _children;
            }
        }

        private bool _isExpanded;
        public bool IsExpanded
        {
            // In the designer every node reads as expanded so the sample tree shows in full; at
            // run time the stored value is used.
            get => IsInDesignMode ? true : _isExpanded;
            set => SetValue(ref _isExpanded, value);
        }
    }
}
