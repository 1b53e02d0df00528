/*
 * Maps the Pos_CardActionsXApplications table to three static DataField objects and exposes them
 * singly and as column and key lists; unlike most tables here it has no SequenceName.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;


namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class PosCardActionsXApplicationsTd
	{
		#region Definitions
		public static string TableName { get { return "Pos_CardActionsXApplications"; } }


    #region DataField
		static DataField gISS_ID            = new DataField("ISS_ID"           , DataFieldType.Integer);
		static DataField gAPP_ID            = new DataField("APP_ID"           , DataFieldType.String);
		static DataField gPCA_CODE          = new DataField("PCA_CODE"         , DataFieldType.Integer);
		

		#endregion


		#region Fields
		public static DataField _ISS_ID            { get { return gISS_ID            ;   } }
		public static DataField _APP_ID            { get { return gAPP_ID            ;   } }
		public static DataField _PCA_CODE          { get { return gPCA_CODE          ;   } }

		#endregion

		#region Lists
		static List<DataField> gTableFields = new List<DataField>()
		{ 
			gISS_ID            ,
			gAPP_ID            ,
			gPCA_CODE   
		};
		public static List<DataField> TableFields { get { return gTableFields; } }


    /// <summary>
    /// Every column is part of the key, so a row is identified only by the full ISS_ID, APP_ID,
    /// PCA_CODE triple and no generated number is involved; APP_ID is the one String-typed part.
    /// </summary>
    static readonly List<DataField> _PKFields = new List<DataField>()
    {
      gISS_ID, gAPP_ID,gPCA_CODE
    };

    public static List<DataField> PKFields { get { return PosCardActionsXApplicationsTd._PKFields; } }
    #endregion
		#endregion

	}
}
