/*
 * Reports whether capture is running and the shared screen index.
 */
namespace Common.Client.Shared
{
    public interface IScreen
    {
        bool IsCapturing { get; }
        int CurrentScreenIndexShared { get; }
    }
}
