using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// DataObject LineIntegPeriodsTd
    /// Description: Tabla de codigo de periodos de integraciones
    /// </summary>
    public static class LineIntegPeriodsTd
    {
          #region Fields

        /// <summary>
        /// The fields must be declared above gTableFields and _PKFields, because static
        /// initializers run in textual order.
        /// </summary>
        private static DataField gLIP_ID =
            new DataField("LIP_ID",DataFieldType.Int);

        private static DataField gLIP_DESC =
			new DataField("LIP_DESC", DataFieldType.String);
        
		/// <summary>
		/// LIP_STARTTIME and LIP_ENDTIME are typed KEY_DATE, while LIP_INTEGTIME is typed KEY_INT.
		/// </summary>
		private static DataField gLIP_STARTTIME =
			new DataField("LIP_STARTTIME", DataFieldType.Date);
        
		private static DataField gLIP_ENDTIME =
			new DataField("LIP_ENDTIME", DataFieldType.Date);
        
		private static DataField gLIP_INTEGTIME =
			new DataField("LIP_INTEGTIME", DataFieldType.Int);
        
		private static DataField gLIP_STATUS =
			new DataField("LIP_STATUS", DataFieldType.String);
        
		private static DataField gLIP_REGDATE =
			new DataField("LIP_REGDATE", DataFieldType.Date);
        
		private static DataField gLIP_REGUSER =
			new DataField("LIP_REGUSER", DataFieldType.String);
        
		/// <summary>
		/// FL_UPDONLYSTATUS is not part of TableFields, so it never becomes a LINEINTEGPERIODS
		/// column in queries built from that list.
		/// </summary>
		private static DataField gFL_UPDONLYSTATUS =
			new DataField("FL_UPDONLYSTATUS", DataFieldType.Int);

        /// <summary>
        /// Column set and order for LINEINTEGPERIODS; it includes the time window (start, end) and
        /// LIP_INTEGTIME alongside the audit fields.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
					{
							gLIP_ID
							,gLIP_DESC
    						,gLIP_STARTTIME
    						,gLIP_ENDTIME
    						,gLIP_INTEGTIME
    						,gLIP_STATUS
    						,gLIP_REGDATE
    						,gLIP_REGUSER
					};
        #endregion

		/// <summary>
        /// Obtiene el Nombre de la Tabla
        /// </summary>
        public static string TableName
        {
            // Must match the database table name exactly.
            get { return "LINEINTEGPERIODS"; }

        }

        /// <summary>
        /// Obtiene el Alias de la tabla
        /// </summary>
        public static string TableAlias
        {
            // Alias used to qualify LIP columns; LineIntegrationDtTd also carries an LIP_ID
            // column, so queries joining the two depend on this alias to tell them apart.
            get { return "LIP"; }

        }
        
        /// <summary>
        /// Obtiene el campo LIP_ID
        /// </summary>
        public static DataField _LIP_ID
        {
            get { return gLIP_ID; }
            
        }

        /// <summary>
        /// Campo usado por LIP_DESC_LIKE
        /// </summary>
        public static DataField _LIP_DESC
        {
            get { return gLIP_DESC; }
            
        }

        /// <summary>
        /// Campo usado por LIP_STARTTIME_GT_LT_IN_BT
        /// </summary>
        public static DataField _LIP_STARTTIME
        {
            get { return gLIP_STARTTIME; }
            
        }

        /// <summary>
        /// Campo usado por LIP_ENDTIME_GT_LT_IN_BT
        /// </summary>
        public static DataField _LIP_ENDTIME
        {
            get { return gLIP_ENDTIME; }
        }

        /// <summary>
        /// Campo usado por LIP_INTEGTIME_IN
        /// </summary>
        public static DataField _LIP_INTEGTIME
        {
            get { return gLIP_INTEGTIME; }
            
        }
        
        /// <summary>
        /// Campo usado por LIP_STATUS_IN
        /// </summary>
        public static DataField _LIP_STATUS
        {
            get { return gLIP_STATUS; }
            
        }

        /// <summary>
        /// Campo usado por LIP_REGDATE_GT_LT_IN_BT
        /// </summary>
        public static DataField _LIP_REGDATE
        {
            get { return gLIP_REGDATE; }
            
        }

        /// <summary>
        /// Campo usado por LIP_REGUSER_LIKE
        /// </summary>
        public static DataField _LIP_REGUSER
        {
            get { return gLIP_REGUSER; }
            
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
        /// a la definicion de la tabla LineIntegPeriodsTd
        /// </summary>
        public static List<DataField> TableFields
        {
            // Returns the shared mutable list; changes made by a caller persist for the whole
            // process.
            get { return gTableFields; }
        }

        /// <summary>
        /// Single-column key on LIP_ID.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
					{
							gLIP_ID
					};
        /// <summary>
        /// Indexador estatico para obtener un PK DataField perteneciente 
        /// a la definicion de la tabla LineIntegPeriodsTd
        /// </summary>
        public static List<DataField> PKFields
        {
            // Same instance on every call; callers must not modify it.
            get { return _PKFields; }
        }
        
    }
}
