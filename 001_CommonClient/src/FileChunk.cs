namespace Common.Client
{
    /// <summary>
    /// Holds chunk bytes; SizeOfData gives how many of them are used.
    /// </summary>
    public class FileChunk
    {
        public byte[] Data;
        public int SizeOfData;
    }
}
