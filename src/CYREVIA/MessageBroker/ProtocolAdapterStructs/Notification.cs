/*
 * Describes one notification as a mutable record: the byte id of a peripheral, a NotificationType
 * value and a message text, each a plain property with no validation.
 */
namespace CYREVIA.MessageBroker.ProtocolAdapterStructs
{
    public class Notification
    {
        /// <summary>
        /// PeripheralId is a byte, so ids range from 0 to 255.
        /// </summary>
        private byte _peripheralId;
        private NotificationType _notificationType;
        private string _message;

        public byte PeripheralId
        {
            get { return _peripheralId; }
            set { _peripheralId = value; }
        }

        public NotificationType NotificationType
        {
            get { return _notificationType; }
            set { _notificationType = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

    }
}
