using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// DataObject LineIntegrationGroupsTd
    /// </summary>
    public static class LineIntegrationGroupsTd
    {
          #region Fields

        /// <summary>
        /// Fields must be declared above the lists that reference them, because static initializers
        /// run in textual order.
        /// </summary>
        private static DataField gLIG_ID =
            new DataField("LIG_ID",DataFieldType.Int);

        private static DataField gLIG_DESC =
			new DataField("LIG_DESC", DataFieldType.String);
        
		private static DataField gLIG_STATUS =
			new DataField("LIG_STATUS", DataFieldType.String);
        
		private static DataField gLIG_REGDATE =
			new DataField("LIG_REGDATE", DataFieldType.Date);
        
		private static DataField gLIG_REGUSER =
			new DataField("LIG_REGUSER", DataFieldType.String);
        
		/// <summary>
		/// FL_UPDONLYSTATUS is not part of TableFields and is never emitted as a
		/// LINEINTEGRATIONGROUPS column.
		/// </summary>
		private static DataField gFL_UPDONLYSTATUS =
			new DataField("FL_UPDONLYSTATUS", DataFieldType.Int);

        /// <summary>
        /// LIG_ID_DESC is typed KEY_INT and is not part of TableFields.
        /// </summary>
        private static DataField gLIG_ID_DESC =
            new DataField("LIG_ID_DESC", DataFieldType.Int);

        /// <summary>
        /// Column set and order for LINEINTEGRATIONGROUPS.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
					{
							gLIG_ID
							,gLIG_DESC
    						,gLIG_STATUS
    						,gLIG_REGDATE
    						,gLIG_REGUSER
					};
        #endregion

		/// <summary>
        /// Obtiene el Nombre de la Tabla
        /// </summary>
        public static string TableName
        {
            // Must match the schema table name.
            get { return "LINEINTEGRATIONGROUPS"; }

        }

        /// <summary>
        /// Obtiene el Alias de la tabla
        /// </summary>
        public static string TableAlias
        {
            // Alias that prefixes LIG columns in generated queries.
            get { return "LIG"; }

        }
        
        /// <summary>
        /// Obtiene el campo LIG_ID
        /// </summary>
        public static DataField _LIG_ID
        {
            get { return gLIG_ID; }
            
        }

        /// <summary>
        /// Campo usado por LIG_DESC_LIKE
        /// </summary>
        public static DataField _LIG_DESC
        {
            get { return gLIG_DESC; }
            
        }

        /// <summary>
        /// Campo usado por LIG_STATUS_IN
        /// </summary>
        public static DataField _LIG_STATUS
        {
            get { return gLIG_STATUS; }
            
        }

        /// <summary>
        /// Campo usado por LIG_REGDATE_GT_LT_IN_BT 
        /// </summary>
        public static DataField _LIG_REGDATE
        {
            get { return gLIG_REGDATE; }
            
        }

        /// <summary>
        /// Campo usado por LIG_REGUSER_LIKE
        /// </summary>
        public static DataField _LIG_REGUSER
        {
            get { return gLIG_REGUSER; }
            
        }

        /// <summary>
        /// Campo usado por FL_UPDONLYSTATUS 
        /// </summary>
        public static DataField _FL_UPDONLYSTATUS
        {
            get { return gFL_UPDONLYSTATUS; }
        }

        public static DataField _LIG_ID_DESC
        {
            get { return gLIG_ID_DESC; }
        }
                
		/// <summary>
        /// Indexador estatico para obtener un DataField perteneciente 
        /// a la definicion de la tabla LineIntegrationGroupsTd
        /// </summary>
        public static List<DataField> TableFields
        {
            // The returned list is shared and mutable; callers should not modify it.
            get { return gTableFields; }
        }

        /// <summary>
        /// LIG_ID alone is the key.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
					{
							gLIG_ID
					};
        /// <summary>
        /// Indexador estatico para obtener un PK DataField perteneciente 
        /// a la definicion de la tabla LineIntegrationGroupsTd
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
        
    }
}
