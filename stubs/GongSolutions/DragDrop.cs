// Stand-in for gong-wpf-dragdrop's DragDrop attached properties: a small working replacement written from its callers here.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("urn:gong-wpf-dragdrop", "GongSolutions.Wpf.DragDrop")]

namespace GongSolutions.Wpf.DragDrop
{
    /// <summary>
    /// dd:DragDrop.IsDragSource with dd:DragDrop.DragHandler (an IDragSource) starts a drag of the
    /// item under the mouse; dd:DragDrop.IsDropTarget with dd:DragDrop.DropHandler (an IDropTarget)
    /// hands drags and drops over the element to the handler.
    /// </summary>
    public static class DragDrop
    {
        /// <summary>
        /// The data format that carries the dragged object of a drag started here.
        /// </summary>
        private const string DataFormat = "GongSolutions.Wpf.DragDrop";

        public static readonly DependencyProperty IsDragSourceProperty =
            DependencyProperty.RegisterAttached("IsDragSource", typeof(bool), typeof(DragDrop), new PropertyMetadata(false, OnIsDragSourceChanged));

        public static readonly DependencyProperty IsDropTargetProperty =
            DependencyProperty.RegisterAttached("IsDropTarget", typeof(bool), typeof(DragDrop), new PropertyMetadata(false, OnIsDropTargetChanged));

        public static readonly DependencyProperty DragHandlerProperty =
            DependencyProperty.RegisterAttached("DragHandler", typeof(object), typeof(DragDrop));

        public static readonly DependencyProperty DropHandlerProperty =
            DependencyProperty.RegisterAttached("DropHandler", typeof(object), typeof(DragDrop));

        public static bool GetIsDragSource(DependencyObject d) => (bool)d.GetValue(IsDragSourceProperty);

        public static void SetIsDragSource(DependencyObject d, bool value) => d.SetValue(IsDragSourceProperty, value);

        public static bool GetIsDropTarget(DependencyObject d) => (bool)d.GetValue(IsDropTargetProperty);

        public static void SetIsDropTarget(DependencyObject d, bool value) => d.SetValue(IsDropTargetProperty, value);

        public static object GetDragHandler(DependencyObject d) => d.GetValue(DragHandlerProperty);

        public static void SetDragHandler(DependencyObject d, object value) => d.SetValue(DragHandlerProperty, value);

        public static object GetDropHandler(DependencyObject d) => d.GetValue(DropHandlerProperty);

        public static void SetDropHandler(DependencyObject d, object value) => d.SetValue(DropHandlerProperty, value);

        private static Point? dragStart;
        private static object dragItem;

        /// <summary>
        /// The source of the drag in progress, told when its object is dropped.
        /// </summary>
        private static IDragSource currentDragSource;

        private static void OnIsDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is UIElement element)
            {
                element.PreviewMouseLeftButtonDown -= DragSource_MouseDown;
                element.PreviewMouseMove -= DragSource_MouseMove;
                element.PreviewMouseLeftButtonUp -= DragSource_MouseUp;
                if ((bool)e.NewValue)
                {
                    element.PreviewMouseLeftButtonDown += DragSource_MouseDown;
                    element.PreviewMouseMove += DragSource_MouseMove;
                    element.PreviewMouseLeftButtonUp += DragSource_MouseUp;
                }
            }
        }

        private static void OnIsDropTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is UIElement element)
            {
                element.AllowDrop = (bool)e.NewValue;
                element.DragEnter -= DropTarget_DragEnter;
                element.DragOver -= DropTarget_DragOver;
                element.DragLeave -= DropTarget_DragLeave;
                element.Drop -= DropTarget_Drop;
                if ((bool)e.NewValue)
                {
                    element.DragEnter += DropTarget_DragEnter;
                    element.DragOver += DropTarget_DragOver;
                    element.DragLeave += DropTarget_DragLeave;
                    element.Drop += DropTarget_Drop;
                }
            }
        }

        private static void DragSource_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var element = (UIElement)sender;
            dragStart = e.GetPosition(element);
            dragItem = null;

            // In an items control the item under the mouse is dragged, elsewhere the element's data.
            if (element is ItemsControl itemsControl)
            {
                DependencyObject container = e.OriginalSource is DependencyObject source ? ItemsControl.ContainerFromElement(itemsControl, source) : null;
                if (container != null)
                {
                    object item = itemsControl.ItemContainerGenerator.ItemFromContainer(container);
                    dragItem = item == DependencyProperty.UnsetValue ? null : item;
                }
            }
            else
            {
                dragItem = (element as FrameworkElement)?.DataContext;
            }
        }

        private static void DragSource_MouseUp(object sender, MouseButtonEventArgs e)
        {
            dragStart = null;
            dragItem = null;
        }

        private static void DragSource_MouseMove(object sender, MouseEventArgs e)
        {
            var element = (UIElement)sender;
            if (dragStart == null || dragItem == null || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            Vector distance = e.GetPosition(element) - dragStart.Value;
            if (Math.Abs(distance.X) < SystemParameters.MinimumHorizontalDragDistance
                && Math.Abs(distance.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            object item = dragItem;
            dragStart = null;
            dragItem = null;

            if (!(GetDragHandler(element) is IDragSource handler))
            {
                return;
            }

            var dragInfo = new DragInfo(new[] { item }) { Data = item, Effects = DragDropEffects.Copy | DragDropEffects.Move };
            try
            {
                if (!handler.CanStartDrag(dragInfo))
                {
                    return;
                }

                handler.StartDrag(dragInfo);
                if (dragInfo.Data == null || dragInfo.Effects == DragDropEffects.None)
                {
                    return;
                }

                currentDragSource = handler;
                DragDropEffects result = System.Windows.DragDrop.DoDragDrop(element, new DataObject(DataFormat, dragInfo.Data), dragInfo.Effects);

                handler.DragDropOperationFinished(result, dragInfo);
                if (result == DragDropEffects.None)
                {
                    handler.DragCancelled();
                }
            }
            catch (Exception ex) when (handler.TryCatchOccurredException(ex))
            {
            }
            finally
            {
                currentDragSource = null;
            }
        }

        private static void DropTarget_DragEnter(object sender, DragEventArgs e)
        {
            if (GetDropHandler((DependencyObject)sender) is IDropTarget handler)
            {
                var dropInfo = new DropInfo(e);
                handler.DragEnter(dropInfo);
                handler.DragOver(dropInfo);
                e.Effects = dropInfo.Effects;
                e.Handled = true;
            }
        }

        private static void DropTarget_DragOver(object sender, DragEventArgs e)
        {
            if (GetDropHandler((DependencyObject)sender) is IDropTarget handler)
            {
                var dropInfo = new DropInfo(e);
                handler.DragOver(dropInfo);
                e.Effects = dropInfo.Effects;
                e.Handled = true;
            }
        }

        private static void DropTarget_DragLeave(object sender, DragEventArgs e)
        {
            if (GetDropHandler((DependencyObject)sender) is IDropTarget handler)
            {
                handler.DragLeave(new DropInfo(e));
                e.Handled = true;
            }
        }

        private static void DropTarget_Drop(object sender, DragEventArgs e)
        {
            if (GetDropHandler((DependencyObject)sender) is IDropTarget handler)
            {
                var dropInfo = new DropInfo(e) { Effects = e.Effects };
                handler.Drop(dropInfo);
                currentDragSource?.Dropped(dropInfo);
                e.Effects = dropInfo.Effects;
                e.Handled = true;
            }
        }

        private class DragInfo : IDragInfo
        {
            public DragInfo(IEnumerable sourceItems)
            {
                SourceItems = sourceItems;
            }

            public object Data { get; set; }

            public IEnumerable SourceItems { get; }

            public DragDropEffects Effects { get; set; }
        }

        private class DropInfo : IDropInfo
        {
            public DropInfo(DragEventArgs e)
            {
                Data = e.Data.GetDataPresent(DataFormat) ? e.Data.GetData(DataFormat) : e.Data;
            }

            public object Data { get; }

            public DragDropEffects Effects { get; set; }
        }
    }
}
