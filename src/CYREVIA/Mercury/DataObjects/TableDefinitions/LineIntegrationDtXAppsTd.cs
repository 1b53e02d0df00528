/*
 * Describes the LINEINTEGRATIONDTXAPPS table, alias LIDAPP, as static DataField descriptors that
 * are built by static initializers before the class is first used. TableFields lists ten of the
 * eleven descriptors in declaration order and leaves out FL_UPDONLYSTATUS. PKFields holds
 * LIDAPP_ID alone. Every property returns the same field instance or list on each call, so all
 * callers share these objects and get no copies.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// DataObject LineIntegrationDtXAppsTd
    /// </summary>
    public static class LineIntegrationDtXAppsTd
    {
          #region Fields

        /// <summary>
        /// This is the only primary-key column here. In LineIntegrationDtTd the key pairs LI_ID
        /// with LID_DATE, but rows in this table are keyed by this one integer.
        /// </summary>
        private static DataField gLIDAPP_ID =
            new DataField("LIDAPP_ID",DataFieldType.Int);

        /// <summary>
        /// It has the same column name and Int type as LineIntegrationDtTd's LI_ID, but `new` makes
        /// it a separate DataField instance. A reference comparison between the two is therefore
        /// false.
        /// </summary>
        private static DataField gLI_ID =
            new DataField("LI_ID",DataFieldType.Int);

        /// <summary>
        /// It shares the name and Date type of LineIntegrationDtTd's LID_DATE key column and, like
        /// LI_ID above, is a distinct instance. Here it is an ordinary column, not part of
        /// PKFields.
        /// </summary>
        private static DataField gLID_DATE =
            new DataField("LID_DATE", DataFieldType.Date);

        private static DataField gAPP_ISS_ID =
            new DataField("APP_ISS_ID",DataFieldType.Int);

        private static DataField gAPP_ID =
            new DataField("APP_ID",DataFieldType.Int);

        /// <summary>
        /// The Int value column of this table. LineIntegrationDtTd names its counterpart
        /// LID_INTEGVALUE.
        /// </summary>
        private static DataField gLIDAPP_INTEGVALUE =
            new DataField("LIDAPP_INTEGVALUE",DataFieldType.Int);

        private static DataField gLITG_ID =
            new DataField("LITG_ID",DataFieldType.Int);

        private static DataField gLIDAPP_STATUS =
			new DataField("LIDAPP_STATUS", DataFieldType.String);
        
		private static DataField gLIDAPP_REGDATE =
			new DataField("LIDAPP_REGDATE", DataFieldType.Date);
        
		private static DataField gLIDAPP_REGUSER =
			new DataField("LIDAPP_REGUSER", DataFieldType.String);
        
        /// <summary>
        /// Not added to gTableFields, so anything built by walking TableFields never includes it.
        /// It is reachable only through _FL_UPDONLYSTATUS.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS =
            new DataField("FL_UPDONLYSTATUS", DataFieldType.Int);

        /// <summary>
        /// Static field initializers run in textual order, so this list must stay below every
        /// DataField it names. If it were moved above them, it would be filled with null references
        /// instead of descriptors.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
					{
							gLIDAPP_ID
                            , gLI_ID
                            , gLID_DATE
                            , gAPP_ISS_ID
                            , gAPP_ID
                            , gLIDAPP_INTEGVALUE
                            , gLITG_ID
                            , gLIDAPP_STATUS
                            , gLIDAPP_REGDATE
                            , gLIDAPP_REGUSER
                    };
        #endregion

		/// <summary>
        /// Obtiene el Nombre de la Tabla
        /// </summary>
        public static string TableName
        {
            get { return "LINEINTEGRATIONDTXAPPS"; }

        }

        /// <summary>
        /// Obtiene el Alias de la tabla
        /// </summary>
        public static string TableAlias
        {
            get { return "LIDAPP"; }

        }
        
        /// <summary>
        /// Obtiene el campo LIDAPP_ID
        /// </summary>
        public static DataField _LIDAPP_ID
        {
            get { return gLIDAPP_ID; }
            
        }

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

        public static DataField _APP_ISS_ID
        {
            get { return gAPP_ISS_ID; }
        }

        public static DataField _APP_ID
        {
            get { return gAPP_ID; }
        }

        public static DataField _LIDAPP_INTEGVALUE
        {
            get { return gLIDAPP_INTEGVALUE; }
        }

        public static DataField _LITG_ID
        {
            get { return gLITG_ID; }
        }

        /// <summary>
        /// Campo usado por LIDAPP_STATUS_IN
        /// </summary>
        public static DataField _LIDAPP_STATUS
        {
            get { return gLIDAPP_STATUS; }
            
        }

        /// <summary>
        /// Campo usado por LIDAPP_REGDATE_GT_LT_IN_BT
        /// </summary>
        public static DataField _LIDAPP_REGDATE
        {
            get { return gLIDAPP_REGDATE; }
        }

        /// <summary>
        /// Campo usado por LIDAPP_REGUSER_LIKE
        /// </summary>
        public static DataField _LIDAPP_REGUSER
        {
            get { return gLIDAPP_REGUSER; }
        }

        public static DataField _FL_UPDONLYSTATUS
        {
            get { return gFL_UPDONLYSTATUS; }
        }
                
        /// <summary>
        /// Indexador estatico para obtener un DataField perteneciente 
        /// a la definicion de la tabla LineIntegrationDtXAppsTd
        /// </summary>
        public static List<DataField> TableFields
        {
            // Returns the shared list itself, not a copy. An Add or Remove made by any caller
            // changes the list for every later caller.
            get { return gTableFields; }
        }

        /// <summary>
        /// A single-column key, so PKFields.Count is 1, and its only element is the same instance
        /// as TableFields[0].
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
					{
							gLIDAPP_ID
					};
        /// <summary>
        /// Indexador estatico para obtener un PK DataField perteneciente 
        /// a la definicion de la tabla LineIntegrationDtXAppsTd
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
        
    }
}
