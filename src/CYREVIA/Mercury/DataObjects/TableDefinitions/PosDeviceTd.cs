/*
 * Describes the Pos_Device table as seventeen static DataField objects, each read through an
 * underscore-prefixed property. TableFields lists every column in declaration order, PKFields
 * holds the single key PD_CODE, which also gives the sequence name, and FKFields picks out seven
 * reference columns. The lists and DataField objects are shared static instances built once by the
 * static initializers.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class PosDeviceTd
  {
    #region Definitions
    public static string TableName { get { return "Pos_Device"; } }
    /// <summary>
    /// Matches the key column's name, so the sequence and the key share the text PD_CODE.
    /// </summary>
    public static string SequenceName { get { return "PD_CODE"; } }


    #region DataField
    /// <summary>
    /// These initializers run before the list initializers further down, in text order; declaring a
    /// field after a list that names it would leave a null in that list.
    /// </summary>
    static DataField gPD_CODE = new DataField("PD_CODE", DataFieldType.Integer);
    static DataField gPL_CODE = new DataField("PL_CODE", DataFieldType.Integer);
    static DataField gPK_CODE = new DataField("PK_CODE", DataFieldType.Integer);
    static DataField gPD_DESC = new DataField("PD_DESC", DataFieldType.String);
    static DataField gPD_STATUS = new DataField("PD_STATUS", DataFieldType.String);
    static DataField gPD_REGDATE = new DataField("PD_REGDATE", DataFieldType.DateTime);
    static DataField gPD_REGUSER = new DataField("PD_REGUSER", DataFieldType.String);
    static DataField gPD_PWD = new DataField("PD_PWD", DataFieldType.String);
    static DataField gSD_ID = new DataField("SD_ID", DataFieldType.Integer);
    static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Integer);
    static DataField gSTP_ID = new DataField("STP_ID", DataFieldType.Integer);
    /// <summary>
    /// SAM_SNR is Integer and listed in FKFields, while PD_SAMINTNBR below is a String column that
    /// appears in no key list.
    /// </summary>
    static DataField gSAM_SNR = new DataField("SAM_SNR", DataFieldType.Integer);
    static DataField gPD_INTSNR = new DataField("PD_INTSNR", DataFieldType.Integer);
    static DataField gPD_LASTPSID = new DataField("PD_LASTPSID", DataFieldType.Integer);
    static DataField gPD_SRNBR = new DataField("PD_SRNBR", DataFieldType.Integer);
    static DataField gPDT_ID = new DataField("PDT_ID", DataFieldType.Integer);
    static DataField gPD_SAMINTNBR = new DataField("PD_SAMINTNBR", DataFieldType.String);
		#endregion


		#region Fields
		public static DataField _PD_CODE       { get { return gPD_CODE       ;   } }
		public static DataField _PL_CODE       { get { return gPL_CODE       ;   } }
		public static DataField _PK_CODE       { get { return gPK_CODE       ;   } }
		public static DataField _PD_DESC       { get { return gPD_DESC       ;   } }
		public static DataField _PD_STATUS     { get { return gPD_STATUS     ;   } }
		public static DataField _PD_REGDATE    { get { return gPD_REGDATE    ;   } }
		public static DataField _PD_REGUSER    { get { return gPD_REGUSER    ;   } }
		public static DataField _PD_PWD        { get { return gPD_PWD        ;   } }
		public static DataField _SD_ID         { get { return gSD_ID         ;   } }
		public static DataField _ISS_ID        { get { return gISS_ID        ;   } }
		public static DataField _STP_ID        { get { return gSTP_ID        ;   } }
		public static DataField _SAM_SNR       { get { return gSAM_SNR       ;   } }
		public static DataField _PD_INTSNR     { get { return gPD_INTSNR     ;   } }
		public static DataField _PD_LASTPSID   { get { return gPD_LASTPSID   ;   } }
		public static DataField _PD_SRNBR      { get { return gPD_SRNBR      ;   } }
		public static DataField _PDT_ID        { get { return gPDT_ID        ;   } }
		public static DataField _PD_SAMINTNBR  { get { return gPD_SAMINTNBR  ;   } }
		

		#endregion

		#region Lists
		/// <summary>
		/// Includes every declared column, PD_PWD among them, so anything built from TableFields
		/// covers it. The list field is not readonly, and callers receive this one instance rather
		/// than a copy.
		/// </summary>
		static List<DataField> gTableFields = new List<DataField>()
		{ 
			gPD_CODE       ,
      gPL_CODE       ,
      gPK_CODE       ,
      gPD_DESC       ,
      gPD_STATUS     ,
      gPD_REGDATE    ,
      gPD_REGUSER    ,
      gPD_PWD        ,
      gSD_ID         ,
      gISS_ID        ,
      gSTP_ID        ,
      gSAM_SNR       ,
      gPD_INTSNR     ,
      gPD_LASTPSID   ,
      gPD_SRNBR      ,
      gPDT_ID        ,
      gPD_SAMINTNBR
		};
		public static List<DataField> TableFields { get { return gTableFields; } }

    static readonly List<DataField> _PKFields = new List<DataField>()
    {
      gPD_CODE
    };

    public static List<DataField> PKFields { get { return _PKFields; } }

    /// <summary>
    /// Seven reference columns; the remaining ten, including the key PD_CODE, are not listed. Key
    /// columns of other tables with the same names, such as SD_ID in ScmDevicesTd, match these only
    /// by name.
    /// </summary>
    static readonly List<DataField> _FKFields = new List<DataField>()
    {
      gPL_CODE       ,
      gPK_CODE       ,
      gSD_ID         ,
      gISS_ID        ,
      gSTP_ID        ,
      gSAM_SNR       ,
      gPDT_ID       
    };
    /// <summary>
    /// Returns the shared readonly field; readonly stops reassignment of the field but not Add or
    /// Remove on the list itself.
    /// </summary>
    public static List<DataField> FKFields { get { return _FKFields; } }
    #endregion
		#endregion

	}
}
