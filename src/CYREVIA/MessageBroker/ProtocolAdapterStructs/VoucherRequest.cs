/*
 * Decodes a voucher request payload into fields, picking the byte layout from the message version
 * carried in the protocol header. The constructor stores the header's content version and then
 * calls CreateObjectByVersion, which switches on it. Version 1 marshals a fixed VoucherRequestV1
 * structure followed by ASCII reason text, while versions 2 to 8 read fields in sequence with
 * ByteStreamReader, each extending the version 2 layout with trailing fields. GetStructure works
 * the other way for versions 1 to 6, copying four fields back into a VoucherRequestV1.
 */
using System;
using System.Text;
using CYREVIA.MessageBroker.CoreCommon;

namespace CYREVIA.MessageBroker.ProtocolAdapterStructs
{
    /// <summary>
    /// Inherits MessageVersion, Size and Structure from BaseVersionMessage; this class sets all
    /// three during decoding or re-encoding.
    /// </summary>
    public class VoucherRequest : BaseVersionMessage
    {
         ushort _issuer;
        ulong _cardSerialNumber;
        ushort _appId;
        int _value;
        string _reason;
        /// <summary>
        /// Declared byte count of the reason text as read from the payload, kept next to the
        /// decoded _reason string.
        /// </summary>
        uint _reasonLength;
        /// <summary>
        /// Backing field for DateClaimed; only versions 2 and later fill it, so after a version 1
        /// decode it keeps the default DateTime value.
        /// </summary>
        DateTime _dateTime;
        string _hashcode;
        byte _paymentMode;
        string _transactionPaymenHashCode;
         byte _type;
        byte _crdIssId;
        byte _crdCdId;
        uint _crdSnr;
        uint _status;
        uint _transactionpayment;
        uint _transactionId;
        ushort _productId;

        /// <summary>
        /// Filled from IssuerId in version 1, and in versions 2 and later from the 16-bit field
        /// read after the application id.
        /// </summary>
        public ushort Issuer
        {
            get
            {
                return _issuer;
            }

            set
            {
                _issuer = value;
            }
        }

        /// <summary>
        /// The first value read in versions 2 to 8 and CrdIntSnr in version 1; GetStructure copies
        /// it back into CrdIntSnr.
        /// </summary>
        public ulong CardSerialNumber
        {
            get
            {
                return _cardSerialNumber;
            }

            set
            {
                _cardSerialNumber = value;
            }
        }

        public ushort AppId
        {
            get
            {
                return _appId;
            }

            set
            {
                _appId = value;
            }
        }

        public int Value
        {
            get
            {
                return _value;
            }

            set
            {
                _value = value;
            }
        }

        public string Reason
        {
            get
            {
                return _reason;
            }

            set
            {
                _reason = value;
            }
        }

        /// <summary>
        /// Exposes _dateTime, which versions 2 to 8 build from a year and five single-byte parts.
        /// </summary>
        public DateTime DateClaimed
        {
            get
            {
                return _dateTime;
            }

            set
            {
                _dateTime = value;
            }
        }

        /// <summary>
        /// Set from version 3 onward from a length-prefixed string with trailing white-space
        /// removed.
        /// </summary>
        public string HashCode
        {
            get
            {
                return _hashcode;
            }

            set
            {
                _hashcode = value;
            }
        }
        public byte PaymentMode
        {
            get
            {
                return _paymentMode;
            }

            set
            {
                _paymentMode = value;
            }
        }
        /// <summary>
        /// Set from version 5 onward, read right after PaymentMode.
        /// </summary>
        public string TransactionPaymentHashCode
        {
            get
            {
                return _transactionPaymenHashCode;
            }

            set
            {
                _transactionPaymenHashCode = value;
            }
        }

        /// <summary>
        /// Get set trasaction type
        /// </summary>
        public byte Type
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// Get set card issuer id
        /// </summary>
        public byte CrdIssId
        {
            get
            {
                return _crdIssId;
            }

            set
            {
                _crdIssId = value;
            }
        }

        /// <summary>
        /// Get set Card Code Owner Id
        /// </summary>
        public byte CrdCdId
        {
            get
            {
                return _crdCdId;
            }

            set
            {
                _crdCdId = value;
            }
        }

        /// <summary>
        /// Get set Card serial number
        /// </summary>
        public uint CrdSnr
        {
            get
            {
                return _crdSnr;
            }

            set
            {
                _crdSnr = value;
            }
        }

        /// <summary>
        /// Get set status
        /// </summary>
        public uint Status
        {
            get
            {
                return _status;
            }

            set
            {
                _status = value;
            }
        }

        /// <summary>
        /// Get set transaction payment
        /// </summary>
        public uint TransactionPayment
        {
            get
            {
                return _transactionpayment;
            }

            set
            {
                _transactionpayment = value;
            }
        }

        /// <summary>
        /// Get set transaction id
        /// </summary>
        public uint TransactionId
        {
            get
            {
                return _transactionId;
            }

            set
            {
                _transactionId = value;
            }
        }

        /// <summary>
        /// Get set product id
        /// </summary>
        public ushort ProductId
        {
            get
            {
                return _productId;
            }

            set
            {
                _productId = value;
            }
        }


        /// <summary>
        /// MessageVersion must be assigned before CreateObjectByVersion runs, because the switch
        /// inside it selects the layout from that value; reversing the two lines would decode with
        /// whatever version the object held before.
        /// </summary>
        public VoucherRequest(ProtocolHeader pHeader, byte[] pData)
        {
            MessageVersion = pHeader.ContentVersion;
            CreateObjectByVersion(pData);
        }

        public override void CreateObjectByVersion(byte[] pData)
        {
            VoucherRequestV1 _TmpData;

            // A version outside 1 to 8 matches no case, so no field is decoded and Size keeps its
            // previous value.
            switch (MessageVersion)
            {
                case 1:
                    if (pData != null)
                    {
                        // The fixed structure is read from offset 0, and its size from GetSize()
                        // also marks where the reason text begins.
                        _TmpData = (VoucherRequestV1)StructureMarshal.FromBytes(pData, VoucherRequestV1.GetSize(), typeof(VoucherRequestV1), 0);
                        _issuer = _TmpData.IssuerId;
                        _cardSerialNumber = _TmpData.CrdIntSnr;
                        _appId = _TmpData.ApplicationId;
                        _value = _TmpData.Value;
                        _reasonLength = _TmpData.ReasonLength;
                        // Reason bytes start right after the structure and are decoded as ASCII;
                        // if the offset plus ReasonLength runs past the end of pData,
                        // Encoding.GetString throws ArgumentOutOfRangeException.
                        _reason = System.Text.Encoding.ASCII.GetString(pData, VoucherRequestV1.GetSize(), (int)_TmpData.ReasonLength);
                    }
                    else
                        Structure = new VoucherRequestV1();
                    // Runs for version 1 whether or not data was given; when pData is null, no
                    // fields are decoded and a default VoucherRequestV1 is stored in Structure
                    // instead.
                    Size = VoucherRequestV1.GetSize();
                    break;

                case 2:
                    {
                        // For versions 2 to 8, a null payload leaves every field untouched and
                        // Size is not set.
                        if (pData != null)
                        {
                            // Each case builds its own reader over the whole payload, so reading
                            // always starts at the first byte.
                            ByteStreamReader reader = new ByteStreamReader(pData);
                            // The card serial, application id, issuer, value and reason length are
                            // read in this fixed order in every version from 2 to 8; changing the
                            // order here breaks every later field.
                            _cardSerialNumber = reader.GetUInt64();
                            _appId = reader.GetUInt16();
                            _issuer = reader.GetUInt16();
                            _value = reader.GetInt32();
                            _reasonLength = reader.GetUInt32();
                            // CheckedLength rejects a declared length larger than the whole
                            // payload before it is cast to int, so a uint above int.MaxValue can
                            // never turn into a negative count.
                            _reason = reader.GetString(CheckedLength(_reasonLength, pData));
                            // Arguments are read left to right as year, month, day, hour, minute
                            // and second; an impossible value such as month 0 or 13 makes the
                            // DateTime constructor throw ArgumentOutOfRangeException.
                            _dateTime = new DateTime(reader.GetUInt16(), reader.GetByte(), reader.GetByte(), reader.GetByte(), reader.GetByte(), reader.GetByte());
                        }
                    }
                    break;

                case 3:
                    {
                        if (pData != null)
                        {
                            ByteStreamReader reader = new ByteStreamReader(pData);
                            _cardSerialNumber = reader.GetUInt64();
                            _appId = reader.GetUInt16();
                            _issuer = reader.GetUInt16();
                            _value = reader.GetInt32();
                            _reasonLength = reader.GetUInt32();
                            _reason = reader.GetString(CheckedLength(_reasonLength, pData));
                            _dateTime = new DateTime(reader.GetUInt16(), reader.GetByte(), reader.GetByte(), reader.GetByte(), reader.GetByte(), reader.GetByte());
                            // Version 3 appends a 16-bit length followed by that many characters
                            // of hash text.
                            ushort _length = reader.GetUInt16();
                            HashCode = reader.GetString(_length).TrimEnd();
                        }
                    }
                    break;
                case 4:
                    {
                        if (pData != null)
                        {
                            ByteStreamReader reader = new ByteStreamReader(pData);
                            _cardSerialNumber = reader.GetUInt64();
                            _appId = reader.GetUInt16();
                            _issuer = reader.GetUInt16();
                            _value = reader.GetInt32();
                            _reasonLength = reader.GetUInt32();
                            _reason = reader.GetString(CheckedLength(_reasonLength, pData));
                            _dateTime = new DateTime(reader.GetUInt16(), reader.GetByte(), reader.GetByte(), reader.GetByte(), reader.GetByte(), reader.GetByte());
                            ushort _length = reader.GetUInt16();
                            HashCode = reader.GetString(_length).TrimEnd();
                            // Version 4 adds a single payment mode byte after the hash.
                            PaymentMode = reader.GetByte();
                        }
                    }
                    break;
                case 5:
                    {
                        if (pData != null)
                        {
                            ByteStreamReader reader = new ByteStreamReader(pData);
                            _cardSerialNumber = reader.GetUInt64();
                            _appId = reader.GetUInt16();
                            _issuer = reader.GetUInt16();
                            _value = reader.GetInt32();
                            _reasonLength = reader.GetUInt32();
                            _reason = reader.GetString(CheckedLength(_reasonLength, pData));
                            _dateTime = new DateTime(reader.GetUInt16(), reader.GetByte(), reader.GetByte(), reader.GetByte(), reader.GetByte(), reader.GetByte());
                            ushort _length = reader.GetUInt16();
                            HashCode = reader.GetString(_length).TrimEnd();
                            PaymentMode = reader.GetByte();
                            // Version 5 adds a second length-prefixed string after the payment
                            // mode.
                            ushort _Paymentslength = reader.GetUInt16();
                            TransactionPaymentHashCode = reader.GetString(_Paymentslength).TrimEnd();
                        }
                    }
                    break;
                case 6:
                    {
                        if (pData != null)
                        {
                            ByteStreamReader reader = new ByteStreamReader(pData);
                            _cardSerialNumber = reader.GetUInt64();
                            _appId = reader.GetUInt16();
                            _issuer = reader.GetUInt16();
                            _value = reader.GetInt32();
                            _reasonLength = reader.GetUInt32();
                            _reason = reader.GetString(CheckedLength(_reasonLength, pData));
                            _dateTime = new DateTime(reader.GetUInt16(), reader.GetByte(), reader.GetByte(), reader.GetByte(), reader.GetByte(), reader.GetByte());
                            ushort _hashlength = reader.GetUInt16();
                            HashCode = reader.GetString(_hashlength).TrimEnd();
                            PaymentMode = reader.GetByte();
                            ushort _Paymentslength = reader.GetUInt16();
                            TransactionPaymentHashCode = reader.GetString(_Paymentslength).TrimEnd();
                            // Version 6 adds three single bytes for type, card issuer id and card
                            // code id, then a 32-bit card serial.
                            Type = reader.GetByte();
                            CrdIssId = reader.GetByte();
                            CrdCdId = reader.GetByte();
                            CrdSnr = reader.GetUInt32();
                        }
                    }
                    break;
                case 7:
                    {
                        if (pData != null)
                        {
                            ByteStreamReader reader = new ByteStreamReader(pData);
                            _cardSerialNumber = reader.GetUInt64();
                            _appId = reader.GetUInt16();
                            _issuer = reader.GetUInt16();
                            _value = reader.GetInt32();
                            _reasonLength = reader.GetUInt32();
                            _reason = reader.GetString(CheckedLength(_reasonLength, pData));
                            _dateTime = new DateTime(reader.GetUInt16(), reader.GetByte(), reader.GetByte(), reader.GetByte(), reader.GetByte(), reader.GetByte());
                            ushort _hashlength = reader.GetUInt16();
                            HashCode = reader.GetString(_hashlength).TrimEnd();
                            PaymentMode = reader.GetByte();
                            ushort _Paymentslength = reader.GetUInt16();
                            TransactionPaymentHashCode = reader.GetString(_Paymentslength).TrimEnd();
                            Type = reader.GetByte();
                            CrdIssId = reader.GetByte();
                            CrdCdId = reader.GetByte();
                            CrdSnr = reader.GetUInt32();
                            // Version 7 appends only the product id after the version 6 fields.
                            ProductId = reader.GetUInt16();

                        }
                    }
                    break;
                case 8:
                    {
                        if (pData != null)
                        {
                            ByteStreamReader reader = new ByteStreamReader(pData);
                            _cardSerialNumber = reader.GetUInt64();
                            _appId = reader.GetUInt16();
                            _issuer = reader.GetUInt16();
                            _value = reader.GetInt32();
                            _reasonLength = reader.GetUInt32();
                            _reason = reader.GetString(CheckedLength(_reasonLength, pData));
                            _dateTime = new DateTime(reader.GetUInt16(), reader.GetByte(), reader.GetByte(), reader.GetByte(), reader.GetByte(), reader.GetByte());
                            ushort _hashlength = reader.GetUInt16();
                            HashCode = reader.GetString(_hashlength).TrimEnd();
                            PaymentMode = reader.GetByte();
                            ushort _Paymentslength = reader.GetUInt16();
                            TransactionPaymentHashCode = reader.GetString(_Paymentslength).TrimEnd();
                            Type = reader.GetByte();
                            CrdIssId = reader.GetByte();
                            CrdCdId = reader.GetByte();
                            CrdSnr = reader.GetUInt32();
                            // Version 8 follows the version 6 layout and then reads transaction
                            // payment and transaction id; it does not read a product id, so
                            // ProductId is left unset for this version.
                            TransactionPayment = reader.GetUInt32();
                            TransactionId = reader.GetUInt32();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the length as int when it fits within the buffer, otherwise throws. Example:
        /// with a 30-byte buffer, a length of 25 returns 25, a length of 30 returns 30, and a
        /// length of 40 throws ArgumentOutOfRangeException.
        /// </summary>
        private static int CheckedLength(uint length, byte[] data)
        {
            if (length > (uint)data.Length)
                throw new ArgumentOutOfRangeException("length");
            return (int)length;
        }

        /// <summary>
        /// Rebuilds a VoucherRequestV1 from the current properties for versions 1 to 6 and returns
        /// it boxed as object; versions 7, 8 and any other value return null and leave Size
        /// unchanged.
        /// </summary>
        public override object GetStructure()
        {
            object retValue = null;
            VoucherRequestV1 _tmpVal;
            switch (MessageVersion)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    // Only issuer, application id, card serial and value are copied; the reason,
                    // date, hash codes and the fields added in later versions are not part of the
                    // returned structure.
                    _tmpVal = new VoucherRequestV1();
                    _tmpVal.IssuerId = Issuer;
                    _tmpVal.ApplicationId = AppId;
                    _tmpVal.CrdIntSnr = CardSerialNumber;
                    _tmpVal.Value = Value;
                    // Size is set to the fixed structure size for every version in this group,
                    // even for versions 2 to 6, whose decoded payloads have a different layout.
                    Size = VoucherRequestV1.GetSize();
                    retValue = _tmpVal;
                    break;
            }
            return retValue;
        }
    }
}
