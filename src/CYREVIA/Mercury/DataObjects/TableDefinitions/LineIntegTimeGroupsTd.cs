using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// DataObject LineIntegTimeGroupsTd
    /// </summary>
    public static class LineIntegTimeGroupsTd
    {
          #region Fields

        /// <summary>
        /// Fields must precede gTableFields and _PKFields, since static initializers run in textual
        /// order.
        /// </summary>
        private static DataField gLITG_ID =
            new DataField("LITG_ID",DataFieldType.Int);

        private static DataField gLITG_DESC =
			new DataField("LITG_DESC", DataFieldType.String);
        
		private static DataField gLITG_STATUS =
			new DataField("LITG_STATUS", DataFieldType.String);
        
		private static DataField gLITG_REGDATE =
			new DataField("LITG_REGDATE", DataFieldType.Date);
        
		private static DataField gLITG_REGUSER =
			new DataField("LITG_REGUSER", DataFieldType.String);
        
		/// <summary>
		/// FL_UPDONLYSTATUS is excluded from TableFields, so it never becomes a column of
		/// LINEINTEGTIMEGROUPS.
		/// </summary>
		private static DataField gFL_UPDONLYSTATUS =
			new DataField("FL_UPDONLYSTATUS", DataFieldType.Int);

        /// <summary>
        /// Column set and order for LINEINTEGTIMEGROUPS.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
					{
							gLITG_ID
							,gLITG_DESC
    						,gLITG_STATUS
    						,gLITG_REGDATE
    						,gLITG_REGUSER
					};
        #endregion

		/// <summary>
        /// Obtiene el Nombre de la Tabla
        /// </summary>
        public static string TableName
        {
            // Must match the schema table name.
            get { return "LINEINTEGTIMEGROUPS"; }

        }

        /// <summary>
        /// Obtiene el Alias de la tabla
        /// </summary>
        public static string TableAlias
        {
            // LITG_ID also appears as a column in LineIntegrationDtTd and
            // LineIntegrationDtXAppsTd; this alias keeps the column unambiguous when those tables
            // are joined.
            get { return "LITG"; }

        }
        
        /// <summary>
        /// Obtiene el campo LITG_ID
        /// </summary>
        public static DataField _LITG_ID
        {
            get { return gLITG_ID; }
            
        }

        /// <summary>
        /// Campo usado por LITG_DESC_LIKE
        /// </summary>
        public static DataField _LITG_DESC
        {
            get { return gLITG_DESC; }
            
        }

        /// <summary>
        /// Campo usado por LITG_STATUS_IN
        /// </summary>
        public static DataField _LITG_STATUS
        {
            get { return gLITG_STATUS; }
            
        }

        /// <summary>
        /// Campo usado por LITG_REGDATE_GT_LT_IN_BT 
        /// </summary>
        public static DataField _LITG_REGDATE
        {
            get { return gLITG_REGDATE; }
            
        }

        /// <summary>
        /// Campo usado por LITG_REGUSER_LIKE
        /// </summary>
        public static DataField _LITG_REGUSER
        {
            get { return gLITG_REGUSER; }
            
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
        /// a la definicion de la tabla LineIntegTimeGroupsTd
        /// </summary>
        public static List<DataField> TableFields
        {
            // The returned list is shared and mutable.
            get { return gTableFields; }
        }

        /// <summary>
        /// Single-column key on LITG_ID.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
					{
							gLITG_ID
					};
        /// <summary>
        /// Indexador estatico para obtener un PK DataField perteneciente 
        /// a la definicion de la tabla LineIntegTimeGroupsTd
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
        
    }
}
