/*
 * Defines the CardOrderMtGroups table with thirteen static readonly column definitions, a get-only
 * property for each, and a primary key made of COMGRP_ID alone. Only three columns name a type:
 * COMGRP_REGDATE is Date, and COMGRP_REGUSER and COMGRP_STATUS are String. The key list is built
 * from the same instances the properties return.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class CardOrderMtGroupTd
    {
        #region Field

        static readonly DataField gCOMGRP_ID = new DataField("COMGRP_ID");
        /// <summary>
        /// The quantity and amount columns, like COMGRP_CARDVALUE below, use the default DataField
        /// type.
        /// </summary>
        static readonly DataField gCOMGRP_QUANTITY = new DataField("COMGRP_QUANTITY");
        static readonly DataField gCOMGRP_RECHARGEAMOUNT = new DataField("COMGRP_RECHARGEAMOUNT");
        static readonly DataField gCOMGRP_REGDATE = new DataField("COMGRP_REGDATE", DataFieldType.Date);
        static readonly DataField gCOMGRP_REGUSER = new DataField("COMGRP_REGUSER", DataFieldType.String);
        static readonly DataField gCOMGRP_STATUS = new DataField("COMGRP_STATUS", DataFieldType.String);
        /// <summary>
        /// PRV_ID and PRVGRP_SEQNBR are plain columns; neither is in the key list.
        /// </summary>
        static readonly DataField gPRV_ID = new DataField("PRV_ID");
        static readonly DataField gPRVGRP_SEQNBR = new DataField("PRVGRP_SEQNBR");
        /// <summary>
        /// COM_ID, CD_ID, UT_ID and CTE_ID share column names with CardOrderDtTd's fields but are
        /// separate objects.
        /// </summary>
        static readonly DataField gCOM_ID = new DataField("COM_ID");
        static readonly DataField gCOMGRP_CARDVALUE = new DataField("COMGRP_CARDVALUE");
        static readonly DataField gCD_ID = new DataField("CD_ID");
        static readonly DataField gUT_ID = new DataField("UT_ID");
        static readonly DataField gCTE_ID = new DataField("CTE_ID");

        #endregion Field

        #region Properties        
        public static string TableName
        {
            // The returned table name ends in CardOrderMtGroups, with a trailing s that the class
            // name lacks. Only this string reaches callers.
            get { return "CardOrderMtGroups"; }
        }

        public static DataField _COMGRP_ID
        {
            get { return gCOMGRP_ID; }
        }

        public static DataField _COMGRP_QUANTITY
        {
            get { return gCOMGRP_QUANTITY; }
        }

        public static DataField _COMGRP_RECHARGEAMOUNT
        {
            get { return gCOMGRP_RECHARGEAMOUNT; }
        }

        public static DataField _COMGRP_REGDATE
        {
            get { return gCOMGRP_REGDATE; }
        }

        public static DataField _COMGRP_REGUSER
        {
            get { return gCOMGRP_REGUSER; }
        }

        public static DataField _COMGRP_STATUS
        {
            get { return gCOMGRP_STATUS; }
        }

        public static DataField _PRV_ID
        {
            get { return gPRV_ID; }
        }

        public static DataField _PRVGRP_SEQNBR
        {
            get { return gPRVGRP_SEQNBR; }
        }

        public static DataField _COM_ID
        {
            get { return gCOM_ID; }
        }

        public static DataField _COMGRP_CARDVALUE
        {
            get { return gCOMGRP_CARDVALUE; }
        }

        public static DataField _CD_ID
        {
            get { return gCD_ID; }
        }

        public static DataField _UT_ID
        {
            get { return gUT_ID; }
        }

        public static DataField _CTE_ID
        {
            get { return gCTE_ID; }
        }

        #endregion Properties

        #region Lists

        /// <summary>
        /// COMGRP_ID alone forms the key. The same text is what CardOrderDtTd.SequenceName returns,
        /// and CardOrderDtTd carries COMGRP_ID as a non-key column.
        /// </summary>
        private readonly static List<DataField> _PKFields = new List<DataField>() { gCOMGRP_ID };
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

        #endregion Lists
    }
}
