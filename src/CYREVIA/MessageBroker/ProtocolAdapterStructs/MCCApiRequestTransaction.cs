/*
 * Carries the fields of one transaction request as a mutable record, each kept in a private field
 * and read or written through a property with no validation. Callers can fill it in any order, and
 * any value, including a negative number or a null string, is stored as given.
 */
using System;

namespace CYREVIA.MessageBroker.ProtocolAdapterStructs
{
    public class MCCApiRequestTransaction
    {

        /// <summary>
        /// The counters and identifiers here are long, so they can hold values above int.MaxValue
        /// (2,147,483,647) that the int members of MCCTransactionResponse cannot.
        /// </summary>
        private long _media_id;
        /// <summary>
        /// Until it is assigned, date stays DateTime.MinValue because DateTime is a value type; no
        /// code here fills in a current time.
        /// </summary>
        private DateTime _date;
        private long _deviceType;
        private long _deviceId;
        private long _lineMaster;
        private long _lineDetail;
        private long _carNbr;
        private long _tp_id;
        private long _value;
        private long _mode;
        /// <summary>
        /// status and batchId are the only reference-typed members and stay null until assigned,
        /// while every long member starts at zero.
        /// </summary>
        private string _status;
        private long _rejectionCode;
        private long _usageId;
        private string _batchId;
        private long _transactionId;
        private long _usageMode;

        public long media_id
        {
            get { return _media_id; }
            set { _media_id = value; }
        }

        public DateTime date
        {
            get { return _date; }
            set { _date = value; }
        }

        public long deviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }

        public long deviceId
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }

        public long lineMaster
        {
            get { return _lineMaster; }
            set { _lineMaster = value; }
        }

        public long lineDetail
        {
            get { return _lineDetail; }
            set { _lineDetail = value; }
        }

        public long carNbr
        {
            get { return _carNbr; }
            set { _carNbr = value; }
        }

        public long tp_id
        {
            get { return _tp_id; }
            set { _tp_id = value; }
        }

        /// <summary>
        /// Inside this setter, value is the incoming argument and not the property itself, so the
        /// assignment stores the caller's number in _value.
        /// </summary>
        public long value
        {
            get { return _value; }
            set { _value = value; }
        }

        public long mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        public string status
        {
            get { return _status; }
            set { _status = value; }
        }

        public long rejectionCode
        {
            get { return _rejectionCode; }
            set { _rejectionCode = value; }
        }

        public long usageId
        {
            get { return _usageId; }
            set { _usageId = value; }
        }

        public string batchId
        {
            get { return _batchId; }
            set { _batchId = value; }
        }

        public long transactionId
        {
            get { return _transactionId; }
            set { _transactionId = value; }
        }

        public long usageMode
        {
            get { return _usageMode; }
            set { _usageMode = value; }
        }

    }
}
