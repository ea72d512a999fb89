using System;
using System.IO;
using Common.Client.Messaging;

namespace Common.Client
{
    /// <summary>
    /// Writes messages to a connection's stream, one at a time, as type, payload length and payload.
    /// </summary>
    public class SocketMessageHandler
    {
        private readonly Stream stream;
        private readonly object writeLock = new object();

        public MessageSource MessageSource { get; } = new MessageSource();
        public Converter Converter { get; } = new Converter();

        public SocketMessageHandler(Stream stream)
        {
            this.stream = stream;
        }

        public void WriteMessageToStream(Message message)
        {
            lock (writeLock)
            {
                var writer = new BinaryWriter(stream);
                writer.Write((byte)message.Type);
                writer.Write(message.Payload.Length);
                writer.Write(message.Payload);
                writer.Flush();
            }
        }
    }

    /// <summary>
    /// A notice for the user, with its title and text.
    /// </summary>
    public class SourceMessage
    {
        public string Title { get; }
        public string Text { get; }
        public object Data { get; }

        public SourceMessage(string title, string text, object data)
        {
            Title = title;
            Text = text;
            Data = data;
        }
    }

    /// <summary>
    /// Hands each notice to whoever listens.
    /// </summary>
    public class MessageSource
    {
        public event Action<SourceMessage, bool> SourceMessageWritten;

        public void WriteSourceMessage(SourceMessage message, bool isError)
        {
            SourceMessageWritten?.Invoke(message, isError);
        }
    }

    /// <summary>
    /// Renders byte counts for people.
    /// </summary>
    public class Converter
    {
        private static readonly string[] Units = { "B", "KB", "MB", "GB", "TB", "PB", "EB" };

        public string ToSizeString(long bytes)
        {
            double size = bytes;
            int unit = 0;
            while (Math.Abs(size) >= 1024 && unit < Units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.#} {1}", size, Units[unit]);
        }
    }
}
