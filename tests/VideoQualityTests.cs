using System;
using System.Linq;
using System.Reflection;
using Common.Client;
using Xunit;
using VideoQuality = Common.Client.VideoStream.VideoQuality;

namespace CommonClient.Tests
{
    [Collection("Static state")]
    public class VideoQualityTests : IDisposable
    {
        private readonly VideoQuality setting = ClientSettings.VideoQuality;

        public void Dispose() => ClientSettings.VideoQuality = setting;

        [Theory]
        [InlineData(VideoQuality.VeryHigh, 1920, 1080, 24, 5, 5500000)]
        [InlineData(VideoQuality.High, 1536, 864, 20, 4, 2500000)]
        [InlineData(VideoQuality.Medium, 1152, 648, 16, 3, 1500000)]
        [InlineData(VideoQuality.Low, 768, 432, 12, 2, 750000)]
        [InlineData(VideoQuality.VeryLow, 384, 216, 8, 1, 400000)]
        public void EachQualityGivesItsSizeRatesAndBitrate(VideoQuality quality, int width, int height, int rate, int smooth, int bitrate)
        {
            EncodingSettings.Initialize(1920, 1080);
            EncodingSettings.EncodingVideoQuality = quality;

            Assert.Equal((width, height), (EncodingSettings.TargetWidth, EncodingSettings.TargetHeight));
            Assert.Equal((rate, rate, rate, smooth, bitrate, 1f), (EncodingSettings.Framerate, EncodingSettings.ViewerMousePositionCaptureRate,
                EncodingSettings.SharerMousePositionSendRate, EncodingSettings.MouseSmoothRate, EncodingSettings.Bitrate, EncodingSettings.KeyFrameInterval));
        }

        [Theory]
        [InlineData(3840, 2160, true, 8000000, 1f)]
        [InlineData(3840, 2160, false, 5500000, 2f)]
        [InlineData(640, 360, true, 750000, 1f)]
        [InlineData(638, 360, true, 400000, 1f)]
        public void BitrateFollowsPixelCountAndHighQuality(int width, int height, bool highQuality, int bitrate, float keyFrameInterval)
        {
            EncodingSettings.Initialize(width, height);
            EncodingSettings.HighQuality = highQuality;

            Assert.Equal((bitrate, keyFrameInterval), (EncodingSettings.Bitrate, EncodingSettings.KeyFrameInterval));
        }

        [Theory]
        [InlineData(20000, 10000, 16383, 8192)]
        [InlineData(10000, 40000, 4096, 16383)]
        [InlineData(1365, 767, 1365, 767)]
        public void LargeSourceIsScaledDownKeepingItsAspectAndTargetsAreEven(int width, int height, int scaledWidth, int scaledHeight)
        {
            EncodingSettings.Initialize(width, height);
            Assert.Equal((scaledWidth, scaledHeight), (EncodingSettings.SourceWidth, EncodingSettings.SourceHeight));
            foreach (var quality in Enum.GetValues<VideoQuality>().Where(q => q > VideoQuality.Automatic))
            {
                EncodingSettings.EncodingVideoQuality = quality;
                Assert.Equal((0, 0), (EncodingSettings.TargetWidth % 2, EncodingSettings.TargetHeight % 2));
            }
        }

        private static AdaptVideoQuality Start(VideoQuality stored)
        {
            ClientSettings.VideoQuality = stored;
            var adapt = new AdaptVideoQuality();
            ClientSettings.VideoQuality = VideoQuality.Automatic;
            return adapt;
        }

        private static void Feed(AdaptVideoQuality adapt, double milliseconds, int count = 50)
        {
            for (int i = 0; i < count; i++)
                adapt.AddServerFrameDateTime(ServerTime.UtcNow.AddMilliseconds(-milliseconds));
        }

        private static bool Adjust(AdaptVideoQuality adapt, double milliseconds)
        {
            adapt.ClearLatencies();
            Feed(adapt, milliseconds);
            return adapt.AdjustQualityAutomatic(out _);
        }

        [Theory]
        [InlineData(VideoQuality.Automatic, VideoQuality.VeryHigh)]
        [InlineData(VideoQuality.Low, VideoQuality.Low)]
        public void StartsFromTheStoredSetting(VideoQuality stored, VideoQuality current)
        {
            ClientSettings.VideoQuality = stored;
            Assert.Equal(current, new AdaptVideoQuality().CurrentVideoQuality);
        }

        [Theory]
        [InlineData(600, 50, VideoQuality.Medium, true)]
        [InlineData(1300, 50, VideoQuality.VeryLow, true)]
        [InlineData(600, 49, VideoQuality.Medium, true)]
        [InlineData(600, 48, VideoQuality.VeryHigh, false)]
        [InlineData(150, 50, VideoQuality.VeryHigh, false)]
        public void HighLatencyDropsQualityByItsStepCount(double milliseconds, int samples, VideoQuality expected, bool changed)
        {
            var adapt = Start(VideoQuality.Automatic);
            Feed(adapt, milliseconds, samples);

            Assert.Equal(changed, adapt.AdjustQualityAutomatic(out _));
            Assert.Equal(expected, adapt.CurrentVideoQuality);
        }

        [Theory]
        [InlineData(VideoQuality.Low, VideoQuality.Medium, true)]
        [InlineData(VideoQuality.VeryHigh, VideoQuality.VeryHigh, false)]
        public void LowLatencyRaisesQualityOneLevel(VideoQuality start, VideoQuality expected, bool changed)
        {
            var adapt = Start(start);
            Assert.Equal(changed, Adjust(adapt, 10));
            Assert.Equal(expected, adapt.CurrentVideoQuality);
        }

        [Fact]
        public void OnlyTheLastFiftySamplesCount()
        {
            var adapt = Start(VideoQuality.Low);
            Feed(adapt, 600);
            Feed(adapt, 10);

            Assert.True(adapt.AdjustQualityAutomatic(out _));
            Assert.Equal(VideoQuality.Medium, adapt.CurrentVideoQuality);
        }

        [Fact]
        public void ASecondChangeRightAfterTheFirstIsRefused()
        {
            var adapt = Start(VideoQuality.Automatic);
            Assert.True(Adjust(adapt, 600));

            Assert.False(Adjust(adapt, 600));
            Assert.False(Adjust(adapt, 10));
            Assert.Equal(VideoQuality.Medium, adapt.CurrentVideoQuality);
        }

        [Fact]
        public void UpgradeToALevelDroppedFromThreeTimesIsRefusedForAWhile()
        {
            var adapt = Start(VideoQuality.High);
            // The 5-second wait between changes is skipped by moving the private last-change time back.
            var lastChange = typeof(AdaptVideoQuality).GetField("_lastQualityChange", BindingFlags.NonPublic | BindingFlags.Instance);
            void Elapse(int seconds) => lastChange.SetValue(adapt, DateTime.UtcNow.AddSeconds(-seconds));

            for (int drop = 1; drop <= 3; drop++)
            {
                Assert.True(Adjust(adapt, 300));
                Elapse(6);
                Assert.Equal(drop < 3, Adjust(adapt, 10));
                Elapse(6);
            }
            Assert.Equal(VideoQuality.Medium, adapt.CurrentVideoQuality);

            Elapse(901);
            Assert.True(Adjust(adapt, 10));
            Assert.Equal(VideoQuality.High, adapt.CurrentVideoQuality);
        }

        [Fact]
        public void AFixedQualityIsStoredAndNeverChangedAutomatically()
        {
            var adapt = Start(VideoQuality.Automatic);
            adapt.ChangeQuality(VideoQuality.Low);
            Assert.Equal(VideoQuality.Low, ClientSettings.VideoQuality);

            Assert.False(Adjust(adapt, 600));
            Assert.False(Adjust(adapt, 10));
            Assert.Equal(VideoQuality.Low, adapt.CurrentVideoQuality);

            adapt.ChangeQuality(VideoQuality.Automatic);
            Assert.Equal(VideoQuality.VeryHigh, adapt.CurrentVideoQuality);
            Assert.Equal(VideoQuality.Automatic, ClientSettings.VideoQuality);
        }

        [Fact]
        public void ClearLatenciesEmptiesTheWindowAndEnablesSamplingAgain()
        {
            var adapt = Start(VideoQuality.Automatic);
            Feed(adapt, 600);
            adapt.Disable = true;
            Feed(adapt, 10);
            Assert.True(adapt.AverageCurrentLatency() >= 600);

            adapt.ClearLatencies();
            adapt.AddServerFrameDateTime(ServerTime.UtcNow.AddSeconds(10)); // from the future: dropped
            Assert.Equal(0, adapt.AverageCurrentLatency());
            Assert.False(adapt.AdjustQualityAutomatic(out _));

            Feed(adapt, 600, 1);
            Assert.True(adapt.AverageCurrentLatency() >= 600);
        }
    }
}
