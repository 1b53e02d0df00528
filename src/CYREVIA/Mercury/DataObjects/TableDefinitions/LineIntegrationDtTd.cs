using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// DataObject LineIntegrationDtTd
    /// </summary>
    public static class LineIntegrationDtTd
    {
          #region Fields

        /// <summary>
        /// Every field must be declared above gTableFields and _PKFields, because static
        /// initializers run in textual order.
        /// </summary>
        private static DataField gLI_ID =
            new DataField("LI_ID",DataFieldType.Int);

        private static DataField gLID_DATE =
            new DataField("LID_DATE",DataFieldType.Date);

        private static DataField gLID_INTEGVALUE =
            new DataField("LID_INTEGVALUE",DataFieldType.Int);

        private static DataField gLID_STATUS =
			new DataField("LID_STATUS", DataFieldType.String);
        
		private static DataField gLID_REGDATE =
			new DataField("LID_REGDATE", DataFieldType.Date);
        
		private static DataField gLID_REGUSER =
			new DataField("LID_REGUSER", DataFieldType.String);
            
		/// <summary>
		/// LITG_ID and LIP_ID hold ids from LineIntegTimeGroupsTd and LineIntegPeriodsTd.
		/// </summary>
		private static DataField gLITG_ID =
			new DataField("LITG_ID", DataFieldType.Int);
        
		private static DataField gLID_ORIG_SECTION =
			new DataField("LID_ORIG_SECTION", DataFieldType.Int);
        
		private static DataField gLID_DEST_SECTION =
			new DataField("LID_DEST_SECTION", DataFieldType.Int);
        
		private static DataField gLIP_ID =
			new DataField("LIP_ID", DataFieldType.Int);
        
		/// <summary>
		/// FL_UPDONLYSTATUS is left out of TableFields and is never emitted as a LINEINTEGRATIONDT
		/// column.
		/// </summary>
		private static DataField gFL_UPDONLYSTATUS =
			new DataField("FL_UPDONLYSTATUS", DataFieldType.Int);

        /// <summary>
        /// Column set and order for LINEINTEGRATIONDT.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
					{
							gLI_ID
							,gLID_DATE
    						,gLID_INTEGVALUE
    						,gLID_STATUS
    						,gLID_REGDATE
    						,gLID_REGUSER
    						,gLITG_ID
    						,gLID_ORIG_SECTION
    						,gLID_DEST_SECTION
    						,gLIP_ID
					};
        #endregion

		/// <summary>
        /// Obtiene el Nombre de la Tabla
        /// </summary>
        public static string TableName
        {
            // Must match the schema table name.
            get { return "LINEINTEGRATIONDT"; }

        }

        /// <summary>
        /// Obtiene el Alias de la tabla
        /// </summary>
        public static string TableAlias
        {
            // Alias that prefixes LID columns in generated queries.
            get { return "LID"; }

        }
        
        /// <summary>
        /// Obtiene el campo LI_ID
        /// </summary>
        public static DataField _LI_ID
        {
            get { return gLI_ID; }
        }

        /// <summary>
        /// Campo usado por LID_DATE_GT_LT_IN_BT 
        /// </summary>
        public static DataField _LID_DATE
        {
            get { return gLID_DATE; }
        }

        /// <summary>
        /// Campo usado por LID_INTEGVALUE_IN 
        /// </summary>
        public static DataField _LID_INTEGVALUE
        {
            get { return gLID_INTEGVALUE; }
            
        }

        /// <summary>
        /// Campo usado por LID_STATUS_IN
        /// </summary>
        public static DataField _LID_STATUS
        {
            get { return gLID_STATUS; }
            
        }

        /// <summary>
        /// Campo usado por LID_REGDATE_GT_LT_IN_BT
        /// </summary>
        public static DataField _LID_REGDATE
        {
            get { return gLID_REGDATE; }
            
        }

        /// <summary>
        /// Campo usado por LID_REGUSER_LIKE
        /// </summary>
        public static DataField _LID_REGUSER
        {
            get { return gLID_REGUSER; }
            
        }

        /// <summary>
        /// Campo usado por LITG_ID 
        /// </summary>
        public static DataField _LITG_ID
        {
            get { return gLITG_ID; }
        }

        /// <summary>
        /// Campo usado por LID_ORIG_SECTION_IN 
        /// </summary>
        public static DataField _LID_ORIG_SECTION
        {
            get { return gLID_ORIG_SECTION; }
            
        }

        /// <summary>
        /// Campo usado por LID_DEST_SECTION_IN 
        /// </summary>
        public static DataField _LID_DEST_SECTION
        {
            get { return gLID_DEST_SECTION; }
            
        }

        /// <summary>
        /// Campo usado por LIP_ID 
        /// </summary>
        public static DataField _LIP_ID
        {
            get { return gLIP_ID; }
            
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
        /// a la definicion de la tabla LineIntegrationDtTd
        /// </summary>
        public static List<DataField> TableFields
        {
            // The returned list is shared and mutable.
            get { return gTableFields; }
        }

        /// <summary>
        /// This is a composite key: a row is identified by LI_ID together with LID_DATE, so
        /// key-based operations need both values, and one LI_ID can have one row per date.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
					{
							gLI_ID
							,gLID_DATE
					};
        /// <summary>
        /// Indexador estatico para obtener un PK DataField perteneciente 
        /// a la definicion de la tabla LineIntegrationDtTd
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
        
    }
}
