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
    }
}
