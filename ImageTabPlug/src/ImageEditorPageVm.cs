/*
 * Decodes the image named by the first argument into a frozen bitmap and exposes it with its size
 * for binding. Width and height are set before Image. A separate preview is loaded through
 * CUI.LoadImage.
 */
using CamoryPDF.Extensions.Controls;
using CamoryUI;
using CamoryUI.Commands;
using System;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace ImageTabPlug
{
    public class ImageEditorPageVm : TabPageVm
    {
        public ImageEditorPageVm() { }

        private BitmapImage _image;
        public BitmapImage Image
        {
            get => _image;
            set => SetValue(ref _image, value);
        }

        private double _imageWidth;
        public double ImageWidth
        {
            get => _imageWidth;
            set => SetValue(ref _imageWidth, value);
        }

        private double _imageHeight;
        public double ImageHeight
        {
            get => _imageHeight;
            set => SetValue(ref _imageHeight, value);
        }

        protected override bool LoadCore()
        {
            // Assumes Args holds at least one element.
            string path = Args[0];
            var bmp = new BitmapImage();
            bmp.BeginInit();
            bmp.UriSource = new Uri(path, UriKind.RelativeOrAbsolute);
            // OnLoad decodes the whole image during EndInit and keeps it in memory, so the file is
            // not read again later.
            bmp.CacheOption = BitmapCacheOption.OnLoad;
            bmp.CreateOptions = BitmapCreateOptions.None;
            bmp.EndInit();
            // Freezing makes the bitmap read-only and usable from other threads.
            bmp.Freeze();
            // These sizes are in device-independent units derived from the image's DPI, e.g. 192
            // pixels at 192 DPI gives 96.
            ImageWidth = bmp.Width;
            ImageHeight = bmp.Height;
            Image = bmp;
            return true;
        }

        protected override void UnloadCore()
        {
            base.UnloadCore();
        }

        public override BitmapSource GetPreviewImage()
        {
            return CUI.LoadImage(Args[0], 200);
        }
    }
}
