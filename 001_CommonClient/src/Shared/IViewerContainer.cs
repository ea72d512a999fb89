/*
 * Reports the container's size, whether it is resizing, and its scaling choice.
 */
namespace Common.Client.Shared
{
    public interface IViewerContainer
    {
        bool IsContainerChangingSize { get; }
        int ContainerWidth { get; }
        int ContainerHeight { get; }
        bool ScaleToContainer { get; }
    }
}
