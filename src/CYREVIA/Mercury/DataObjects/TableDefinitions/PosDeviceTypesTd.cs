/*
 * Describes the Pos_DeviceTypes table as static metadata: its name, five DataField columns, the
 * sequence name and the lists of all columns and of key columns. It exposes no table alias. The
 * key is the single column PDT_ID, and the sequence property returns that same name, so the
 * sequence and the key column share one name.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class PosDeviceTypesTd
    {
         #region ALL        
        public static string TableName
        {
            get
            {
                return "Pos_DeviceTypes";
            }
        }

        #endregion

       #region FIELDS

        /// <summary>
        /// Each field is built once by the static initializer and then returned by its property, so
        /// the same object is handed out everywhere.
        /// </summary>
        private static DataField gPDT_ID = new DataField("PDT_ID", DataFieldType.Number);
        public static DataField _PDT_ID { get { return gPDT_ID; } }

        private static DataField gPDT_DESC = new DataField("PDT_DESC", DataFieldType.Varchar);
        public static DataField _PDT_DESC { get { return gPDT_DESC; } }

        private static DataField gPDT_STATUS = new DataField("PDT_STATUS", DataFieldType.Varchar);
        public static DataField _PDT_STATUS { get { return gPDT_STATUS; } }

        private static DataField gPDT_REGDATE = new DataField("PDT_REGDATE", DataFieldType.Date);
        public static DataField _PDT_REGDATE { get { return gPDT_REGDATE; } }

        private static DataField gPDT_REGUSER = new DataField("PDT_REGUSER", DataFieldType.Varchar);
        public static DataField _PDT_REGUSER { get { return gPDT_REGUSER; } }

       #endregion

        #region NEXTCODES

        public static string SequenceName
        {
            get { return "PDT_ID"; }
        }

        #endregion NEXTCODES        

        #region SCHEMA
        //Lista de campos de la tabla
        static private List<DataField> gTableFields = new List<DataField>
        {
                gPDT_ID,
                gPDT_DESC,
                gPDT_STATUS,
                gPDT_REGDATE,
                gPDT_REGUSER                             
        };

        /// <summary>
        /// Lists the five columns in declaration order, with the key column first.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        #endregion

        #region PK

        /// <summary>
        /// Written after the field initializers because static initializers run in text order;
        /// placed above them, it would collect null entries.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
    {
            gPDT_ID
        };
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

        #endregion 
    }
}
