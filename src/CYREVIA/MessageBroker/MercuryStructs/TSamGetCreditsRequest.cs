/*
 * Holds the fields of a SAM get-credits request and converts them to and from the
 * SamGetCreditRequest_V1 layout. GetSamCreditRequest unpacks incoming bytes through
 * StructureMarshal.FromBytes and copies each struct field into the matching property. The
 * Structure getter goes the other way: each time it is read, it builds a new version 1 struct from
 * the current property values. Version chooses the layout used for that rebuild. Size records that
 * layout's byte length, and GetSize returns it narrowed to a byte.
 */
using CYREVIA.MessageBroker.CoreCommon;
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace CYREVIA.MessageBroker.MercuryStructs
{
    public class TSamGetCreditsRequest
    {
        #region fields
        private RechargeType _rechargeType;
        private UInt16 _issuerID;
        private DeviceTypes _deviceType;
        private UInt32 _equipmentSerialNumber;
        private UInt16 _transportProviderId;
        private byte _depotId;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        private byte[] _samCSN;
        private UInt32 _releaseDate;
        private UInt32 _expireDate;
        private Int32 _amount;
        private UInt16 _purseId;
        private UInt32 _lastTransaction;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 56)]
        private byte[] _purseData;
        private Object _structure;
        private Int32 _size;
        private Int32 _version;
        #endregion
        #region properties
        public RechargeType RechargeType
        {
            get { return _rechargeType; }
            set { _rechargeType = value; }
        }
        public UInt16 IssuerID
        {
            get { return _issuerID; }
            set { _issuerID = value; }
        }
        public DeviceTypes DeviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }
        public UInt32 EquipmentSerialNumber
        {
            get { return _equipmentSerialNumber; }
            set { _equipmentSerialNumber = value; }
        }
        public UInt16 TransportProviderId
        {
            get { return _transportProviderId; }
            set { _transportProviderId = value; }
        }
        public byte DepotId
        {
            get { return _depotId; }
            set { _depotId = value; }
        }
        public byte[] SamCSN
        {
            get { return _samCSN; }
            set { _samCSN = value; }
        }
        public UInt32 ReleaseDate
        {
            get { return _releaseDate; }
            set { _releaseDate = value; }
        }
        public UInt32 ExpireDate
        {
            get { return _expireDate; }
            set { _expireDate = value; }
        }
        public Int32 Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }
        public UInt16 PurseId
        {
            get { return _purseId; }
            set { _purseId = value; }
        }
        public UInt32 LastTransaction
        {
            get { return _lastTransaction; }
            set { _lastTransaction = value; }
        }
        public byte[] PurseData
        {
            get { return _purseData; }
            set { _purseData = value; }
        }
        /// <summary>
        /// Reading does not return a stored object; it rebuilds a struct from the current
        /// properties through GetStructure, so any property change made after parsing appears on
        /// the next read.
        /// </summary>
        public Object Structure
        {
            get { return this.GetStructure(); }
            set { _structure = value; }
        }
        public Int32 Size
        {
            get { return _size; }
            set { _size = value; }
        }
        public Int32 Version
        {
            get { return _version; }
            set { _version = value; }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Starts at version 1 with Size taken from the V1 layout, so Structure can be read at once
        /// and yields a struct holding default field values.
        /// </summary>
        public TSamGetCreditsRequest()
        {
            this.Size = SamGetCreditRequest_V1.GetSize();
            this.Version = 1;
        }
        public TSamGetCreditsRequest(byte[] pData)
        {
            // All parsing, including the null and wrong-length cases, is handled by
            // GetSamCreditRequest.
            this.GetSamCreditRequest(pData);
        }
        #endregion
        public void GetSamCreditRequest(byte[] pData)
        {

            SamGetCreditRequest_V1 struc;
            Int32 count = pData != null ? pData.Length : 0;

            // A non-null buffer whose length is not 93 returns here before anything is set,
            // leaving Size and Version at 0, so reading Structure afterwards yields null.
            if (pData != null && count != 93)
                return;

            if (pData != null)
            {
                // The buffer is reinterpreted with the V1 layout's size, and each struct field is
                // then copied into its property below.
                struc = (SamGetCreditRequest_V1)StructureMarshal.FromBytes(pData, SamGetCreditRequest_V1.GetSize(), typeof(SamGetCreditRequest_V1));

                this.EquipmentSerialNumber = struc.EquipmentSerialNumber;
                this.SamCSN = struc.SamCSN;
                this.Amount = struc.Amount;
                this.IssuerID = struc.IssuerID;                
                this.LastTransaction = struc.LastTransaction;
                this.PurseData = struc.PurseData;
                this.DepotId = struc.DepotId;
                // Enum.Parse reads the raw byte's decimal text as a numeric value, so a byte of 3
                // becomes the member whose value is 3; a number with no named member still parses
                // without error.
                this.DeviceType = (DeviceTypes)Enum.Parse(typeof(DeviceTypes), struc.DeviceType.ToString());
                this.RechargeType = (RechargeType)Enum.Parse(typeof(RechargeType), struc.RechargeType.ToString());
                this.ExpireDate = struc.ExpireDate;
                this.ReleaseDate = struc.ReleaseDate;
                this.TransportProviderId = struc.TransportProviderId;                
                this.PurseId = struc.PurseId;                
                this.Structure = struc;                
            }
            else
                this.Structure = new SamGetCreditRequest_V1();

            this.Size = SamGetCreditRequest_V1.GetSize();
            this.Version = 1;            
            return;
        }
        private Object GetStructure()
        {
            Object struc;
            SamGetCreditRequest_V1 vStruct;
            struc = null;


            // Only version 1 has a mapping; any other Version makes this method, and so the
            // Structure property, return null.
            switch (this.Version)
            {
                case 1:
                    vStruct = new SamGetCreditRequest_V1();

                    vStruct.EquipmentSerialNumber = this.EquipmentSerialNumber;;
                    vStruct.SamCSN = this.SamCSN;
                    vStruct.Amount = this.Amount;
                    vStruct.IssuerID = this.IssuerID;                    
                    vStruct.LastTransaction = this.LastTransaction;
                    vStruct.PurseData = this.PurseData;
                    vStruct.DepotId = this.DepotId;
                    // Convert.ToByte throws OverflowException if the enum's numeric value lies
                    // outside 0 to 255.
                    vStruct.DeviceType = Convert.ToByte(this.DeviceType);
                    vStruct.ExpireDate = this.ExpireDate;
                    vStruct.ReleaseDate = this.ReleaseDate;
                    vStruct.TransportProviderId = this.TransportProviderId;                    
                    vStruct.PurseId = this.PurseId;
                    vStruct.RechargeType = Convert.ToByte(this.RechargeType);
                    // Size is refreshed from the layout on every read, so it matches the struct
                    // that was just built.
                    this.Size = SamGetCreditRequest_V1.GetSize();                    
                    struc = vStruct;
                    break;
                default:
                    break;
            }//switch

            return struc;
        }

        public byte GetSize()
        {
            // Convert.ToByte throws OverflowException when Size is above 255 or negative; after a
            // rejected buffer, Size is 0 here.
            return Convert.ToByte(this.Size);
        }
    }//class
}
