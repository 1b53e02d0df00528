/*
 * Defines the CardDesign table's six columns as shared DataField instances with get-only
 * properties. TableFields groups all six in declaration order, and PKFields holds CD_ID alone.
 * This CD_ID is a separate object from the CD_ID fields declared in the other classes here, even
 * though the column string is the same.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class CardDesignTd
    {
        #region Fields
        static DataField gCD_ID = new DataField("CD_ID");
        static DataField gCD_DESC = new DataField("CD_DESC", DataFieldType.String);
        static DataField gCD_CERTIFICATE = new DataField("CD_CERTIFICATE");
        static DataField gCD_STATUS = new DataField("CD_STATUS", DataFieldType.String);
        static DataField gCD_REGDATE = new DataField("CD_REGDATE", DataFieldType.Date);
        static DataField gCD_REGUSER = new DataField("CD_REGUSER", DataFieldType.String);
        #endregion

        #region Properties
        public static string TableName
        {
            get { return "CardDesign"; }
        }
        public static DataField _CD_ID
        {
            get { return gCD_ID; }
        }
        public static DataField _CD_DESC
        {
            get { return gCD_DESC; }
        }
        public static DataField _CD_CERTIFICATE
        {
            get { return gCD_CERTIFICATE; }
        }
        public static DataField _CD_STATUS
        {
            get { return gCD_STATUS; }
        }
        public static DataField _CD_REGDATE
        {
            get { return gCD_REGDATE; }
        }
        public static DataField _CD_REGUSER
        {
            get { return gCD_REGUSER; }
        }
        #endregion

        #region Lists
        /// <summary>
        /// This list sits below the fields it names, which matters because static initializers run
        /// top to bottom; moved above them, it would fill with nulls.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>() { gCD_ID, gCD_DESC, gCD_CERTIFICATE, gCD_STATUS, gCD_REGDATE, gCD_REGUSER };
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        /// <summary>
        /// Both lists are returned by reference. readonly guards only this field, so items a caller
        /// adds or removes persist for all users.
        /// </summary>
        readonly static List<DataField> _PKFields = new List<DataField>() { gCD_ID };

        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
        #endregion
    }
}
