/*
 * Holds one log entry as a mutable record: a type byte, a layer byte, a message text and a
 * timestamp, each read and written through a plain property with no checks.
 */
using System;

namespace CYREVIA.MessageBroker.ProtocolAdapterStructs
{
    public class Log
    {
        private byte _logType;
        private byte _logLayer;
        private string _message;
        private System.DateTime _dateTime;

        public byte LogType
        {
            get { return _logType; }
            set { _logType = value; }
        }
        public byte LogLayer
        {
            get { return _logLayer; }
            set { _logLayer = value; }
        }
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
        /// <summary>
        /// DateTimeLog reads back DateTime.MinValue until it is set, because DateTime is a value
        /// type and nothing here assigns a time.
        /// </summary>
        public System.DateTime DateTimeLog
        {
            get { return _dateTime; }
            set { _dateTime = value; }
        }
    }
}
