// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using System;

namespace PelroDor.Pdf.Wpf.Events
{
    /// <summary>
    /// Handed to the edit tool after a transaction changed page content.
    /// </summary>
    public class PageContentChangedEventArgs : EventArgs
    {
    }
}
