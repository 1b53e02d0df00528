/*
 * Holds purse card movement records as read-only objects and provides two helpers for working with
 * lists of them. PurseCard takes its values through one of four constructors, each adding
 * parameters to the one before, and exposes them only through getters. SortPurseCard orders cards
 * by DATE. FindPurseCard holds search criteria that are set through its properties and then tested
 * against each card.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Globalization;

namespace CYREVIA.Mercury.Library.Class
{
    public class PurseCard
    {
        /// <summary>
        /// The shorter constructors leave these fields at zero, so a card built with the
        /// nine-argument constructor reports PRV_ID, ROM_TRANID, ROM_SEQNBR and ROD_SEQNBR as 0.
        /// </summary>
        private decimal _PRV_ID = 0;      
        private decimal _ROM_TRANID = 0;
        private decimal _ROM_SEQNBR = 0;
        private decimal _ROD_SEQNBR = 0;

        /// <summary>
        /// Every constructor sets these seven values, and none of them has a setter, so they do not
        /// change after construction.
        /// </summary>
        private decimal _VALUE, _APP_ID_ORIG, _ISS_ID_ORIG, _APP_ID_DEST, _ISS_ID_DEST, _TSN, _CRS_ID;

        public decimal APP_ID_ORIG { get { return this._APP_ID_ORIG; } }
        public decimal ISS_ID_ORIG { get { return this._ISS_ID_ORIG; } }
        public decimal APP_ID_DEST { get { return this._APP_ID_DEST; } }
        public decimal ISS_ID_DEST { get { return this._ISS_ID_DEST; } }
        public decimal TSN { get { return this._TSN; } }
        public decimal VALUE { get { return this._VALUE; } }
        public decimal CRS_ID { get { return this._CRS_ID; } }
        public decimal PRV_ID { get { return this._PRV_ID; } }
        public decimal ROM_TRANID { get { return this._ROM_TRANID; } }
        public decimal ROM_SEQNBR { get { return this._ROM_SEQNBR; } }
        public decimal ROD_SEQNBR { get { return this._ROD_SEQNBR; } }

        /// <summary>
        /// Only the two longest constructors set _EXPDATE; otherwise it stays default(DateTime),
        /// which is DateTime.MinValue.
        /// </summary>
        private DateTime _DATE, _EXPDATE;
        public DateTime DATE { get { return this._DATE; } }
        public DateTime EXPDATE { get { return this._EXPDATE; } }

        private PurseType _PURSE;
        private int _RDT_ID;
        public PurseType PURSE { get { return this._PURSE; } }
        public int RDT_ID { get { return this._RDT_ID; } }

        /// <summary>
        /// This constructor and the next two assign RDT_ID the value 0; only the fifteen-argument
        /// constructor takes a different value from the caller.
        /// </summary>
        public PurseCard(PurseType pPurse, decimal pValue, DateTime pDate, decimal pApp_id_orig, decimal pIss_id_orig, decimal pApp_id_dest, decimal pIss_id_dest, decimal pTsn, decimal pCrs_id)
        {
            this._PURSE = pPurse;
            this._VALUE = pValue;
            this._DATE = pDate;
            this._APP_ID_ORIG = pApp_id_orig;
            this._ISS_ID_ORIG = pIss_id_orig;
            this._APP_ID_DEST = pApp_id_dest;
            this._ISS_ID_DEST = pIss_id_dest;
            this._TSN = pTsn;
            this._CRS_ID = pCrs_id;
            this._RDT_ID = 0;
        }

        /// <summary>
        /// Adds PRV_ID and the ROM and ROD identifiers to the base values, while EXPDATE still
        /// stays at its default.
        /// </summary>
        public PurseCard(PurseType pPurse, decimal pValue, DateTime pDate, decimal pApp_id_orig, decimal pIss_id_orig, decimal pApp_id_dest, decimal pIss_id_dest, decimal pTsn, decimal pCrs_id,decimal pPrv_id,decimal pRom_Tranid,decimal pRom_Seqnbr, decimal pRod_Seqnbr)
        {
            this._PURSE = pPurse;
            this._VALUE = pValue;
            this._DATE = pDate;
            this._APP_ID_ORIG = pApp_id_orig;
            this._ISS_ID_ORIG = pIss_id_orig;
            this._APP_ID_DEST = pApp_id_dest;
            this._ISS_ID_DEST = pIss_id_dest;
            this._TSN = pTsn;
            this._CRS_ID = pCrs_id;

            this._PRV_ID = pPrv_id;
            this._ROM_TRANID = pRom_Tranid;
            this._ROM_SEQNBR = pRom_Seqnbr;
            this._ROD_SEQNBR = pRod_Seqnbr;

            this._RDT_ID = 0;
        }

        /// <summary>
        /// Same as the previous constructor plus EXPDATE, with RDT_ID still fixed at 0.
        /// </summary>
        public PurseCard(PurseType pPurse, decimal pValue, DateTime pDate, decimal pApp_id_orig, decimal pIss_id_orig, decimal pApp_id_dest, decimal pIss_id_dest, decimal pTsn, decimal pCrs_id, decimal pPrv_id, decimal pRom_Tranid, decimal pRom_Seqnbr, decimal pRod_Seqnbr,DateTime pExpDate)
        {
            this._PURSE = pPurse;
            this._VALUE = pValue;
            this._DATE = pDate;
            this._APP_ID_ORIG = pApp_id_orig;
            this._ISS_ID_ORIG = pIss_id_orig;
            this._APP_ID_DEST = pApp_id_dest;
            this._ISS_ID_DEST = pIss_id_dest;
            this._TSN = pTsn;
            this._CRS_ID = pCrs_id;

            this._PRV_ID = pPrv_id;
            this._ROM_TRANID = pRom_Tranid;
            this._ROM_SEQNBR = pRom_Seqnbr;
            this._ROD_SEQNBR = pRod_Seqnbr;
            this._EXPDATE = pExpDate;
            this._RDT_ID = 0;
        }

        /// <summary>
        /// The only constructor that sets RDT_ID from the caller; all other fields are set as in
        /// the fourteen-argument form.
        /// </summary>
        public PurseCard(PurseType pPurse, decimal pValue, DateTime pDate, decimal pApp_id_orig, decimal pIss_id_orig, decimal pApp_id_dest, decimal pIss_id_dest, decimal pTsn, decimal pCrs_id, decimal pPrv_id, decimal pRom_Tranid, decimal pRom_Seqnbr, decimal pRod_Seqnbr, DateTime pExpDate,int pRdt_Id)
        {
            this._PURSE = pPurse;
            this._VALUE = pValue;
            this._DATE = pDate;
            this._APP_ID_ORIG = pApp_id_orig;
            this._ISS_ID_ORIG = pIss_id_orig;
            this._APP_ID_DEST = pApp_id_dest;
            this._ISS_ID_DEST = pIss_id_dest;
            this._TSN = pTsn;
            this._CRS_ID = pCrs_id;

            this._PRV_ID = pPrv_id;
            this._ROM_TRANID = pRom_Tranid;
            this._ROM_SEQNBR = pRom_Seqnbr;
            this._ROD_SEQNBR = pRod_Seqnbr;
            this._EXPDATE = pExpDate;
            this._RDT_ID = pRdt_Id;
        }
    }

    public class SortPurseCard
    {
        /// <summary>
        /// Orders cards by ascending DATE and fits Comparison&lt;PurseCard&gt;, so it can be passed
        /// to List&lt;PurseCard&gt;.Sort. A null first argument returns -1 and a null second
        /// argument returns 1; when both are null, the first check wins and -1 is returned. For
        /// example, a card dated one day earlier than another gives -1 and is placed first, and
        /// equal dates give 0.
        /// </summary>
        public static int DateCompare(PurseCard pCard1, PurseCard pCard2)
        {
            if (pCard1 == null)
                return -1;
            else if (pCard2 == null)
                return 1;
            else if (pCard1.DATE == pCard2.DATE)
                return 0;
            else if (pCard1.DATE > pCard2.DATE)
                return 1;
            else
                return -1;
        }
    }

    public class FindPurseCard
    {
        /// <summary>
        /// These fields hold the search criteria; _CRS_ID has a property but CardValues does not
        /// read it.
        /// </summary>
        private decimal _CRS_ID, _AppID, _ISS_ID;
        private PurseType _PurseType;

        public decimal AppID
        {
            get { return _AppID; }
            set { _AppID = value; }
        }

        public decimal ISS_ID
        {
            get { return _ISS_ID; }
            set { _ISS_ID = value; }
        }

        public decimal CRS_ID
        {
            get { return _CRS_ID; }
            set { _CRS_ID = value; }
        }

        public PurseType PurseType
        {
            get { return _PurseType; }
            set { _PurseType = value; }
        }

        /// <summary>
        /// Fits Predicate&lt;PurseCard&gt;, so it can be passed to List.Find or FindAll once the
        /// criteria are set. A card matches only when its origin app id, origin issuer id and purse
        /// type all equal the criteria; destination ids and CRS_ID are ignored. A null card throws
        /// NullReferenceException.
        /// </summary>
        public bool CardValues(PurseCard pPursecard)
        {
            return (pPursecard.APP_ID_ORIG == AppID &&
                                pPursecard.ISS_ID_ORIG == ISS_ID &&
                                pPursecard.PURSE == this.PurseType);
        }
    }
}
