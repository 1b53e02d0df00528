using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// DataObject OrderInProgressTypeTd
    /// Description: Tabla de cogido de los tipos de ders en progreso.-
    /// </summary>
    public static class OrderInProgressTypeTd
    {
          #region Fields

        /// <summary>
        /// All fields must be declared above gTableFields and _PKFields, because static
        /// initializers run in textual order.
        /// </summary>
        private static DataField gOIPT_ID =
            new DataField("OIPT_ID",DataFieldType.Int);

        private static DataField gOIPT_DESC =
			new DataField("OIPT_DESC", DataFieldType.String);
        
		private static DataField gOIPT_REGUSER =
			new DataField("OIPT_REGUSER", DataFieldType.String);
        
		private static DataField gOIPT_STATUS =
			new DataField("OIPT_STATUS", DataFieldType.String);
        
		/// <summary>
		/// SF_ID is typed KEY_INT and is part of TableFields.
		/// </summary>
		private static DataField gSF_ID =
			new DataField("SF_ID", DataFieldType.Int);
        
		private static DataField gOIPT_REGDATE =
			new DataField("OIPT_REGDATE", DataFieldType.Date);

        /// <summary>
        /// Column order for ORDERINPROGRESSTYPE; unlike the line tables, REGUSER comes before
        /// STATUS and REGDATE comes last, so code that relies on column position must follow this
        /// order.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
					{
							gOIPT_ID
							,gOIPT_DESC
    						,gOIPT_REGUSER
    						,gOIPT_STATUS
    						,gSF_ID
    						,gOIPT_REGDATE
					};
        #endregion

		/// <summary>
        /// Obtiene el Nombre de la Tabla
        /// </summary>
        public static string TableName
        {
            // Must match the schema table name.
            get { return "ORDERINPROGRESSTYPE"; }

        }

        /// <summary>
        /// Obtiene el Alias de la tabla
        /// </summary>
        public static string TableAlias
        {
            // Alias that prefixes OIPT columns in generated queries.
            get { return "OIPT"; }

        }
        
        /// <summary>
        /// Obtiene el campo OIPT_ID
        /// </summary>
        public static DataField _OIPT_ID
        {
            get { return gOIPT_ID; }
            
        }

        /// <summary>
        /// Campo usado por OIPT_DESC_IN 
        /// </summary>
        public static DataField _OIPT_DESC
        {
            get { return gOIPT_DESC; }
            
        }

        /// <summary>
        /// Campo usado por OIPT_REGUSER_IN 
        /// </summary>
        public static DataField _OIPT_REGUSER
        {
            get { return gOIPT_REGUSER; }
            
        }

        /// <summary>
        /// Campo usado por OIPT_STATUS_IN 
        /// </summary>
        public static DataField _OIPT_STATUS
        {
            get { return gOIPT_STATUS; }
            
        }

        /// <summary>
        /// Campo usado por SF_ID 
        /// </summary>
        public static DataField _SF_ID
        {
            get { return gSF_ID; }
            
        }

        /// <summary>
        /// Campo usado por OIPT_REGDATE_IN 
        /// </summary>
        public static DataField _OIPT_REGDATE
        {
            get { return gOIPT_REGDATE; }
            
        }

		/// <summary>
        /// Indexador estatico para obtener un DataField perteneciente 
        /// a la definicion de la tabla OrderInProgressTypeTd
        /// </summary>
        public static List<DataField> TableFields
        {
            // The returned list is shared and mutable.
            get { return gTableFields; }
        }

        /// <summary>
        /// OIPT_ID alone is the key.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
					{
							gOIPT_ID
					};
        /// <summary>
        /// Indexador estatico para obtener un PK DataField perteneciente 
        /// a la definicion de la tabla OrderInProgressTypeTd
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
        
    }
}
