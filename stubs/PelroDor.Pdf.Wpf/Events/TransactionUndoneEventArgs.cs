// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Wpf.Transactions;
using System;

namespace PelroDor.Pdf.Wpf.Events
{
    /// <summary>
    /// The transaction the editor has just undone.
    /// </summary>
    public class TransactionUndoneEventArgs : EventArgs
    {
        public TransactionUndoneEventArgs(ITransaction transaction)
        {
            Transaction = transaction;
        }

        public ITransaction Transaction { get; }
    }
}
