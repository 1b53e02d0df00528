/*
 * Defines the CardOrderDt table with thirteen column definitions, one property for each, a
 * SequenceName and a two-column primary key. The fields are static readonly, so unlike the fields
 * in several sibling classes they cannot be reassigned once the type initializer has run. The key
 * list is built from the same instances the properties return.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class CardOrderDtTd
    {
        #region Field

        static readonly DataField gCOM_ID = new DataField("COM_ID");
        static readonly DataField gCOD_SEQNBR = new DataField("COD_SEQNBR");
        static readonly DataField gRI_ID = new DataField("RI_ID");
        static readonly DataField gCOD_VALUE = new DataField("COD_VALUE");
        static readonly DataField gCTE_ID = new DataField("CTE_ID");
        static readonly DataField gCD_ID = new DataField("CD_ID");
        static readonly DataField gUT_ID = new DataField("UT_ID");
        /// <summary>
        /// COMGRP_ID is an ordinary column in this table, while in CardOrderMtGroupTd the same
        /// column name is the whole primary key.
        /// </summary>
        static readonly DataField gCOMGRP_ID = new DataField("COMGRP_ID");
        static readonly DataField gISS_ID = new DataField("ISS_ID");
        static readonly DataField gCRD_SNR = new DataField("CRD_SNR");
        static readonly DataField gCOD_STATUS = new DataField("COD_STATUS", DataFieldType.String);
        static readonly DataField gCOD_REGDATE = new DataField("COD_REGDATE", DataFieldType.Date);
        static readonly DataField gCOD_REGUSER = new DataField("COD_REGUSER", DataFieldType.String);

        #endregion Field

        #region Sequences

        /// <summary>
        /// Returns the text COMGRP_ID, the same string as the COMGRP_ID column name, rather than
        /// anything built from this table's own key columns COM_ID and COD_SEQNBR.
        /// </summary>
        public static string SequenceName
        {
            get { return "COMGRP_ID"; }
        }
        #endregion

        #region Properties        
        public static string TableName
        {
            get { return "CardOrderDt"; }
        }

        public static DataField _COM_ID
        {
            get { return gCOM_ID; }
        }

        public static DataField _COD_SEQNBR
        {
            get { return gCOD_SEQNBR; }
        }

        public static DataField _RI_ID
        {
            get { return gRI_ID; }
        }

        public static DataField _COD_VALUE
        {
            get { return gCOD_VALUE; }
        }

        public static DataField _CTE_ID
        {
            get { return gCTE_ID; }
        }

        public static DataField _CD_ID
        {
            get { return gCD_ID; }
        }

        public static DataField _UT_ID
        {
            get { return gUT_ID; }
        }

        public static DataField _COMGRP_ID
        {
            get { return gCOMGRP_ID; }
        }

        public static DataField _ISS_ID
        {
            get { return gISS_ID; }
        }

        public static DataField _CRD_SNR
        {
            get { return gCRD_SNR; }
        }
        
        public static DataField _COD_STATUS
        {
            get { return gCOD_STATUS; }
        }
        
        public static DataField _COD_REGDATE
        {
            get { return gCOD_REGDATE; }
        }
        
        public static DataField _COD_REGUSER
        {
            get { return gCOD_REGUSER; }
        }

        #endregion Properties

        #region Lists

        /// <summary>
        /// Order matters to any code that pairs key values by position: COM_ID comes first, then
        /// COD_SEQNBR. For example, a row with COM_ID 10 and COD_SEQNBR 3 is keyed by the pair (10,
        /// 3). Both entries are the objects returned by _COM_ID and _COD_SEQNBR.
        /// </summary>
        private readonly static List<DataField> _PKFields = new List<DataField>() { gCOM_ID, gCOD_SEQNBR };
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

        #endregion Lists
    }
}
