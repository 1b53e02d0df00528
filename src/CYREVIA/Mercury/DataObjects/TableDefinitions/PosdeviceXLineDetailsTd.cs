/*
 * Describes Pos_deviceXLineDetails, whose rows are keyed by PDLD_ID, the name also used for the
 * sequence, and link a PD_CODE to an LD_ID with a status and a registration stamp. PDLD_ID alone
 * is the primary key, while PD_CODE and LD_ID are listed as foreign keys. The PDLD_ID column name
 * reappears as a foreign key in the Pos_devicexlineDetailsSections definition, and LD_ID also
 * appears in LINESECTIONS and VALIDATIONPOINT.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class PosdeviceXLineDetailsTd
    {
        #region ALL
        public static string TableName
        {
            get
            {
                return "Pos_deviceXLineDetails";
            }
        }
        #endregion

        #region FIELDS

        /// <summary>
        /// Each DataField is a static object built once and shared by every list below that names
        /// it.
        /// </summary>
        private static DataField gPDLD_ID = new DataField("PDLD_ID", DataFieldType.Number);
        public static DataField _PDLD_ID { get { return gPDLD_ID; } }

        private static DataField gPD_CODE = new DataField("PD_CODE", DataFieldType.Number);
        public static DataField _PD_CODE { get { return gPD_CODE; } }

        private static DataField gLD_ID = new DataField("LD_ID", DataFieldType.Number);
        public static DataField _LD_ID { get { return gLD_ID; } }

        private static DataField gPDLD_STATUS = new DataField("PDLD_STATUS", DataFieldType.Varchar);
        public static DataField _PDLD_STATUS { get { return gPDLD_STATUS; } }

        private static DataField gPDLD_REGDATE = new DataField("PDLD_REGDATE", DataFieldType.Date);
        public static DataField _PDLD_REGDATE { get { return gPDLD_REGDATE; } }

        private static DataField gPDLD_REGUSER = new DataField("PDLD_REGUSER", DataFieldType.Varchar);
        public static DataField _PDLD_REGUSER { get { return gPDLD_REGUSER; } }

        #endregion


        #region NEXTCODES

        public static string SequenceName
        {
            get { return "PDLD_ID"; }
        }

        #endregion NEXTCODES

        #region SCHEMA
        //Lista de campos de la tabla
        static private List<DataField> gTableFields = new List<DataField>
        {
                gLD_ID,
                gPD_CODE,
                gPDLD_ID,
                gPDLD_REGDATE,
                gPDLD_REGUSER,
                gPDLD_STATUS

        };

        /// <summary>
        /// Listed alphabetically by column name rather than in declaration order, so the key column
        /// PDLD_ID sits third.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        #endregion

        #region PK

        private static readonly List<DataField> _PKFields = new List<DataField>
        {
                gPDLD_ID
        };
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

        #endregion

        #region FK

        /// <summary>
        /// PD_CODE comes before LD_ID here, the opposite of TableFields, where LD_ID is first.
        /// </summary>
        private static readonly List<DataField> _FKFields = new List<DataField>
        {
                gPD_CODE,
                gLD_ID

        };

        public static List<DataField> FKFields
        {
            get { return _FKFields; }
        }

        #endregion FK

    }
}
