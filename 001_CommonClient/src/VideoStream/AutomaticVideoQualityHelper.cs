using System;
using VideoQuality = Common.Client.VideoStream.VideoQuality;

namespace Common.Client
{
    /// <summary>
    /// Steps a fixed quality down or up, between VeryHigh and VeryLow.
    /// </summary>
    public static class AutomaticVideoQualityHelper
    {
        private static readonly VideoQuality[] Levels = { VideoQuality.VeryHigh, VideoQuality.High, VideoQuality.Medium, VideoQuality.Low, VideoQuality.VeryLow };

        public static VideoQuality DowngradeQuality(VideoQuality quality, int steps)
        {
            return Levels[Math.Clamp(Array.IndexOf(Levels, quality) + steps, 0, Levels.Length - 1)];
        }

        public static VideoQuality UpgradeQuality(VideoQuality quality)
        {
            return Levels[Math.Clamp(Array.IndexOf(Levels, quality) - 1, 0, Levels.Length - 1)];
        }
    }
}
