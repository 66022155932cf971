// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net;
using System.Collections.Generic;

namespace PelroDor.Pdf.Wpf.Transactions
{
    /// <summary>
    /// Turns the pages to the rotation; undo gives each page back the rotation it had.
    /// </summary>
    public class RotatePagesTransaction : ITransaction
    {
        private readonly Dictionary<int, PageRotate> _oldRotations = new Dictionary<int, PageRotate>();

        public RotatePagesTransaction(int[] pageIndexList, PageRotate rotation)
        {
            PageIndexList = pageIndexList;
            Rotation = rotation;
        }

        public int[] PageIndexList { get; }

        public PageRotate Rotation { get; }

        public void Do(PdfDocument document)
        {
            foreach (var index in PageIndexList)
            {
                var page = document.Pages[index];
                _oldRotations[index] = page.Rotation;
                page.Rotation = Rotation;
            }
        }

        public void Undo(PdfDocument document)
        {
            foreach (var index in PageIndexList)
                document.Pages[index].Rotation = _oldRotations[index];
        }
    }
}
