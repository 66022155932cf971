/*
 * A templated image viewer that pans the preview on left-button drag and zooms it around the
 * cursor with the mouse wheel, by editing a ScaleTransform and a TranslateTransform held in the
 * preview image's RenderTransform. OnApplyTemplate looks up the template parts, hooking mouse
 * handlers on the content part and click handlers on the previous and next buttons. Drag and zoom
 * copy the resulting offsets and scale into X, Y and Scale, whose setters raise XChanged, YChanged
 * and ScaleChanged so an owner can follow the view. The flip buttons change PreviewImageIndex, and
 * each assignment to it raises FlipPage, leaving the owner to supply the matching image.
 */
using System;
using System.Windows;
using System.Windows.Baml2006;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PdfTabPlug.PdfEditPlugs
{
    /// <summary>
    /// Each part is looked up with a type check, and a part that is missing or of another type is
    /// simply not hooked.
    /// </summary>
    [TemplatePart(Name = "PART_Container", Type = typeof(ScrollViewer))]
    [TemplatePart(Name = "PART_Content", Type = typeof(ContentControl))]
    [TemplatePart(Name = "PART_PreviewImage", Type = typeof(Image))]
    [TemplatePart(Name = "RAPT_PreButton", Type = typeof(Button))]
    [TemplatePart(Name = "RAPT_NextButton", Type = typeof(Button))]
    public class PreviewPDFControl : Control
    {
        private ScrollViewer _container;
        private ContentControl _contentControl;
        private Image _image;

        private Button _preButton;
        private Button _nextButton;

        public static readonly DependencyProperty PreviewImageProperty =
            DependencyProperty.Register(nameof(PreviewImage), typeof(ImageSource), typeof(PreviewPDFControl), new PropertyMetadata(default(ImageSource)));

        public static readonly DependencyProperty XProperty =
            DependencyProperty.Register(nameof(X), typeof(double), typeof(PreviewPDFControl), new PropertyMetadata(default(double), (s, d) =>
            {
            }));

        public static readonly DependencyProperty YProperty =
            DependencyProperty.Register(nameof(Y), typeof(double), typeof(PreviewPDFControl), new PropertyMetadata(default(double), (s, d) =>
            {

            }));

        public static readonly DependencyProperty ScaleProperty =
            DependencyProperty.Register(nameof(Scale), typeof(double), typeof(PreviewPDFControl), new PropertyMetadata(default(double), (s, d) =>
            {

            }));

        public static readonly DependencyProperty ShowFlipPageButtonProperty =
            DependencyProperty.Register(nameof(ShowFlipPageButton), typeof(bool), typeof(PreviewPDFControl), new PropertyMetadata(default(bool), (s, d) =>
            {

            }));


        /// <summary>
        /// The callback runs for every real change, including values set through SetValue, bindings
        /// or styles that bypass the CLR setter, so those also raise FlipPage.
        /// </summary>
        public static readonly DependencyProperty PreviewImageIndexProperty =
            DependencyProperty.Register("PreviewImageIndex", typeof(int), typeof(PreviewPDFControl), new PropertyMetadata(default(int), (o, d) =>
            {
                if (o is PreviewPDFControl preview)
                {
                    preview.RaiseEvent(new RoutedEventArgs(PreviewPDFControl.FlipPageEvent, preview));
                }
            }));


        public static readonly DependencyProperty BorderWidthProperty =
            DependencyProperty.Register("BorderWidth", typeof(double), typeof(PreviewPDFControl), new PropertyMetadata(default(double), (o, d) =>
            { }));

        public static readonly DependencyProperty BorderHeightProperty =
            DependencyProperty.Register("BorderHeight", typeof(double), typeof(PreviewPDFControl), new PropertyMetadata(default(double), (o, d) =>
            { }));

        /// <summary>
        /// Direct routed events are raised only on this control. They come from the CLR setters of
        /// X, Y and Scale, so values set through SetValue or a binding do not raise them.
        /// </summary>
        public static readonly RoutedEvent XChangedEvent = EventManager.RegisterRoutedEvent("XChanged", RoutingStrategy.Direct, typeof(EventHandler), typeof(PreviewPDFControl));

        public static readonly RoutedEvent YChangedEvent = EventManager.RegisterRoutedEvent("YChanged", RoutingStrategy.Direct, typeof(EventHandler), typeof(PreviewPDFControl));

        public static readonly RoutedEvent ScaleChangedEvent = EventManager.RegisterRoutedEvent("ScaleChanged", RoutingStrategy.Direct, typeof(EventHandler), typeof(PreviewPDFControl));



        /// <summary>
        /// Raised from both the PreviewImageIndex change callback and its setter.
        /// </summary>
        public static readonly RoutedEvent FlipPageEvent = EventManager.RegisterRoutedEvent("FlipPage", RoutingStrategy.Direct, typeof(EventHandler), typeof(PreviewPDFControl));

        public override void OnApplyTemplate()
        {
            _container = this.GetTemplateChild("PART_Container") as ScrollViewer;

            _contentControl = this.GetTemplateChild("PART_Content") as ContentControl;

            if (_contentControl != null)
            {
                _contentControl.MouseLeftButtonDown += _contentControl_MouseLeftButtonDown;
                _contentControl.MouseLeftButtonUp += _contentControl_MouseLeftButtonUp;

                _contentControl.MouseMove += _contentControl_MouseMove;

                _contentControl.MouseWheel += _contentControl_MouseWheel;
            }



            _image = this.GetTemplateChild("PART_PreviewImage") as Image;
            if (_image != null)
            {
                // The cast requires the template's image RenderTransform to be a TransformGroup
                // whose first child is a ScaleTransform and second a TranslateTransform, since
                // DowheelZoom and Domousemove read Children[0] and Children[1] as those types.
                transformGroup = (TransformGroup)_image.RenderTransform;
            }

            _preButton = this.GetTemplateChild("RAPT_PreButton") as Button;
            if (_preButton != null)
            {
                _preButton.Click += _preButton_Click;
            }

            _nextButton = this.GetTemplateChild("RAPT_NextButton") as Button;
            if (_nextButton != null)
            {
                _nextButton.Click += _nextButton_Click;
            }

            base.OnApplyTemplate();
        }

        private void _nextButton_Click(object sender, RoutedEventArgs e)
        {
            // Goes through the setter, so FlipPage is raised.
            PreviewImageIndex++;
        }
        private void _preButton_Click(object sender, RoutedEventArgs e)
        {
            // This button never takes the index below 0.
            if (PreviewImageIndex > 0)
            {
                PreviewImageIndex--;
            }
        }

        private void _contentControl_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            var img = sender as ContentControl;
            // Without the optional preview image part there is no transform to zoom.
            if (null == img || transformGroup == null)
                return;

            var point = e.GetPosition(img);

            // A WPF wheel notch is usually a Delta of 120, so one notch up adds 0.12 to the scale
            // and one notch down subtracts 0.12.
            var val = e.Delta * 0.001;

            //transformGroup 控件设定的有Image的渲染变换属性
            DowheelZoom(transformGroup, point, val);
        }
        /// <summary>
        /// 根据鼠标位置进行缩放
        /// </summary>
        private void DowheelZoom(TransformGroup group, Point point, double delta)
        {
            // Maps the cursor back to untransformed image coordinates so the same image point can
            // be kept under the cursor after scaling.
            var p = group.Inverse.Transform(point);
            var scale = group.Children[0] as ScaleTransform;

            //当前为缩略图 ,滚轮缩小
            if (scale.ScaleX + delta < .1) return;

            // Only the lower limit is enforced: at a scale of 0.15 a step of -0.12 would give 0.03
            // and is refused, while zooming in has no limit here.
            scale.ScaleY += delta;
            scale.ScaleX += delta;
            // Scale mirrors ScaleX only; both axes always change by the same delta.
            Scale = scale.ScaleX;

            // Worked example: with scale 1 and no offset, cursor (100,50) sits over image point
            // (100,50); after scaling to 1.12 the offset becomes -(100*1.12-100) = -12 and
            // -(50*1.12-50) = -6, which keeps that point under the cursor. X and Y are not updated
            // here, so zooming raises no XChanged or YChanged.
            var translate = group.Children[1] as TranslateTransform;
            //鼠标回退一定范围的位置
            translate.X = -1 * (p.X * scale.ScaleX - point.X);
            translate.Y = -1 * (p.Y * scale.ScaleY - point.Y);
        }

        private void _contentControl_MouseMove(object sender, MouseEventArgs e)
        {
            var img = sender as ContentControl;
            if (null == img)
                return;
            // mouseDown is set on left-button down and cleared on left-button up.
            if (mouseDown)
            {
                Domousemove(img, e);
            }
        }
        private void Domousemove(ContentControl img, MouseEventArgs e)
        {
            // Also requires the button to still be pressed, in case no button-up arrived, and the
            // optional preview image part whose transform is moved.
            if (e.LeftButton != MouseButtonState.Pressed || transformGroup == null)
                return;

            var translateTransform = transformGroup.Children[1] as TranslateTransform;

            var end = e.GetPosition(img);

            // Adds the pointer's movement since the last event to the offset: moving from (10,10)
            // to (15,8) shifts the image by +5 and -2.
            translateTransform.X -= mouseXY.X - end.X;
            translateTransform.Y -= mouseXY.Y - end.Y;

            X = translateTransform.X;
            Y = translateTransform.Y;

            // Moves the anchor so the next event applies only the further movement.
            mouseXY = end;
        }

        private void _contentControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var img = sender as ContentControl;
            if (null == img)
                return;
            // Ends the capture taken on button-down, closing the drag.
            img.ReleaseMouseCapture();
            mouseDown = false;
        }

        private bool mouseDown = false;
        /// <summary>
        /// Last pointer position in content coordinates, used as the anchor for the next drag step.
        /// </summary>
        private Point mouseXY;
        private void _contentControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var img = sender as ContentControl;
            if (null == img)
                return;
            // Capture keeps move and button-up events arriving when the pointer leaves the content
            // during a drag.
            img.CaptureMouse();
            mouseDown = true;
            mouseXY = e.GetPosition(img);
        }


        /// <summary>
        /// Null until a template with the preview image part is applied; the wheel and drag
        /// handlers return early while it is null.
        /// </summary>
        private TransformGroup transformGroup;

        public event EventHandler XChanged
        {
            add { this.AddHandler(XChangedEvent, value); }
            remove { this.RemoveHandler(XChangedEvent, value); }
        }
        public event EventHandler YChanged
        {
            add { this.AddHandler(YChangedEvent, value); }
            remove { this.RemoveHandler(YChangedEvent, value); }
        }
        public event EventHandler ScaleChanged
        {
            add { this.AddHandler(ScaleChangedEvent, value); }
            remove { this.RemoveHandler(ScaleChangedEvent, value); }
        }



        public event EventHandler FlipPage
        {
            add { this.AddHandler(FlipPageEvent, value); }
            remove { this.RemoveHandler(FlipPageEvent, value); }
        }


        public ImageSource PreviewImage
        {
            get { return GetValue(PreviewImageProperty) as ImageSource; }
            set { SetValue(PreviewImageProperty, value); }
        }

        public double X
        {
            get { return (double)GetValue(XProperty); }
            // Raises XChanged on every assignment, even one that leaves the value unchanged.
            set
            {
                this.SetValue(XProperty, value);
                this.RaiseEvent(new RoutedEventArgs(PreviewPDFControl.XChangedEvent, this));
            }
        }
        public double Y
        {
            get { return (double)GetValue(YProperty); }
            // Raises YChanged on every assignment, even one that leaves the value unchanged.
            set
            {
                this.SetValue(YProperty, value);
                this.RaiseEvent(new RoutedEventArgs(PreviewPDFControl.YChangedEvent, this));
            }
        }
        public double Scale
        {
            get { return (double)GetValue(ScaleProperty); }
            // Raises ScaleChanged on every assignment, even one that leaves the value unchanged.
            set
            {
                this.SetValue(ScaleProperty, value);
                this.RaiseEvent(new RoutedEventArgs(PreviewPDFControl.ScaleChangedEvent, this));
            }
        }

        public bool ShowFlipPageButton
        {
            get { return (bool)GetValue(ShowFlipPageButtonProperty); }
            set { SetValue(ShowFlipPageButtonProperty, value); }
        }

        public int PreviewImageIndex
        {
            get { return (int)GetValue(PreviewImageIndexProperty); }
            set
            {
                var changed = PreviewImageIndex != value;
                SetValue(PreviewImageIndexProperty, value);
                // A new value raises FlipPage once, from the change callback; an equal value raises
                // it here, so every assignment raises it once.
                if (!changed)
                {
                    this.RaiseEvent(new RoutedEventArgs(PreviewPDFControl.FlipPageEvent, this));
                }
            }
        }

        static PreviewPDFControl()
        {


        }
    }
}
