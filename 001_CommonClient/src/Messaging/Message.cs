using System;
using System.IO;
using System.Text;

namespace Common.Client.Messaging
{
    /// <summary>
    /// A message of one type with its payload bytes.
    /// </summary>
    public class Message
    {
        public MessageType Type { get; }
        public byte[] Payload { get; }

        public Message(MessageType type, byte[] payload)
        {
            Type = type;
            Payload = payload;
        }

        /// <summary>
        /// The payload that the given writes make.
        /// </summary>
        protected static byte[] Write(Action<BinaryWriter> write)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    write(writer);
                }
                return stream.ToArray();
            }
        }
    }
}
