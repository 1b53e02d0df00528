/*
 * Describes the Pos_CardActions table as static DataField objects. Five columns are each built
 * once when the class initialises and returned by their own getter. Two lists, all columns and the
 * key, hold those same instances.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;


namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	/// <summary>
	/// Column definitions for Pos_CardActions. Pos_CardActionsXApplications rows refer to it
	/// through PCA_CODE.
	/// </summary>
	public static class PosCardActionsTd
	{
		#region Definitions
		public static string TableName { get { return "Pos_CardActions"; } }
    /// <summary>
    /// The sequence name is the same string as the key column.
    /// </summary>
    public static string SequenceName { get { return "PCA_CODE"; } }


    #region DataField
		static DataField gPCA_CODE        = new DataField("PCA_CODE"       , DataFieldType.Integer);
		static DataField gPCA_DESC        = new DataField("PCA_DESC"       , DataFieldType.String);
		static DataField gPCA_STATUS      = new DataField("PCA_STATUS"     , DataFieldType.String);
		static DataField gPCA_REGDATE     = new DataField("PCA_REGDATE"    , DataFieldType.DateTime);
		static DataField gPCA_REGUSER     = new DataField("PCA_REGUSER"    , DataFieldType.String);

		#endregion


		#region Fields
		/// <summary>
		/// Each getter returns the object that the lists also hold, so _PCA_CODE and TableFields[0]
		/// are one instance.
		/// </summary>
		public static DataField _PCA_CODE       { get { return gPCA_CODE       ;   } }
		public static DataField _PCA_DESC       { get { return gPCA_DESC       ;   } }
		public static DataField _PCA_STATUS     { get { return gPCA_STATUS     ;   } }
		public static DataField _PCA_REGDATE    { get { return gPCA_REGDATE    ;   } }
		public static DataField _PCA_REGUSER    { get { return gPCA_REGUSER    ;   } }
		

		#endregion

		#region Lists
		/// <summary>
		/// Static field initializers run in textual order, so the column fields are already set
		/// when this list is built. Moving the list above them would fill it with nulls.
		/// </summary>
		static List<DataField> gTableFields = new List<DataField>()
		{ 
			gPCA_CODE        ,
      gPCA_DESC        ,		
      gPCA_STATUS      ,		
      gPCA_REGDATE     ,		
      gPCA_REGUSER     		
		};
		/// <summary>
		/// The getter returns the shared list itself, so a change made through it is seen by every
		/// user of this class.
		/// </summary>
		public static List<DataField> TableFields { get { return gTableFields; } }


    /// <summary>
    /// PCA_CODE alone forms the key. No FKFields list is defined.
    /// </summary>
    static readonly List<DataField> _PKFields = new List<DataField>()
    {
      gPCA_CODE 
    };

    public static List<DataField> PKFields { get { return PosCardActionsTd._PKFields; } }

    #endregion
		#endregion

	}
}
