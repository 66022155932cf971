/*
 * Drives text search and replace for the PDF editor page. A search takes a first match from the
 * text-edit tool or, in any other mode, from the select tool, then walks the chain with Next into
 * SearchResultCollection. All-pages search and replace-all run on a worker thread behind a modal
 * progress window. Each keeps its cancellation source in a field that the worker and the window's
 * Closing handler both clear through StopSearch or StopReplace. Selecting a result always happens
 * on the UI thread, and replacing selects a result first, then writes the new text through the
 * text-edit tool.
 */
using CamoryUI;
using PelroDor.Pdf.Wpf.EditTools;
using PdfTabPlug.Windows;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace PdfTabPlug.Controls
{
    public class SearchControlVm : UIVm
    {
        /// <summary>
        /// Source of the all-pages search now running, or null when none runs; the worker compares
        /// it with its own source to know whether it may still close the window.
        /// </summary>
        private CancellationTokenSource _searchCTS;
        /// <summary>
        /// Same role for replace-all, cleared by StopReplace.
        /// </summary>
        private CancellationTokenSource _replaceCTS;
        private SearchingWindow _searchingWindow;
        private ReplacingWindow _replacingWindow;


        /// <summary>
        /// Scope choices, told apart by Text; only the entry whose Text is L_Label_AllPages
        /// searches with the progress window.
        /// </summary>
        public ObservableCollection<SearchPageItem> SearchPageItems { get; } = new ObservableCollection<SearchPageItem>()
        {
            new SearchPageItem(){ Text = "L_Label_CurrentPage" },
            new SearchPageItem(){ Text = "L_Label_AllPages" },
        };

        /// <summary>
        /// Cleared at the start of every search and filled in the order Next yields matches;
        /// replace-all walks it in that same order.
        /// </summary>
        public ObservableCollection<PdfTextSearchResult> SearchResultCollection { get; } = new ObservableCollection<PdfTextSearchResult>();

        public SearchControlVm()
        {
            // Starts on the current-page scope, the first entry.
            SelectedSearchPageItem = SearchPageItems.FirstOrDefault();
            // Bound views may read the collection while a worker adds to it; they lock this view
            // model, the same object SearchCore locks.
            BindingOperations.EnableCollectionSynchronization(SearchResultCollection, this);
        }

        public PdfEditorPageVm PageVm { get; set; }

        private string _searchText;

        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                // Every change of the text starts a new search at once, so in all-pages scope each
                // edit opens the progress window.
                SetValue(ref _searchText, value, OnSearchTextChanged);
            }
        }

        private void OnSearchTextChanged(string newValue, string oldValue)
        {
            Search(newValue);
        }

        /// <summary>
        /// True maps to OrdinalIgnoreCase in SearchCore, false to Ordinal; changing it does not
        /// rerun the search.
        /// </summary>
        private bool _ignoreCase = true;

        public bool IgnoreCase
        {
            get
            {
                return _ignoreCase;
            }
            set
            {
                SetValue(ref _ignoreCase, value);
            }
        }



        private SearchPageItem _selectedSearchPageItem;

        public SearchPageItem SelectedSearchPageItem
        {
            get
            {
                return _selectedSearchPageItem;
            }
            set
            {
                SetValue(ref _selectedSearchPageItem, value);
            }
        }



        private bool _showSearchResult;

        public bool ShowSearchResult
        {
            get { return _showSearchResult; }
            set { SetValue(ref _showSearchResult, value); }
        }

        /// <summary>
        /// Set by SelectSearchTextCore before any check, so it holds the last result asked for even
        /// when selecting it failed; ReplaceSearchText works on it.
        /// </summary>
        public PdfTextSearchResult SelectedSearchResult { get; private set; }

        public ICommand SelectSearchTextCommand => EnsureCommand<PdfTextSearchResult>(SelectSearchText);


        /// <summary>
        /// Returns the head of a chain of matches walked with Next; any mode other than text edit
        /// is switched to Select so the select tool does the search.
        /// </summary>
        public PdfTextSearchResult Search(string text, StringComparison stringComparison, bool onlyCurrentPage)
        {
            try
            {
                if (PageVm.EditMode == Enums.EditMode.TextEdit)
                {
                    return PageVm.TextAreaEditTool.Search(text, stringComparison, onlyCurrentPage);
                }
                else
                {
                    PageVm.EditMode = Enums.EditMode.Select;
                    return PageVm.SelectEditTool.Search(text, stringComparison, onlyCurrentPage);
                }
            }
            catch
            {
                // Any failure of the tool reads as no match, and SearchCore then adds nothing.
                return null;
            }
        }

        public void SelectSearchText(PdfTextSearchResult result)
        {
            SelectSearchTextCore(result);
        }

        /// <summary>
        /// Returns true only when the active tool selected the result; false when its text changed
        /// since the search or the tool threw. Callers on a worker are sent to the UI thread and
        /// wait for the answer, so the tools and EditMode are only touched there.
        /// </summary>
        private bool SelectSearchTextCore(PdfTextSearchResult result, bool showTipDialog = true)
        {
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                return Application.Current.Dispatcher.Invoke(() =>
                {
                    return SelectSearchTextCore(result, showTipDialog);
                });
            }

            SelectedSearchResult = result;

            try
            {
                if (PageVm.EditMode == Enums.EditMode.TextEdit)
                {
                    // A result edited after the search is greyed out through IsEnabled and
                    // skipped; replace passes false, so replace-all raises no dialog per stale
                    // result.
                    if (PageVm.TextAreaEditTool.SearchResultIsChanged(result))
                    {
                        result.IsEnabled = false;
                        if (showTipDialog)
                        {
                            CUI.ShowWarningMessageBox(CUI.GetLang("L_Msg_SearchResult_TextIsChanged"));
                        }
                        return false;
                    }
                    else
                    {
                        PageVm.TextAreaEditTool.SelectText(result);
                        return true;
                    }
                }
                else
                {
                    // Any mode but text edit falls back to Select, matching Search.
                    PageVm.EditMode = Enums.EditMode.Select;
                    if (PageVm.SelectEditTool.SearchResultIsChanged(result))
                    {
                        result.IsEnabled = false;
                        if (showTipDialog)
                        {
                            CUI.ShowWarningMessageBox(CUI.GetLang("L_Msg_SearchResult_TextIsChanged"));
                        }
                        return false;
                    }
                    else
                    {
                        PageVm.SelectEditTool.SelectText(result);
                        return true;
                    }
                }
            }
            catch
            {
                // A tool error counts as not selected, so replace skips that result.
                return false;
            }
        }

        /// <summary>
        /// Fills SearchResultCollection for the current scope and case setting and stops early when
        /// cts is cancelled; a null cts, as in the inline search, never stops early.
        /// </summary>
        private void SearchCore(string value, CancellationTokenSource cts)
        {
            try
            {
                var stringComparison = IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
                bool onlyCurrentPage = true;
                // No scope selected counts as all pages.
                if (SelectedSearchPageItem is null || SelectedSearchPageItem.Text == "L_Label_AllPages")
                {
                    onlyCurrentPage = false;
                }

                var firstResult = Search(value, stringComparison, onlyCurrentPage);
                if (firstResult is null)
                {
                    return;
                }

                // Each pass adds one match and moves on; with three matches Search gives the first
                // and Next is called three times, the third call returning null and ending the
                // loop.
                while (firstResult != null)
                {
                    if (cts != null && cts.IsCancellationRequested)
                    {
                        break;
                    }
                    // The lock given to EnableCollectionSynchronization, so bound views don't read mid-change.
                    lock (this)
                    {
                        SearchResultCollection.Add(firstResult);
                    }
                    firstResult = firstResult.Next(onlyCurrentPage);
                }

            }
            catch
            {
                // A failed walk is told, so the partial results aren't taken for the whole search.
                Application.Current.Dispatcher.Invoke(() => CUI.ShowWarningMessageBox(CUI.GetLang("L_Msg_SearchFailed")));
            }
        }

        /// <summary>
        /// Resets selection and results, then searches; empty text only hides the results.
        /// All-pages scope runs SearchCore on a worker behind a modal window and returns when that
        /// window closes; any other scope runs it inline on the caller's thread.
        /// </summary>
        public void Search(string value)
        {
            // Clears SelectedSearchResult before the old results are removed.
            SelectSearchText(null);
            SearchResultCollection.Clear();

            if (string.IsNullOrEmpty(value))
            {
                ShowSearchResult = false;
                return;
            }

            ShowSearchResult = true;

            // Compared by instance with the all-pages entry; a null scope fails this test and
            // searches inline, where SearchCore still walks all pages.
            if (SelectedSearchPageItem == SearchPageItems.FirstOrDefault(p => p.Text == "L_Label_AllPages"))
            {
                // A search still running is cancelled and its window closed before the new one
                // starts.
                if (_searchCTS != null)
                {
                    StopSearch();
                }
                // The window exists before the worker starts, so a walk that ends at once still
                // finds it to close; the worker's Invoke waits until ShowDialog shows it.
                _searchingWindow = new SearchingWindow();
                _searchingWindow.Closing += _searchingWindow_Closing;
                _searchingWindow.Owner = Application.Current.MainWindow;
                _searchingWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                _searchingWindow.DataContext = this;

                // Also kept in a local, so the worker checks its own source after the field has
                // been replaced or cleared.
                var cts = _searchCTS = new CancellationTokenSource();
                Task.Run(() =>
                {
                    SearchCore(value, cts);
                    // Closes the progress window once the walk is done, unless this search was
                    // stopped and a newer one holds the field.
                    if (_searchCTS == cts)
                    {
                        StopSearch();
                    }
                }, cts.Token);

                // Blocks until the window closes but keeps pumping messages, so the worker's
                // Dispatcher.Invoke calls still run.
                _searchingWindow.ShowDialog();
            }
            else
            {
                SearchCore(value, null);
            }


        }

        private void _searchingWindow_Closing(object sender, CancelEventArgs e)
        {
            // Closing the window by hand cancels the walk; when StopSearch itself closes it, this
            // second call finds the field null and returns.
            StopSearch();
        }

        public ICommand SearchCommand => EnsureCommand<string>(Search);

        public ICommand StopSearchCommand => EnsureCommand(StopSearch);
        public void StopSearch()
        {
            // Taken and cleared in one step, so the worker and the window's Closing can't both
            // stop the same source. Cleared before closing the window: Close raises Closing, which
            // calls StopSearch again, and the null field ends that call.
            var searchCTS = Interlocked.Exchange(ref _searchCTS, null);
            if (searchCTS == null)
            {
                return;
            }
            try
            {
                // Only sets the flag SearchCore polls between matches, so the walk ends at its
                // next check, not at once.
                searchCTS.Cancel();
            }
            catch
            {

            }

            searchCTS.Dispose();

            if (_searchingWindow != null)
            {
                // Close runs on the UI thread, since StopSearch is also called from the worker.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        _searchingWindow.Close();
                        _searchingWindow = null;
                    }
                    catch
                    {

                    }
                });
            }
        }

        private int _replacingStepValue;

        /// <summary>
        /// Number of the result being replaced, counting from 1, set from the worker; the replacing
        /// window gets this view model as DataContext.
        /// </summary>
        public int ReplacingStepValue
        {
            get
            {
                return _replacingStepValue;
            }
            set
            {
                SetValue(ref _replacingStepValue, value);
            }
        }

        public ICommand ReplaceSearchTextCommand => EnsureCommand<string>(ReplaceSearchText);


        public ICommand ReplaceSearchTextAllCommand => EnsureCommand<string>(ReplaceSearchTextAll);

        /// <summary>
        /// Replaces the text of the selected result only; with none selected it does nothing.
        /// </summary>
        public void ReplaceSearchText(string value)
        {
            if (SelectedSearchResult is null)
            {
                return;
            }

            //当前是PDF编辑文本模式，将搜索的文本选入到工具中
            if (PageVm.EditMode != Enums.EditMode.TextEdit)
            {
                // Switching to text edit first makes SelectSearchTextCore take its text-edit
                // branch, so TextAreaEditTool holds the selection InputTextAndUpdate writes into.
                PageVm.EditMode = Enums.EditMode.TextEdit;
            }

            // False here: a changed result is skipped with no message.
            if (SelectSearchTextCore(SelectedSearchResult, false))
            {
                PageVm.TextAreaEditTool.InputTextAndUpdate(value);
            }
        }

        /// <summary>
        /// Replaces every result in SearchResultCollection on a worker while a modal window shows
        /// progress; a replace-all still running is stopped first, and the call returns when the
        /// window closes.
        /// </summary>
        public void ReplaceSearchTextAll(string value)
        {
            if (_replaceCTS != null)
            {
                StopReplace();
            }
            _replacingWindow = new ReplacingWindow();
            _replacingWindow.Closing += ReplacingWindow_Closing;
            _replacingWindow.Owner = Application.Current.MainWindow;
            _replacingWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            _replacingWindow.DataContext = this;

            var cts = _replaceCTS = new CancellationTokenSource();
            Task.Run(() =>
            {
                try
                {
                    ReplaceSearchTextAllCore(value, cts);
                }
                finally
                {
                    // Reached even when the walk throws, so the window closes unless a newer run
                    // already holds the field.
                    if (_replaceCTS == cts)
                    {
                        StopReplace();
                    }
                }
            }, cts.Token);

            _replacingWindow.ShowDialog();
        }

        /// <summary>
        /// Walks the results in list order, selecting each on the UI thread and replacing it there
        /// if still unchanged; results that fail to select are skipped but still counted.
        /// </summary>
        private void ReplaceSearchTextAllCore(string value, CancellationTokenSource cts)
        {
            //当前是PDF编辑文本模式，将搜索的文本选入到工具中
            if (PageVm.EditMode != Enums.EditMode.TextEdit)
            {
                // Set before the loop so every selection takes the text-edit branch; the mode
                // switches tools and views, so it is set on the UI thread.
                Application.Current.Dispatcher.Invoke(() => PageVm.EditMode = Enums.EditMode.TextEdit);
            }

            int step = 1;
            foreach (var item in SearchResultCollection)
            {
                if (cts != null && cts.IsCancellationRequested)
                {
                    break;
                }

                // Shows 1 for the first result, 2 for the second, and so on, before the result is
                // tried; a cancelled run keeps the last number.
                ReplacingStepValue = step++;

                if (SelectSearchTextCore(item, false))
                {
                    Application.Current.Dispatcher.Invoke(() => PageVm.TextAreaEditTool.InputTextAndUpdate(value));
                }
            }
        }

        public void StopReplace()
        {
            // Taken and cleared in one step and before Close, for the same reasons as in StopSearch.
            var replaceCTS = Interlocked.Exchange(ref _replaceCTS, null);
            if (replaceCTS == null)
            {
                return;
            }
            try
            {
                replaceCTS.Cancel();
            }
            catch
            {

            }
            
            replaceCTS.Dispose();

            if (_replacingWindow != null)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        _replacingWindow.Close();
                        _replacingWindow = null;
                    }
                    catch
                    {
                    }
                });
            }
        }

        private void ReplacingWindow_Closing(object sender, CancelEventArgs e)
        {
            // Closing the window by hand cancels replace-all between results.
            StopReplace();
        }

    }

    /// <summary>
    /// One scope choice; Text holds the language key SearchControlVm compares against.
    /// </summary>
    public class SearchPageItem : UIVm
    {
        private string _text;

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                SetValue(ref _text, value);
            }
        }

    }
}
