/*
 * Seven record classes of identical shape each hold one pending request: an integer ID given at
 * construction, the local time it was created, a byte buffer for the response and a public Answerd
 * flag. None of them contains logic. The constructor only stamps ID and Timestamp, while
 * ResponseBuffer and Answerd start as null and false and are left for other code to fill. The
 * classes share no base type or state, so a change to one has to be repeated in each of the others
 * to keep them alike.
 */
using System;
namespace CYREVIA.MessageBroker.Mercury
{
    /// <summary>
    /// Holds the ID, creation time, response bytes and Answerd flag of one request; the six classes
    /// below repeat this layout member for member.
    /// </summary>
    public class CryptogramBachRequestHash
    {
        /// <summary>
        /// Starts false and is never changed within this class; whatever receives the response is
        /// left to set it along with ResponseBuffer.
        /// </summary>
        public bool Answerd = false;
        DateTime _timestamp;
        byte[] _responseBuffer;
        int _id;
        public CryptogramBachRequestHash(int pId)
        {
            ID = pId;
            // DateTime.Now is local time, so comparing these timestamps across a daylight-saving
            // change, or against UTC values, can be off by the offset.
            Timestamp = DateTime.Now;
        }
        public DateTime Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        /// <summary>
        /// Null until assigned; the setter stores the caller's array reference as is, so later
        /// changes to that array show up here.
        /// </summary>
        public byte[] ResponseBuffer
        {
            get { return _responseBuffer; }
            set { _responseBuffer = value; }
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

    }
    /// <summary>
    /// Same layout as CryptogramBachRequestHash: ID and Timestamp are set by the constructor, and
    /// ResponseBuffer and Answerd are left for the caller.
    /// </summary>
    public class MifareHandleBaseHash
    {
        public bool Answerd = false;
        DateTime _timestamp;
        byte[] _responseBuffer;
        int _id;
        public MifareHandleBaseHash(int pId)
        {
            ID = pId;
            Timestamp = DateTime.Now;
        }
        public DateTime Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        public byte[] ResponseBuffer
        {
            get { return _responseBuffer; }
            set { _responseBuffer = value; }
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

    }
    /// <summary>
    /// Same four members and constructor as the classes above, with no link to them at run time.
    /// </summary>
    public class QrCodeHandleBaseHash
    {
        public bool Answerd = false;
        DateTime _timestamp;
        byte[] _responseBuffer;
        int _id;
        public QrCodeHandleBaseHash(int pId)
        {
            ID = pId;
            Timestamp = DateTime.Now;
        }
        public DateTime Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        public byte[] ResponseBuffer
        {
            get { return _responseBuffer; }
            set { _responseBuffer = value; }
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

    }
    /// <summary>
    /// Another copy of the same record shape; its Timestamp is also local time taken at
    /// construction.
    /// </summary>
    public class AbtHandleBaseHash
    {
        public bool Answerd = false;
        DateTime _timestamp;
        byte[] _responseBuffer;
        int _id;
        public AbtHandleBaseHash(int pId)
        {
            ID = pId;
            Timestamp = DateTime.Now;
        }
        public DateTime Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        public byte[] ResponseBuffer
        {
            get { return _responseBuffer; }
            set { _responseBuffer = value; }
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

    }
    /// <summary>
    /// Same record shape again; ResponseBuffer stays null until some other code assigns it.
    /// </summary>
    public class MobileHandleBaseHash
    {
        public bool Answerd = false;
        DateTime _timestamp;
        byte[] _responseBuffer;
        int _id;
        public MobileHandleBaseHash(int pId)
        {
            ID = pId;
            Timestamp = DateTime.Now;
        }
        public DateTime Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        public byte[] ResponseBuffer
        {
            get { return _responseBuffer; }
            set { _responseBuffer = value; }
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

    }
    /// <summary>
    /// Same record shape; Answerd is a plain public field, not a property, like in the other
    /// classes.
    /// </summary>
    public class AppPersoHandleBaseHash
    {
        public bool Answerd = false;
        DateTime _timestamp;
        byte[] _responseBuffer;
        int _id;
        public AppPersoHandleBaseHash(int pId)
        {
            ID = pId;
            Timestamp = DateTime.Now;
        }
        public DateTime Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        public byte[] ResponseBuffer
        {
            get { return _responseBuffer; }
            set { _responseBuffer = value; }
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

    }
    /// <summary>
    /// Last copy of the record shape; keep it in step with the six classes above when changing
    /// members.
    /// </summary>
    public class MonetelHandleBaseHash
    {
        public bool Answerd = false;
        DateTime _timestamp;
        byte[] _responseBuffer;
        int _id;
        public MonetelHandleBaseHash(int pId)
        {
            ID = pId;
            Timestamp = DateTime.Now;
        }
        public DateTime Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        public byte[] ResponseBuffer
        {
            get { return _responseBuffer; }
            set { _responseBuffer = value; }
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

    }
}
