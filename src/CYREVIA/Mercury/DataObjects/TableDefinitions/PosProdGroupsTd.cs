/*
 * Describes the Pos_ProdGroups table as static metadata: a name, one DataField per column, a
 * sequence name matching the key, and the column and key lists built from those same DataField
 * objects. Static initializers run in textual order, so the six column fields exist before
 * gTableFields and _PKFields gather them.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  /// <summary>
  /// Static description of the Pos_ProdGroups table: a product-group lookup with short and long
  /// descriptions.
  /// </summary>
  public static class PosProdGroupsTd
    {
        #region ALL        
        public static string TableName
        {
            get
            {
                return "Pos_ProdGroups";
            }
        }

        #endregion

       #region FIELDS

        /// <summary>
        /// Each getter returns the single DataField created on its line, so the lists below and any
        /// direct caller share one object per column.
        /// </summary>
        private static DataField gPPG_CODE = new DataField("PPG_CODE", DataFieldType.Number);
        public static DataField _PPG_CODE { get { return gPPG_CODE; } }

        private static DataField gPPG_SHORTDESC = new DataField("PPG_SHORTDESC", DataFieldType.Varchar);
        public static DataField _PPG_SHORTDESC { get { return gPPG_SHORTDESC; } }

        private static DataField gPPG_LONGDESC = new DataField("PPG_LONGDESC", DataFieldType.Varchar);
        public static DataField _PPG_LONGDESC { get { return gPPG_LONGDESC; } }

        private static DataField gPPG_STATUS = new DataField("PPG_STATUS", DataFieldType.Varchar);
        public static DataField _PPG_STATUS { get { return gPPG_STATUS; } }

        private static DataField gPPG_REGDATE = new DataField("PPG_REGDATE", DataFieldType.Date);
        public static DataField _PPG_REGDATE { get { return gPPG_REGDATE; } }

        private static DataField gPPG_REGUSER = new DataField("PPG_REGUSER", DataFieldType.Varchar);
        public static DataField _PPG_REGUSER { get { return gPPG_REGUSER; } }

       #endregion

        #region NEXTCODES

        /// <summary>
        /// Matches the key column PPG_CODE.
        /// </summary>
        public static string SequenceName
        {
            get { return "PPG_CODE"; }
        }

        #endregion NEXTCODES        

        #region SCHEMA
        //Lista de campos de la tabla
        static private List<DataField> gTableFields = new List<DataField>
        {
                gPPG_CODE,
                gPPG_SHORTDESC,
                gPPG_LONGDESC,
                gPPG_STATUS,
                gPPG_REGDATE,
                gPPG_REGUSER                             
        };

        /// <summary>
        /// Returns the shared list of all six declared columns in declaration order. Unlike SamTd,
        /// which leaves FL_AVAILABLE out, no declared column is missing here.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        #endregion

        #region PK

        /// <summary>
        /// The key is PPG_CODE alone, and no foreign keys are declared.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
    {
            gPPG_CODE
        };
        /// <summary>
        /// Returns the list itself rather than a copy, so a change made through it affects every
        /// later reader of the key.
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

        #endregion       
       
    }
}
