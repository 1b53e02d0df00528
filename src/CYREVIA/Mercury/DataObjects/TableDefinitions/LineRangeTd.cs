using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Resumen de descripción para LRTd
    /// </summary>
    public static class LineRangeTd
    {
        #region Fields

        /// <summary>
        /// Both fields must stay above gTableFields and _PKFields, because static initializers run
        /// in textual order.
        /// </summary>
        private static DataField gLR_ID = new DataField("LR_ID", DataFieldType.Int);
        private static DataField gLR_DESC = new DataField("LR_DESC", DataFieldType.String);

        /// <summary>
        /// LINERANGE has exactly two columns, the key LR_ID and the description LR_DESC.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
        {
            gLR_ID, gLR_DESC
        };

        #endregion

        #region Public Fields

        /// <summary>
        /// This class defines TableName but, unlike the other tables, no TableAlias.
        /// </summary>
        public static string TableName
        {
            get { return "LINERANGE"; }
        }

        /// <summary>
        /// Obtiene el campo LR_ID
        /// </summary>
        public static DataField _LR_ID
        {
            get { return gLR_ID; }
        }

        /// <summary>
        /// Obtiene el campo LR_DESC 
        /// </summary>
        public static DataField _LR_DESC
        {
            get { return gLR_DESC; }
        }

        #endregion

        /// <summary>
        /// Indexador estatico para obtener un DataField perteneciente 
        /// a la definicion de la tabla LR Td
        /// </summary>
        public static List<DataField> TableFields
        {
            // The returned list is shared and mutable.
            get { return gTableFields; }
        }

        /// <summary>
        /// LR_ID alone is the key.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gLR_ID
        };

        /// <summary>
        /// Indexador estatico para obtener un PK DataField perteneciente 
        /// a la definicion de la tabla LR Td
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
    }
}
