/*
 * Code-behind for the tip card of a step guide: dependency properties carry the texts, image and
 * button visibility that StepGuideAdorner copies from its options, and three Action fields carry
 * the callbacks it wires in. Clicking the next button runs CustomNextClick and then NextClick, and
 * clicking the skip text runs SkipClick. After its callbacks, each handler sends a "GuidButton"
 * analytics event through AppManager, tagged with the kind of click.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Torlavex.Analysis.Models;
using Torlavex.AppBase;

namespace PdfTabPlug.StepGuideControl
{
    /// <summary>
    /// GuideTipControl.xaml 的交互逻辑
    /// </summary>
    public partial class GuideTipControl : UserControl
    {
        #region 依赖属性
        /// <summary>
        /// ShowButton defaults to true when the control is created on its own, though
        /// StepGuideAdorner always overwrites it with StepGuideOptions.ShowButton, whose default is
        /// false.
        /// </summary>
        public static readonly DependencyProperty ShowButtonProperty = DependencyProperty.Register("ShowButton", typeof(bool), typeof(GuideTipControl), new PropertyMetadata(true));
        /// <summary>
        /// The remaining properties have no default metadata, so they stay null until set.
        /// </summary>
        public static readonly DependencyProperty RecommendTextProperty = DependencyProperty.Register("RecommendText", typeof(string), typeof(GuideTipControl));
        public static readonly DependencyProperty TipTextProperty = DependencyProperty.Register("TipText", typeof(string), typeof(GuideTipControl));
        public static readonly DependencyProperty ButtonTextProperty = DependencyProperty.Register("ButtonText", typeof(string), typeof(GuideTipControl));
        public static readonly DependencyProperty TipImageProperty = DependencyProperty.Register("TipImage", typeof(ImageSource), typeof(GuideTipControl));
        #endregion

        #region 公共属性
        public bool ShowButton
        {
            get { return (bool)GetValue(ShowButtonProperty); }
            set { SetValue(ShowButtonProperty, value); }
        }

        public string RecommendText
        {
            get { return (string)GetValue(RecommendTextProperty); }
            set { SetValue(RecommendTextProperty, value); }
        }

        public string TipText
        {
            get { return (string)GetValue(TipTextProperty); }
            set { SetValue(TipTextProperty, value); }
        }

        public string ButtonText
        {
            get { return (string)GetValue(ButtonTextProperty); }
            set { SetValue(ButtonTextProperty, value); }
        }

        public ImageSource TipImage
        {
            get { return (ImageSource)GetValue(TipImageProperty); }
            set { SetValue(TipImageProperty, value); }
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// These are plain delegate fields, not events: assigning one replaces any earlier handler,
        /// and an unset one is skipped by the null-conditional calls.
        /// </summary>
        public Action CustomNextClick; // 自定义的下一步事件，会在NextClick前调用
        public Action NextClick;       // 点击"下一步"时触发
        public Action SkipClick;       // 点击"跳过"时触发
        #endregion

        #region 构造函数和事件处理方法
        public GuideTipControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 处理"下一步"按钮的点击事件
        /// </summary>
        private void btNext_Click(object sender, RoutedEventArgs e)
        {
            // 调用两种下一步处理方式
            CustomNextClick?.Invoke();
            // NextClick runs second because, when wired by StepGuideManager, it removes this tip's
            // adorner and shows the next step, so the custom action still runs while the current
            // step is on screen.
            NextClick?.Invoke();

            // 记录用户点击行为
            AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "GuidButton",
                Params = new CustomEventParams()
                {
                    { "Type", "NextStep" }
                }
            });
        }

        /// <summary>
        /// 处理"跳过"文本的鼠标点击事件
        /// </summary>
        private void SkipButton_Click(object sender, MouseButtonEventArgs e)
        {
            // 触发跳过事件
            SkipClick?.Invoke();

            // 记录用户点击行为
            AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "GuidButton",
                Params = new CustomEventParams()
                {
                    { "Type", "SkipGuid" }
                }
            });
        }
        #endregion
    }
}
