/*
 * Holds one transaction record with device, line, vehicle and media identifiers, a value and a
 * mode, a location, two timestamps and processing flags. Every member is a plain property over a
 * private field with no checks. The object is filled and read one field at a time and keeps
 * whatever values it is given.
 */
using System;

namespace CYREVIA.MessageBroker.ProtocolAdapterStructs
{

    public class MCCTransactionResponse
    {
        /// <summary>
        /// The public member is spelled _id, so its backing field takes a double underscore to keep
        /// the two names apart.
        /// </summary>
        private string __id;
        /// <summary>
        /// Numeric members are int, which is narrower than the long members of
        /// MCCApiRequestTransaction, so values above 2,147,483,647 fit there but not here.
        /// </summary>
        private int _line_id;
        private int _lineMaster_id;
        private int _lineDetail_id;
        private int _deviceType;
        private int _device_id;
        private int _veh_code;
        private int _tp_id;
        private int _sequence;
        private DateTime _transactionDate;
        private int _qrCodeMediaId;
        private int _transactionValue;
        private int _transactionMode;
        /// <summary>
        /// latitude and longitude are typed object, so they accept any value, numeric or text, or
        /// null. Readers must check the runtime type before using them as numbers.
        /// </summary>
        private object _latitude;
        private object _longitude;
        /// <summary>
        /// transactionDate and insertDate are separate DateTime values, and each reads
        /// DateTime.MinValue until it is set.
        /// </summary>
        private DateTime _insertDate;
        private bool _external;
        private string _status;
        /// <summary>
        /// _lock and _lockPid are also object and start as null.
        /// </summary>
        private object _lock;
        private object _lockPid;
        private bool _processed;

        public string _id
        {
            get { return __id; }
            set { __id = value; }
        }

        public int line_id
        {
            get { return _line_id; }
            set { _line_id = value; }
        }

        public int lineMaster_id
        {
            get { return _lineMaster_id; }
            set { _lineMaster_id = value; }
        }

        public int lineDetail_id
        {
            get { return _lineDetail_id; }
            set { _lineDetail_id = value; }
        }

        public int deviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }

        public int device_id
        {
            get { return _device_id; }
            set { _device_id = value; }
        }

        public int veh_code
        {
            get { return _veh_code; }
            set { _veh_code = value; }
        }

        public int tp_id
        {
            get { return _tp_id; }
            set { _tp_id = value; }
        }

        public int sequence
        {
            get { return _sequence; }
            set { _sequence = value; }
        }

        public DateTime transactionDate
        {
            get { return _transactionDate; }
            set { _transactionDate = value; }
        }

        public int qrCodeMediaId
        {
            get { return _qrCodeMediaId; }
            set { _qrCodeMediaId = value; }
        }

        public int transactionValue
        {
            get { return _transactionValue; }
            set { _transactionValue = value; }
        }

        public int transactionMode
        {
            get { return _transactionMode; }
            set { _transactionMode = value; }
        }

        public object latitude
        {
            get { return _latitude; }
            set { _latitude = value; }
        }

        public object longitude
        {
            get { return _longitude; }
            set { _longitude = value; }
        }

        public DateTime insertDate
        {
            get { return _insertDate; }
            set { _insertDate = value; }
        }

        public bool external
        {
            get { return _external; }
            set { _external = value; }
        }

        public string status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// The @ prefix lets the property be named lock, which is otherwise a C# keyword. C#
        /// callers write obj.@lock, and reflection sees the member's name as plain lock.
        /// </summary>
        public object @lock
        {
            get { return _lock; }
            set { _lock = value; }
        }

        public object lockPid
        {
            get { return _lockPid; }
            set { _lockPid = value; }
        }

        public bool processed
        {
            get { return _processed; }
            set { _processed = value; }
        }
    }

}
