/*
 * Extends PrintDocument so that each printed sheet, a print number, maps to one document page in
 * the default mode or to two pages stacked top and bottom in Invoice mode. CalcPrintNoInfo derives
 * MaxPrintNo from the subclass's page count and the mode. OnBeginPrint clamps the requested range,
 * and OnPrintPage draws one print number per call, advancing until ToPage. StartDrawPage, shared
 * by printing and RenderPreviewImage, fits each page inside the margins of
 * DefaultPageSettings.Bounds and hands it to the subclass's DrawPage. It then overlays an optional
 * watermark, either tiled in rotated coordinates or placed at one of nine anchor points.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

namespace PdfPrint
{
    /// <summary>
    /// 打印文档
    /// </summary>
    public class XPrintDocument : PrintDocument
    {
        /// <summary>
        /// 最小文档页码
        /// </summary>
        public int MinDocumentPageNo { get; } = 1;

        /// <summary>
        /// 当前打印页码
        /// </summary>
        public virtual int CurrentPrintNo { get; set; } = 1;

        /// <summary>
        /// 最小打印页码
        /// </summary>
        public int MinPrintNo { get; } = 1;

        /// <summary>
        /// 打印设置项缓存
        /// </summary>
        internal PrinterSettingsCache PrinterSettingsCache { get; } = new PrinterSettingsCache();

        public XPrintDocument()
        {
            // XPrintSettings gets this document so that changing PrintMode can call back into
            // CalcPrintNoInfo. The watermark settings start enabled but with no text, so nothing
            // is drawn until Text is set.
            XPrintSettings = new XPrintSettings(this);
            WatermarkSettings = new XWatermarkSettings();
        }

        /// <summary>
        /// 信息改变
        /// </summary>
        public event EventHandler PrintNoInfoChanged;

        /// <summary>
        /// 打印设置
        /// </summary>
        public XPrintSettings XPrintSettings { get; }

        /// <summary>
        /// 水印设置
        /// </summary>
        public XWatermarkSettings WatermarkSettings { get; }

        /// <summary>
        /// 最大文档页码
        /// </summary>
        public virtual int MaxDocumentPageNo { get; }

        /// <summary>
        /// 最大打印页码
        /// </summary>
        public virtual int MaxPrintNo { get; protected set; }

        /// <summary>
        /// 计算相关页码信息
        /// </summary>
        internal virtual void CalcPrintNoInfo()
        {
            switch (this.XPrintSettings.PrintMode)
            {
                case XPrintMode.Invoice:
                    var ps = MaxDocumentPageNo;
                    // Two pages share a sheet, so MaxPrintNo is half the page count rounded up: 5
                    // pages give 3 sheets, 4 pages give 2.
                    MaxPrintNo = ps % 2 == 0 ? ps / 2 : (ps / 2 + 1);
                    break;
                default:
                    MaxPrintNo = MaxDocumentPageNo;
                    break;
            }
            // Keeps CurrentPrintNo inside the new range when switching to Invoice shrinks it; with
            // 0 pages MaxPrintNo is 0 and CurrentPrintNo becomes 0.
            if (CurrentPrintNo > MaxPrintNo)
            {
                CurrentPrintNo = MaxPrintNo;
            }
            // The range is published in sheet numbers, not page numbers, so in Invoice mode
            // MaximumPage is the sheet count.
            DefaultPageSettings.PrinterSettings.MinimumPage = MinDocumentPageNo;
            DefaultPageSettings.PrinterSettings.MaximumPage = MaxPrintNo;
            // Raised only after MaxPrintNo, CurrentPrintNo and the page range are all updated, so
            // listeners read consistent values.
            PrintNoInfoChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 转到下一个打印纸
        /// </summary>
        /// <param name="printNo">当前打印纸</param>
        /// <returns></returns>
        public virtual bool TryGotoNextPrintNo(ref int printNo)
        {
            // ToPage is inclusive: with FromPage 2 and ToPage 4 the sheets 2, 3 and 4 are printed,
            // and the call made at 4 returns false.
            if (printNo < this.PrinterSettings.ToPage)
            {
                printNo++;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 开始打印
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            // Clamps the user's range into MinimumPage..MaximumPage before the first sheet is
            // printed.
            if (this.PrinterSettings.ToPage > this.PrinterSettings.MaximumPage)
            {
                this.PrinterSettings.ToPage = this.PrinterSettings.MaximumPage;
            }
            if (this.PrinterSettings.FromPage < this.PrinterSettings.MinimumPage)
            {
                this.PrinterSettings.FromPage = this.PrinterSettings.MinimumPage;
            }
            // CurrentPrintNo is the cursor that OnPrintPage reads and advances, so it is reset to
            // the start of the range for every print job.
            CurrentPrintNo = this.PrinterSettings.FromPage;
        }

        /// <summary>
        /// 打印页
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            // base.OnPrintPage raises the PrintPage event; if a handler sets Cancel, nothing is
            // drawn for this call.
            if (e.Cancel) return;

            // Works on a local copy so CurrentPrintNo only advances when another sheet follows;
            // after the last sheet it stays at ToPage.
            var printNo = CurrentPrintNo;
            StartDrawPage(e.Graphics, printNo, false);
            if (TryGotoNextPrintNo(ref printNo))
            {
                // HasMorePages makes the print controller call OnPrintPage again for the next
                // sheet.
                e.HasMorePages = true;
                CurrentPrintNo = printNo;
            }
        }

        /// <summary>
        /// 获取实际页面大小
        /// </summary>
        /// <param name="pageNo"></param>
        /// <returns></returns>
        protected virtual SizeF GetActualPageSize(int pageNo)
        {
            // Subclasses return the page size in their own units; only its aspect ratio affects
            // the FitSize result.
            return SizeF.Empty;
        }

        /// <summary>
        /// 开始打印指定页
        /// </summary>
        /// <param name="g"></param>
        /// <param name="printNo"></param>
        /// <param name="isPreview"></param>
        protected virtual void StartDrawPage(Graphics g, int printNo, bool isPreview)
        {
            switch (this.XPrintSettings.PrintMode)
            {
                case XPrintMode.Invoice:
                    StartDrawPageInvoice(g, printNo, isPreview);
                    break;
                default:
                    StartDrawPageDefault(g, printNo, isPreview);
                    break;
            }
            // The watermark is drawn after the page content so it sits on top; text that is only
            // whitespace counts as no text.
            if (WatermarkSettings.DrawWatermarkEnabled && !string.IsNullOrWhiteSpace(WatermarkSettings.Text))
            {
                DrawWatermark(g);
            }
        }

        /// <summary>
        /// 默认打印方式的开始打印指定页
        /// </summary>
        /// <param name="g"></param>
        /// <param name="printNo"></param>
        /// <param name="isPreview"></param>
        protected virtual void StartDrawPageDefault(Graphics g, int printNo, bool isPreview)
        {
            // One page per sheet, so the print number is used directly as the page number.
            var pageSize = GetActualPageSize(printNo);
            var rect = CalcCenterRect(pageSize, DefaultPageSettings.Bounds, DefaultPageSettings.Margins);

            DrawPage(new XPrintDrawPageArgs { Graphics = g, PageNo = printNo, DrawRectangle = rect, IsPreview = isPreview });
        }

        /// <summary>
        /// 发票打印方式的开始打印指定页
        /// </summary>
        /// <param name="g"></param>
        /// <param name="printNo"></param>
        /// <param name="isPreview"></param>
        protected virtual void StartDrawPageInvoice(Graphics g, int printNo, bool isPreview)
        {
            // Sheet n holds pages 2n-1 and 2n, e.g. sheet 3 holds pages 5 and 6.
            int pageNo1 = (printNo - 1) * 2 + 1;
            int pageNo2 = pageNo1 + 1;

            var pageSize1 = GetActualPageSize(pageNo1);
            // When the last sheet has only one page, the bottom slot reuses the first page's size
            // so CalcInvoiceRects still gets a size, and that slot is left blank.
            var pageSize2 = pageSize1;
            if (pageNo2 <= MaxDocumentPageNo)
            {
                pageSize2 = GetActualPageSize(pageNo2);
            }

            var rects = CalcInvoiceRects(pageSize1, pageSize2, DefaultPageSettings.Bounds, DefaultPageSettings.Margins);
            DrawPage(new XPrintDrawPageArgs { Graphics = g, PageNo = pageNo1, DrawRectangle = rects[0], IsPreview = isPreview });
            if (pageNo2 <= MaxDocumentPageNo)
            {
                DrawPage(new XPrintDrawPageArgs { Graphics = g, PageNo = pageNo2, DrawRectangle = rects[1], IsPreview = isPreview });
            }
        }

        /// <summary>
        /// 绘制页
        /// </summary>
        /// <param name="e"></param>
        protected virtual void DrawPage(XPrintDrawPageArgs e)
        {
        }

        /// <summary>
        /// 渲染预览图片
        /// </summary>
        /// <param name="pageNo">页码</param>
        /// <returns></returns>
        public virtual Image RenderPreviewImage(int pageNo)
        {
            var bounds = PrinterSettingsCache.Bounds;
            // The bitmap is sized from PrinterSettingsCache.Bounds, while StartDrawPage lays the
            // page out against DefaultPageSettings.Bounds.
            var image = new Bitmap(bounds.Width, bounds.Height);

            using (var g = Graphics.FromImage(image))
            {
                // The white fill shows wherever the fitted page and margins leave the sheet
                // uncovered.
                g.Clear(Color.White);

                try
                {
                    // Drawn in preview mode so subclasses rasterize instead of rendering to a
                    // device; an exception leaves the image white or partly drawn, and it is still
                    // returned.
                    StartDrawPage(g, pageNo, true);
                }
                catch (Exception)
                {
                    //it may have been calculated when the bound has not been initialized
                }

                // Only the Graphics is disposed here; the caller receives and owns the bitmap.
                return image;
            }
        }

        /// <summary>
        /// 判断两个矩形旋转相交
        /// </summary>
        /// <param name="rect1">矩形1，固定不动</param>
        /// <param name="rect2">矩形2，旋转该矩形</param>
        /// <param name="angle2">矩形2的旋转角度</param>
        /// <returns></returns>
        protected bool IsIntersection(Rectangle rect1, Rectangle rect2, int angle2)
        {
            // True when any of rect2's four corners, rotated about the origin by angle2 degrees,
            // lies inside rect1.
            return rect1.Contains(CalcAnglePoint(rect2.X, rect2.Y, angle2))
                || rect1.Contains(CalcAnglePoint(rect2.Right, rect2.Y, angle2))
                || rect1.Contains(CalcAnglePoint(rect2.Right, rect2.Bottom, angle2))
                || rect1.Contains(CalcAnglePoint(rect2.X, rect2.Bottom, angle2));
        }

        /// <summary>
        /// 根据角度计算旋转后的点
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        protected Point CalcAnglePoint(int x, int y, int angle)
        {
            var ra = angle * Math.PI / 180;
            // Rotates about (0, 0) in the same sense as Graphics.RotateTransform, then truncates:
            // (10, 0) at 90 degrees gives (0, 10).
            return new Point((int)(x * Math.Cos(ra) - y * Math.Sin(ra)), (int)(y * Math.Cos(ra) + x * Math.Sin(ra)));
        }

        /// <summary>
        /// 绘制水印
        /// </summary>
        /// <param name="g"></param>
        protected virtual void DrawWatermark(Graphics g)
        {
            var bounds = DefaultPageSettings.Bounds;
            // Measured with the watermark font on the target Graphics, so the size is in that
            // Graphics' page units.
            var size = g.MeasureString(WatermarkSettings.Text, WatermarkSettings.Font);
            if (WatermarkSettings.Dock == XWatermarkDock.Tile)
            {
                // d is the page diagonal, e.g. 1000 for a 600 x 800 page. The tile grid is built
                // in coordinates rotated about the graphics origin, and its rows and columns are
                // generated out to ±d in each direction.
                var d = (int)Math.Sqrt(Math.Pow(bounds.Width, 2) + Math.Pow(bounds.Height, 2));
                // The starting tile is centred on the page and padded by one unit on each side,
                // hence the -1 and +2.
                var rect = new Rectangle(bounds.Left + bounds.Width / 2 - (int)size.Width / 2 - 1, bounds.Top + bounds.Height / 2 - (int)size.Height / 2 - 1, (int)size.Width + 2, (int)size.Height + 2);
                DrawWatermarkTile(g, bounds, rect, d);
                return;
            }

            Rectangle rectWatermark;
            // Anchors sit at 1/6, 1/2 or 5/6 of the page width and height with integer division,
            // e.g. Left on an 850-wide page centres at x = 141, so a 200-wide text starts at 141 -
            // 100 - 1 = 40.
            switch (WatermarkSettings.Dock)
            {
                case XWatermarkDock.Left:
                    rectWatermark = new Rectangle(bounds.Left + bounds.Width / 6 - (int)size.Width / 2 - 1, bounds.Top + bounds.Height / 2 - (int)size.Height / 2 - 1, (int)size.Width + 2, (int)size.Height + 2);
                    break;
                case XWatermarkDock.LeftTop:
                    rectWatermark = new Rectangle(bounds.Left + bounds.Width / 6 - (int)size.Width / 2 - 1, bounds.Top + bounds.Height / 6 - (int)size.Height / 2 - 1, (int)size.Width + 2, (int)size.Height + 2);
                    break;
                case XWatermarkDock.Top:
                    rectWatermark = new Rectangle(bounds.Left + bounds.Width / 2 - (int)size.Width / 2 - 1, bounds.Top + bounds.Height / 6 - (int)size.Height / 2 - 1, (int)size.Width + 2, (int)size.Height + 2);
                    break;
                case XWatermarkDock.RightTop:
                    rectWatermark = new Rectangle(bounds.Left + bounds.Width * 5 / 6 - (int)size.Width / 2 - 1, bounds.Top + bounds.Height / 6 - (int)size.Height / 2 - 1, (int)size.Width + 2, (int)size.Height + 2);
                    break;
                case XWatermarkDock.Right:
                    rectWatermark = new Rectangle(bounds.Left + bounds.Width * 5 / 6 - (int)size.Width / 2 - 1, bounds.Top + bounds.Height / 2 - (int)size.Height / 2 - 1, (int)size.Width + 2, (int)size.Height + 2);
                    break;
                case XWatermarkDock.RightBottom:
                    rectWatermark = new Rectangle(bounds.Left + bounds.Width * 5 / 6 - (int)size.Width / 2 - 1, bounds.Top + bounds.Height * 5 / 6 - (int)size.Height / 2 - 1, (int)size.Width + 2, (int)size.Height + 2);
                    break;
                case XWatermarkDock.Bottom:
                    rectWatermark = new Rectangle(bounds.Left + bounds.Width / 2 - (int)size.Width / 2 - 1, bounds.Top + bounds.Height * 5 / 6 - (int)size.Height / 2 - 1, (int)size.Width + 2, (int)size.Height + 2);
                    break;
                case XWatermarkDock.LeftBottom:
                    rectWatermark = new Rectangle(bounds.Left + bounds.Width / 6 - (int)size.Width / 2 - 1, bounds.Top + bounds.Height * 5 / 6 - (int)size.Height / 2 - 1, (int)size.Width + 2, (int)size.Height + 2);
                    break;
                default:
                    // Center and any other value place the text in the middle of the page.
                    rectWatermark = new Rectangle(bounds.Left + bounds.Width / 2 - (int)size.Width / 2 - 1, bounds.Top + bounds.Height / 2 - (int)size.Height / 2 - 1, (int)size.Width + 2, (int)size.Height + 2);
                    break;
            }
            // DrawText rotates around the rectangle's centre, so the text turns in place instead
            // of around the page origin.
            DrawText(g, WatermarkSettings.Text, WatermarkSettings.Font, WatermarkSettings.Brush, rectWatermark, WatermarkSettings.Angle);
        }

        /// <summary>
        /// 绘制平铺水印
        /// </summary>
        /// <param name="g"></param>
        /// <param name="bounds"></param>
        /// <param name="rect"></param>
        /// <param name="d"></param>
        /// <param name="level"></param>
        protected virtual void DrawWatermarkTile(Graphics g, Rectangle bounds, Rectangle rect, int d, int level = 0)
        {
            // Ends the row recursion once a row lies entirely beyond ±d vertically in rotated
            // coordinates.
            if (rect.Bottom < -d || rect.Top > d) return;

            if (level == 0)
            {
                // The rotation is applied once by the top-level call and undone at its end, so
                // every row and column below is laid out in rotated coordinates.
                g.RotateTransform(WatermarkSettings.Angle);
            }

            //坐标系旋转后，通过计算矩形四个角旋转后的坐标是否落在页面区域内，来判断该水印是否需要绘制
            if (IsIntersection(bounds, rect, WatermarkSettings.Angle))
            {
                g.DrawString(WatermarkSettings.Text, WatermarkSettings.Font, WatermarkSettings.Brush, rect);
            }

            //左
            for (Rectangle rt = rect; (rt = MoveRectangle(rt, -(WatermarkSettings.HGap + rt.Width), 0)).Right > -d;)
            {
                // Each step moves one tile width plus HGap to the left; the loop ends once the
                // tile's right edge is at or past -d.
                if (IsIntersection(bounds, rt, WatermarkSettings.Angle))
                {
                    g.DrawString(WatermarkSettings.Text, WatermarkSettings.Font, WatermarkSettings.Brush, rt);
                }
            }
            //右
            for (Rectangle rt = rect; (rt = MoveRectangle(rt, WatermarkSettings.HGap + rt.Width, 0)).Left < d;)
            {
                // Each step moves one tile width plus HGap to the right; the loop ends once the
                // tile's left edge is at or past d.
                if (IsIntersection(bounds, rt, WatermarkSettings.Angle))
                {
                    g.DrawString(WatermarkSettings.Text, WatermarkSettings.Font, WatermarkSettings.Brush, rt);
                }
            }

            // Level 0 recurses both up (1, 2, ...) and down (-1, -2, ...), positive levels only
            // continue up and negative ones only down, so each row is visited once. Each new row
            // shifts by half a tile step with alternating sign, e.g. a 200-wide tile with HGap 40
            // shifts neighbouring rows by 120 against each other, giving a brick pattern.
            if (level >= 0)
            {
                var rt = MoveRectangle(rect, (rect.Width + WatermarkSettings.HGap) / 2 * (level % 2 == 0 ? 1 : -1), -(rect.Height + WatermarkSettings.VGap));
                DrawWatermarkTile(g, bounds, rt, d, level + 1);
            }
            if (level <= 0)
            {
                var rt = MoveRectangle(rect, (rect.Width + WatermarkSettings.HGap) / 2 * (level % 2 == 0 ? 1 : -1), rect.Height + WatermarkSettings.VGap);
                DrawWatermarkTile(g, bounds, rt, d, level - 1);
            }

            if (level == 0)
            {
                // Undoes the top-level rotation so later drawing on g is unaffected.
                g.RotateTransform(-WatermarkSettings.Angle);
            }
        }

        /// <summary>
        /// 移动矩形
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        /// <returns></returns>
        protected virtual Rectangle MoveRectangle(Rectangle rect, int dx, int dy)
        {
            // Returns a copy moved by dx and dy that keeps the size.
            return new Rectangle(rect.Left + dx, rect.Top + dy, rect.Width, rect.Height);
        }

        /// <summary>
        /// 绘制文本
        /// </summary>
        /// <param name="g"></param>
        /// <param name="text">文本</param>
        /// <param name="font">字体</param>
        /// <param name="brush">画刷</param>
        /// <param name="rect">位置大小</param>
        /// <param name="angle">旋转角度</param>
        protected virtual void DrawText(Graphics g, string text, Font font, Brush brush, Rectangle rect, float angle)
        {
            // The rectangle's centre becomes the origin, so the text rotates about its own middle.
            int x = rect.Left + rect.Width / 2;
            int y = rect.Top + rect.Height / 2;
            //旋转
            g.TranslateTransform(x, y);
            g.RotateTransform(angle);
            //绘制水印文本
            g.DrawString(text, font, brush, new Rectangle(-rect.Width / 2, -rect.Height / 2, rect.Width, rect.Height));
            //重置画布旋转
            g.RotateTransform(-angle);
            // Undone in reverse order, which restores the transform that was in place before the
            // call.
            g.TranslateTransform(-x, -y);
        }

        /// <summary>
        /// 计算居中位置
        /// </summary>
        /// <param name="contentSize"></param>
        /// <param name="containerRect"></param>
        /// <param name="contentMarging"></param>
        /// <returns></returns>
        protected virtual RectangleF CalcCenterRect(SizeF contentSize, RectangleF containerRect, Margins contentMarging)
        {
            // Insets the container by the margins, e.g. 850 x 1100 bounds with 50 on every side
            // give a 750 x 1000 area at (50, 50).
            var containerBounds = new RectangleF(contentMarging.Left + containerRect.Left, contentMarging.Top + containerRect.Top, containerRect.Width - contentMarging.Left - contentMarging.Right, containerRect.Height - contentMarging.Top - contentMarging.Bottom);
            var fitSize = FitSize(contentSize, containerBounds.Size);
            // A 612 x 792 page has a larger width-to-height ratio than 750 x 1000, so FitSize
            // gives 750 x 970.6, and the rectangle is centred vertically at y = 50 + 14.7 = 64.7.
            var rect = new RectangleF(containerBounds.Left + (containerBounds.Width - fitSize.Width) / 2, containerBounds.Top + (containerBounds.Height - fitSize.Height) / 2, fitSize.Width, fitSize.Height);
            return rect;
        }

        /// <summary>
        /// 计算2块区域
        /// </summary>
        /// <param name="contentTopSize"></param>
        /// <param name="contentBottomSize"></param>
        /// <param name="containerRect"></param>
        /// <param name="contentMarging"></param>
        /// <returns></returns>
        protected virtual RectangleF[] CalcInvoiceRects(SizeF contentTopSize, SizeF contentBottomSize, RectangleF containerRect, Margins contentMarging)
        {
            var containerBounds = new RectangleF(contentMarging.Left + containerRect.Left, contentMarging.Top + containerRect.Top, containerRect.Width - contentMarging.Left - contentMarging.Right, containerRect.Height - contentMarging.Top - contentMarging.Bottom);
            // The inner area is split into two equal halves; each page is fitted and centred in
            // its own half, with index 0 at the top and 1 at the bottom.
            var containerTopBounds = new RectangleF(containerBounds.Left, containerBounds.Top, containerBounds.Width, containerBounds.Height / 2);
            var containerBottomBounds = new RectangleF(containerBounds.Left, containerBounds.Top + containerTopBounds.Height, containerBounds.Width, containerTopBounds.Height);
            //计算上面内容
            var topfitSize = FitSize(contentTopSize, containerTopBounds.Size);
            //计算下面内容
            var bottomfitSize = FitSize(contentBottomSize, containerBottomBounds.Size);
            return new RectangleF[]
            {
                new RectangleF(containerTopBounds.Left + (containerTopBounds.Width - topfitSize.Width) / 2, containerTopBounds.Top + (containerTopBounds.Height - topfitSize.Height) / 2, topfitSize.Width, topfitSize.Height),
                new RectangleF(containerBottomBounds.Left + (containerBottomBounds.Width - bottomfitSize.Width) / 2, containerBottomBounds.Top + (containerBottomBounds.Height - bottomfitSize.Height) / 2, bottomfitSize.Width, bottomfitSize.Height)
            };
        }

        /// <summary>
        /// 适应大小
        /// </summary>
        /// <param name="contentSize"></param>
        /// <param name="containerSize"></param>
        /// <returns></returns>
        protected virtual SizeF FitSize(SizeF contentSize, SizeF containerSize)
        {
            var sizeRtn = new SizeF();

            // Chooses the limiting side by comparing aspect ratios and keeps the content's ratio:
            // relatively wider content fills the width, relatively taller content fills the
            // height.
            var contentRatio = contentSize.Width / contentSize.Height;
            var constraintRatio = containerSize.Width / containerSize.Height;

            if (contentRatio > constraintRatio)
            {
                // Width-limited case: a 612 x 792 page in 750 x 1000 scales by 750 / 612, giving a
                // height of 970.6.
                sizeRtn.Height = containerSize.Width / contentSize.Width * contentSize.Height;
                sizeRtn.Width = containerSize.Width;
            }
            else if (contentRatio == constraintRatio)
            {
                sizeRtn.Width = containerSize.Width;
                sizeRtn.Height = containerSize.Height;
            }
            else
            {
                sizeRtn.Height = containerSize.Height;
                sizeRtn.Width = containerSize.Height / contentSize.Height * contentSize.Width;
            }

            return sizeRtn;
        }
    }
}
