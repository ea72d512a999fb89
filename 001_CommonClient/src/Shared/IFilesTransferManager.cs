namespace Common.Client.Shared
{
    /// <summary>
    /// Manages file transferring aspects of the program.
    /// </summary>
    public interface IFilesTransferManager
    {
        /// <summary>
        /// Cumulative sum of all bytes uploaded.
        /// </summary>
        long NbBytesUploaded { get; }

        /// <summary>
        /// Cumulative sum of all bytes downloaded.
        /// </summary>
        long NbBytesDownloaded { get; }
    }
}
