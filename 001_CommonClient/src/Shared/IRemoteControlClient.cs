using System;
using System.Collections.Concurrent;
using System.Threading;
using Common.Client.Messaging;

namespace Common.Client.Shared
{
    // We need to handle several classic streaming issues in this class :
    // - 1st : we need to display frames AND also to be able to record the session.
    public interface IRemoteControlClient<T>
    {
        /// <summary>
        /// The decoder and recorder may be null, so callers check them before use.
        /// </summary>
        IScreenDecoder<T>? ScreenDecoder { get; }
        ISessionRecorder<T>? SessionRecorder { get; }
        T? CurrentOriginalImage { get; }

        /// <summary>
        /// Cancelling this source should stop DisplayFrames from taking more frames from
        /// FramesToDisplay.
        /// </summary>
        CancellationTokenSource? framesToDisplayCancellationTokenSource { get;  }
        /// <summary>
        /// Frames to display are handed between threads through this blocking collection.
        /// </summary>
        BlockingCollection<Frame> FramesToDisplay { get; }
        bool DoDisplayFrames { get; set; }
        long NbFrames { get; set; }
        /// <summary>
        /// Counts frames received and frames dropped; both can be set by callers.
        /// </summary>
        long NbFrameDrops { get; set; }
        Frame? LastFrameAdded { get; }
        /// <summary>
        /// Returns false when the frame was not added; lastFrameId is set either way.
        /// </summary>
        bool TryAddFrame(Frame frame, out long lastFrameId);

        void DisplayFrames();

        // Decodes the stream
        void DecodeFrames();
    }

    public interface IScreenDecoder<T> : IDisposable
    {
        /// <summary>
        /// Decodes a single frame
        /// </summary>
        bool Decode(byte[] encodedFrame, int size);

        T GetImage();

        T CreateImage(int width, int height);
    }

    /// <summary>
    /// A session recorder is not aware of the image type.
    /// </summary>
    /// <typeparam name="T">The type of image we want to record (WriteableBitmap, System.Drawing.Bitmap)</typeparam>
    public interface ISessionRecorder<T>
    {
        /// <summary>
        /// Record takes the image, while cursor and mouse position come from the members below.
        /// </summary>
        IVideoRecorder<T> Recorder { get; }

        void Record(T image);

        IntPtr CurrentCursorHandle { get; }
        /// <summary>
        /// Mouse position as a fraction of the image size, which does not depend on resolution.
        /// </summary>
        float MousePercentageX { get; }
        float MousePercentageY { get; }
    }

    public interface IImageEncoder<T> : IDisposable
    {
        /// <summary>
        /// Returns an int, and the overload with raw RGB bytes needs Stride to find the start of
        /// each row.
        /// </summary>
        int Encode(T bitmap, long imageCopyTimestamp, bool isFullScreen, bool alwaysUseFullQuality);
        int Encode(byte[] Rgb, int width, int height, long imageCopyTimestamp, bool isFullScreen, bool alwaysUseFullQuality, int Stride);
    }

    public interface IFrameEncoder<T> : IDisposable
    {
        /// <summary>
        /// Encoded frames are passed to this callback.
        /// </summary>
        Action<Frame> FrameEncoded { get; }
        int Encode(T bitmap, long imageCopyTimestamp, bool isFullScreen, bool alwaysUseFullQuality);
        int Encode(byte[] Rgb, int width, int height, long imageCopyTimestamp, bool isFullScreen, bool alwaysUseFullQuality, int Stride);
    }
}
