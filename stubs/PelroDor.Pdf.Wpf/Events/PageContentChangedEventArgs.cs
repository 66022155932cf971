// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using System;
using System.Collections.Generic;

namespace PelroDor.Pdf.Wpf.Events
{
    /// <summary>
    /// The pages whose content a transaction changed.
    /// </summary>
    public class PageContentChangedEventArgs : EventArgs
    {
        public PageContentChangedEventArgs(IReadOnlyList<int> pageIndexes)
        {
            PageIndexes = pageIndexes;
        }

        public IReadOnlyList<int> PageIndexes { get; }
    }
}
