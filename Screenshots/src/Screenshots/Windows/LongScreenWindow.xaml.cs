/*
 * Shows a bordered frame over a screen region that the user moves and resizes by its edges, and
 * builds a long screenshot from repeated captures of the region inside the border. Pressing on the
 * TextBlockFrame element hides the window and captures the region into imageList. MatchByMaxDiff
 * then trims that new capture so it keeps only the rows below its seam with the previous capture.
 * The mouse wheel and a held middle button instead grow CurrentHeight and recapture the region
 * from its top into the bound BitmapImage property. OkButton_Click saves BitmapImage if set,
 * otherwise the stacked imageList parts, as a PNG, and then closes the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Screenshots.Converts;
using Screenshots.Tools;
using Screenshots.Tools.Helper;

namespace Screenshots.Windows
{
    /// <summary>
    /// LongScreenWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LongScreenWindow : Window, INotifyPropertyChanged
    {
        #region 移动draggin相关
        /// <summary>
        /// True from a press on the bottom or top band of the frame until mouse up; while set,
        /// Path_MouseMove resizes or moves instead of updating the cursor.
        /// </summary>
        private bool isDown = false;
        /// <summary>
        /// Press position relative to the pressed element, used only to choose the band.
        /// </summary>
        private Point downPoint;
        /// <summary>
        /// Chooses what a band drag changes: true moves the window's Top, false changes its Height.
        /// </summary>
        private bool isTop = false;
        #endregion

        #region 数据绑定
        /// <summary>
        /// Width of the border drawn around the capture area; the window extends this far beyond
        /// the area on every side, and every capture rectangle subtracts it again.
        /// </summary>
        private double m_thickness = 2;//边框粗细

        private BitmapImage _bitmapImage;
        /// <summary>
        /// Last capture taken by the wheel or the middle-button loop; each set raises
        /// PropertyChanged so bindings pick it up.
        /// </summary>
        public BitmapImage BitmapImage
        {
            get { return _bitmapImage; }
            set { _bitmapImage = value; OnpropertyChanged("BitmapImage"); }
        }

        private double _currentHeight = 0;

        /// <summary>
        /// Height used for wheel and middle-button captures; it changes only by the wheel delta or
        /// by 10 per auto-scroll tick.
        /// </summary>
        public double CurrentHeight
        {
            get { return _currentHeight; }
            set { _currentHeight = value; OnpropertyChanged("CurrentHeight"); }
        }

        private bool? _wheelMoving = false;

        /// <summary>
        /// Nullable flag set to true once wheel or auto-scroll capturing starts; the auto-scroll
        /// loop only flips it from false, so a null value stays null.
        /// </summary>
        public bool? WheelMoving
        {
            get { return _wheelMoving; }
            set { _wheelMoving = value; OnpropertyChanged("WheelMoving"); }
        }

        #endregion

        /// <summary>
        /// Frame-click captures in order; the first stays whole and each later one is replaced by
        /// its rows below the seam when MatchByMaxDiff finds one.
        /// </summary>
        List<BitmapImage> imageList = new List<BitmapImage>();
        /// <summary>
        /// Places the window so the area inside the border equals the given rectangle, e.g. 100,
        /// 50, 400 by 300 gives Left 98, Top 48 and a 404 by 304 window.
        /// </summary>
        public LongScreenWindow(double left, double top, double width, double height)
        {
            InitializeComponent();
            Left = left - m_thickness;
            Top = top - m_thickness;
            Width = width + m_thickness * 2;
            Height = height + m_thickness * 2;
        }

        /// <summary>
        /// Falls back to a 350 by 350 area at 150, 150, so the window is 354 by 354 at 148, 148.
        /// </summary>
        public LongScreenWindow()
        {
            InitializeComponent();
            Left = 150 - m_thickness;
            Top = 150 - m_thickness;
            Width = 350 + m_thickness * 2;
            Height = 350 + m_thickness * 2;
        }

        private void Path_MouseDown(object sender, MouseButtonEventArgs e)
        {
            UIElement pth = (UIElement)sender;
            downPoint = e.GetPosition(pth);
            // A press within 20 of the bottom edge but more than 6 from both side edges grabs the
            // bottom band; it is tested before the top band, so when both apply in a frame under
            // 30 tall the bottom wins.
            if (Math.Abs(downPoint.Y - Height) < 20 && Math.Abs(downPoint.X - Width) > 6 && downPoint.X > 6)
            {
                isTop = false;

                // Capturing the mouse keeps move and up events coming to this element while the
                // pointer leaves the frame during the drag.
                pth.CaptureMouse();
                isDown = true;
            }
            else if (downPoint.Y < 10)//顶部范围
            {
                isTop = true;

                pth.CaptureMouse();
                isDown = true;
            }
            else
            {
                // Anywhere else moves the whole window; DragMove runs until the button is
                // released.
                DragMove();
            }

        }

        private void Path_MouseMove(object sender, MouseEventArgs e)
        {
            // Position relative to C_FrameRect, not to the sender as in Path_MouseDown.
            Point point = e.GetPosition(C_FrameRect);

            if (isDown)
            {
                if (isTop)
                {
                    // Moves the window so its top follows the pointer's screen Y less half the
                    // border, leaving Height unchanged, so the whole frame shifts.
                    Top = PointToScreen(point).Y - m_thickness / 2;
                }
                else//低栏
                {
                    // Pointer positions of 50 or less are ignored, which keeps the frame from
                    // collapsing; e.g. pointer Y 300 gives Height 304.
                    if (point.Y > 50)
                    {
                        Height = point.Y + m_thickness * 2;
                    }
                }

            }
            else
            {
                // Same bottom-band test as Path_MouseDown, here only to show a vertical-resize
                // cursor while hovering.
                if (Math.Abs(point.Y - Height) < 20 && Math.Abs(point.X - Width) > 6 && point.X > 6)//下边栏
                {
                    C_SizeFrame.Cursor = Cursors.SizeNS;
                }
                else
                {
                    C_SizeFrame.Cursor = Cursors.SizeAll;
                }
            }


        }

        private void Path_MouseUp(object sender, MouseButtonEventArgs e)
        {
            UIElement pth = (UIElement)sender;
            // Ends either band drag and releases the capture taken in Path_MouseDown.
            isDown = false;
            pth.ReleaseMouseCapture();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name; called by every bound setter.
        /// </summary>
        public void OnpropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private void TextBlockFrame_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Hiding first keeps the window's own border out of the screen capture; it is shown
            // again after trimming.
            Hide();
            // Captures the area inside the border, e.g. a window at 98, 48 sized 404 by 304
            // captures 100, 50, 400 by 300, with fractions truncated to int.
            BitmapImage _bitmapsource = ScreenHelper.CaptureInternal(new System.Drawing.Rectangle((int)(this.Left + m_thickness), (int)(this.Top + m_thickness), (int)(this.Width - m_thickness * 2), (int)(this.Height - m_thickness * 2))).ToBitmapImage();
            imageList.Add(_bitmapsource);
            // Must run after Add, since the matchers compare the last two entries of imageList.
            ClipImage();
            Show();
        }

        private void ClipImage()
        {
            // Trims the newest capture against the previous one using the column matcher.
            MatchByMaxDiff();
        }
        // 根据像素点比较的图片匹配
        private void MatchByComparePix()
        {
            ///像素比较法来匹配
            int gap = 0;
            // Needs two captures; with fewer the list is left unchanged.
            if (imageList.Count >= 2)
            {


                var sourceImage = imageList[imageList.Count - 2];
                var nowImage = imageList[imageList.Count - 1];
                // Buffers assume a tightly packed stride of width times bytes per pixel, with no
                // row padding.
                var sourceImagePX = new byte[sourceImage.PixelWidth * sourceImage.PixelHeight * sourceImage.Format.BitsPerPixel / 8];
                var nowImagePX = new byte[nowImage.PixelWidth * nowImage.PixelHeight * nowImage.Format.BitsPerPixel / 8];
                sourceImage.CopyPixels(sourceImagePX, sourceImage.PixelWidth * sourceImage.Format.BitsPerPixel / 8, 0);
                nowImage.CopyPixels(nowImagePX, nowImage.PixelWidth * nowImage.Format.BitsPerPixel / 8, 0);
                bool isMatch = true;
                // Candidate seam rows in the new capture are tried from two thirds of its height
                // upward to 0; for height 300 that is 200, 199, down to 0.
                int i = nowImage.PixelHeight / 3 * 2;
                for (; i >= 0; i--)
                {
                    int j = sourceImage.PixelHeight - 1;
                    int k = i;
                    isMatch = true;
                    int kMax = 10;
                    int l = 0;
                    // Walks up to 30 rows upward in lockstep: the source's last rows against the
                    // new capture's rows ending at candidate i.
                    for (; l < 30 && j >= 0 && k >= 0; j--, k--, l++)
                    {
                        // Only every second column and the first three bytes of each pixel are
                        // compared; a row fails after more than 10 differing sampled pixels, as n
                        // restarts at zero for every row.
                        for (int m = 0, n = 0; m < sourceImage.PixelWidth; m += 2 /*更改匹配度*/)
                        {
                            ///根据像素大小来匹配
                            var temj = j * nowImage.PixelWidth * nowImage.Format.BitsPerPixel / 8 + m * nowImage.Format.BitsPerPixel / 8;

                            var tmpk = k * nowImage.PixelWidth * nowImage.Format.BitsPerPixel / 8 + m * nowImage.Format.BitsPerPixel / 8;
                            if (!(sourceImagePX[temj] == nowImagePX[tmpk] && sourceImagePX[temj + 1] == nowImagePX[tmpk + 1] && sourceImagePX[temj + 2] == nowImagePX[tmpk + 2]))
                            {
                                n++;//非常接近的像素也可以忽略
                                if (n > 10)
                                {
                                    isMatch = false;
                                    break;
                                }

                            }

                        }

                        if (isMatch == false)
                        {
                            break;
                        }
                    }
                    if (isMatch)
                    {
                        // A run that reached the top of either image with fewer than 10 rows
                        // compared is rejected, and the search ends here either way.
                        if (l < kMax)
                            isMatch = false;
                        break;
                    }
                }
                if (isMatch)
                {
                    // Row i of the new capture matches the source's last row, so rows 0 through i
                    // are dropped; e.g. height 300 and i 180 leave 119 rows.
                    gap = i;

                    nowImagePX = nowImagePX.Skip((gap + 1) * sourceImage.PixelWidth * sourceImage.Format.BitsPerPixel / 8).ToArray();

                    WriteableBitmap combinedImage = new WriteableBitmap(nowImage.PixelWidth,
                        nowImage.PixelHeight - i - 1, 96, 96, nowImage.Format, null);
                    combinedImage.WritePixels(new Int32Rect(0, 0, combinedImage.PixelWidth, combinedImage.PixelHeight), nowImagePX, nowImage.PixelWidth * nowImage.Format.BitsPerPixel / 8, 0);
                    // The trimmed copy replaces the new capture at the end of the list, keeping
                    // the order used when stacking.
                    imageList.Remove(nowImage);
                    imageList.Add(combinedImage.ToBitmapImage());
                }

            }
        }
        //根据最大像素差值的匹配
        private void MatchByMaxDiff()
        {
            /*像素diff法，匹配率高，偶尔可能有空白*/
            if (imageList.Count >= 2)
            {
                #region 图片差异对比
                var sourceImage = imageList[imageList.Count - 2];
                var nowImage = imageList[imageList.Count - 1];
                byte[] sourceImagePX = new byte[sourceImage.PixelWidth * sourceImage.PixelHeight * sourceImage.Format.BitsPerPixel / 8];
                byte[] nowImagePX = new byte[nowImage.PixelWidth * nowImage.PixelHeight * nowImage.Format.BitsPerPixel / 8];
                sourceImage.CopyPixels(sourceImagePX, sourceImage.PixelWidth * sourceImage.Format.BitsPerPixel / 8, 0);
                nowImage.CopyPixels(nowImagePX, nowImage.PixelWidth * nowImage.Format.BitsPerPixel / 8, 0);
                //取前boundingCol （不等于差异最大列加边框 ）个像素差异最大列：(最高100px差最大项，一般的滚动不会超过半屏)
                var boundingCol = 100;
                // Per column, the sum of vertical changes over the source's bottom rows; the
                // column with the most change is the most distinctive one to match on.
                var colDiffVals = new int[sourceImage.PixelWidth];
                var pxByteCount = sourceImage.Format.BitsPerPixel / 8;
                var lineByteCount = sourceImage.PixelWidth * pxByteCount;
                // Compares up to 100 bottom rows of the source with the row above each, e.g.
                // height 300 pairs rows 299 to 200 with 298 to 199; the height minus 1 bound keeps
                // the row above in range.
                for (var i = 0; i < boundingCol && i < sourceImage.PixelHeight - 1; i++)
                {
                    for (var j = 0; j < sourceImage.PixelWidth; j++)
                    {
                        // Start of row height minus 1 minus i, counted back from the end of the
                        // buffer, plus the column offset.
                        var sourceImageStartIdx = (sourceImagePX.Length - (i + 1) * lineByteCount) + j * pxByteCount;
                        colDiffVals[j] += (Math.Abs(sourceImagePX[sourceImageStartIdx] - sourceImagePX[sourceImageStartIdx - lineByteCount]))
                                    + (Math.Abs(sourceImagePX[sourceImageStartIdx + 1] - sourceImagePX[sourceImageStartIdx + 1 - lineByteCount]))
                                    + (Math.Abs(sourceImagePX[sourceImageStartIdx + 2] - sourceImagePX[sourceImageStartIdx + 2 - lineByteCount]));
                    }
                }
                // Ties go to the leftmost column, as IndexOf returns the first maximum.
                var maxDiffIdx = colDiffVals.ToList().IndexOf(colDiffVals.Max());
                //取截断图底部数据
                var sourceDatas = new List<byte>();
                //取倒数100行
                var boundingRow = 100;
                //边界
                var sourceImageStartRow = (sourceImage.PixelHeight > boundingRow ? sourceImage.PixelHeight - boundingRow : 0);
                // Takes the chosen column's first three bytes from the source's last 100 rows, or
                // from every row if it is 100 rows or shorter.
                for (var i = sourceImageStartRow; i < sourceImage.PixelHeight; i++)
                {
                    var idx = (i * lineByteCount) + (maxDiffIdx * pxByteCount);
                    sourceDatas.Add(sourceImagePX[idx]);
                    sourceDatas.Add(sourceImagePX[idx + 1]);
                    sourceDatas.Add(sourceImagePX[idx + 2]);
                }
                //取当前图片每一行相同的列数据（B抢A的数据，A若抢不到数据就剔除）
                var currentDatas = new List<byte>();
                pxByteCount = nowImage.Format.BitsPerPixel / 8;
                lineByteCount = nowImage.PixelWidth * pxByteCount;
                // Takes the same column from every row of the new capture, using that capture's
                // own stride.
                for (var k = 0; k < nowImage.PixelHeight; k++)
                {
                    var idx = (k * lineByteCount) + (maxDiffIdx * pxByteCount);
                    currentDatas.Add(nowImagePX[idx]);
                    currentDatas.Add(nowImagePX[idx + 1]);
                    currentDatas.Add(nowImagePX[idx + 2]);
                }
                //对比
                var isMatch = false;
                var matchRow = 0;
                var startRow = 0;
                // Looks for the first row of the new capture where the source strip starts and
                // continues unbroken; sIdx and current each advance three bytes, one row, per
                // step.
                for (int sIdx = startRow * 3, current = 0; sIdx < currentDatas.Count - 2 && current < sourceDatas.Count - 2; sIdx += 3, current += 3)
                {
                    if (currentDatas[sIdx] == sourceDatas[current] && currentDatas[sIdx + 1] == sourceDatas[current + 1] && currentDatas[sIdx + 2] == sourceDatas[current + 2])
                    {
                        // Matching the strip's last row completes the match; matchRow is the
                        // new-capture row equal to the source's last row.
                        if (current == sourceDatas.Count - 3)
                        {
                            isMatch = true;
                            matchRow = sIdx / 3;
                            break;
                        }
                    }
                    else
                    {
                        // On a mismatch the next attempt starts one row lower: sIdx is reset to
                        // the old startRow and current to -3, so the loop's += 3 lands them on the
                        // new startRow and strip row 0, e.g. a break at startRow 0 next compares
                        // new row 1 with strip row 0.
                        sIdx = startRow * 3;
                        startRow++;
                        current = -3;
                    }
                }
                #endregion
                if (isMatch)
                {
                    // matchRow repeats the previous capture's last row, so the rows kept start after
                    // it, e.g. height 300 with matchRow 220 leaves 79 rows; a capture with no new
                    // row adds nothing.
                    matchRow++;
                    // With no match the new capture stays whole in the list; with a match it is
                    // removed and only re-added when rows remain.
                    imageList.Remove(nowImage);
                    if (matchRow < nowImage.PixelHeight)
                    {
                        // Skips matchRow whole rows of bytes; the row size comes from the source,
                        // so both widths are expected to match.
                        nowImagePX = nowImagePX.Skip(matchRow * sourceImage.PixelWidth * sourceImage.Format.BitsPerPixel / 8).ToArray();
                        // The cropped bitmap is written at 96 dpi in the capture's pixel format
                        // and converted back to a BitmapImage for the list.
                        WriteableBitmap combinedImage = new WriteableBitmap(nowImage.PixelWidth, nowImage.PixelHeight - matchRow, 96, 96, nowImage.Format, null);
                        combinedImage.WritePixels(new Int32Rect(0, 0, combinedImage.PixelWidth, combinedImage.PixelHeight), nowImagePX,
                            nowImage.PixelWidth * nowImage.Format.BitsPerPixel / 8, 0);
                        imageList.Add(combinedImage.ToBitmapImage());
                    }
                }
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Saves the BitmapImage property, which holds the last wheel or auto-scroll capture; without
        /// one, the frame-click captures of imageList stacked top to bottom.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // A wheel or auto-scroll capture wins even when frame-click captures exist.
            BitmapSource image = BitmapImage;
            if (image == null && imageList.Count > 0)
            {
                // Each capture after the first holds only the rows below its seam.
                var drawingVisual = new DrawingVisual();
                double y = 0;
                using (var drawingContext = drawingVisual.RenderOpen())
                {
                    foreach (var part in imageList)
                    {
                        // Parts are drawn at their pixel sizes one below another, e.g. heights
                        // 300, 79 and 120 land at y 0, 300 and 379 for a 499-tall image.
                        drawingContext.DrawImage(part, new Rect(0, y, part.PixelWidth, part.PixelHeight));
                        y += part.PixelHeight;
                    }
                }
                // Width is the widest part, so narrower parts leave the right side undrawn.
                image = drawingVisual.GenerateImage(imageList.Max(p => p.PixelWidth), (int)y);
            }

            var saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            // The default name carries the current local time to the second.
            saveFileDialog.FileName = string.Format("WM-Screenshots-{0:yyyyMMddHHmmss}.png", DateTime.Now);
            saveFileDialog.Filter = "PNG (*.png)|*.png";
            saveFileDialog.RestoreDirectory = true;
            // Writes only when there is an image and the dialog returns true; the window closes
            // afterwards in every case, cancel included.
            if (image != null && saveFileDialog.ShowDialog() == true)
            {
                BitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(image));
                using (System.IO.FileStream fs = new System.IO.FileStream(saveFileDialog.FileName, System.IO.FileMode.Create))
                {
                    encoder.Save(fs);
                }

            }
            Close();
        }
        /// <summary>
        /// Reports whether the window is currently visible; it is false while a frame-click capture
        /// has it hidden.
        /// </summary>
        public bool IsEffective()
        {
            return IsVisible;

        }

        private void UIElement_OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                // Delta is positive when the wheel turns away from the user, commonly 120 per
                // notch.
                WheelMoving = true;
                // Grows only while CurrentHeight is within the working area below Top and shrinks
                // only while it is at least MinHeight; the check comes before the add, so one step
                // can pass either bound.
                if ((e.Delta > 0 && CurrentHeight <= (System.Windows.Forms.SystemInformation.WorkingArea.Height - this.Top)) || (e.Delta < 0 && CurrentHeight >= MinHeight))
                    CurrentHeight += e.Delta;
                // Captures from the top of the inner frame, inset by the border and C_FrameRect's
                // margins, down to CurrentHeight less those same insets.
                this.BitmapImage = ScreenHelper.CaptureInternal(new System.Drawing.Rectangle((
                    int)(this.Left + m_thickness + C_FrameRect.Margin.Left), 
                    (int)(this.Top + m_thickness + C_FrameRect.Margin.Top), 
                    (int)(this.Width - m_thickness * 2 - C_FrameRect.Margin.Left - C_FrameRect.Margin.Right), 
                    (int)(CurrentHeight - m_thickness * 2 - C_FrameRect.Margin.Top - C_FrameRect.Margin.Bottom))).ToBitmapImage();
            }
            catch (Exception ex)
            {
                // Any exception from the step is written to the console; CurrentHeight keeps its
                // new value.
                Console.WriteLine(ex);
            }

        }

        /// <summary>
        /// Source for the middle-button auto-scroll loop; a new one is created on every press.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = null;
        private void LongScreenWindow_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Middle)
            {
                if (e.ButtonState == MouseButtonState.Pressed)
                {
                    // The loop reads this field on each pass, so replacing it makes a loop from an
                    // earlier press watch this new source.
                    _cancellationTokenSource = new CancellationTokenSource();
                    try
                    {
                        // The task runs on the UI synchronization context, so the loop body and
                        // its continuations after each delay run on the UI thread and may touch
                        // window properties.
                        Task.Factory.StartNew(async () =>
                        {
                            while (!_cancellationTokenSource.IsCancellationRequested)
                            {
                                // Every 100 ms the capture grows by 10, about 100 units per
                                // second, until the working-area limit.
                                await Task.Delay(100);
                                if (CurrentHeight <= (System.Windows.Forms.SystemInformation.WorkingArea.Height - this.Top))
                                {
                                    CurrentHeight += 10;
                                    if (WheelMoving != null && !WheelMoving.Value) WheelMoving = true;
                                    this.BitmapImage = ScreenHelper.CaptureInternal(new System.Drawing.Rectangle((
                                        int)(this.Left + m_thickness + C_FrameRect.Margin.Left), 
                                        (int)(this.Top + m_thickness + C_FrameRect.Margin.Top),
                                        (int)(this.Width - m_thickness * 2 - C_FrameRect.Margin.Left - C_FrameRect.Margin.Right),
                                        (int)(CurrentHeight - m_thickness * 2 - C_FrameRect.Margin.Top - C_FrameRect.Margin.Bottom))).ToBitmapImage();

                                }
                            }
                        }, _cancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.FromCurrentSynchronizationContext());
                    }
                    catch (OperationCanceledException)
                    {

                    }

                }
                else if(e.ButtonState == MouseButtonState.Released)
                {
                    // Releasing the middle button stops the loop at its next pass, within about
                    // 100 ms.
                    _cancellationTokenSource?.Cancel();
                }
            }
        }
    }
}
