/*
 * An observable list of files queued for bulk printing that keeps a select-all flag, a checked
 * count and a single-item flag in step with its items. It subscribes to each added item's property
 * changes and unsubscribes from removed ones, and it recomputes the summary before the
 * collection-changed event is raised. Setting AllChecked pushes the value down to the items. Item
 * changes flow back up through AllCheckedNotUpdateItems, which updates the flag without touching
 * the items, so the two directions do not feed each other.
 */
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace PdfPrint
{
    /// <summary>
    /// 待批量打印的文件列表
    /// </summary>
    public class XBulkPrintList : ObservableCollection<XBulkPrintListItem>
    {
        private bool _allChecked;
        private int _checkedCount;
        private bool _onlyYou;

        /// <summary>
        /// 全选状态
        /// </summary>
        public bool AllChecked
        {
            get
            {
                return _allChecked;
            }
            set
            {
                _allChecked = value;
                OnPropertyChanged(nameof(AllChecked));
                // The backing field is set first, so as each item flips and raises IsChecked,
                // Item_PropertyChanged already sees the new target. Only items that differ are
                // touched, and CheckedCount is recomputed once per flipped item.
                foreach (var item in this.Where(p => p.IsChecked != _allChecked))
                {
                    item.IsChecked = _allChecked;
                }
            }
        }

        /// <summary>
        /// 全选状态使用基础值（不更新子项）
        /// </summary>
        protected bool AllCheckedNotUpdateItems
        {
            get
            {
                return _allChecked;
            }
            // Raises the notification under the public AllChecked name so bindings refresh, but
            // skips the item loop that the AllChecked setter runs.
            set
            {
                _allChecked = value;
                OnPropertyChanged(nameof(AllChecked));
            }
        }

        /// <summary>
        /// 选中的数量
        /// </summary>
        public int CheckedCount
        {
            get
            {
                return _checkedCount;
            }
            protected set
            {
                _checkedCount = value;
                OnPropertyChanged(nameof(CheckedCount));
            }
        }

        /// <summary>
        /// 仅自己（自己只有一个文件）
        /// </summary>
        public bool OnlyYou
        {
            get
            {
                return _onlyYou;
            }
            protected set
            {
                _onlyYou = value;
                OnPropertyChanged(nameof(OnlyYou));
            }
        }

        /// <summary>
        /// 触发属性改变通知
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Wraps the name in event args for the ObservableCollection overload, which raises the
            // collection's own PropertyChanged event.
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 集合发生改变事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems?.Count > 0)
            {
                foreach (XBulkPrintListItem item in e.NewItems)
                {
                    item.PropertyChanged += Item_PropertyChanged;
                }
                // Recomputed over the whole list, not just the new items. On an empty list All
                // returns true, so AllChecked reads true, and OnlyYou is true for zero or one
                // item.
                AllCheckedNotUpdateItems = this.All(p => p.IsChecked);
                CheckedCount = this.Count(p => p.IsChecked);
                OnlyYou = this.Count() <= 1;
            }
            if (e.OldItems?.Count > 0)
            {
                foreach (XBulkPrintListItem item in e.OldItems)
                {
                    item.PropertyChanged -= Item_PropertyChanged;
                }
                // Same recomputation after removal; removing the only unchecked item turns
                // AllChecked on.
                AllCheckedNotUpdateItems = this.All(p => p.IsChecked);
                CheckedCount = this.Count(p => p.IsChecked);
                OnlyYou = this.Count() <= 1;
            }
            // Runs last, so CollectionChanged subscribers already see the updated AllChecked,
            // CheckedCount and OnlyYou.
            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// 清空列表
        /// </summary>
        protected override void ClearItems()
        {
            // A Reset carries no old items, so the items are removed one by one: each removal
            // unhooks its item and updates the counts.
            while (Count > 0)
            {
                RemoveAt(Count - 1);
            }
        }

        /// <summary>
        /// 列表项属性发生改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var item = sender as XBulkPrintListItem;
            switch (e.PropertyName)
            {
                // nameof is resolved at compile time, so this case label does not read item.
                case nameof(item.IsChecked):
                    // An unchecked item clears the flag at once. A checked one sets it only when
                    // every item is now checked, e.g. checking the third of three items when the
                    // other two are already checked.
                    if (!item.IsChecked)
                    {
                        AllCheckedNotUpdateItems = false;
                    }
                    else if (this.All(p => p.IsChecked))
                    {
                        AllCheckedNotUpdateItems = true;
                    }
                    CheckedCount = this.Count(p => p.IsChecked);
                    break;
            }
        }
    }
}
