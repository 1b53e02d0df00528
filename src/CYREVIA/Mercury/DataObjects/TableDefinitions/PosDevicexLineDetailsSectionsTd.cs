/*
 * Describes the Pos_devicexlineDetailsSections table, whose rows are keyed by their own PDLDS_ID,
 * named after the sequence of the same name. Each row ties a PDLD_ID and an LDR_ID together with a
 * section number, a status and a registration stamp. The primary key is the single PDLDS_ID
 * column, while PDLD_ID and LDR_ID form the foreign key list. TableFields lists the seven columns
 * alphabetically by name rather than in declaration order.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class PosDevicexLineDetailsSectionsTd
    {
        #region ALL
        public static string TableName
        {
            get
            {
                return "Pos_devicexlineDetailsSections";
            }
        }

        #endregion

        #region FIELDS

        private static DataField gPDLDS_ID = new DataField("PDLDS_ID", DataFieldType.Number);
        public static DataField _PDLDS_ID { get { return gPDLDS_ID; } }

        /// <summary>
        /// PDLD_ID matches the key column name of the Pos_deviceXLineDetails definition, and it is
        /// the first entry of the foreign key list here.
        /// </summary>
        private static DataField gPDLD_ID = new DataField("PDLD_ID", DataFieldType.Number);
        public static DataField _PDLD_ID { get { return gPDLD_ID; } }

        private static DataField gPDLDS_SECTIONNBR = new DataField("PDLDS_SECTIONNBR", DataFieldType.Number);
        public static DataField _PDLDS_SECTIONNBR { get { return gPDLDS_SECTIONNBR; } }

        private static DataField gLDR_ID = new DataField("LDR_ID", DataFieldType.Number);
        public static DataField _LDR_ID { get { return gLDR_ID; } }

        private static DataField gPDLDS_STATUS = new DataField("PDLDS_STATUS", DataFieldType.Varchar);
        public static DataField _PDLDS_STATUS { get { return gPDLDS_STATUS; } }

        private static DataField gPDLDS_REGDATE = new DataField("PDLDS_REGDATE", DataFieldType.Date);
        public static DataField _PDLDS_REGDATE { get { return gPDLDS_REGDATE; } }

        private static DataField gPDLDS_REGUSER = new DataField("PDLDS_REGUSER", DataFieldType.Varchar);
        public static DataField _PDLDS_REGUSER { get { return gPDLDS_REGUSER; } }
        #endregion

        #region NEXTCODES

        public static string SequenceName
        {
            get { return "PDLDS_ID"; }
        }

        #endregion NEXTCODES

        #region SCHEMA
        //Lista de campos de la tabla
        static private List<DataField> gTableFields = new List<DataField>
        {
                gLDR_ID,
                gPDLD_ID,
                gPDLDS_ID,
                gPDLDS_REGDATE,
                gPDLDS_REGUSER,
                gPDLDS_SECTIONNBR,
                gPDLDS_STATUS
        };

        /// <summary>
        /// Entries are sorted by column name, so LDR_ID comes first and the key column PDLDS_ID
        /// third; anything that reads columns by position from this list gets that order.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        #endregion

        #region PK

        /// <summary>
        /// Declared after the fields it names, since static initializers run in text order.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
                gPDLDS_ID
        };
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

        #endregion

        #region FK

        /// <summary>
        /// Holds PDLD_ID before LDR_ID, the reverse of their order in TableFields.
        /// </summary>
        private static readonly List<DataField> _FKFields = new List<DataField>
        {
                gPDLD_ID,
                gLDR_ID

        };

        public static List<DataField> FKFields
        {
            get { return _FKFields; }
        }

        #endregion FK

    }
}
