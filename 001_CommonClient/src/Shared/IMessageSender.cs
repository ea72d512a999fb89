/*
 * Sends one Message; force is an optional flag that is false when omitted.
 */
using Common.Client.Messaging;

namespace Common.Client.Shared
{
    public interface IMessageSender
    {
        void Send(Message message, bool force = false);
    }
}
