using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// DataObject LineIntegTimeLimitsTd
    /// </summary>
    public static class LineIntegTimeLimitsTd
    {
          #region Fields

        /// <summary>
        /// Declare every field above gTableFields, because static initializers run in textual order
        /// and a later field would appear as null in the list.
        /// </summary>
        private static DataField gLIT_ID =
            new DataField("LIT_ID",DataFieldType.Int);

        private static DataField gLIT_DESC =
			new DataField("LIT_DESC", DataFieldType.String);
        
		private static DataField gLIT_STATUS =
			new DataField("LIT_STATUS", DataFieldType.String);
        
		private static DataField gLIT_REGDATE =
			new DataField("LIT_REGDATE", DataFieldType.Date);
        
		private static DataField gLIT_REGUSER =
			new DataField("LIT_REGUSER", DataFieldType.String);
        
		/// <summary>
		/// FL_UPDONLYSTATUS is left out of TableFields and is never emitted as a column of
		/// LINEINTEGTIMELIMITS.
		/// </summary>
		private static DataField gFL_UPDONLYSTATUS =
			new DataField("FL_UPDONLYSTATUS", DataFieldType.Int);

        /// <summary>
        /// This list defines the columns used for LINEINTEGTIMELIMITS in generated queries, in this
        /// order.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
					{
							gLIT_ID
							,gLIT_DESC
    						,gLIT_STATUS
    						,gLIT_REGDATE
    						,gLIT_REGUSER
					};
        #endregion

		/// <summary>
        /// Obtiene el Nombre de la Tabla
        /// </summary>
        public static string TableName
        {
            // Must match the schema table name.
            get { return "LINEINTEGTIMELIMITS"; }

        }

        /// <summary>
        /// Obtiene el Alias de la tabla
        /// </summary>
        public static string TableAlias
        {
            // Alias that prefixes LIT columns in generated queries.
            get { return "LIT"; }

        }
        
        /// <summary>
        /// Obtiene el campo LIT_ID
        /// </summary>
        public static DataField _LIT_ID
        {
            get { return gLIT_ID; }
            
        }

        /// <summary>
        /// Campo usado por LIT_DESC_LIKE
        /// </summary>
        public static DataField _LIT_DESC
        {
            get { return gLIT_DESC; }
            
        }

        /// <summary>
        /// Campo usado por LIT_STATUS_IN
        /// </summary>
        public static DataField _LIT_STATUS
        {
            get { return gLIT_STATUS; }
            
        }

        /// <summary>
        /// Campo usado por LIT_REGDATE_GT_LT_IN_BT
        /// </summary>
        public static DataField _LIT_REGDATE
        {
            get { return gLIT_REGDATE; }
            
        }

        /// <summary>
        /// Campo usado por LIT_REGUSER_LIKE
        /// </summary>
        public static DataField _LIT_REGUSER
        {
            get { return gLIT_REGUSER; }
            
        }

        /// <summary>
        /// Campo usado por FL_UPDONLYSTATUS 
        /// </summary>
        public static DataField _FL_UPDONLYSTATUS
        {
            get { return gFL_UPDONLYSTATUS; }
        }
                
		/// <summary>
        /// Indexador estatico para obtener un DataField perteneciente 
        /// a la definicion de la tabla LineIntegTimeLimitsTd
        /// </summary>
        public static List<DataField> TableFields
        {
            // Returns the shared static list rather than a copy; modifying it affects every query
            // built afterwards.
            get { return gTableFields; }
        }

        /// <summary>
        /// LIT_ID is the only key column.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
					{
							gLIT_ID
					};
        /// <summary>
        /// Indexador estatico para obtener un PK DataField perteneciente 
        /// a la definicion de la tabla LineIntegTimeLimitsTd
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
        
    }
}
