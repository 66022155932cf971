/*
 * Runs a sequence of guide steps on one root element: callers queue steps with AddStep, then
 * ShowStep puts a StepGuideAdorner for that step on the root's adorner layer, replacing any
 * previous one. Each adorner gets NextStep as its next callback and EndGuide as its skip callback,
 * so moving past the last step and skipping end the same way. EndGuide removes the adorner,
 * empties the steps, runs OnGuideEnd and then resets FeatureGuideService and raises its completion
 * event, so a manager must be filled again before reuse.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using PdfTabPlug.Service;

namespace PdfTabPlug.StepGuideControl
{
    /// <summary>
    /// 步骤引导管理器，用于管理多步骤的引导过程
    /// </summary>
    public class StepGuideManager
    {
        #region 字段
        /// <summary>
        /// 根元素
        /// </summary>
        private readonly FrameworkElement rootElement;
        
        /// <summary>
        /// 当前引导适配器
        /// </summary>
        private StepGuideAdorner currentAdorner;
        #endregion

        #region 公共属性
        /// <summary>
        /// 全部步骤结束时的事件
        /// </summary>
        public Action OnGuideEnd { get; set; }
        #endregion

        #region 构造函数
        /// <summary>
        /// 初始化步骤引导管理器
        /// </summary>
        /// <param name="root">根元素</param>
        public StepGuideManager(FrameworkElement root)
        {
            // The root is both the adorned element and where ShowStep and RemoveCurrentAdorner
            // look up the adorner layer each time.
            rootElement = root;
        }
        #endregion

        #region 步骤管理
        // 存储所有步骤信息的列表
        private readonly List<StepInfo> steps = new List<StepInfo>();

        // 当前步骤索引，从-1开始表示未开始
        private int currentStepIndex = -1;

        /// <summary>
        /// 添加一个基于控件的引导步骤
        /// </summary>
        /// <param name="target1">目标控件1</param>
        /// <param name="opts">引导选项</param>
        /// <param name="target2">目标控件2(可选)</param>
        public void AddStep(UIElement target1, StepGuideOptions opts, UIElement target2 = null)
        {
            // Steps run in the order added; target1 is not checked here, so a null one fails only
            // when the step is shown, in the adorner constructor.
            steps.Add(new StepInfo
            {
                Target1 = target1,
                Target2 = target2,
                Options = opts
            });
        }
        
        /// <summary>
        /// 添加一个基于矩形的引导步骤
        /// </summary>
        /// <param name="targetRect">目标矩形区域</param>
        /// <param name="opts">引导选项</param>
        public void AddStep(Rect targetRect, StepGuideOptions opts)
        {
            // Setting TargetRect makes IsRectTarget true, which selects the rectangle constructor
            // in ShowStep.
            steps.Add(new StepInfo
            {
                TargetRect = targetRect,
                Options = opts
            });
        }

        /// <summary>
        /// 显示指定步骤的引导
        /// </summary>
        /// <param name="index">步骤索引</param>
        public void ShowStep(int index)
        {
            // 判断索引是否合法，小于0或越界则结束
            if (index < 0 || index >= steps.Count)
            {
                // An index past the end is how the guide finishes: after the last of 3 steps,
                // NextStep calls ShowStep(3), which lands here.
                EndGuide();
                return;
            }

            // 更新当前步骤索引
            currentStepIndex = index;
            
            // 如果存在旧的 Adorner，先移除
            RemoveCurrentAdorner();

            // 获取rootElement的AdornerLayer
            var layer = AdornerLayer.GetAdornerLayer(rootElement);

            // 获取当前步骤信息
            var step = steps[index];
            
            // 根据步骤类型创建不同的 Adorner
            if (step.IsRectTarget)
            {
                // 基于矩形区域的指导
                currentAdorner = new StepGuideAdorner(
                    rootElement,
                    step.TargetRect.Value,
                    step.Options,
                    NextStep,    // 传递「下一步」回调
                    EndGuide,    // 传递「跳过」回调
                    12 // 圆角大小
                );
            }
            else
            {
                // 基于控件的指导
                currentAdorner = new StepGuideAdorner(
                    rootElement,
                    step.Target1,
                    step.Target2, // 可以为 null
                    step.Options,
                    NextStep,     // 传递「下一步」回调
                    EndGuide,     // 传递「跳过」回调
                    12            // 圆角大小
                );
            }

            // 添加到装饰层
            layer.Add(currentAdorner);
        }

        /// <summary>
        /// 进入下一个引导步骤，若没有下一个步骤则结束引导
        /// </summary>
        public void NextStep()
        {
            // From the initial index -1 this shows step 0, so NextStep can also start a guide.
            ShowStep(currentStepIndex + 1);
        }

        /// <summary>
        /// 结束整个步骤引导
        /// </summary>
        public void EndGuide()
        {
            // With no adorner shown, the removal is skipped and the rest of the ending still runs.
            RemoveCurrentAdorner();

            // 清空所有步骤及索引
            steps.Clear();
            // Resetting to -1 lets a later NextStep start from step 0 of newly added steps.
            // OnGuideEnd runs before the service flag is cleared, so its handler still sees
            // IsInFeatureGuideMode as true.
            currentStepIndex = -1;

            // 触发「全部结束」回调
            OnGuideEnd?.Invoke();
            
            // 当引导结束时重置组件状态
            FeatureGuideService.Instance.IsInFeatureGuideMode = false;
            
            // 触发主题引导完成事件
            FeatureGuideService.Instance.TriggerGuideCompleted();
        }
        #endregion

        #region 实用方法
        /// <summary>
        /// 移除当前显示的引导适配器
        /// </summary>
        private void RemoveCurrentAdorner()
        {
            if (currentAdorner != null)
            {
                // The layer is looked up again rather than stored, using the same root as
                // ShowStep.
                var layer = AdornerLayer.GetAdornerLayer(rootElement);
                layer.Remove(currentAdorner);
                // Clearing the reference keeps a second call from trying to remove the same
                // adorner again.
                currentAdorner = null;
            }
        }
        #endregion

        #region 内部类和结构体
        /// <summary>
        /// 引导步骤信息
        /// </summary>
        private struct StepInfo
        {
            /// <summary>
            /// 目标控件1
            /// </summary>
            public UIElement Target1 { get; set; }
            
            /// <summary>
            /// 目标控件2(可选)
            /// </summary>
            public UIElement Target2 { get; set; }
            
            /// <summary>
            /// 目标矩形区域(如果是基于矩形而非控件)
            /// </summary>
            public Rect? TargetRect { get; set; }
            
            /// <summary>
            /// 引导选项
            /// </summary>
            public StepGuideOptions Options { get; set; }
            
            /// <summary>
            /// 判断是否为矩形目标
            /// </summary>
            public bool IsRectTarget => TargetRect.HasValue;
        }
        #endregion
    }
}
