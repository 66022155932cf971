/*
 * Holds process-wide state for the feature guide in a lazily created singleton: a mode flag, a
 * step number, a ready-for-theme-selection flag and the StepGuideManager currently running. Each
 * state setter raises PropertyChanged so bound views can react. EndCurrentGuide passes ending to
 * the manager, whose EndGuide clears the mode flag here and calls TriggerGuideCompleted, so
 * GuideCompletedEvent listeners learn the guide finished.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using PdfTabPlug.StepGuideControl;

namespace PdfTabPlug.Service
{
    /// <summary>
    /// 主题引导服务类，用于管理主题选择相关的新手引导
    /// </summary>
    public class FeatureGuideService : INotifyPropertyChanged
    {
        /// <summary>
        /// Created on the first read of Instance; the private constructor keeps other code from
        /// making a second copy.
        /// </summary>
        private static FeatureGuideService _instance;
        private bool _isInFeatureGuideMode;

        private int _currentFeatureGuideStep;

        private bool _isReadyForThemeSelection;
        
        /// <summary>
        /// 当前用户引导管理器
        /// </summary>
        private StepGuideManager _currentGuideManager;
        
        /// <summary>
        /// 获取主题服务单例实例
        /// </summary>
        public static FeatureGuideService Instance => _instance ?? (_instance = new FeatureGuideService());
        
        /// <summary>
        /// 是否处于主题引导模式
        /// </summary>
        public bool IsInFeatureGuideMode
        {
            get => _isInFeatureGuideMode;
            set
            {
                // The equality check means assigning the current value raises no PropertyChanged,
                // so handlers run only on a real change.
                if (_isInFeatureGuideMode != value)
                {
                    _isInFeatureGuideMode = value;
                    OnPropertyChanged();
                }
            }
        }
        
        /// <summary>
        /// 当前主题引导步骤
        /// </summary>
        public int CurrentFeatureGuideStep
        {
            get => _currentFeatureGuideStep;
            set
            {
                // Step numbers are stored as given; no range is checked here.
                if (_currentFeatureGuideStep != value)
                {
                    _currentFeatureGuideStep = value;
                    OnPropertyChanged();
                }
            }
        }
        
        /// <summary>
        /// 是否准备好接收主题选择
        /// </summary>
        public bool IsReadyForThemeSelection
        {
            get => _isReadyForThemeSelection;
            set
            {
                if (_isReadyForThemeSelection != value)
                {
                    _isReadyForThemeSelection = value;
                    OnPropertyChanged();
                }
            }
        }
        
        /// <summary>
        /// 获取或设置当前用户引导管理器
        /// </summary>
        public StepGuideManager CurrentGuideManager
        {
            get => _currentGuideManager;
            set
            {
                // Unlike the other setters, this one raises PropertyChanged on every assignment,
                // even when the same manager is set again.
                _currentGuideManager = value;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// 结束当前用户引导
        /// </summary>
        public void EndCurrentGuide()
        {
            // Both a manager and the guide mode are required; when the mode flag is already false
            // the call does nothing and the stored manager is kept.
            if (_currentGuideManager != null && IsInFeatureGuideMode)
            {
                // The manager's EndGuide also sets IsInFeatureGuideMode to false and raises
                // GuideCompletedEvent through this service.
                _currentGuideManager.EndGuide();
                // The field is cleared directly rather than through CurrentGuideManager, so no
                // PropertyChanged is raised for it.
                _currentGuideManager = null;
            }
        }
        
        /// <summary>
        /// 属性变更事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// 黄框引导完成事件
        /// </summary>
        public event Action GuideCompletedEvent;
        
        /// <summary>
        /// 触发主题引导完成事件
        /// </summary>
        public void TriggerGuideCompleted()
        {
            // Subscribers are called synchronously; with none attached nothing happens.
            GuideCompletedEvent?.Invoke();
        }
        
        /// <summary>
        /// 属性变更通知
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName fills propertyName with the calling property's name, so the setters
            // call this without arguments.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        
        /// <summary>
        /// 初始化服务
        /// </summary>
        private FeatureGuideService()
        {
        }
    }
}
