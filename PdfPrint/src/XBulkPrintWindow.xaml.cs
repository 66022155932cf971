/*
 * Code-behind for the bulk print window, which passes the filter and document-loading function
 * through to its view model and keeps the print list. A path is added once, compared
 * case-insensitively, and starts checked. Every entry with that path can be removed. After an add
 * or remove once loaded, and when loading, the first item becomes current if none is. On close,
 * the data context is cleared and garbage collection is forced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PdfPrint
{
    /// <summary>
    /// XBulkPrintWindow.xaml 的交互逻辑
    /// </summary>
    public partial class XBulkPrintWindow : Window
    {
        public XBulkPrintWindow()
        {
            InitializeComponent();
            // The view model closes the window and focuses the preview through these.
            Vm.View = this;
            Vm.CloseAction = Close;
        }

        public string Filter
        {
            get => Vm.Filter;
            set => Vm.Filter = value;
        }

        public Func<string, XPrintDocument> LoadPrintDocumentFunc
        {
            get => Vm.LoadPrintDocumentFunc;
            set => Vm.LoadPrintDocumentFunc = value;
        }

        public void AddFile(string path, XPrintDocument document)
        {
            // Entries whose FullFileName is null never match, so a null path is not treated as a
            // duplicate.
            if (Vm.XBulkPrintList.Any(p => (p.FullFileName?.Equals(path, StringComparison.OrdinalIgnoreCase)) ?? false))
                return;
            Vm.XBulkPrintList.Add(new XBulkPrintListItem()
            {
                FullFileName = path,
                Document = document,
                IsChecked = true
            });
            // Before loading, choosing a current item is left to win_Loaded.
            if (this.IsLoaded)
            {
                if (Vm.CurrentPrintItem == null && Vm.XBulkPrintList.Count > 0)
                {
                    Vm.CurrentPrintItem = Vm.XBulkPrintList.FirstOrDefault();
                }
            }
        }

        public void RemoveFile(string path)
        {
            // Iterates a snapshot so removing items does not change the collection being
            // enumerated.
            foreach (var item in Vm.XBulkPrintList.ToList())
            {
                if (item.FullFileName?.Equals(path, StringComparison.OrdinalIgnoreCase) ?? false)
                {
                    Vm.XBulkPrintList.Remove(item);
                }
            }
            if (this.IsLoaded)
            {
                // Only fills an empty selection and never replaces a current item.
                if (Vm.CurrentPrintItem == null && Vm.XBulkPrintList.Count > 0)
                {
                    Vm.CurrentPrintItem = Vm.XBulkPrintList.FirstOrDefault();
                }
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.DataContext = null;
            // The second collection reclaims objects whose finalizers ran after the first pass.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void win_Loaded(object sender, RoutedEventArgs e)
        {
            if (Vm.CurrentPrintItem == null && Vm.XBulkPrintList.Count > 0)
            {
                Vm.CurrentPrintItem = Vm.XBulkPrintList.FirstOrDefault();
            }
        }

        private void colorPicker_Confirmed(object sender, HandyControl.Data.FunctionEventArgs<Color> e)
        {
            // Uses the picker's SelectedBrush rather than the Color carried by the event.
            Vm.SetFontColor(colorPicker.SelectedBrush);
        }

        private void colorPicker_Canceled(object sender, EventArgs e)
        {
            Vm.ShowColorPicker = false;
        }
    }
}
