// Stand-in for the gong drag-and-drop library: the handler contracts and what a drag and a drop carry.
using System;
using System.Windows;
using System.Windows.Input;

namespace GongSolutions.Wpf.DragDrop
{
    [Flags]
    public enum RelativeInsertPosition
    {
        None = 0,
        BeforeTargetItem = 1,
        AfterTargetItem = 2,
        TargetItemCenter = 4,
    }

    public static class DropTargetAdorners
    {
        public sealed class InsertAdorner { }

        public sealed class HighlightAdorner { }

        public static Type Insert => typeof(InsertAdorner);

        public static Type Highlight => typeof(HighlightAdorner);
    }

    public interface IDragInfo
    {
        object Data { get; set; }
        DragDropEffects Effects { get; set; }
        MouseButton MouseButton { get; }
        object SourceItem { get; }
        System.Collections.IEnumerable SourceItems { get; }
        System.Collections.IEnumerable SourceCollection { get; }
    }

    public interface IDropInfo
    {
        object Data { get; }
        object TargetItem { get; }
        RelativeInsertPosition InsertPosition { get; }
        DragDropEffects Effects { get; set; }
        Type DropTargetAdorner { get; set; }
        IDragInfo DragInfo { get; }
        System.Collections.IEnumerable TargetCollection { get; }
    }

    public interface IDragSource
    {
        bool CanStartDrag(IDragInfo dragInfo);
        void StartDrag(IDragInfo dragInfo);
        void Dropped(IDropInfo dropInfo);
        void DragDropOperationFinished(DragDropEffects operationResult, IDragInfo dragInfo);
        void DragCancelled();
        bool TryCatchOccurredException(Exception exception);
    }

    public interface IDropTarget
    {
        void DragEnter(IDropInfo dropInfo) { }
        void DragOver(IDropInfo dropInfo);
        void DragLeave(IDropInfo dropInfo) { }
        void Drop(IDropInfo dropInfo);
    }

    internal sealed class DragInfo : IDragInfo
    {
        public object Data { get; set; }
        public DragDropEffects Effects { get; set; }
        public MouseButton MouseButton { get; init; }
        public object SourceItem { get; init; }
        public System.Collections.IEnumerable SourceItems { get; init; }
        public System.Collections.IEnumerable SourceCollection { get; init; }
        internal IDragSource SourceHandler { get; init; }
    }

    internal sealed class DropInfo : IDropInfo
    {
        public object Data { get; init; }
        public object TargetItem { get; init; }
        public RelativeInsertPosition InsertPosition { get; init; }
        public DragDropEffects Effects { get; set; }
        public Type DropTargetAdorner { get; set; }
        public IDragInfo DragInfo { get; init; }
        public System.Collections.IEnumerable TargetCollection { get; init; }
    }
}
