/*
 * Draws a translucent mask over an adorned element with rounded holes around one or two target
 * controls or a fixed rectangle, and places a GuideTipControl beside the target. The constructors
 * copy StepGuideOptions into the tip and register a StackPanel holding it as the sole visual
 * child. OnRender cuts the holes, ArrangeOverride positions the tip, and HitTestCore decides which
 * clicks reach the tip, pass through a hole or are absorbed by the mask, all using the same 5-unit
 * inflation. StepGuideOptions holds one step's texts, placement flags and callbacks.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace PdfTabPlug.StepGuideControl
{
    /// <summary>
    /// 步骤引导适配器，用于在界面元素上显示引导提示
    /// </summary>
    public class StepGuideAdorner : Adorner
    {
        #region 字段
        /// <summary>
        /// 目标区域
        /// </summary>
        private readonly Rect? targetRect;
        
        /// <summary>
        /// 目标元素列表
        /// </summary>
        private readonly List<UIElement> targetElements = new List<UIElement>();
        
        /// <summary>
        /// 引导选项
        /// </summary>
        private readonly StepGuideOptions options;
        
        /// <summary>
        /// 下一步回调
        /// </summary>
        private readonly Action nextStepAction;
        
        /// <summary>
        /// 圆角半径
        /// </summary>
        private readonly double cornerRadius;
        
        /// <summary>
        /// 跳过回调
        /// </summary>
        private readonly Action skipAction;
        
        /// <summary>
        /// 容器元素
        /// </summary>
        private readonly FrameworkElement container;
        #endregion

        #region 构造函数
        /// <summary>
        /// 使用一个或两个控件作为目标初始化步骤引导适配器
        /// </summary>
        /// <param name="adornedElement">被装饰的元素</param>
        /// <param name="target1">目标控件1</param>
        /// <param name="target2">目标控件2(可选)</param>
        /// <param name="opts">引导选项</param>
        /// <param name="nextStep">点击"下一步"时的回调</param>
        /// <param name="skipAction">点击"跳过"时的回调</param>
        /// <param name="radius">圆角半径</param>
        public StepGuideAdorner(UIElement adornedElement,
                                UIElement target1,
                                UIElement target2,
                                StepGuideOptions opts,
                                Action nextStep,
                                Action skipAction,
                                double radius = 12) : base(adornedElement)
        {
            // Element-based steps need at least one target; the second is optional and simply left
            // out of the list when null.
            if (target1 == null) throw new ArgumentNullException(nameof(target1));
            targetElements.Add(target1);
            if (target2 != null)
            {
                targetElements.Add(target2);
            }
            // Options are required because the tip texts and the placement and click rules are
            // read from them in every pass.
            options = opts ?? throw new ArgumentNullException(nameof(opts));
            // The callbacks may be null; GuideTipControl invokes them with null-conditional calls.
            nextStepAction = nextStep;
            this.skipAction = skipAction;
            cornerRadius = radius;

            // 新建一个容器承载提示控件
            container = CreateTipControlContainer();
            // Registering the container as a visual child is what lets it render and take part in
            // layout; VisualChildrenCount and GetVisualChild report it as the only child.
            AddVisualChild(container);
        }

        /// <summary>
        /// 使用矩形区域作为目标初始化步骤引导适配器
        /// </summary>
        /// <param name="adornedElement">被装饰的元素</param>
        /// <param name="rectTarget">目标矩形区域</param>
        /// <param name="opts">引导选项</param>
        /// <param name="nextStep">点击"下一步"时的回调</param>
        /// <param name="skipAction">点击"跳过"时的回调</param>
        /// <param name="radius">圆角半径</param>
        public StepGuideAdorner(UIElement adornedElement,
                                Rect rectTarget,
                                StepGuideOptions opts,
                                Action nextStep,
                                Action skipAction,
                                double radius = 12) : base(adornedElement)
        {
            // Setting targetRect makes HasValue true, which switches rendering, layout and hit
            // testing to their rectangle branches; targetElements stays empty.
            targetRect = rectTarget;
            options = opts ?? throw new ArgumentNullException(nameof(opts));
            nextStepAction = nextStep;
            this.skipAction = skipAction;
            cornerRadius = radius;

            // 新建一个容器承载提示控件
            container = CreateTipControlContainer();
            AddVisualChild(container);
        }
        #endregion

        #region 控件创建和布局
        /// <summary>
        /// 创建提示控件
        /// </summary>
        /// <returns>提示控件容器</returns>
        private FrameworkElement CreateTipControlContainer()
        {
            // Every field of the tip comes from the options except NextClick and SkipClick, which
            // come from the constructor arguments.
            var tipControl = new GuideTipControl
            {
                RecommendText = options.RecommendText,
                TipText = options.TipText,
                TipImage = options.BackgroundImage,
                ButtonText = options.ButtonText,
                NextClick = nextStepAction,  // 绑定"下一步"回调
                SkipClick = skipAction,      // 绑定「跳过」回调
                ShowButton = options.ShowButton,
                CustomNextClick = options.OnNextClick // 绑定用户自定义的下一步回调
            };

            // 用一个 StackPanel 装起来便于布局
            var sp = new StackPanel();
            // The StackPanel, not the tip itself, is what gets measured, arranged and hit-tested.
            sp.Children.Add(tipControl);
            return sp;
        }

        /// <summary>
        /// 视觉子元素的数量
        /// </summary>
        protected override int VisualChildrenCount => 1;

        /// <summary>
        /// 获取指定索引的视觉子元素
        /// </summary>
        /// <param name="index">索引，此处始终返回 container</param>
        /// <returns>视觉子元素</returns>
        protected override Visual GetVisualChild(int index) => container;
        #endregion

        #region 渲染方法
        /// <summary>
        /// 呈现阴影并且将目标区域"挖空"
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            // 半透明背景
            string colorStr = "#90000000";
            // A new brush is built on each render pass; freezing it makes it unmodifiable, which
            // lets WPF skip change tracking for it.
            Brush maskBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(colorStr));
            maskBrush.Freeze();

            // ---------- 1) 背景矩形（覆盖整个被装饰元素） ----------
            Geometry backgroundGeo = new RectangleGeometry(new Rect(0, 0, ActualWidth, ActualHeight));

            // ---------- 2) 「挖空」几何，用于背景中扣除目标区域 ----------
            GeometryGroup excludeGroup = new GeometryGroup();

            // 如果基于矩形目标
            if (targetRect.HasValue)
            {
                var rect = targetRect.Value;
                // 适度放大，让背景挖空区域比目标区域大
                double inflate = 5;
                // Rect.Inflate grows every side by 5, so a 100x40 target at (10,10) becomes a
                // 110x50 hole at (5,5).
                rect.Inflate(inflate, inflate);

                // The rounded corners use the radius passed to the constructor, 12 by default.
                excludeGroup.Children.Add(new RectangleGeometry(rect, cornerRadius, cornerRadius));
            }
            else
            {
                // 否则基于控件目标
                if (targetElements == null || targetElements.Count == 0) return;

                // Each target adds its own rounded hole to the group, and the whole group is later
                // subtracted from the background.
                foreach (var el in targetElements)
                {
                    // 把控件坐标转换到被装饰元素坐标系
                    var transform = el.TransformToAncestor(AdornedElement);
                    // The whole bounds go through the transform, as in HitTestCore, so a scaled
                    // ancestor scales the hole too.
                    Rect bounds = transform.TransformBounds(new Rect(el.RenderSize));
                    Point ptTL = bounds.TopLeft;
                    Size size = bounds.Size;

                    // 略微放大，让目标控件外留点空白
                    double inflate = 5;
                    // The inflated rectangle is built by hand from the transformed bounds: an
                    // 80x30 control at (100,50) gives a hole at (95,45) sized 90x40.
                    Rect excludeRect = new Rect(ptTL.X - inflate,
                                               ptTL.Y - inflate,
                                               size.Width + inflate * 2,
                                               size.Height + inflate * 2);

                    excludeGroup.Children.Add(new RectangleGeometry(excludeRect, cornerRadius, cornerRadius));
                }
            }

            // ---------- 3) 背景 - 挖空 ----------
            Geometry finalGeo = new CombinedGeometry(GeometryCombineMode.Exclude,
                                                    backgroundGeo,
                                                    excludeGroup);

            // ---------- 4) 绘制半透明遮罩 ----------
            dc.DrawGeometry(maskBrush, null, finalGeo);
        }
        #endregion

        #region Measure & Arrange
        /// <summary>
        /// 测量所有子元素需要的空间大小
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            // Measuring the container first gives it a DesiredSize, which ArrangeOverride reads to
            // place and clamp the tip.
            container.Measure(constraint);
            // The adorner's own desired size comes from the base measure, not from the tip.
            return base.MeasureOverride(constraint);
        }

        /// <summary>
        /// 为所有子元素设置大小和位置
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // 获取目标控件（如果有的话）
            UIElement target = targetRect.HasValue ? null : targetElements[0];

            // 1) 计算 TipControl 的理想位置
            // Bounds come from finalSize: ActualWidth and ActualHeight are still 0 on the first
            // pass and the old size after a resize.
            Point desiredTipPos;

            // A TipPosition in the options wins over every computed placement, though the overlap
            // check below may still move it.
            if (options.TipPosition != null)
            {
                // 用户自定义坐标
                desiredTipPos = options.TipPosition.Value;
            }
            else if (target != null)
            {
                // 根据目标控件位置来计算
                var tfTarget = target.TransformToAncestor(AdornedElement);
                // Only the first target guides placement; a second target plays no part here. This
                // local rectangle hides the field of the same name within this branch.
                Rect targetRect = tfTarget.TransformBounds(new Rect(target.RenderSize));

                // Padding of 20 is both the gap to the target and the margin kept from an edge
                // when a position is clamped.
                double padding = 20;

                // 2) AlwaysLeft 时放到目标左侧，否则优先放到目标下方
                if (options.AlwaysLeft)
                {
                    // 左侧
                    double leftX = targetRect.Left - container.DesiredSize.Width - padding * 2;
                    // Example: a target at left 300, top 100, height 40 with a 160x60 tip gives
                    // leftX = 300 - 160 - 40 = 100 and leftY = 100 + (40 - 60) / 2 + 20 = 110.
                    double leftY = targetRect.Top + (targetRect.Height - container.DesiredSize.Height) / 2 + padding;
                    // 检查是否会超出左侧、顶部或底部边界
                    if (leftX < 0) leftX = padding;
                    // A negative coordinate is pulled back to the padding, and a tip running past
                    // the bottom is lifted so its bottom sits 20 above the edge.
                    if (leftY < 0) leftY = padding;
                    if (leftY + container.DesiredSize.Height > finalSize.Height) leftY = finalSize.Height - container.DesiredSize.Height - padding;
                    
                    desiredTipPos = new Point(leftX, leftY);
                }
                else
                {
                    // 默认放目标元素下方
                    double downX = targetRect.Left + (targetRect.Width - container.DesiredSize.Width) / 2;
                    // Example: a target at left 100, width 80, bottom 200 with a 160x60 tip gives
                    // downX = 100 + (80 - 160) / 2 = 60 and downY = 220 plus VerticalOffset.
                    double downY = targetRect.Bottom + padding + options.VerticalOffset;
                    // The tip stays below only if its bottom fits within finalSize.Height; then
                    // only horizontal clamping is needed.
                    if (downY + container.DesiredSize.Height <= finalSize.Height)
                    {
                        // 检查是否会超出左侧或右侧边界
                        if (downX < 0) downX = padding;
                        if (downX + container.DesiredSize.Width > finalSize.Width) downX = finalSize.Width - container.DesiredSize.Width - padding;
                    }
                    else
                    {
                        // 下方放不下时放目标元素右侧
                        downX = targetRect.Right + padding;
                        // Beside the target the tip is vertically centred on it, with neither
                        // padding nor VerticalOffset added.
                        downY = targetRect.Top + (targetRect.Height - container.DesiredSize.Height) / 2;
                        // 检查右侧是否会超出边界
                        if (downX + container.DesiredSize.Width > finalSize.Width)
                        {
                            // 如果会超出，则顶部显示
                            downX = targetRect.Left + (targetRect.Width - container.DesiredSize.Width) / 2;
                            // Above the target, the tip is centred horizontally and its bottom
                            // sits 20 above the target's top.
                            downY = targetRect.Top - container.DesiredSize.Height - padding;
                        }
                        
                        // 检查是否会超出左右及顶部边界
                        if (downX < 0) downX = padding;
                        // These clamps apply to whichever of the right or above positions was
                        // chosen.
                        if (downX + container.DesiredSize.Width > finalSize.Width) downX = finalSize.Width - container.DesiredSize.Width - padding;
                        if (downY < 0) downY = padding;
                    }
                    
                    desiredTipPos = new Point(downX, downY);
                }
            }
            else
            {
                // 如果没有目标控件（基于矩形目标），则居中显示
                desiredTipPos = new Point((finalSize.Width - container.DesiredSize.Width) / 2,
                                          (finalSize.Height - container.DesiredSize.Height) / 2);
            }

            // 3) 检查新位置是否会覆盖目标控件，如果会的话调整它
            //    获取目标控件的相对于父元素的矩形
            Rect targetControlRect = new Rect();
            // The overlap check runs after every placement branch, including a TipPosition from
            // the options and the centred rectangle case.
            bool hasTargetControl = false;
            
            // 检查我们是否有目标元素
            if (targetRect.HasValue)
            {
                // In the rectangle case the area kept clear is the target rect inflated by 5, the
                // same as the hole drawn in OnRender.
                targetControlRect = targetRect.Value;
                targetControlRect.Inflate(5, 5); // 稍微扩大区域以确保不会太靠近目标
                hasTargetControl = true;
            }
            else if (targetElements.Count > 0)
            {
                // As in placement, only the first target is checked for overlap.
                var tfTarget = targetElements[0].TransformToAncestor(AdornedElement);
                targetControlRect = tfTarget.TransformBounds(new Rect(targetElements[0].RenderSize));
                targetControlRect.Inflate(5, 5); // 稍微扩大区域以确保不会太靠近目标
                hasTargetControl = true;
            }
            
            if (hasTargetControl)
            {
                // 计算弹窗的矩形
                Rect tipRect = new Rect(desiredTipPos, container.DesiredSize);
                
                // 检查是否与目标控件相交
                if (tipRect.IntersectsWith(targetControlRect))
                {
                    // 如果与目标控件相交，尝试移到右侧
                    double rightX = targetControlRect.Right + 20; // 放在右侧
                    // The vertical position is kept; only X changes when the tip is moved aside.
                    double rightY = desiredTipPos.Y;
                    
                    // 检查右侧是否会超出窗口
                    if (rightX + container.DesiredSize.Width > finalSize.Width)
                    {
                        // 如果会超出，尝试放到左侧
                        rightX = targetControlRect.Left - container.DesiredSize.Width - 20;
                        
                        // 如果左侧也会超出，就贴靠左边缘
                        if (rightX < 0) rightX = 0;
                    }
                    
                    // Example: with inflated target left 300 and right 400, a 160-wide tip and a
                    // final width of 500, 420 + 160 exceeds 500, so the tip moves left to 300 -
                    // 160 - 20 = 120.
                    desiredTipPos = new Point(rightX, rightY);
                }
            }

            // 将计算出的 desiredTipPos 设置到 container 上
            container.Arrange(new Rect(desiredTipPos, container.DesiredSize));

            // The adorner claims the whole size it was given, so the mask covers the full arranged
            // area.
            return finalSize;
        }
        #endregion

        #region 命中测试
        /// <summary>
        /// 命中测试核心方法
        /// </summary>
        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            Point p = hitTestParameters.HitPoint;

            // 判断是否位于“容器控件”（tipControl）上
            Rect childBounds = VisualTreeHelper.GetDescendantBounds(container);

            // The container's offset comes from its arrange position, so childRect is the tip's
            // box in adorner coordinates.
            var transform = container.TransformToAncestor(this);
            Point childPos = transform.Transform(new Point(0, 0));
            var childRect = new Rect(childPos, container.RenderSize);

            // A point inside the tip's box is reported as a hit on the container before any target
            // is considered.
            if (childRect.Contains(p))
            {
                // 命中 tipControl 本身
                return new PointHitTestResult(container, p);
            }
            else
            {
                // 若点在目标区域内部，则根据 NotAllowClick 决定是否阻止
                if (targetRect.HasValue)
                {
                    var rect = targetRect.Value;
                    double inflate = 5; // 和呈现挖空时的 inflate 一致
                    rect.Inflate(inflate, inflate);
                    if (rect.Contains(p))
                    {
                        // With NotAllowClick false, null means the adorner is not hit here, so the
                        // click falls through to the control under the hole; with it true the
                        // adorner absorbs the click.
                        return options.NotAllowClick ? new PointHitTestResult(this, p) : null;
                    }
                }
                else
                {
                    // Targets are checked in list order and the first hole containing the point
                    // decides; a point in no hole reaches the final return, which hits the adorner
                    // so the mask swallows clicks elsewhere.
                    foreach (var el in targetElements)
                    {
                        // 基于控件
                        var transformEls = el.TransformToAncestor(AdornedElement);
                        // Bounds are transformed and inflated as in OnRender, so the clickable
                        // hole matches the drawn one.
                        Rect transformedRect = transformEls.TransformBounds(new Rect(0, 0, el.RenderSize.Width, el.RenderSize.Height));

                        double inflateEl = 5;
                        transformedRect.Inflate(inflateEl, inflateEl);

                        if (transformedRect.Contains(p))
                        {
                            return options.NotAllowClick ? new PointHitTestResult(this, p) : null;
                        }
                    }
                }

                // 既不在 tipControl 上，也不在任何目标内部，则命中元素本身
                return new PointHitTestResult(this, p);
            }
        }
        #endregion
    }

    /// <summary>
    /// 步骤引导选项类
    /// </summary>
    public class StepGuideOptions
    {
        /// <summary>
        /// 推荐文字
        /// </summary>
        public string RecommendText { get; set; }
        
        /// <summary>
        /// 提示文字
        /// </summary>
        public string TipText { get; set; }
        
        /// <summary>
        /// 按钮文字
        /// </summary>
        public string ButtonText { get; set; }
        
        /// <summary>
        /// 背景图片
        /// </summary>
        public ImageSource BackgroundImage { get; set; }
        
        /// <summary>
        /// 是否显示按钮
        /// </summary>
        public bool ShowButton { get; set; } = false;
        
        /// <summary>
        /// 是否禁止点击目标区域
        /// </summary>
        public bool NotAllowClick { get; set; } = false;
        
        /// <summary>
        /// 是否总是显示在左侧
        /// </summary>
        public bool AlwaysLeft { get; set; } = false;
        
        /// <summary>
        /// 垂直偏移量
        /// </summary>
        public double VerticalOffset { get; set; } = 0;
        
        /// <summary>
        /// 提示框位置
        /// </summary>
        public Point? TipPosition { get; set; }
        
        /// <summary>
        /// 点击下一步按钮时的回调
        /// </summary>
        public Action OnNextClick { get; set; }
    }
}
