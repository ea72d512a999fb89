using log4net;
using System;
using System.Collections.Concurrent;
using System.Linq;
using VideoQuality = Common.Client.VideoStream.VideoQuality;
using Settings = Common.Client.ClientSettings;

namespace Common.Client
{
    public class AdaptVideoQuality
    {
        /// <summary>
        /// Latencies are in milliseconds; averages above 250 lower quality, below 100 raise it, and
        /// anything in between keeps it.
        /// </summary>
        private const int DowngradeThreshold = 250;
        private const int UpgradeThreshold = 100;
        private const int MaxLatenciesCount = 50;
        private const int MinLatencesCountForQualityChange = 5;
        /// <summary>
        /// Seconds that must pass after a change before another one.
        /// </summary>
        private const int MinTimeBetweenQualityChanges = 5;
        internal bool Disable;

        public VideoQuality CurrentVideoQuality
        {
            get
            {
                lock (QualityLockObject)
                {
                    return _currentVideoQuality;
                }
            }
        }

        private readonly ConcurrentQueue<double> _latencies = new ConcurrentQueue<double>();
        private DateTime _lastQualityChange = DateTime.MinValue;
        private readonly ConcurrentQueue<VideoQuality> _videoQualityUpgradeBlacklist = new ConcurrentQueue<VideoQuality>();
        private readonly object QualityLockObject = new object();
        private VideoQuality _currentVideoQuality = VideoQuality.Uninitialized;
        private static readonly ILog _loggerInstance = LogManager.GetLogger(Resources.AdaptVideoQualityLoggerInstance);
        /// <summary>
        /// Seconds during which an upgrade back to a quality dropped from three times in the recent
        /// list stays refused.
        /// </summary>
        private const int BlackListDuration = 900;

        public AdaptVideoQuality()
        {
            ChangeQuality(Settings.VideoQuality, false);
        }

        public double AverageCurrentLatency()
        {
            return !_latencies.IsEmpty ? _latencies.Average() : 0;
        }

        public void AddServerFrameDateTime(DateTime serverFrameTime)
        {
            if (Disable) return;
            // Latency relies on the server clock; negative values from clock skew are dropped
            // instead of lowering the average.
            var currentLatency = (ServerTime.UtcNow - serverFrameTime).TotalMilliseconds;
            if (currentLatency < 0)
            {
                return;
            }

            // Keeps roughly the last 50 samples; count and dequeue are not atomic together, so the
            // window may briefly exceed 50 under concurrent calls.
            if (_latencies.Count >= MaxLatenciesCount)
            {
                double dummy;
                _latencies.TryDequeue(out dummy);
            }

            _latencies.Enqueue(currentLatency);
        }

        public void ChangeQuality(VideoQuality quality, bool adjust = true)
        {
            if (adjust)
            {
                Settings.VideoQuality = quality;
            }

            lock (QualityLockObject)
            {
                // Automatic is a setting, never a current quality; it starts at VeryHigh and
                // adjustment lowers it from there.
                if (_currentVideoQuality != quality)
                {
                    _currentVideoQuality = quality;

                    if (VideoQuality.Automatic.Equals(quality))
                    {
                        // When starting always use highest quality
                        _currentVideoQuality = VideoQuality.VeryHigh;
                    }
                }
            }
        }

        /// <summary>
        ///     Calculates the new <see cref="CurrentVideoQuality" /> based on
        ///     <see cref="AverageCurrentLatency" />/<see cref="_latencies" />. Changes
        ///     <see cref="CurrentVideoQuality" /> and returns <code>true</code> if the
        ///     new <see cref="CurrentVideoQuality" /> different from the old one.
        /// </summary>
        /// <returns><code>true</code> if changed <see cref="CurrentVideoQuality" /> otherwise <code>false</code></returns>
        internal bool AdjustQualityAutomatic(out VideoQuality quality)
        {
            quality = _currentVideoQuality;
            // Only adjusts when the setting is Automatic and about a full window (49 or more
            // samples) is present, so a few early samples cannot swing quality.
            if (!VideoQuality.Automatic.Equals(Settings.VideoQuality) || _latencies.Count < MaxLatenciesCount - 1)
            {
                return false;
            }

            var averageCurrentLatency = AverageCurrentLatency();

            if (averageCurrentLatency > DowngradeThreshold && DateTime.UtcNow - _lastQualityChange > TimeSpan.FromSeconds(MinTimeBetweenQualityChanges))
            {
                // The step count grows with the latency. Example: average 600 ms over 250 gives 2
                // steps down.
                quality = AutomaticVideoQualityHelper.DowngradeQuality(_currentVideoQuality, (int)(averageCurrentLatency / DowngradeThreshold));

                if (quality != _currentVideoQuality)
                {
                    VideoQuality notUsed;
                    // Keeps at most three recent qualities that were dropped from; a value
                    // appearing three times blocks upgrading to it.
                    if (_videoQualityUpgradeBlacklist.Count >= 3)
                    {
                        _videoQualityUpgradeBlacklist.TryDequeue(out notUsed);
                    }

                    _videoQualityUpgradeBlacklist.Enqueue(_currentVideoQuality);

                    _loggerInstance.Debug($"Adjust device video quality from {_currentVideoQuality} to {quality} because of a high current latency of {averageCurrentLatency} above {DowngradeThreshold} with minimal time between quality changes {MinTimeBetweenQualityChanges}.");
                    lock (QualityLockObject)
                    {
                        _currentVideoQuality = quality;
                    }

                    _lastQualityChange = DateTime.UtcNow;
                    return true;
                }
            }
            else if (averageCurrentLatency < UpgradeThreshold && DateTime.UtcNow - _lastQualityChange > TimeSpan.FromSeconds(MinTimeBetweenQualityChanges))
            {
                quality = AutomaticVideoQualityHelper.UpgradeQuality(_currentVideoQuality);

                if (quality != _currentVideoQuality)
                {
                    var upgradedQuality = quality;
                    if (_videoQualityUpgradeBlacklist.Count(v => v == upgradedQuality) >= 3 && DateTime.UtcNow - _lastQualityChange < TimeSpan.FromSeconds(BlackListDuration))
                        return false;

                    _loggerInstance.Debug($"Adjust device video quality from {_currentVideoQuality} to {quality} because of a low current latency of {averageCurrentLatency} below {UpgradeThreshold} with minimal time between quality changes {MinTimeBetweenQualityChanges}.");
                    lock (QualityLockObject)
                    {
                        _currentVideoQuality = quality;
                    }

                    _lastQualityChange = DateTime.UtcNow;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Also re-enables sampling, since Disable makes AddServerFrameDateTime drop every sample.
        /// </summary>
        internal void ClearLatencies()
        {
            Disable = false;

            double notUsed;
            while (_latencies.TryDequeue(out notUsed)) { }
        }
    }
}
