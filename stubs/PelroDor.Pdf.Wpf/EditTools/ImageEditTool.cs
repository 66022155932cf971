// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Wpf.Controls;
using PelroDor.Pdf.Wpf.PdfEdit;
using PelroDor.Pdf.Wpf.Transactions;
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace PelroDor.Pdf.Wpf.EditTools
{
    /// <summary>
    /// Places an image file on a page, centred and shrunk to fit it.
    /// </summary>
    public class ImageEditTool : EditTool
    {
        private PdfEditor _pdfEditor;

        public override void Initialize(EditToolInitializeContext initializeContext)
        {
            _pdfEditor = initializeContext.PdfEditor;
        }

        public override void Reset()
        {
            _pdfEditor = null;
        }

        /// <summary>
        /// width and height are the image's size in pixels, taken as points.
        /// </summary>
        public void AddImage(int pageIndex, float width, float height, string path)
        {
            var document = _pdfEditor?.Document;
            if (document == null || pageIndex < 0 || pageIndex >= document.Pages.Count || width <= 0 || height <= 0)
                return;

            var page = document.Pages[pageIndex];
            var scale = Math.Min(1, Math.Min(page.Width / width, page.Height / height));
            var rect = _pdfEditor.CalcActualRect(pageIndex);
            var center = _pdfEditor.ClientToPage(pageIndex, new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2));
            var image = new BitmapImage();
            image.BeginInit();
            image.UriSource = new Uri(path, UriKind.Absolute);
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            image.Freeze();

            _pdfEditor.PushTransaction(new AddOverlayTransaction(_pdfEditor.Overlays, new OverlayShape
            {
                PageIndex = pageIndex,
                Kind = "Image",
                Points = new[]
                {
                    new FS_POINTF(center.X - width * scale / 2, center.Y + height * scale / 2),
                    new FS_POINTF(center.X + width * scale / 2, center.Y - height * scale / 2),
                },
                Image = image,
            }));
        }
    }
}
