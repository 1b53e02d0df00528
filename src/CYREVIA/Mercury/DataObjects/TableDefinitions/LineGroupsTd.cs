using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// DataObject LineGroupsTd
    /// Description: Grupos de lineas.
    /// </summary>
    public static class LineGroupsTd
    {
          #region Fields

        /// <summary>
        /// Static initializers run in textual order, so every DataField must be declared above the
        /// lists that hold it, or those lists would receive null entries.
        /// </summary>
        private static DataField gLG_ID =
            new DataField("LG_ID",DataFieldType.Int);

        /// <summary>
        /// LG_ID_START, LG_ID_END and NOT_LG_ID are kept out of TableFields, so any code that walks
        /// TableFields to build column lists never emits them.
        /// </summary>
        private static DataField gLG_ID_START =
            new DataField("LG_ID_START", DataFieldType.Int);

        private static DataField gLG_ID_END =
            new DataField("LG_ID_END", DataFieldType.Int);

        private static DataField gNOT_LG_ID =
            new DataField("NOT_LG_ID", DataFieldType.Int);

        private static DataField gLG_DESC =
			new DataField("LG_DESC", DataFieldType.String);
        
		private static DataField gLG_STATUS =
			new DataField("LG_STATUS", DataFieldType.String);
        
		private static DataField gLG_REGDATE =
			new DataField("LG_REGDATE", DataFieldType.Date);
        
		private static DataField gLG_REGUSER =
			new DataField("LG_REGUSER", DataFieldType.String);
        
		/// <summary>
		/// FL_UPDONLYSTATUS is exposed through a property but left out of TableFields, so it is
		/// never emitted as a column of LINEGROUPS.
		/// </summary>
		private static DataField gFL_UPDONLYSTATUS =
			new DataField("FL_UPDONLYSTATUS", DataFieldType.Int);

        /// <summary>
        /// LG_ID_DESC is typed KEY_STRING and is not part of TableFields.
        /// </summary>
        private static DataField gLG_ID_DESC =
            new DataField("LG_ID_DESC", DataFieldType.String);

        /// <summary>
        /// This list fixes which columns and in what order are read from or written to LINEGROUPS;
        /// adding a field here adds it to every query built from TableFields.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
					{
							gLG_ID
							,gLG_DESC
    						,gLG_STATUS
    						,gLG_REGDATE
    						,gLG_REGUSER
					};
        #endregion

		/// <summary>
        /// Obtiene el Nombre de la Tabla
        /// </summary>
        public static string TableName
        {
            // The table name and the alias below are returned as literals, so they must match the
            // database schema exactly.
            get { return "LINEGROUPS"; }

        }

        /// <summary>
        /// Obtiene el Alias de la tabla
        /// </summary>
        public static string TableAlias
        {
            // The alias prefixes columns in generated queries; it must stay distinct from the
            // aliases of other tables joined in the same query.
            get { return "LG"; }

        }
        
        /// <summary>
        /// Obtiene el campo LG_ID
        /// </summary>
        public static DataField _LG_ID
        {
            get { return gLG_ID; }
        }

        public static DataField _LG_ID_START
        {
            get { return gLG_ID_START; }
        }

        public static DataField _LG_ID_END
        {
            get { return gLG_ID_END; }
        }

        public static DataField _NOT_LG_ID
        {
            get { return gNOT_LG_ID; }
        }

        /// <summary>
        /// Campo usado por LG_DESC_LIKE
        /// </summary>
        public static DataField _LG_DESC
        {
            get { return gLG_DESC; }
            
        }

        /// <summary>
        /// Campo usado por LG_STATUS_IN
        /// </summary>
        public static DataField _LG_STATUS
        {
            get { return gLG_STATUS; }
            
        }

        /// <summary>
        /// Campo usado por LG_REGDATE_GT_LT_IN_BT
        /// </summary>
        public static DataField _LG_REGDATE
        {
            get { return gLG_REGDATE; }
        }

        /// <summary>
        /// Campo usado por LG_REGUSER_LIKE
        /// </summary>
        public static DataField _LG_REGUSER
        {
            get { return gLG_REGUSER; }
            
        }

        /// <summary>
        /// Campo usado por FL_UPDONLYSTATUS 
        /// </summary>
        public static DataField _FL_UPDONLYSTATUS
        {
            get { return gFL_UPDONLYSTATUS; }
        }

        public static DataField _LG_ID_DESC
        {
            get { return gLG_ID_DESC; }
        }
                
		/// <summary>
        /// Indexador estatico para obtener un DataField perteneciente 
        /// a la definicion de la tabla LineGroupsTd
        /// </summary>
        public static List<DataField> TableFields
        {
            // Returns the shared static list itself, not a copy, so any caller that adds or
            // removes entries changes the column set for every later caller.
            get { return gTableFields; }
        }

        /// <summary>
        /// LG_ID alone identifies a row; key-based updates and deletes rely on this list.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
					{
							gLG_ID
					};
        /// <summary>
        /// Indexador estatico para obtener un PK DataField perteneciente 
        /// a la definicion de la tabla LineGroupsTd
        /// </summary>
        public static List<DataField> PKFields
        {
            // Returns the shared readonly list instance; the reference cannot change, but its
            // contents can still be modified by callers.
            get { return _PKFields; }
        }
        
    }
}
