using Common.Client;
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Common.Client.Shared
{
    /// <summary>
    /// A video recorder is not aware of the image type it records.
    /// </summary>
    /// <typeparam name="T">The type of image we want to record (WriteableBitmap, System.Drawing.Bitmap)</typeparam>
    public interface IVideoRecorder<T> : IDisposable
    {
        /// <summary>
        /// Cancelling this source should stop the recording.
        /// </summary>
        CancellationTokenSource RecordingCancellationTokenSource { get; }
        /// <summary>
        /// Images wait here under their id until recorded, so each id must be unique.
        /// </summary>
        ConcurrentDictionary<long, IScreenCast<T>> ImagesToRecord { get; }

        /// <summary>
        /// Create a unique image id that is going to be added to <see cref="ImagesToRecord"/>
        /// </summary>
        long CreateImageId();

        /// <summary>
        /// Use an id from CreateImageId so it does not clash with an id already in ImagesToRecord.
        /// </summary>
        void AddImage(long imageId, IScreenCast<T> imageParameters);

        VideoRecordingState RecordingState { get; set; }

        bool IsRecording { get; set; }
        bool CanRecord { get; }
        string? FinalDestinationFilePath { get; }

        void Release(object sessionId);

        /// <summary>
        /// Returns a bool; the given state decides which files are removed.
        /// </summary>
        bool UpdateFinalDestinationFilePath(VideoRecordingState removalConditionForFiles);

        void OnImageAdded(IScreenCast<T> image);
        void RecordImage(IScreenCast<T> image);
        void StartRecording(int width, int height, DateTime timestamp);
    }
}
