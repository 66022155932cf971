/*
 * Connects a view model and the embedded PDF editor control in both directions. Commands arrive as
 * message objects through Messenger.Default, and each handler forwards one of them to pdfEditor:
 * scrolling, focus, pushing a transaction, relayout, undo, redo, or setting the tab title. Editor
 * events travel the other way. CanUndo and CanRedo are copied into the view model, and Undone,
 * Redone and mouse-wheel events are passed to it. Registration happens only when DataContext
 * changes, so no message reaches the page until a PdfEditorPageVm has been assigned.
 */
using CamoryPDF.Extensions.Controls;
using CamoryUI;
using PdfTabPlug.PdfEditPlugs;
using PelroDor.Pdf;
using PelroDor.Pdf.Wpf.Controls;
using PelroDor.Pdf.Wpf.Events;
using PelroDor.Pdf.Wpf.Transactions;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace PdfTabPlug
{
    public partial class PdfEditorPage : TabPage
    {
        public PdfEditorPage()
        {
            InitializeComponent();
            Loaded += PdfEditorPage_Loaded;
        }

        /// <summary>
        /// Null whenever DataContext holds anything other than a PdfEditorPageVm, so callers must
        /// null-check it.
        /// </summary>
        public PdfEditorPageVm Vm => DataContext as PdfEditorPageVm;

        private async void PdfEditorPage_Loaded(object sender, RoutedEventArgs e)
        {
            // The overlay plug-in is added once, however often the page is loaded again.
            if (!pdfEditor.Plugins.OfType<GroundGlassPlugin>().Any())
            {
                pdfEditor.Plugins.Add(new GroundGlassPlugin());
            }
        }

        /// <summary>
        /// Registrations are keyed on the view-model instance as recipient, so each handler is tied
        /// to that view model rather than to the page. The old view model's are removed, so it no
        /// longer drives this page, and a null DataContext registers nothing.
        /// </summary>
        private void TabPage_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is PdfEditorPageVm oldVm)
            {
                Messenger.Default.Unregister(oldVm);
            }
            PdfEditorPageVm vm = DataContext as PdfEditorPageVm;
            if (vm != null)
            {
                // Each handler ignores its recipient argument and acts on this page's pdfEditor,
                // so the recipient decides only which page a message is routed to.
                Messenger.Default.Register<PdfEditorPageVm, ScrollToPageMessage>(vm, ScrollToPageMessageHandler);
                Messenger.Default.Register<PdfEditorPageVm, PdfEditorFocusMessage>(vm, PdfEditorFocusMessageHandler);
                Messenger.Default.Register<PdfEditorPageVm, ScrollToPagePointMessage>(vm, ScrollToPagePointMessageHandler);
                Messenger.Default.Register<PdfEditorPageVm, PdfEditorPushTransactionMessage>(vm, PdfEditorPushTransactionMessageHandler);
                Messenger.Default.Register<PdfEditorPageVm, PdfEditorUpdateDocLayoutMessage>(vm, PdfEditorUpdateDocLayoutMessageHandler);
                Messenger.Default.Register<PdfEditorPageVm, PdfEditorUndoMessage>(vm, PdfEditorUndoMessageHandler);
                Messenger.Default.Register<PdfEditorPageVm, PdfEditorRedoMessage>(vm, PdfEditorRedoMessageHandler);
                Messenger.Default.Register<PdfEditorPageVm, SetPdfEditorPageTitleMessage>(vm, SetPdfEditorPageTitleMessageHandler);
            }
        }

        private void SetPdfEditorPageTitleMessageHandler(PdfEditorPageVm recipient, SetPdfEditorPageTitleMessage message)
        {
            Title = message.Title;
        }

        private void PdfEditorRedoMessageHandler(PdfEditorPageVm recipient, PdfEditorRedoMessage message)
        {
            pdfEditor.Redo();
        }

        private void PdfEditorUndoMessageHandler(PdfEditorPageVm recipient, PdfEditorUndoMessage message)
        {
            pdfEditor.Undo();
        }

        private void ScrollToPageMessageHandler(PdfEditorPageVm recipient, ScrollToPageMessage message)
        {
            ((PdfViewer)pdfEditor).ScrollToPage(message.PageIndex);
        }

        /// <summary>
        /// The message stores Top before Left, but the point is built with Left first and Top
        /// second; keep the two orders apart when changing either side.
        /// </summary>
        private void ScrollToPagePointMessageHandler(PdfEditorPageVm recipient, ScrollToPagePointMessage message)
        {
            ((PdfViewer)pdfEditor).ScrollToPoint(message.PageIndex, new FS_POINTF(message.Left, message.Top));
        }

        private void PdfEditorFocusMessageHandler(PdfEditorPageVm recipient, PdfEditorFocusMessage message)
        {
            ((UIElement)pdfEditor).Focus();
        }

        private void PdfEditorPushTransactionMessageHandler(PdfEditorPageVm recipient, PdfEditorPushTransactionMessage message)
        {
            pdfEditor.PushTransaction(message.Transaction);
        }

        private void PdfEditorUpdateDocLayoutMessageHandler(PdfEditorPageVm recipient, PdfEditorUpdateDocLayoutMessage message)
        {
            ((PdfViewer)pdfEditor).UpdateDocLayout();
        }

        /// <summary>
        /// Scrolls only when the new current page is off screen, so moving within the visible range
        /// leaves the view still. For example, with pages 3 and 4 visible, moving to 4 does nothing
        /// and moving to 7 scrolls to 7.
        /// </summary>
        private void pdfEditor_CurrentPageChanged(object sender, EventArgs e)
        {
            if (!pdfEditor.VisiblePageIndexList.Contains(((PdfViewer)pdfEditor).CurrentIndex))
            {
                ((PdfViewer)pdfEditor).ScrollToPage(((PdfViewer)pdfEditor).CurrentIndex);
            }
        }

        /// <summary>
        /// PreviewMouseWheel tunnels, so the view model sees the wheel before the editor does and
        /// receives the full event args, Handled included.
        /// </summary>
        private void TabPage_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            Vm?.MouseWheel(e);
        }

        /// <summary>
        /// Editor state is mirrored into the view model only while one is bound. Changes raised
        /// without one are dropped, and they are not replayed when a view model is assigned later.
        /// </summary>
        private void pdfEditor_CanUndoChanged(object sender, EventArgs e)
        {
            PdfEditorPageVm vm = DataContext as PdfEditorPageVm;
            if (vm != null)
            {
                vm.CanUndo = pdfEditor.CanUndo;
            }
        }

        private void pdfEditor_CanRedoChanged(object sender, EventArgs e)
        {
            PdfEditorPageVm vm = DataContext as PdfEditorPageVm;
            if (vm != null)
            {
                vm.CanRedo = pdfEditor.CanRedo;
            }
        }

        /// <summary>
        /// The editor's event args are forwarded unchanged, leaving the view model to react to the
        /// undone transaction.
        /// </summary>
        private void pdfEditor_Undone(object sender, TransactionUndoneEventArgs e)
        {
            PdfEditorPageVm vm = DataContext as PdfEditorPageVm;
            if (vm != null)
            {
                vm.Undone(e);
            }
        }

        private void pdfEditor_Redone(object sender, TransactionDoneEventArgs e)
        {
            PdfEditorPageVm vm = DataContext as PdfEditorPageVm;
            if (vm != null)
            {
                vm.Redone(e);
            }
        }
    }

    // 滚动到页面消息
    public class ScrollToPageMessage
    {
        public int PageIndex { get; }

        /// <summary>
        /// PageIndex reaches the viewer's ScrollToPage unchanged, with no range check on the way.
        /// </summary>
        public ScrollToPageMessage(int pageIndex)
        {
            PageIndex = pageIndex;
        }
    }

    public class ScrollToPagePointMessage
    {
        public int PageIndex { get; }
        public float Top { get; }
        public float Left { get; }

        public ScrollToPagePointMessage(int pageIndex, float top, float left)
        {
            PageIndex = pageIndex;
            Top = top;
            Left = left;
        }
    }

    /// <summary>
    /// Messages without fields, like this one and the layout, undo and redo messages, carry meaning
    /// by type alone: sending one selects its handler.
    /// </summary>
    public class PdfEditorFocusMessage
    {
        public PdfEditorFocusMessage()
        {
        }
    }

    public class PdfEditorPushTransactionMessage
    {
        public ITransaction Transaction { get; }

        /// <summary>
        /// The transaction is handed to pdfEditor.PushTransaction as it is.
        /// </summary>
        public PdfEditorPushTransactionMessage(ITransaction transaction)
        {
            this.Transaction = transaction;
        }
    }

    public class PdfEditorUpdateDocLayoutMessage
    {
        public PdfEditorUpdateDocLayoutMessage()
        {
        }
    }

    public class PdfEditorUndoMessage
    {
        public PdfEditorUndoMessage()
        {
        }
    }

    public class PdfEditorRedoMessage
    {
        public PdfEditorRedoMessage()
        {
        }
    }

    public class SetPdfEditorPageTitleMessage
    {
        public string Title { get; }

        /// <summary>
        /// The title replaces the tab's Title exactly as given, null included.
        /// </summary>
        public SetPdfEditorPageTitleMessage(string title)
        {
            this.Title = title;
        }
    }
}
