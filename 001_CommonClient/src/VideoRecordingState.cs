/*
 * Recording lifecycle states; NotRecording is 0 and so the default.
 */
namespace Common.Client
{
    public enum VideoRecordingState
    {
        NotRecording,
        Paused,
        GoingToRecord,
        Recording
    }
}
