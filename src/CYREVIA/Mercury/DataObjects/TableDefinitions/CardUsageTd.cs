/*
 * Describes the CARDUSAGE table to the data layer. Each listed column is a DataField, built once
 * from its column name and a DataFieldType and kept in a private static field with a g prefix. A
 * static property with an underscore prefix hands that field out. TableName and two SELECT texts
 * complete the class: one text returns all rows and the other is a format string filtered on
 * CU_ID. No code here runs SQL or reads rows; callers take these descriptors and strings and use
 * them elsewhere. The fields are created at type initialization in declaration order and are not
 * reassigned here, so each property returns the same object on every call.
 */
using System;



namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	
	/// <summary>
	/// Declared static, so it has no instances and cannot be derived from; every member is reached
	/// through the type name, for example CardUsageTd._CU_ID.
	/// </summary>
	public static class CardUsageTd
	{
		
		/// <summary>
		/// The name string given to each DataField is the only place this class records which
		/// database column the field stands for, so it must match that column's name exactly;
		/// nothing else here ties a field to a column.
		/// </summary>
		private static DataField gPB_ID = new DataField("PB_ID",DataFieldType.String);
		private static DataField gDLF_ID = new DataField("DLF_ID",DataFieldType.String);
		private static DataField gDLMT_ID = new DataField("DLMT_ID",DataFieldType.String);
		private static DataField gDLDT_ID = new DataField("DLDT_ID",DataFieldType.String);
		/// <summary>
		/// CU_ID is the column qCARDUSAGEById filters on, but that query spells the name out
		/// itself, so renaming it here does not change the query and the two must be edited
		/// together.
		/// </summary>
		private static DataField gCU_ID = new DataField("CU_ID",DataFieldType.String);
		private static DataField gCUT_ID = new DataField("CUT_ID",DataFieldType.String);
		private static DataField gLD_ID = new DataField("LD_ID",DataFieldType.String);
		private static DataField gLS_ID = new DataField("LS_ID",DataFieldType.String);
		private static DataField gBS_ID = new DataField("BS_ID",DataFieldType.String);
		private static DataField gISS_ID = new DataField("ISS_ID",DataFieldType.String);
		private static DataField gCD_ID = new DataField("CD_ID",DataFieldType.String);
		private static DataField gCRD_SNR = new DataField("CRD_SNR",DataFieldType.String);
		private static DataField gAPP_ISS_ID = new DataField("APP_ISS_ID",DataFieldType.String);
		private static DataField gAPP_ID = new DataField("APP_ID",DataFieldType.String);
		private static DataField gVF_ID = new DataField("VF_ID",DataFieldType.String);
		/// <summary>
		/// Of all the columns in this class, only CU_ORIGIN, CU_STATUSPROC and CU_CRYPT are typed
		/// Varchar; switching a column between String and Varchar means changing only the
		/// DataFieldType argument of its field.
		/// </summary>
		private static DataField gCU_ORIGIN = new DataField("CU_ORIGIN",DataFieldType.Varchar);
		private static DataField gCU_CRDCHKDG = new DataField("CU_CRDCHKDG",DataFieldType.String);
		private static DataField gCU_CRDINTSNR = new DataField("CU_CRDINTSNR",DataFieldType.String);
		private static DataField gCU_GENVERSION = new DataField("CU_GENVERSION",DataFieldType.String);
		private static DataField gCU_ITGVERSION = new DataField("CU_ITGVERSION",DataFieldType.String);
		private static DataField gCU_APPVERSION = new DataField("CU_APPVERSION",DataFieldType.String);
		/// <summary>
		/// Only the date columns (CU_DATETIME, the two purse dates, CU_ITG_DATETIME and
		/// CU_PBREGDATE) use DataFieldType.DateTime. Most of the rest, including values, counters and
		/// amounts, are declared as Char, so code reading them gets text to convert itself.
		/// </summary>
		private static DataField gCU_DATETIME = new DataField("CU_DATETIME",DataFieldType.DateTime);
		private static DataField gCU_PERUSELIMIT = new DataField("CU_PERUSELIMIT",DataFieldType.String);
		private static DataField gCU_PERUSECTR = new DataField("CU_PERUSECTR",DataFieldType.String);
		private static DataField gCU_PERUSETYPE = new DataField("CU_PERUSETYPE",DataFieldType.String);
		/// <summary>
		/// CU_PURSEUSED comes before two parallel groups, one with A and one with B in the column
		/// name (DATE, VALUE and RSN here, SERIE further down). Each A column has a B counterpart
		/// with the same DataFieldType, so a change to one side usually needs the same change on
		/// the other.
		/// </summary>
		private static DataField gCU_PURSEUSED = new DataField("CU_PURSEUSED",DataFieldType.String);
		private static DataField gCU_PURSEADATE = new DataField("CU_PURSEADATE",DataFieldType.DateTime);
		private static DataField gCU_PURSEAVALUE = new DataField("CU_PURSEAVALUE",DataFieldType.String);
		private static DataField gCU_PURSEARSN = new DataField("CU_PURSEARSN",DataFieldType.String);
		private static DataField gCU_PURSEBDATE = new DataField("CU_PURSEBDATE",DataFieldType.DateTime);
		private static DataField gCU_PURSEBVALUE = new DataField("CU_PURSEBVALUE",DataFieldType.String);
		private static DataField gCU_PURSEBRSN = new DataField("CU_PURSEBRSN",DataFieldType.String);
		private static DataField gCU_PURSEPRV = new DataField("CU_PURSEPRV",DataFieldType.String);
		private static DataField gCU_AMOUNTLOAD = new DataField("CU_AMOUNTLOAD",DataFieldType.String);
		private static DataField gCU_TSN = new DataField("CU_TSN",DataFieldType.String);
		private static DataField gCU_FAREVALUE = new DataField("CU_FAREVALUE",DataFieldType.String);
		private static DataField gCU_PROMVALUE = new DataField("CU_PROMVALUE",DataFieldType.String);
		private static DataField gCU_FARERULE = new DataField("CU_FARERULE",DataFieldType.String);
		private static DataField gCU_PARTFARESEQNBR = new DataField("CU_PARTFARESEQNBR",DataFieldType.String);
		private static DataField gCU_PARTFAREVALUE = new DataField("CU_PARTFAREVALUE",DataFieldType.String);
		/// <summary>
		/// The CU_ITG_ columns form a block here, but CU_ITG_PREVIOUSLINE and
		/// CU_ITG_PREVIOUSLINEDIRECT share the prefix and are declared much further down, so look
		/// for them by prefix rather than by position.
		/// </summary>
		private static DataField gCU_ITG_DATETIME = new DataField("CU_ITG_DATETIME",DataFieldType.DateTime);
		private static DataField gCU_ITG_APPID = new DataField("CU_ITG_APPID",DataFieldType.String);
		private static DataField gCU_ITG_APPTSN = new DataField("CU_ITG_APPTSN",DataFieldType.String);
		private static DataField gCU_ITG_ID = new DataField("CU_ITG_ID",DataFieldType.String);
		private static DataField gCU_ITG_CTR = new DataField("CU_ITG_CTR",DataFieldType.String);
		private static DataField gCU_ITG_ACCVALUE = new DataField("CU_ITG_ACCVALUE",DataFieldType.String);
		private static DataField gCU_HL_ACTION = new DataField("CU_HL_ACTION",DataFieldType.String);
		private static DataField gCU_ERRORCODE = new DataField("CU_ERRORCODE",DataFieldType.String);
		private static DataField gCU_INTERRORCODE = new DataField("CU_INTERRORCODE",DataFieldType.String);
		private static DataField gCU_REC_AMOUNT = new DataField("CU_REC_AMOUNT",DataFieldType.String);
		private static DataField gCU_REC_PREVRSN = new DataField("CU_REC_PREVRSN",DataFieldType.String);
		private static DataField gCU_OBS_TYPE = new DataField("CU_OBS_TYPE",DataFieldType.String);
		/// <summary>
		/// Column names without the CU_ prefix, such as these three, turn up at several places in
		/// the list rather than in one group; the prefix is part of the literal column name, and
		/// the class adds nothing to it.
		/// </summary>
		private static DataField gTMT_ID = new DataField("TMT_ID",DataFieldType.String);
		private static DataField gDVS_ID = new DataField("DVS_ID",DataFieldType.String);
		private static DataField gDVT_ID = new DataField("DVT_ID",DataFieldType.String);
		private static DataField gCU_TPID = new DataField("CU_TPID",DataFieldType.String);
		private static DataField gCU_PRSID = new DataField("CU_PRSID",DataFieldType.String);
		private static DataField gCU_PRSTID = new DataField("CU_PRSTID",DataFieldType.String);
		private static DataField gCU_HRID = new DataField("CU_HRID",DataFieldType.String);
		private static DataField gCU_TPGID = new DataField("CU_TPGID",DataFieldType.String);
		private static DataField gCU_OPCOD = new DataField("CU_OPCOD",DataFieldType.String);
		private static DataField gCU_STATUSPROC = new DataField("CU_STATUSPROC",DataFieldType.Varchar);
		private static DataField gCU_BSN = new DataField("CU_BSN",DataFieldType.String);
		/// <summary>
		/// CU_APP_IDMG, CU_CRD_SNRMG, CU_TSNMG and CU_AMOUNTLOADMG repeat the names of APP_ID,
		/// CRD_SNR, CU_TSN and CU_AMOUNTLOAD with MG appended, and, like those columns, they are
		/// typed String.
		/// </summary>
		private static DataField gCU_APP_IDMG = new DataField("CU_APP_IDMG",DataFieldType.String);
		private static DataField gCU_CRD_SNRMG = new DataField("CU_CRD_SNRMG",DataFieldType.String);
		private static DataField gCU_TSNMG = new DataField("CU_TSNMG",DataFieldType.String);
		private static DataField gCU_AMOUNTLOADMG = new DataField("CU_AMOUNTLOADMG",DataFieldType.String);
		private static DataField gCU_TTC = new DataField("CU_TTC",DataFieldType.String);
		private static DataField gCU_TRANTYPE = new DataField("CU_TRANTYPE",DataFieldType.String);
		private static DataField gCU_LVKN = new DataField("CU_LVKN",DataFieldType.String);
		private static DataField gCU_TAGTYPE = new DataField("CU_TAGTYPE",DataFieldType.String);
		private static DataField gCU_TERMID = new DataField("CU_TERMID",DataFieldType.String);
		private static DataField gCU_PURSEASERIE = new DataField("CU_PURSEASERIE",DataFieldType.String);
		private static DataField gCU_PURSEBSERIE = new DataField("CU_PURSEBSERIE",DataFieldType.String);
		private static DataField gCU_DFLD = new DataField("CU_DFLD",DataFieldType.String);
		private static DataField gCU_CRYPT = new DataField("CU_CRYPT",DataFieldType.Varchar);
		private static DataField gCU_CARDTYPE = new DataField("CU_CARDTYPE",DataFieldType.String);
		private static DataField gCU_CLEARINGSTATUS = new DataField("CU_CLEARINGSTATUS",DataFieldType.String);
		private static DataField gCU_SECIDENTRY = new DataField("CU_SECIDENTRY",DataFieldType.String);
		private static DataField gCU_SECIDEXIT = new DataField("CU_SECIDEXIT",DataFieldType.String);
		private static DataField gCU_INTEGRATIONSECTORIG = new DataField("CU_INTEGRATIONSECTORIG",DataFieldType.String);
		private static DataField gSWT_ID = new DataField("SWT_ID",DataFieldType.String);
		private static DataField gCU_INTEGRATIONTYPE = new DataField("CU_INTEGRATIONTYPE",DataFieldType.String);
		private static DataField gCU_AWARDED = new DataField("CU_AWARDED",DataFieldType.String);
		private static DataField gCU_PREVIEWEXITZONE = new DataField("CU_PREVIEWEXITZONE",DataFieldType.String);
		/// <summary>
		/// CU_FAREVALUEDIFF and CU_FAREVALUEEFFECT sit far from CU_FAREVALUE and, like it, are
		/// typed String; no numeric DataFieldType appears anywhere in this class, so any arithmetic
		/// on fare or amount columns starts with a parse by the caller.
		/// </summary>
		private static DataField gCU_FAREVALUEDIFF = new DataField("CU_FAREVALUEDIFF",DataFieldType.String);
		private static DataField gCU_FAREVALUEEFFECT = new DataField("CU_FAREVALUEEFFECT",DataFieldType.String);
		private static DataField gUDTM_ID = new DataField("UDTM_ID",DataFieldType.String);
		/// <summary>
		/// Despite its name, nothing in this class marks CU_UNIQUE_ID or any other column as a key;
		/// unlike CepCadastroTd, it defines no PKFields list.
		/// </summary>
		private static DataField gCU_UNIQUE_ID = new DataField("CU_UNIQUE_ID",DataFieldType.String);
		private static DataField gCU_ITG_PREVIOUSLINE = new DataField("CU_ITG_PREVIOUSLINE",DataFieldType.String);
		private static DataField gCU_ITG_PREVIOUSLINEDIRECT = new DataField("CU_ITG_PREVIOUSLINEDIRECT",DataFieldType.String);
		private static DataField gCU_PBREGDATE = new DataField("CU_PBREGDATE",DataFieldType.DateTime);
		private static DataField gTTBDT_ID = new DataField("TTBDT_ID",DataFieldType.String);
		private static DataField gITI_ID = new DataField("ITI_ID",DataFieldType.String);
		private static DataField gTTBDTITI_VALSEQUENCE = new DataField("TTBDTITI_VALSEQUENCE",DataFieldType.String);
		private static DataField gCU_PRVID = new DataField("CU_PRVID",DataFieldType.String);
		
		/// <summary>
		/// The two query strings at the end write CARDUSAGE out themselves instead of reading this
		/// property, so a table rename has to be made in all three places.
		/// </summary>
		public static string TableName
		{
			get { return "CARDUSAGE"; }
		}
		
		/// <summary>
		/// Each property of this form only hands back its private field, so every call returns the
		/// same DataField object. The property name is the column name with a leading underscore,
		/// and the backing field is the same name with a leading g.
		/// </summary>
		public static DataField _PB_ID
		{
			get { return gPB_ID; }
		}
		
		public static DataField _DLF_ID
		{
			get { return gDLF_ID; }
		}
		
		public static DataField _DLMT_ID
		{
			get { return gDLMT_ID; }
		}
		
		public static DataField _DLDT_ID
		{
			get { return gDLDT_ID; }
		}
		
		public static DataField _CU_ID
		{
			get { return gCU_ID; }
		}
		
		public static DataField _CUT_ID
		{
			get { return gCUT_ID; }
		}
		
		public static DataField _LD_ID
		{
			get { return gLD_ID; }
		}
		
		public static DataField _LS_ID
		{
			get { return gLS_ID; }
		}
		
		public static DataField _BS_ID
		{
			get { return gBS_ID; }
		}
		
		public static DataField _ISS_ID
		{
			get { return gISS_ID; }
		}
		
		public static DataField _CD_ID
		{
			get { return gCD_ID; }
		}
		
		public static DataField _CRD_SNR
		{
			get { return gCRD_SNR; }
		}
		
		public static DataField _APP_ISS_ID
		{
			get { return gAPP_ISS_ID; }
		}
		
		public static DataField _APP_ID
		{
			get { return gAPP_ID; }
		}
		
		public static DataField _VF_ID
		{
			get { return gVF_ID; }
		}
		
		public static DataField _CU_ORIGIN
		{
			get { return gCU_ORIGIN; }
		}
		
		public static DataField _CU_CRDCHKDG
		{
			get { return gCU_CRDCHKDG; }
		}
		
		public static DataField _CU_CRDINTSNR
		{
			get { return gCU_CRDINTSNR; }
		}
		
		public static DataField _CU_GENVERSION
		{
			get { return gCU_GENVERSION; }
		}
		
		public static DataField _CU_ITGVERSION
		{
			get { return gCU_ITGVERSION; }
		}
		
		public static DataField _CU_APPVERSION
		{
			get { return gCU_APPVERSION; }
		}
		
		/// <summary>
		/// There is no setter here or on any other property, so the DataFieldType chosen when the
		/// field was built stays for the life of the process.
		/// </summary>
		public static DataField _CU_DATETIME
		{
			get { return gCU_DATETIME; }
		}
		
		public static DataField _CU_PERUSELIMIT
		{
			get { return gCU_PERUSELIMIT; }
		}
		
		public static DataField _CU_PERUSECTR
		{
			get { return gCU_PERUSECTR; }
		}
		
		public static DataField _CU_PERUSETYPE
		{
			get { return gCU_PERUSETYPE; }
		}
		
		public static DataField _CU_PURSEUSED
		{
			get { return gCU_PURSEUSED; }
		}
		
		public static DataField _CU_PURSEADATE
		{
			get { return gCU_PURSEADATE; }
		}
		
		public static DataField _CU_PURSEAVALUE
		{
			get { return gCU_PURSEAVALUE; }
		}
		
		public static DataField _CU_PURSEARSN
		{
			get { return gCU_PURSEARSN; }
		}
		
		public static DataField _CU_PURSEBDATE
		{
			get { return gCU_PURSEBDATE; }
		}
		
		public static DataField _CU_PURSEBVALUE
		{
			get { return gCU_PURSEBVALUE; }
		}
		
		public static DataField _CU_PURSEBRSN
		{
			get { return gCU_PURSEBRSN; }
		}
		
		public static DataField _CU_PURSEPRV
		{
			get { return gCU_PURSEPRV; }
		}
		
		public static DataField _CU_AMOUNTLOAD
		{
			get { return gCU_AMOUNTLOAD; }
		}
		
		public static DataField _CU_TSN
		{
			get { return gCU_TSN; }
		}
		
		public static DataField _CU_FAREVALUE
		{
			get { return gCU_FAREVALUE; }
		}
		
		public static DataField _CU_PROMVALUE
		{
			get { return gCU_PROMVALUE; }
		}
		
		public static DataField _CU_FARERULE
		{
			get { return gCU_FARERULE; }
		}
		
		public static DataField _CU_PARTFARESEQNBR
		{
			get { return gCU_PARTFARESEQNBR; }
		}
		
		public static DataField _CU_PARTFAREVALUE
		{
			get { return gCU_PARTFAREVALUE; }
		}
		
		public static DataField _CU_ITG_DATETIME
		{
			get { return gCU_ITG_DATETIME; }
		}
		
		public static DataField _CU_ITG_APPID
		{
			get { return gCU_ITG_APPID; }
		}
		
		public static DataField _CU_ITG_APPTSN
		{
			get { return gCU_ITG_APPTSN; }
		}
		
		public static DataField _CU_ITG_ID
		{
			get { return gCU_ITG_ID; }
		}
		
		public static DataField _CU_ITG_CTR
		{
			get { return gCU_ITG_CTR; }
		}
		
		public static DataField _CU_ITG_ACCVALUE
		{
			get { return gCU_ITG_ACCVALUE; }
		}
		
		public static DataField _CU_HL_ACTION
		{
			get { return gCU_HL_ACTION; }
		}
		
		public static DataField _CU_ERRORCODE
		{
			get { return gCU_ERRORCODE; }
		}
		
		public static DataField _CU_INTERRORCODE
		{
			get { return gCU_INTERRORCODE; }
		}
		
		public static DataField _CU_REC_AMOUNT
		{
			get { return gCU_REC_AMOUNT; }
		}
		
		public static DataField _CU_REC_PREVRSN
		{
			get { return gCU_REC_PREVRSN; }
		}
		
		public static DataField _CU_OBS_TYPE
		{
			get { return gCU_OBS_TYPE; }
		}
		
		public static DataField _TMT_ID
		{
			get { return gTMT_ID; }
		}
		
		public static DataField _DVS_ID
		{
			get { return gDVS_ID; }
		}
		
		public static DataField _DVT_ID
		{
			get { return gDVT_ID; }
		}
		
		public static DataField _CU_TPID
		{
			get { return gCU_TPID; }
		}
		
		public static DataField _CU_PRSID
		{
			get { return gCU_PRSID; }
		}
		
		public static DataField _CU_PRSTID
		{
			get { return gCU_PRSTID; }
		}
		
		public static DataField _CU_HRID
		{
			get { return gCU_HRID; }
		}
		
		public static DataField _CU_TPGID
		{
			get { return gCU_TPGID; }
		}
		
		public static DataField _CU_OPCOD
		{
			get { return gCU_OPCOD; }
		}
		
		public static DataField _CU_STATUSPROC
		{
			get { return gCU_STATUSPROC; }
		}
		
		public static DataField _CU_BSN
		{
			get { return gCU_BSN; }
		}
		
		public static DataField _CU_APP_IDMG
		{
			get { return gCU_APP_IDMG; }
		}
		
		public static DataField _CU_CRD_SNRMG
		{
			get { return gCU_CRD_SNRMG; }
		}
		
		public static DataField _CU_TSNMG
		{
			get { return gCU_TSNMG; }
		}
		
		public static DataField _CU_AMOUNTLOADMG
		{
			get { return gCU_AMOUNTLOADMG; }
		}
		
		public static DataField _CU_TTC
		{
			get { return gCU_TTC; }
		}
		
		public static DataField _CU_TRANTYPE
		{
			get { return gCU_TRANTYPE; }
		}
		
		public static DataField _CU_LVKN
		{
			get { return gCU_LVKN; }
		}
		
		public static DataField _CU_TAGTYPE
		{
			get { return gCU_TAGTYPE; }
		}
		
		public static DataField _CU_TERMID
		{
			get { return gCU_TERMID; }
		}
		
		public static DataField _CU_PURSEASERIE
		{
			get { return gCU_PURSEASERIE; }
		}
		
		public static DataField _CU_PURSEBSERIE
		{
			get { return gCU_PURSEBSERIE; }
		}
		
		public static DataField _CU_DFLD
		{
			get { return gCU_DFLD; }
		}
		
		public static DataField _CU_CRYPT
		{
			get { return gCU_CRYPT; }
		}
		
		public static DataField _CU_CARDTYPE
		{
			get { return gCU_CARDTYPE; }
		}
		
		public static DataField _CU_CLEARINGSTATUS
		{
			get { return gCU_CLEARINGSTATUS; }
		}
		
		public static DataField _CU_SECIDENTRY
		{
			get { return gCU_SECIDENTRY; }
		}
		
		public static DataField _CU_SECIDEXIT
		{
			get { return gCU_SECIDEXIT; }
		}
		
		public static DataField _CU_INTEGRATIONSECTORIG
		{
			get { return gCU_INTEGRATIONSECTORIG; }
		}
		
		public static DataField _SWT_ID
		{
			get { return gSWT_ID; }
		}
		
		public static DataField _CU_INTEGRATIONTYPE
		{
			get { return gCU_INTEGRATIONTYPE; }
		}
		
		public static DataField _CU_AWARDED
		{
			get { return gCU_AWARDED; }
		}
		
		public static DataField _CU_PREVIEWEXITZONE
		{
			get { return gCU_PREVIEWEXITZONE; }
		}
		
		public static DataField _CU_FAREVALUEDIFF
		{
			get { return gCU_FAREVALUEDIFF; }
		}
		
		public static DataField _CU_FAREVALUEEFFECT
		{
			get { return gCU_FAREVALUEEFFECT; }
		}
		
		public static DataField _UDTM_ID
		{
			get { return gUDTM_ID; }
		}
		
		public static DataField _CU_UNIQUE_ID
		{
			get { return gCU_UNIQUE_ID; }
		}
		
		public static DataField _CU_ITG_PREVIOUSLINE
		{
			get { return gCU_ITG_PREVIOUSLINE; }
		}
		
		public static DataField _CU_ITG_PREVIOUSLINEDIRECT
		{
			get { return gCU_ITG_PREVIOUSLINEDIRECT; }
		}
		
		public static DataField _CU_PBREGDATE
		{
			get { return gCU_PBREGDATE; }
		}
		
		public static DataField _TTBDT_ID
		{
			get { return gTTBDT_ID; }
		}
		
		public static DataField _ITI_ID
		{
			get { return gITI_ID; }
		}
		
		public static DataField _TTBDTITI_VALSEQUENCE
		{
			get { return gTTBDTITI_VALSEQUENCE; }
		}
		
		/// <summary>
		/// Callers reach columns only through these properties because the fields are private, so a
		/// new column needs both a g field above and a matching property like this one.
		/// </summary>
		public static DataField _CU_PRVID
		{
			get { return gCU_PRVID; }
		}
		
		
		/// <summary>
		/// An unfiltered SELECT * over the whole table, with a leading space and no WHERE, ORDER BY
		/// or semicolon; since it uses *, the result has every column the table holds, not just
		/// those declared above.
		/// </summary>
		public static string qCARDUSAGEList
		{
			get { return " SELECT * FROM CARDUSAGE"; }
		}
		
		/// <summary>
		/// Format string for string.Format with one placeholder. The value is spliced into the SQL
		/// text as is, with no quoting, so a Char id must arrive already quoted. The filter column
		/// is CU_ID. Example: passing 42 yields "
		/// SELECT * FROM CARDUSAGE WHERE CU_ID = 42 ".
		/// </summary>
		public static string qCARDUSAGEById
		{
			// {0} is the only placeholder, so string.Format needs at least one argument; any
			// literal braces added to this text would have to be doubled, or Format throws
			// FormatException.
			get { return " SELECT * FROM CARDUSAGE WHERE CU_ID = {0} "; }
		}
		
	}
}
