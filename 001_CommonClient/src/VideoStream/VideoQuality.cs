namespace Common.Client.VideoStream
{
    /// <summary>
    /// A fixed quality is the share of the source's pixels that is sent, in percent: EncodingSettings
    /// scales each side by its square root over ten, so VeryHigh (100) keeps the full size.
    /// </summary>
    public enum VideoQuality : short
    {
        Uninitialized = 0,
        Automatic = 1,
        VeryHigh = 100,
        High = 64,
        Medium = 36,
        Low = 16,
        VeryLow = 4
    }
}
