/*
 * Describes the LINEINTEGRATION table, alias LI, as static DataField descriptors created once by
 * static initializers. The descriptors fall into three groups. The first is twenty-one descriptors
 * listed in TableFields, with LI_ID alone in PKFields. The second is descriptors that have a
 * property but are kept out of TableFields: the section exits, FL_UPDONLYSTATUS, the ORIG_ and
 * DEST_ sets, INTEG_CODE and the group-operation fields. The third is the Datatel region, from
 * which only LIVT_ID is listed. Every property returns the one shared instance, so the lists and
 * fields are common to all callers.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// DataObject LineIntegrationTd
    /// </summary>
    public static class LineIntegrationTd
    {
          #region Fields

        /// <summary>
        /// The only key column. TableFields[0] and PKFields[0] both refer to this same instance.
        /// </summary>
        private static DataField gLI_ID =
            new DataField("LI_ID",DataFieldType.Int);

        /// <summary>
        /// String-typed, unlike the Int origin columns that follow it. LI_DEST_TYPE is likewise a
        /// String, while LI_INTEG_TYPE further down is an Int.
        /// </summary>
        private static DataField gLI_ORIG_TYPE =
			new DataField("LI_ORIG_TYPE", DataFieldType.String);
        
		/// <summary>
		/// The origin id columns LIID, LMID, LGID and LIG_ID are all Int. The destination block
		/// mirrors LIID, LMID and LGID, but it has no counterpart of LI_ORIG_LIG_ID.
		/// </summary>
		private static DataField gLI_ORIG_LIID =
			new DataField("LI_ORIG_LIID", DataFieldType.Int);
        
		private static DataField gLI_ORIG_LMID =
			new DataField("LI_ORIG_LMID", DataFieldType.Int);
        
		private static DataField gLI_ORIG_LGID =
			new DataField("LI_ORIG_LGID", DataFieldType.Int);
        
		private static DataField gLI_ORIG_LIG_ID =
			new DataField("LI_ORIG_LIG_ID", DataFieldType.Int);
        
		/// <summary>
		/// Int-typed, as is LI_DEST_DIR. It closes the origin block in TableFields.
		/// </summary>
		private static DataField gLI_ORIG_DIR =
			new DataField("LI_ORIG_DIR", DataFieldType.Int);
        
		/// <summary>
		/// The destination block starts here and keeps the origin order: type, LIID, LMID, LGID,
		/// then DIR.
		/// </summary>
		private static DataField gLI_DEST_TYPE =
			new DataField("LI_DEST_TYPE", DataFieldType.String);
        
		private static DataField gLI_DEST_LIID =
			new DataField("LI_DEST_LIID", DataFieldType.Int);
        
		private static DataField gLI_DEST_LMID =
			new DataField("LI_DEST_LMID", DataFieldType.Int);
        
		private static DataField gLI_DEST_LGID =
			new DataField("LI_DEST_LGID", DataFieldType.Int);
        
		private static DataField gLI_DEST_DIR =
			new DataField("LI_DEST_DIR", DataFieldType.Int);
        
		/// <summary>
		/// LI_INTEG_VALUE, LI_INTEG_TIME and LI_INTEG_TYPE are all Int. In TableFields they sit
		/// together between the destination block and the status columns.
		/// </summary>
		private static DataField gLI_INTEG_VALUE =
			new DataField("LI_INTEG_VALUE", DataFieldType.Int);
        
		private static DataField gLI_INTEG_TIME =
			new DataField("LI_INTEG_TIME", DataFieldType.Int);
        
		private static DataField gLI_INTEG_TYPE =
			new DataField("LI_INTEG_TYPE", DataFieldType.Int);
        
		/// <summary>
		/// Status, registration date and registration user follow the same String, Date, String
		/// pattern used by the other table definitions in this namespace.
		/// </summary>
		private static DataField gLI_STATUS =
			new DataField("LI_STATUS", DataFieldType.String);
        
		private static DataField gLI_REGDATE =
			new DataField("LI_REGDATE", DataFieldType.Date);
        
		private static DataField gLI_REGUSER =
			new DataField("LI_REGUSER", DataFieldType.String);

        /// <summary>
        /// LI_ORIG_SECTION and LI_DEST_SECTION are both listed in TableFields. The two SECTIONEXIT
        /// descriptors declared beside them are not.
        /// </summary>
        private static DataField gLI_ORIG_SECTION =
            new DataField("LI_ORIG_SECTION", DataFieldType.Int);

        /// <summary>
        /// Not in TableFields, so it appears only where a caller asks for _LI_ORIG_SECTIONEXIT by
        /// name. The same holds for LI_DEST_SECTIONEXIT.
        /// </summary>
        private static DataField gLI_ORIG_SECTIONEXIT =
            new DataField("LI_ORIG_SECTIONEXIT", DataFieldType.Int);

        private static DataField gLI_DEST_SECTION =
            new DataField("LI_DEST_SECTION", DataFieldType.Int);

        private static DataField gLI_DEST_SECTIONEXIT =
            new DataField("LI_DEST_SECTIONEXIT", DataFieldType.Int);

        /// <summary>
        /// Left out of TableFields and reachable only through its property, as in the sibling table
        /// definitions.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS =
			new DataField("FL_UPDONLYSTATUS", DataFieldType.Int);

        /// <summary>
        /// This starts ten ORIG_ and DEST_ descriptors, each side having an id, a description, a
        /// start id, an end id and a TP id. None of them is in TableFields. ORIG_DESC and DEST_DESC
        /// are the only String ones; the rest are Int.
        /// </summary>
        private static DataField gORIG_ID =
            new DataField("ORIG_ID", DataFieldType.Int);

        private static DataField gORIG_DESC =
            new DataField("ORIG_DESC", DataFieldType.String);

        private static DataField gORIG_START_ID =
            new DataField("ORIG_START_ID", DataFieldType.Int);

        private static DataField gORIG_END_ID =
            new DataField("ORIG_END_ID", DataFieldType.Int);

        private static DataField gORIG_TP_ID =
            new DataField("ORIG_TP_ID", DataFieldType.Int);

        /// <summary>
        /// The destination set, in the same order and with the same types as the ORIG_ set above.
        /// </summary>
        private static DataField gDEST_ID =
            new DataField("DEST_ID", DataFieldType.Int);

        private static DataField gDEST_DESC =
            new DataField("DEST_DESC", DataFieldType.String);

        private static DataField gDEST_START_ID =
            new DataField("DEST_START_ID", DataFieldType.Int);

        private static DataField gDEST_END_ID =
            new DataField("DEST_END_ID", DataFieldType.Int);

        private static DataField gDEST_TP_ID =
            new DataField("DEST_TP_ID", DataFieldType.Int);

        /// <summary>
        /// String-typed and not listed in TableFields, so it is available only through _INTEG_CODE.
        /// </summary>
        private static DataField gINTEG_CODE =
            new DataField("INTEG_CODE", DataFieldType.String);

        #region Integracion Grupo

        // Valor del grupo, operaion
        private static DataField gVALUE_GROUPOPERATION =
                    new DataField("VALUE_GROUPOPERATION", DataFieldType.Int);

        /// <summary>
        /// TYPE_VALUE_, MODE_, ISS_ID_ and APP_ID_GROUPOPERATION are Int, and DATE_GROUPOPERATION
        /// below is Date. No group-operation descriptor appears in TableFields.
        /// </summary>
        private static DataField gTYPE_VALUE_GROUPOPERATION =
                    new DataField("TYPE_VALUE_GROUPOPERATION", DataFieldType.Int);

        private static DataField gMODE_GROUPOPERATION =
                            new DataField("MODE_GROUPOPERATION", DataFieldType.Int);

        private static DataField gISS_ID_GROUPOPERATION =
                            new DataField("ISS_ID_GROUPOPERATION", DataFieldType.Int);
        
        private static DataField gAPP_ID_GROUPOPERATION =
                            new DataField("APP_ID_GROUPOPERATION", DataFieldType.Int);

        private static DataField gDATE_GROUPOPERATION =
            new DataField("DATE_GROUPOPERATION", DataFieldType.Date);

        #endregion

        #region Integraciones por DATATEL

        /// <summary>
        /// START_VALUE, END_VALUE, ISS_ID, APP_ID and LID_DATE are exposed only by property.
        /// LIVT_ID is the one descriptor in this region that is added to TableFields.
        /// </summary>
        private static DataField gSTART_VALUE =
                                    new DataField("START_VALUE", DataFieldType.Int);

        private static DataField gEND_VALUE =
                                    new DataField("END_VALUE", DataFieldType.Int);

        private static DataField gISS_ID =
                                    new DataField("ISS_ID", DataFieldType.Int);

        private static DataField gAPP_ID =
                                    new DataField("APP_ID", DataFieldType.Int);

        /// <summary>
        /// It has the same name and Date type as LineIntegrationDtTd's LID_DATE key column, but it
        /// is a separate DataField instance.
        /// </summary>
        private static DataField gLID_DATE =
                                    new DataField("LID_DATE", DataFieldType.Date);

        /// <summary>
        /// Listed last in TableFields. It must stay declared above gTableFields, because static
        /// initializers run in textual order and a later declaration would still be null when the
        /// list is built.
        /// </summary>
        private static DataField gLIVT_ID =
                                    new DataField("LIVT_ID", DataFieldType.Int);
        #endregion


        /// <summary>
        /// It sits after every descriptor it holds, including gLIVT_ID from the nested Datatel
        /// region. The order is LI_ID, then the six origin columns, the five destination columns,
        /// integration value, time and type, the status trio, the two section columns and finally
        /// LIVT_ID, which makes twenty-one entries.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
					{
							gLI_ID
							,gLI_ORIG_TYPE
    						,gLI_ORIG_LIID
    						,gLI_ORIG_LMID
    						,gLI_ORIG_LGID
    						,gLI_ORIG_LIG_ID
    						,gLI_ORIG_DIR
    						,gLI_DEST_TYPE
    						,gLI_DEST_LIID
    						,gLI_DEST_LMID
    						,gLI_DEST_LGID
    						,gLI_DEST_DIR
    						,gLI_INTEG_VALUE
    						,gLI_INTEG_TIME
    						,gLI_INTEG_TYPE
    						,gLI_STATUS
    						,gLI_REGDATE
    						,gLI_REGUSER
    						, gLI_ORIG_SECTION
    						, gLI_DEST_SECTION
    						, gLIVT_ID
					};
        #endregion

		/// <summary>
        /// Obtiene el Nombre de la Tabla
        /// </summary>
        public static string TableName
        {
            get { return "LINEINTEGRATION"; }

        }

        /// <summary>
        /// Obtiene el Alias de la tabla
        /// </summary>
        public static string TableAlias
        {
            get { return "LI"; }

        }
        
        /// <summary>
        /// Obtiene el campo LI_ID
        /// </summary>
        public static DataField _LI_ID
        {
            get { return gLI_ID; }
            
        }

        /// <summary>
        /// Campo usado por LI_ORIG_TYPE_LIKE 
        /// </summary>
        public static DataField _LI_ORIG_TYPE
        {
            // Hands out the shared static instance, so every caller that filters on the origin
            // type uses the same descriptor object.
            get { return gLI_ORIG_TYPE; }
            
        }

        /// <summary>
        /// Campo usado por LI_ORIG_LIID_IN 
        /// </summary>
        public static DataField _LI_ORIG_LIID
        {
            get { return gLI_ORIG_LIID; }
        }

        /// <summary>
        /// Campo usado por LI_ORIG_LMID_IN 
        /// </summary>
        public static DataField _LI_ORIG_LMID
        {
            get { return gLI_ORIG_LMID; }
            
        }

        /// <summary>
        /// Campo usado por LI_ORIG_LGID_IN 
        /// </summary>
        public static DataField _LI_ORIG_LGID
        {
            get { return gLI_ORIG_LGID; }
            
        }

        /// <summary>
        /// Campo usado por LI_ORIG_LIG_ID_IN 
        /// </summary>
        public static DataField _LI_ORIG_LIG_ID
        {
            get { return gLI_ORIG_LIG_ID; }
            
        }

        /// <summary>
        /// Campo usado por LI_ORIG_DIR_IN 
        /// </summary>
        public static DataField _LI_ORIG_DIR
        {
            get { return gLI_ORIG_DIR; }
            
        }

        /// <summary>
        /// Campo usado por LI_DEST_TYPE_LIKE 
        /// </summary>
        public static DataField _LI_DEST_TYPE
        {
            get { return gLI_DEST_TYPE; }
            
        }

        /// <summary>
        /// Campo usado por LI_DEST_LIID_IN 
        /// </summary>
        public static DataField _LI_DEST_LIID
        {
            get { return gLI_DEST_LIID; }
            
        }

        /// <summary>
        /// Campo usado por LI_DEST_LMID_IN 
        /// </summary>
        public static DataField _LI_DEST_LMID
        {
            get { return gLI_DEST_LMID; }
            
        }

        /// <summary>
        /// Campo usado por LI_DEST_LGID_IN 
        /// </summary>
        public static DataField _LI_DEST_LGID
        {
            get { return gLI_DEST_LGID; }
            
        }

        /// <summary>
        /// Campo usado por LI_DEST_DIR_IN 
        /// </summary>
        public static DataField _LI_DEST_DIR
        {
            get { return gLI_DEST_DIR; }
            
        }

        /// <summary>
        /// Campo usado por LI_INTEG_VALUE_IN 
        /// </summary>
        public static DataField _LI_INTEG_VALUE
        {
            get { return gLI_INTEG_VALUE; }
            
        }

        /// <summary>
        /// Campo usado por LI_INTEG_TIME_IN 
        /// </summary>
        public static DataField _LI_INTEG_TIME
        {
            get { return gLI_INTEG_TIME; }
            
        }

        /// <summary>
        /// Campo usado por LI_INTEG_TYPE_IN 
        /// </summary>
        public static DataField _LI_INTEG_TYPE
        {
            get { return gLI_INTEG_TYPE; }
            
        }

        /// <summary>
        /// Campo usado por LI_STATUS_IN
        /// </summary>
        public static DataField _LI_STATUS
        {
            get { return gLI_STATUS; }
            
        }

        /// <summary>
        /// Campo usado por LI_REGDATE_GT_LT_IN_BT 
        /// </summary>
        public static DataField _LI_REGDATE
        {
            get { return gLI_REGDATE; }
            
        }

        /// <summary>
        /// Campo usado por LI_REGUSER_LIKE
        /// </summary>
        public static DataField _LI_REGUSER
        {
            get { return gLI_REGUSER; }
            
        }

        /// <summary>
        /// One of the two section descriptors that is included in TableFields.
        /// </summary>
        public static DataField _LI_ORIG_SECTION
        {
            get { return gLI_ORIG_SECTION; }
        }

        /// <summary>
        /// Not included in TableFields, unlike _LI_ORIG_SECTION.
        /// </summary>
        public static DataField _LI_ORIG_SECTIONEXIT
        {
            get { return gLI_ORIG_SECTIONEXIT; }
        }

        public static DataField _LI_DEST_SECTION
        {
            get { return gLI_DEST_SECTION; }
        }

        /// <summary>
        /// Not included in TableFields, unlike _LI_DEST_SECTION.
        /// </summary>
        public static DataField _LI_DEST_SECTIONEXIT
        {
            get { return gLI_DEST_SECTIONEXIT; }
        }

        /// <summary>
        /// Campo usado por FL_UPDONLYSTATUS 
        /// </summary>
        public static DataField _FL_UPDONLYSTATUS
        {
            get { return gFL_UPDONLYSTATUS; }
        }

        /// <summary>
        /// Campo usado por ORIG_ID 
        /// </summary>
        public static DataField _ORIG_ID 
        {
            // The ORIG_ and DEST_ descriptors can be reached only through these properties,
            // because TableFields omits them.
            get { return gORIG_ID ; }
        }

        /// <summary>
        /// Campo usado por ORIG_DESC_LIKE 
        /// </summary>
        public static DataField _ORIG_DESC
        {
            get { return gORIG_DESC; }
        }

        /// <summary>
        /// Campo usado por ORIG_START_ID 
        /// </summary>
        public static DataField _ORIG_START_ID 
        {
            get { return gORIG_START_ID; }
        }

        /// <summary>
        /// Campo usado por ORIG_END_ID 
        /// </summary>
        public static DataField _ORIG_END_ID
        {
            get { return gORIG_END_ID; }
        }

        /// <summary>
        /// Campo usado por ORIG_TP_ID 
        /// </summary>
        public static DataField _ORIG_TP_ID
        {
            get { return gORIG_TP_ID; }
        }

        /// <summary>
        /// Campo usado por DEST_ID 
        /// </summary>
        public static DataField _DEST_ID
        {
            get { return gDEST_ID; }
        }

        /// <summary>
        /// Campo usado por DEST_DESC_LIKE 
        /// </summary>
        public static DataField _DEST_DESC
        {
            get { return gDEST_DESC; }
        }

        /// <summary>
        /// Campo usado por DEST_START_ID 
        /// </summary>
        public static DataField _DEST_START_ID 
        {
            get { return gDEST_START_ID; }
        }

        /// <summary>
        /// Campo usado por DEST_END_ID 
        /// </summary>
        public static DataField _DEST_END_ID
        {
            get { return gDEST_END_ID; }
        }

        /// <summary>
        /// Campo usado por DEST_TP_ID 
        /// </summary>
        public static DataField _DEST_TP_ID
        {
            get { return gDEST_TP_ID; }
        }

        /// <summary>
        /// Campo usado por INTEG_CODE 
        /// </summary>
        public static DataField _INTEG_CODE
        {
            get { return gINTEG_CODE; }
        }

        #region Campos Integracion por Grupo

        /// <summary>
        /// The group-operation properties, like their fields, are never added to TableFields.
        /// </summary>
        public static DataField _VALUE_GROUPOPERATION
        {
            get { return gVALUE_GROUPOPERATION; }
        }

        public static DataField _TYPE_VALUE_GROUPOPERATION
        {
            get { return gTYPE_VALUE_GROUPOPERATION; }
        }

        public static DataField _MODE_GROUPOPERATION
        {
            get { return gMODE_GROUPOPERATION; }
        }
        
        public static DataField _ISS_ID_GROUPOPERATION
        {
            get { return gISS_ID_GROUPOPERATION; }
        }

        public static DataField _APP_ID_GROUPOPERATION
        {
            get { return gAPP_ID_GROUPOPERATION; }
        }

        public static DataField _DATE_GROUPOPERATION
        {
            get { return gDATE_GROUPOPERATION; }
        }

        #endregion


        #region Campos Integracion por Datatel

        /// <summary>
        /// The Datatel-region properties return descriptors that are absent from TableFields,
        /// except for _LIVT_ID.
        /// </summary>
        public static DataField _START_VALUE
        {
            get { return gSTART_VALUE; }
        }

        public static DataField _END_VALUE
        {
            get { return gEND_VALUE; }
        }

        public static DataField _ISS_ID
        {
            get { return gISS_ID; }
        }

        public static DataField _APP_ID
        {
            get { return gAPP_ID; }
        }

        /// <summary>
        /// A separate instance from LineIntegrationDtTd._LID_DATE, even though both have the same
        /// name and type.
        /// </summary>
        public static DataField _LID_DATE
        {
            get { return gLID_DATE; }
        }

        /// <summary>
        /// The only Datatel-region descriptor that also appears in TableFields, where it is the
        /// last entry.
        /// </summary>
        public static DataField _LIVT_ID
        {
            get { return gLIVT_ID; }
        }
        #endregion                

		/// <summary>
        /// Indexador estatico para obtener un DataField perteneciente 
        /// a la definicion de la tabla LineIntegrationTd
        /// </summary>
        public static List<DataField> TableFields
        {
            // Returns the shared list itself. An Add or Remove by any caller changes it for all
            // later callers.
            get { return gTableFields; }
        }

        /// <summary>
        /// A single-column key, so Count is 1, and its element is the same instance as _LI_ID.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
					{
							gLI_ID
					};
        /// <summary>
        /// Indexador estatico para obtener un PK DataField perteneciente 
        /// a la definicion de la tabla LineIntegrationTd
        /// </summary>
        public static List<DataField> PKFields
        {
            // Returns the same readonly-field list on every call. The field reference cannot be
            // reassigned, but the list contents can still be changed by callers.
            get { return _PKFields; }
        }
        
    }
}
