// Stand-in for gong-wpf-dragdrop's handler interfaces: written from their callers here.
using System;
using System.Collections;
using System.Windows;

namespace GongSolutions.Wpf.DragDrop
{
    public interface IDragInfo
    {
        /// <summary>
        /// What is dragged; the drag starts only when the handler sets it.
        /// </summary>
        object Data { get; set; }

        IEnumerable SourceItems { get; }

        DragDropEffects Effects { get; set; }
    }

    public interface IDropInfo
    {
        /// <summary>
        /// The dragged object of a drag in this program, else the drag's WPF data object (files).
        /// </summary>
        object Data { get; }

        /// <summary>
        /// What the handler allows; DragOver hands it to the drag.
        /// </summary>
        DragDropEffects Effects { get; set; }
    }

    public interface IDropHintInfo
    {
    }

    public interface IDragSource
    {
        void StartDrag(IDragInfo dragInfo);

        bool CanStartDrag(IDragInfo dragInfo);

        void Dropped(IDropInfo dropInfo);

        void DragDropOperationFinished(DragDropEffects operationResult, IDragInfo dragInfo);

        void DragCancelled();

        bool TryCatchOccurredException(Exception exception);
    }

    public interface IDropTarget
    {
        void DropHint(IDropHintInfo dropHintInfo);

        void DragEnter(IDropInfo dropInfo);

        void DragOver(IDropInfo dropInfo);

        void DragLeave(IDropInfo dropInfo);

        void Drop(IDropInfo dropInfo);
    }
}
