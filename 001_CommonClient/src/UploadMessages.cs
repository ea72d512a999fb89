using System.IO;
using Common.Client.Messaging;

namespace Common.Client
{
    /// <summary>
    /// Announces or cancels the upload of one file.
    /// </summary>
    public class UploadFileContent : Message
    {
        public UploadFileContent(UploadAction action, int id, long length, string name, bool isDirectory)
            : base(MessageType.UploadCommand, Write(writer =>
            {
                writer.Write((byte)action);
                writer.Write(id);
                writer.Write(length);
                writer.Write(name);
                writer.Write(isDirectory);
            }))
        {
        }
    }

    /// <summary>
    /// Carries one numbered chunk of an uploaded file.
    /// </summary>
    public class FileChunkMessage : Message
    {
        public FileChunkMessage(int id, int chunkNumber, byte[] data, int size)
            : base(MessageType.UploadFile, Write(writer =>
            {
                writer.Write(id);
                writer.Write(chunkNumber);
                writer.Write(size);
                writer.Write(data, 0, size);
            }))
        {
        }
    }
}
