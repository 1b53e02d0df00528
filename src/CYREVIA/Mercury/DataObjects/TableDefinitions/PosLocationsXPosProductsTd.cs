/*
 * Describes Pos_LocationsXProducts, a two-column table that pairs a PL_CODE with a PP_CODE and
 * holds nothing else. Both columns make up the composite primary key and also the foreign key
 * list. As a result, TableFields, PKFields and FKFields contain the same two DataField objects in
 * the same order. No sequence name or alias is defined.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class PosLocationsXPosProductsTd
    {
        #region ALL

        public static string TableName
        {
            get
            {
                return "Pos_LocationsXProducts";
            }
        }

        #endregion

        #region FIELDS

        private static DataField gPL_CODE = new DataField("PL_CODE", DataFieldType.Number);
        public static DataField _PL_CODE { get { return gPL_CODE; } }

        private static DataField gPP_CODE = new DataField("PP_CODE", DataFieldType.Number);
        public static DataField _PP_CODE { get { return gPP_CODE; } }

        #endregion

        #region SCHEMA

        //Lista de campos de la tabla
        static private List<DataField> gTableFields = new List<DataField>
        {
            gPL_CODE,
            gPP_CODE
        };

        /// <summary>
        /// Every column in this table is a key column.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        #endregion

        #region PK

        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gPL_CODE,
            gPP_CODE
        };

        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

        #endregion

        #region FK

        /// <summary>
        /// A separate list instance from _PKFields, so changing the contents of one does not alter
        /// the other.
        /// </summary>
        private static readonly List<DataField> _FKFields = new List<DataField>
        {
            gPL_CODE,
            gPP_CODE

        };

        public static List<DataField> FKFields
        {
            get { return _FKFields; }
        }

        #endregion FK

    }
}
