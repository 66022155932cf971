/*
 * Carries what a drag operation needs: the element the info is attached to, the element to move,
 * the container that bounds it, whether leaving the container is allowed, and the container's
 * padding. DragInfoBinding is a XAML markup extension that builds this object at load time. It
 * resolves the two element names through FindName on the XAML root object.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace PdfPrint.Ex
{
    public class DragInfo
    {
        public DragInfo(FrameworkElement element,FrameworkElement dragElement,FrameworkElement dragContainerElement)
        {
            Element = element;
            DragElement = dragElement;
            DragContainerElement = dragContainerElement;
        }
        public FrameworkElement Element { get; }
        public FrameworkElement DragElement { get; }
        public FrameworkElement DragContainerElement { get; }
        public bool OutOfContainerEnabled { get; set; }
        public Thickness DragContainerPadding { get; set; }
    }
    public class DragInfoBinding : MarkupExtension
    {
        public string DragElementName { get; set; }
        public string DragContainerElementName { get; set; }
        /// <summary>
        /// 允许超出拖拽容器
        /// </summary>
        public bool OutOfContainerEnabled { get; set; }
        /// <summary>
        /// 拖拽容器内边距
        /// </summary>
        public Thickness DragContainerPadding { get; set; }
        /// <summary>
        /// Returns null when the target is not a FrameworkElement, when the root is not a
        /// FrameworkElement, or when the container name does not resolve. A drag element name that
        /// does not resolve falls back to the target element itself, so the element moves itself.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var target = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            if (!(target?.TargetObject is FrameworkElement framework))
            {
                return default;
            }
            var rootObjectProvider = serviceProvider.GetService(typeof(System.Xaml.IRootObjectProvider)) as System.Xaml.IRootObjectProvider;
            if (!(rootObjectProvider?.RootObject is FrameworkElement rootObject))
            {
                return default;
            }
            var dragElement = rootObject.FindName(DragElementName) as FrameworkElement ?? framework;
            if (!(rootObject.FindName(DragContainerElementName) is FrameworkElement dragContainerElement))
            {
                return default;
            }
            return new DragInfo(framework, dragElement, dragContainerElement)
            {
                OutOfContainerEnabled = OutOfContainerEnabled,
                DragContainerPadding = DragContainerPadding
            };
        }
    }
}
