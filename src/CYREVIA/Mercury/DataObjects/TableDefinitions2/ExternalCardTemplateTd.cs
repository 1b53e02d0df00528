/*
 * Names the EXTERNALCARDTEMPLATE table, its sequence and its twenty-one columns as DataField
 * objects for the data framework. Each field is created once by a static initializer and exposed
 * through a getter-only property that returns that same object. Nothing here groups the fields, so
 * callers build statements from the individual properties. Adding a column means adding both a
 * private field and a matching property.
 */
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions2
{
	/// <summary>
	/// External card template columns, no alias, field list or key list.
	/// </summary>
	public static class ExternalCardTemplateTd
	{
		public static string TableName
		{
			get{return "EXTERNALCARDTEMPLATE";}
		}
		/// <summary>
		/// Values drawn from this sequence belong in ECTE_ID. Only the matching name links the two,
		/// because no key list ties them together.
		/// </summary>
		public static string SequenceName
		{
			// Same text as the key column name, used as the sequence name.
			get{return "ECTE_ID";}
		}

		/// <summary>
		/// This name is the same text as SequenceName, so renaming one without the other breaks
		/// that match.
		/// </summary>
		private static DataField gECTE_ID = new DataField("ECTE_ID", DataFieldType.Integer);
		/// <summary>
		/// CTE_ID, ISS_ID and APP_ID are plain integers here, and nothing in this class checks that
		/// they refer to existing rows.
		/// </summary>
		private static DataField gCTE_ID = new DataField("CTE_ID", DataFieldType.Integer);
		private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Integer);
		private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Integer);
		/// <summary>
		/// ECTE_VERSION and ECTE_APPVERSION are separate integers; keep them distinct.
		/// </summary>
		private static DataField gECTE_VERSION = new DataField("ECTE_VERSION", DataFieldType.Integer);
		/// <summary>
		/// Every column from here to the end is an integer, like those above it, so no text or date
		/// value can be bound through these fields.
		/// </summary>
		private static DataField gECTE_CTRINDEX = new DataField("ECTE_CTRINDEX", DataFieldType.Integer);
		private static DataField gECTE_APPVERSION = new DataField("ECTE_APPVERSION", DataFieldType.Integer);
		private static DataField gTG_ID = new DataField("TG_ID", DataFieldType.Integer);
		private static DataField gVP_ID = new DataField("VP_ID", DataFieldType.Integer);
		private static DataField gLG_ID = new DataField("LG_ID", DataFieldType.Integer);
		private static DataField gLM_ID = new DataField("LM_ID", DataFieldType.Integer);
		private static DataField gPUT_ID = new DataField("PUT_ID", DataFieldType.Integer);
		/// <summary>
		/// ECTE_PERUSELIMIT and ECTE_VALDATEQTY each have a CTA_ counterpart with the same suffix
		/// further down. Each pair is two separate columns, so code must use the prefix it intends.
		/// </summary>
		private static DataField gECTE_PERUSELIMIT = new DataField("ECTE_PERUSELIMIT", DataFieldType.Integer);
		private static DataField gDS_ID = new DataField("DS_ID", DataFieldType.Integer);
		private static DataField gVT_ID = new DataField("VT_ID", DataFieldType.Integer);
		private static DataField gECTE_VALDATEQTY = new DataField("ECTE_VALDATEQTY", DataFieldType.Integer);
		/// <summary>
		/// CTA_ and CTYAPPSEC_ columns sit beside ECTE_ ones, so this definition covers columns
		/// carrying other tables' prefixes.
		/// </summary>
		private static DataField gCTA_PERUSELIMIT = new DataField("CTA_PERUSELIMIT", DataFieldType.Integer);
		private static DataField gCTA_VALDATEQTY = new DataField("CTA_VALDATEQTY", DataFieldType.Integer);
		private static DataField gCTA_RESTRICT = new DataField("CTA_RESTRICT", DataFieldType.Integer);
		private static DataField gCTYAPPSEC_SECBU = new DataField("CTYAPPSEC_SECBU", DataFieldType.Integer);
		private static DataField gCTYAPPSEC_SECTOR = new DataField("CTYAPPSEC_SECTOR", DataFieldType.Integer);

		/// <summary>
		/// The properties are getter-only, so callers cannot replace the field objects, but every
		/// caller receives the same shared instances.
		/// </summary>
		public static DataField _ECTE_ID
		{
			get{return gECTE_ID;}
		}
		public static DataField _CTE_ID
		{
			get{return gCTE_ID;}
		}
		public static DataField _ISS_ID
		{
			get{return gISS_ID;}
		}
		public static DataField _APP_ID
		{
			get{return gAPP_ID;}
		}
		public static DataField _ECTE_VERSION
		{
			get{return gECTE_VERSION;}
		}
		public static DataField _ECTE_CTRINDEX
		{
			get{return gECTE_CTRINDEX;}
		}
		public static DataField _ECTE_APPVERSION
		{
			get{return gECTE_APPVERSION;}
		}
		public static DataField _TG_ID
		{
			get{return gTG_ID;}
		}
		public static DataField _VP_ID
		{
			get{return gVP_ID;}
		}
		public static DataField _LG_ID
		{
			get{return gLG_ID;}
		}
		public static DataField _LM_ID
		{
			get{return gLM_ID;}
		}
		public static DataField _PUT_ID
		{
			get{return gPUT_ID;}
		}
		public static DataField _ECTE_PERUSELIMIT
		{
			get{return gECTE_PERUSELIMIT;}
		}
		public static DataField _DS_ID
		{
			get{return gDS_ID;}
		}
		public static DataField _VT_ID
		{
			get{return gVT_ID;}
		}
		public static DataField _ECTE_VALDATEQTY
		{
			get{return gECTE_VALDATEQTY;}
		}
		public static DataField _CTA_PERUSELIMIT
		{
			get{return gCTA_PERUSELIMIT;}
		}
		public static DataField _CTA_VALDATEQTY
		{
			get{return gCTA_VALDATEQTY;}
		}
		public static DataField _CTA_RESTRICT
		{
			get{return gCTA_RESTRICT;}
		}
		public static DataField _CTYAPPSEC_SECBU
		{
			get{return gCTYAPPSEC_SECBU;}
		}
		public static DataField _CTYAPPSEC_SECTOR
		{
			get{return gCTYAPPSEC_SECTOR;}
		}
	}
}
