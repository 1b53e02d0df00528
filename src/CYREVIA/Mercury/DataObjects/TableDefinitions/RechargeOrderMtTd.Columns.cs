/*
 * Describes the RechargeOrdermt table with one shared DataField per column, each created once from
 * its column name and DataFieldType and returned by a public property. The class is declared
 * partial, so any other partial declaration of RechargeOrderMtTd shares these static members.
 * PKFields names a three-column key in the order ROM_TRANID, PRV_ID, ROM_SEQNBR, which differs
 * from the order the columns are declared. SF_ID_ORIG is declared after the key list and is not
 * part of it.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static partial class RechargeOrderMtTd
    {
        public static string TableName
        {
            get
            {
                // The literal ends in lowercase mt, unlike the class name, and TableName returns
                // exactly this string.
                return "RechargeOrdermt";
            }
        }
        /// <summary>
        /// PRV_ID is the second key column here, not the first; see PKFields.
        /// </summary>
        private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Numeric);
        public static DataField _PRV_ID
        {
            get
            {
                return gPRV_ID;
            }
        }
        /// <summary>
        /// Listed first in PKFields, although it is declared after PRV_ID.
        /// </summary>
        private static DataField gROM_TRANID = new DataField("ROM_TRANID", DataFieldType.Numeric);
        public static DataField _ROM_TRANID
        {
            get
            {
                return gROM_TRANID;
            }
        }
        private static DataField gROM_SEQNBR = new DataField("ROM_SEQNBR", DataFieldType.Numeric);
        public static DataField _ROM_SEQNBR
        {
            get
            {
                return gROM_SEQNBR;
            }
        }
        /// <summary>
        /// PTM_TRANNBR and PD_CODE are Numeric and not part of the key.
        /// </summary>
        private static DataField gPTM_TRANNBR = new DataField("PTM_TRANNBR", DataFieldType.Numeric);
        public static DataField _PTM_TRANNBR
        {
            get
            {
                return gPTM_TRANNBR;
            }
        }
        private static DataField gPD_CODE = new DataField("PD_CODE", DataFieldType.Numeric);
        public static DataField _PD_CODE
        {
            get
            {
                return gPD_CODE;
            }
        }
        /// <summary>
        /// One of seven DateTime columns: ROM_DATE, the three ROM_REMOTEORDERDATE columns,
        /// ROM_MEMODATE, ROM_EXPDATE and ROM_REGDATE.
        /// </summary>
        private static DataField gROM_DATE = new DataField("ROM_DATE", DataFieldType.DateTime);
        public static DataField _ROM_DATE
        {
            get
            {
                return gROM_DATE;
            }
        }
        private static DataField gROM_RECEIPTNBR = new DataField("ROM_RECEIPTNBR", DataFieldType.Numeric);
        public static DataField _ROM_RECEIPTNBR
        {
            get
            {
                return gROM_RECEIPTNBR;
            }
        }
        private static DataField gROM_REMOTEORDERID = new DataField("ROM_REMOTEORDERID", DataFieldType.Numeric);
        public static DataField _ROM_REMOTEORDERID
        {
            get
            {
                return gROM_REMOTEORDERID;
            }
        }
        /// <summary>
        /// Shares its stem with the _INITIAL and _FINAL columns declared lower down. Each of the
        /// three is its own descriptor with its own column name string.
        /// </summary>
        private static DataField gROM_REMOTEORDERDATE = new DataField("ROM_REMOTEORDERDATE", DataFieldType.DateTime);
        public static DataField _ROM_REMOTEORDERDATE
        {
            get
            {
                return gROM_REMOTEORDERDATE;
            }
        }
        private static DataField gROM_MEMODATE = new DataField("ROM_MEMODATE", DataFieldType.DateTime);
        public static DataField _ROM_MEMODATE
        {
            get
            {
                return gROM_MEMODATE;
            }
        }
        private static DataField gROM_EXPDATE = new DataField("ROM_EXPDATE", DataFieldType.DateTime);
        public static DataField _ROM_EXPDATE
        {
            get
            {
                return gROM_EXPDATE;
            }
        }
        /// <summary>
        /// ROM_RECSTAT and ROM_STATUS are two separate String columns, and ROM_FEEDBACK, between
        /// them, is Numeric.
        /// </summary>
        private static DataField gROM_RECSTAT = new DataField("ROM_RECSTAT", DataFieldType.String);
        public static DataField _ROM_RECSTAT
        {
            get
            {
                return gROM_RECSTAT;
            }
        }
        private static DataField gROM_FEEDBACK = new DataField("ROM_FEEDBACK", DataFieldType.Numeric);
        public static DataField _ROM_FEEDBACK
        {
            get
            {
                return gROM_FEEDBACK;
            }
        }
        private static DataField gROM_STATUS = new DataField("ROM_STATUS", DataFieldType.String);
        public static DataField _ROM_STATUS
        {
            get
            {
                return gROM_STATUS;
            }
        }
        private static DataField gROM_REGDATE = new DataField("ROM_REGDATE", DataFieldType.DateTime);
        public static DataField _ROM_REGDATE
        {
            get
            {
                return gROM_REGDATE;
            }
        }
        private static DataField gROM_REGUSER = new DataField("ROM_REGUSER", DataFieldType.String);
        public static DataField _ROM_REGUSER
        {
            get
            {
                return gROM_REGUSER;
            }
        }
        private static DataField gROM_TYPE = new DataField("ROM_TYPE", DataFieldType.String);
        public static DataField _ROM_TYPE
        {
            get
            {
                return gROM_TYPE;
            }
        }
        /// <summary>
        /// PRV_ID_SRV is a column of its own, distinct from PRV_ID. Unlike PRV_ID, it is not in the
        /// key.
        /// </summary>
        private static DataField gPRV_ID_SRV = new DataField("PRV_ID_SRV", DataFieldType.Numeric);
        public static DataField _PRV_ID_SRV
        {
            get
            {
                return gPRV_ID_SRV;
            }
        }
        private static DataField gROM_ADMINTAX = new DataField("ROM_ADMINTAX", DataFieldType.Numeric);
        public static DataField _ROM_ADMINTAX
        {
            get
            {
                return gROM_ADMINTAX;
            }
        }
        /// <summary>
        /// COM_ID and COM_SEQNBR are Numeric and stand outside this table's key, which uses
        /// ROM_SEQNBR instead.
        /// </summary>
        private static DataField gCOM_ID = new DataField("COM_ID", DataFieldType.Numeric);
        public static DataField _COM_ID
        {
            get
            {
                return gCOM_ID;
            }
        }
        private static DataField gCOM_SEQNBR = new DataField("COM_SEQNBR", DataFieldType.Numeric);
        public static DataField _COM_SEQNBR
        {
            get
            {
                return gCOM_SEQNBR;
            }
        }
        private static DataField gROPT_ID = new DataField("ROPT_ID", DataFieldType.Numeric);
        public static DataField _ROPT_ID
        {
            get
            {
                return gROPT_ID;
            }
        }
        private static DataField gRVG_ID = new DataField("RVG_ID", DataFieldType.Numeric);
        public static DataField _RVG_ID
        {
            get
            {
                return gRVG_ID;
            }
        }
        /// <summary>
        /// Like ROM_REMOTEORDERDATE, both _INITIAL and _FINAL are declared DateTime.
        /// </summary>
        private static DataField gROM_REMOTEORDERDATE_INITIAL = new DataField("ROM_REMOTEORDERDATE_INITIAL", DataFieldType.DateTime);
        public static DataField _ROM_REMOTEORDERDATE_INITIAL
        {
            get
            {
                return gROM_REMOTEORDERDATE_INITIAL;
            }
        }
        private static DataField gROM_REMOTEORDERDATE_FINAL = new DataField("ROM_REMOTEORDERDATE_FINAL", DataFieldType.DateTime);
        public static DataField _ROM_REMOTEORDERDATE_FINAL
        {
            get
            {
                return gROM_REMOTEORDERDATE_FINAL;
            }
        }
        /// <summary>
        /// Static initializers run in textual order within this declaration, so gROM_TRANID,
        /// gPRV_ID and gROM_SEQNBR must stay above this line or the list would hold nulls. Across
        /// partial declarations of a class, initializer order is unspecified, so the fields used
        /// here should stay in this same declaration. The key order is fixed by this initializer,
        /// and every caller receives the same List object.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField> { gROM_TRANID, gPRV_ID, gROM_SEQNBR };
        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }
        /// <summary>
        /// Declared after PKFields; the key list does not reference it, so its position causes no
        /// null entry.
        /// </summary>
        private static DataField gSF_ID_ORIG = new DataField("SF_ID_ORIG", DataFieldType.Numeric);
        public static DataField _SF_ID_ORIG
        {
            get
            {
                return gSF_ID_ORIG;
            }
        }
    }
}
