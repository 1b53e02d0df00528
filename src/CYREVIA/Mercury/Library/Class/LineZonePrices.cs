#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;

#endregion

namespace CYREVIA.Mercury.Library.Class
{
	#region CLASS

	/// <summary>
	/// Sealed, serializable entity built on Base.Object. Row, BuildRow, ReflectRow and PadLeftAppID
	/// are used below but not declared in this class, so they come from that base.
	/// ParameterSequence carries the LZP_SCT prefix shared by every numbered section property,
	/// together with LD_SECTIONSQTY, 1 and 3. ClassDetails carries a caption. Both are attribute
	/// metadata, and neither changes how the methods here query or write the table.
	/// </summary>
	[Serializable]
	[ParameterSequence("LZP_SCT", "LD_SECTIONSQTY", 1, 3)]
	[ClassDetails("Relacionamento de Seção")]
	public sealed class LineZonePrices : Base.Object
	{
		#region ATTRIBUTES

		/// <summary>
		/// Oracle lookup of every row of one line, ordered by LZP_SECTION, used by the
		/// single-argument constructor. Besides the raw ISS_ID column it returns a composite
		/// APP_ID: NVL maps a missing id to 0, LPAD left-fills ISS_ID to three digits and APP_ID to
		/// five, and the joined text is cast back to a number. Example: ISS_ID 12 and APP_ID 345
		/// give '012' || '00345' = '01200345', read as 1200345; both NULL give '00000000', read as
		/// 0. Leading zeros vanish in the cast, so the composite's digit count depends on how large
		/// ISS_ID is.
		/// </summary>
		private const string QUERYLINEZONEPRICES = "SELECT LD_ID,LZP_DATE,LZP_SECTION,LZP_SEQNBR,NVL(ISS_ID,0) AS ISS_ID,CAST(LPAD(CAST(NVL(ISS_ID,0) AS VARCHAR2(20)),3,'000') || LPAD(CAST(NVL(APP_ID,0) AS VARCHAR2(20)),5,'00000')AS DECIMAL) AS  APP_ID,LZP_SCT1_IDA,LZP_SCT1_VOLTA,LZP_SCT2_IDA,LZP_SCT2_VOLTA,LZP_SCT3_IDA,LZP_SCT3_VOLTA,LZP_SCT4_IDA,LZP_SCT4_VOLTA,LZP_SCT5_IDA,LZP_SCT5_VOLTA,LZP_SCT6_IDA,LZP_SCT6_VOLTA,LZP_SCT7_IDA,LZP_SCT7_VOLTA,LZP_SCT8_IDA,LZP_SCT8_VOLTA,LZP_SCT9_IDA,LZP_SCT9_VOLTA,LZP_SCT10_IDA,LZP_SCT10_VOLTA,LZP_SCT11_IDA,LZP_SCT11_VOLTA,LZP_SCT12_IDA,LZP_SCT12_VOLTA,LZP_SCT13_IDA,LZP_SCT13_VOLTA,LZP_SCT14_IDA,LZP_SCT14_VOLTA,LZP_SCT15_IDA,LZP_SCT15_VOLTA,LZP_SCT16_IDA,LZP_SCT16_VOLTA,LZP_SCT17_IDA,LZP_SCT17_VOLTA,LZP_SCT18_IDA,LZP_SCT18_VOLTA,LZP_SCT19_IDA,LZP_SCT19_VOLTA,LZP_SCT20_IDA,LZP_SCT20_VOLTA,LZP_SCT21_IDA,LZP_SCT21_VOLTA,LZP_SCT22_IDA,LZP_SCT22_VOLTA,LZP_SCT23_IDA,LZP_SCT23_VOLTA,LZP_SCT24_IDA,LZP_SCT24_VOLTA,LZP_SCT25_IDA,LZP_SCT25_VOLTA,LZP_SCT26_IDA,LZP_SCT26_VOLTA,LZP_SCT27_IDA,LZP_SCT27_VOLTA,LZP_SCT28_IDA,LZP_SCT28_VOLTA,LZP_SCT29_IDA,LZP_SCT29_VOLTA,LZP_SCT30_IDA,LZP_SCT30_VOLTA,LZP_SCT1_EMTUID,LZP_SCT2_EMTUID,LZP_SCT3_EMTUID,LZP_SCT4_EMTUID,LZP_SCT5_EMTUID,LZP_SCT6_EMTUID,LZP_SCT7_EMTUID,LZP_SCT8_EMTUID,LZP_SCT9_EMTUID,LZP_SCT10_EMTUID,LZP_SCT11_EMTUID,LZP_SCT12_EMTUID,LZP_SCT13_EMTUID,LZP_SCT14_EMTUID,LZP_SCT15_EMTUID,LZP_SCT16_EMTUID,LZP_SCT17_EMTUID,LZP_SCT18_EMTUID,LZP_SCT19_EMTUID,LZP_SCT20_EMTUID,LZP_SCT21_EMTUID,LZP_SCT22_EMTUID,LZP_SCT23_EMTUID,LZP_SCT24_EMTUID,LZP_SCT25_EMTUID,LZP_SCT26_EMTUID,LZP_SCT27_EMTUID,LZP_SCT28_EMTUID,LZP_SCT29_EMTUID,LZP_SCT30_EMTUID,LZP_STATUS,LZP_REGDATE,LZP_REGUSER FROM LINEZONEPRICES WHERE ld_id = >>LD_ID ORDER BY LZP_SECTION";
		/// <summary>
		/// SQL Server counterpart of the single-line lookup, chosen whenever the database type is
		/// not Oracle. ISNULL replaces NVL, and Replicate('0', width - LEN(value)) does the left
		/// padding. For ids that fit three and five digits the composite APP_ID therefore matches
		/// the Oracle one: ISS_ID 7 and APP_ID 42 give '007' + '00042' = '00700042', cast to
		/// 700042. The filter is again LD_ID alone, so several rows, one per section and sequence,
		/// can match.
		/// </summary>
		private const string QUERYLINEZONEPRICESSQL = "SELECT LD_ID,LZP_DATE,LZP_SECTION,LZP_SEQNBR,ISNULL(ISS_ID,0) AS ISS_ID,Cast(Replicate('0',3-LEN(ISNULL(ISS_ID,0))) + CAST(ISNULL(ISS_ID,0) AS VARCHAR(20)) + Replicate('0',5-LEN(ISNULL(APP_ID,0))) + CAST(ISNULL(APP_ID,0) AS VARCHAR(20)) as decimal) AS APP_ID,LZP_SCT1_IDA,LZP_SCT1_VOLTA,LZP_SCT2_IDA,LZP_SCT2_VOLTA,LZP_SCT3_IDA,LZP_SCT3_VOLTA,LZP_SCT4_IDA,LZP_SCT4_VOLTA,LZP_SCT5_IDA,LZP_SCT5_VOLTA,LZP_SCT6_IDA,LZP_SCT6_VOLTA,LZP_SCT7_IDA,LZP_SCT7_VOLTA,LZP_SCT8_IDA,LZP_SCT8_VOLTA,LZP_SCT9_IDA,LZP_SCT9_VOLTA,LZP_SCT10_IDA,LZP_SCT10_VOLTA,LZP_SCT11_IDA,LZP_SCT11_VOLTA,LZP_SCT12_IDA,LZP_SCT12_VOLTA,LZP_SCT13_IDA,LZP_SCT13_VOLTA,LZP_SCT14_IDA,LZP_SCT14_VOLTA,LZP_SCT15_IDA,LZP_SCT15_VOLTA,LZP_SCT16_IDA,LZP_SCT16_VOLTA,LZP_SCT17_IDA,LZP_SCT17_VOLTA,LZP_SCT18_IDA,LZP_SCT18_VOLTA,LZP_SCT19_IDA,LZP_SCT19_VOLTA,LZP_SCT20_IDA,LZP_SCT20_VOLTA,LZP_SCT21_IDA,LZP_SCT21_VOLTA,LZP_SCT22_IDA,LZP_SCT22_VOLTA,LZP_SCT23_IDA,LZP_SCT23_VOLTA,LZP_SCT24_IDA,LZP_SCT24_VOLTA,LZP_SCT25_IDA,LZP_SCT25_VOLTA,LZP_SCT26_IDA,LZP_SCT26_VOLTA,LZP_SCT27_IDA,LZP_SCT27_VOLTA,LZP_SCT28_IDA,LZP_SCT28_VOLTA,LZP_SCT29_IDA,LZP_SCT29_VOLTA,LZP_SCT30_IDA,LZP_SCT30_VOLTA,LZP_SCT1_EMTUID,LZP_SCT2_EMTUID,LZP_SCT3_EMTUID,LZP_SCT4_EMTUID,LZP_SCT5_EMTUID,LZP_SCT6_EMTUID,LZP_SCT7_EMTUID,LZP_SCT8_EMTUID,LZP_SCT9_EMTUID,LZP_SCT10_EMTUID,LZP_SCT11_EMTUID,LZP_SCT12_EMTUID,LZP_SCT13_EMTUID,LZP_SCT14_EMTUID,LZP_SCT15_EMTUID,LZP_SCT16_EMTUID,LZP_SCT17_EMTUID,LZP_SCT18_EMTUID,LZP_SCT19_EMTUID,LZP_SCT20_EMTUID,LZP_SCT21_EMTUID,LZP_SCT22_EMTUID,LZP_SCT23_EMTUID,LZP_SCT24_EMTUID,LZP_SCT25_EMTUID,LZP_SCT26_EMTUID,LZP_SCT27_EMTUID,LZP_SCT28_EMTUID,LZP_SCT29_EMTUID,LZP_SCT30_EMTUID,LZP_STATUS,LZP_REGDATE,LZP_REGUSER FROM LINEZONEPRICES WHERE ld_id = >>LD_ID  ORDER BY LZP_SECTION";
		/// <summary>
		/// Oracle lookup of a single row by all four key columns, used by the four-argument
		/// constructor. Every key is compared with plain equality, so the bound LZP_DATE must equal
		/// the stored value. The select list and the composite APP_ID are identical to those of the
		/// single-line queries, so ReflectRow sees the same column shape whichever constructor
		/// runs.
		/// </summary>
		private const string QUERYLINEZONEPRICESSORACLE = "SELECT LD_ID,LZP_DATE,LZP_SECTION,LZP_SEQNBR,NVL(ISS_ID,0) AS ISS_ID,CAST(LPAD(CAST(NVL(ISS_ID,0) AS VARCHAR2(20)),3,'000') || LPAD(CAST(NVL(APP_ID,0) AS VARCHAR2(20)),5,'00000')AS DECIMAL) AS  APP_ID,LZP_SCT1_IDA,LZP_SCT1_VOLTA,LZP_SCT2_IDA,LZP_SCT2_VOLTA,LZP_SCT3_IDA,LZP_SCT3_VOLTA,LZP_SCT4_IDA,LZP_SCT4_VOLTA,LZP_SCT5_IDA,LZP_SCT5_VOLTA,LZP_SCT6_IDA,LZP_SCT6_VOLTA,LZP_SCT7_IDA,LZP_SCT7_VOLTA,LZP_SCT8_IDA,LZP_SCT8_VOLTA,LZP_SCT9_IDA,LZP_SCT9_VOLTA,LZP_SCT10_IDA,LZP_SCT10_VOLTA,LZP_SCT11_IDA,LZP_SCT11_VOLTA,LZP_SCT12_IDA,LZP_SCT12_VOLTA,LZP_SCT13_IDA,LZP_SCT13_VOLTA,LZP_SCT14_IDA,LZP_SCT14_VOLTA,LZP_SCT15_IDA,LZP_SCT15_VOLTA,LZP_SCT16_IDA,LZP_SCT16_VOLTA,LZP_SCT17_IDA,LZP_SCT17_VOLTA,LZP_SCT18_IDA,LZP_SCT18_VOLTA,LZP_SCT19_IDA,LZP_SCT19_VOLTA,LZP_SCT20_IDA,LZP_SCT20_VOLTA,LZP_SCT21_IDA,LZP_SCT21_VOLTA,LZP_SCT22_IDA,LZP_SCT22_VOLTA,LZP_SCT23_IDA,LZP_SCT23_VOLTA,LZP_SCT24_IDA,LZP_SCT24_VOLTA,LZP_SCT25_IDA,LZP_SCT25_VOLTA,LZP_SCT26_IDA,LZP_SCT26_VOLTA,LZP_SCT27_IDA,LZP_SCT27_VOLTA,LZP_SCT28_IDA,LZP_SCT28_VOLTA,LZP_SCT29_IDA,LZP_SCT29_VOLTA,LZP_SCT30_IDA,LZP_SCT30_VOLTA,LZP_SCT1_EMTUID,LZP_SCT2_EMTUID,LZP_SCT3_EMTUID,LZP_SCT4_EMTUID,LZP_SCT5_EMTUID,LZP_SCT6_EMTUID,LZP_SCT7_EMTUID,LZP_SCT8_EMTUID,LZP_SCT9_EMTUID,LZP_SCT10_EMTUID,LZP_SCT11_EMTUID,LZP_SCT12_EMTUID,LZP_SCT13_EMTUID,LZP_SCT14_EMTUID,LZP_SCT15_EMTUID,LZP_SCT16_EMTUID,LZP_SCT17_EMTUID,LZP_SCT18_EMTUID,LZP_SCT19_EMTUID,LZP_SCT20_EMTUID,LZP_SCT21_EMTUID,LZP_SCT22_EMTUID,LZP_SCT23_EMTUID,LZP_SCT24_EMTUID,LZP_SCT25_EMTUID,LZP_SCT26_EMTUID,LZP_SCT27_EMTUID,LZP_SCT28_EMTUID,LZP_SCT29_EMTUID,LZP_SCT30_EMTUID,LZP_STATUS,LZP_REGDATE,LZP_REGUSER FROM LINEZONEPRICES WHERE ld_id = >>LD_ID and LZP_DATE = >>LZP_DATE and LZP_SECTION = >>LZP_SECTION and LZP_SEQNBR = >>LZP_SEQNBR  ORDER BY LZP_SECTION";
		/// <summary>
		/// SQL Server lookup by the full key. Unlike the Oracle text, the column side of the date
		/// test is wrapped in Convert(CHAR, LZP_DATE, 101), which renders the stored date as
		/// mm/dd/yyyy text with no time part, and that text is compared with the bound LZP_DATE
		/// parameter. The stored time of day therefore does not enter this comparison. The other
		/// three key columns and the composite APP_ID work as in the other queries.
		/// </summary>
		private const string QUERYLINEZONEPRICESSSQL = "SELECT LD_ID,LZP_DATE,LZP_SECTION,LZP_SEQNBR,ISNULL(ISS_ID,0) AS ISS_ID,Cast(Replicate('0',3-LEN(ISNULL(ISS_ID,0))) + CAST(ISNULL(ISS_ID,0) AS VARCHAR(20)) + Replicate('0',5-LEN(ISNULL(APP_ID,0))) + CAST(ISNULL(APP_ID,0) AS VARCHAR(20)) as decimal) AS APP_ID,LZP_SCT1_IDA,LZP_SCT1_VOLTA,LZP_SCT2_IDA,LZP_SCT2_VOLTA,LZP_SCT3_IDA,LZP_SCT3_VOLTA,LZP_SCT4_IDA,LZP_SCT4_VOLTA,LZP_SCT5_IDA,LZP_SCT5_VOLTA,LZP_SCT6_IDA,LZP_SCT6_VOLTA,LZP_SCT7_IDA,LZP_SCT7_VOLTA,LZP_SCT8_IDA,LZP_SCT8_VOLTA,LZP_SCT9_IDA,LZP_SCT9_VOLTA,LZP_SCT10_IDA,LZP_SCT10_VOLTA,LZP_SCT11_IDA,LZP_SCT11_VOLTA,LZP_SCT12_IDA,LZP_SCT12_VOLTA,LZP_SCT13_IDA,LZP_SCT13_VOLTA,LZP_SCT14_IDA,LZP_SCT14_VOLTA,LZP_SCT15_IDA,LZP_SCT15_VOLTA,LZP_SCT16_IDA,LZP_SCT16_VOLTA,LZP_SCT17_IDA,LZP_SCT17_VOLTA,LZP_SCT18_IDA,LZP_SCT18_VOLTA,LZP_SCT19_IDA,LZP_SCT19_VOLTA,LZP_SCT20_IDA,LZP_SCT20_VOLTA,LZP_SCT21_IDA,LZP_SCT21_VOLTA,LZP_SCT22_IDA,LZP_SCT22_VOLTA,LZP_SCT23_IDA,LZP_SCT23_VOLTA,LZP_SCT24_IDA,LZP_SCT24_VOLTA,LZP_SCT25_IDA,LZP_SCT25_VOLTA,LZP_SCT26_IDA,LZP_SCT26_VOLTA,LZP_SCT27_IDA,LZP_SCT27_VOLTA,LZP_SCT28_IDA,LZP_SCT28_VOLTA,LZP_SCT29_IDA,LZP_SCT29_VOLTA,LZP_SCT30_IDA,LZP_SCT30_VOLTA,LZP_SCT1_EMTUID,LZP_SCT2_EMTUID,LZP_SCT3_EMTUID,LZP_SCT4_EMTUID,LZP_SCT5_EMTUID,LZP_SCT6_EMTUID,LZP_SCT7_EMTUID,LZP_SCT8_EMTUID,LZP_SCT9_EMTUID,LZP_SCT10_EMTUID,LZP_SCT11_EMTUID,LZP_SCT12_EMTUID,LZP_SCT13_EMTUID,LZP_SCT14_EMTUID,LZP_SCT15_EMTUID,LZP_SCT16_EMTUID,LZP_SCT17_EMTUID,LZP_SCT18_EMTUID,LZP_SCT19_EMTUID,LZP_SCT20_EMTUID,LZP_SCT21_EMTUID,LZP_SCT22_EMTUID,LZP_SCT23_EMTUID,LZP_SCT24_EMTUID,LZP_SCT25_EMTUID,LZP_SCT26_EMTUID,LZP_SCT27_EMTUID,LZP_SCT28_EMTUID,LZP_SCT29_EMTUID,LZP_SCT30_EMTUID,LZP_STATUS,LZP_REGDATE,LZP_REGUSER FROM LINEZONEPRICES WHERE ld_id = >>LD_ID and Convert(CHAR,LZP_DATE,101) = >>LZP_DATE and LZP_SECTION = >>LZP_SECTION and LZP_SEQNBR = >>LZP_SEQNBR  ORDER BY LZP_SECTION";		

		/// <summary>
		/// Backing fields of the four [PrimaryKey] properties. Update locates its row with exactly
		/// these four values. Add does not trust the caller's _LZP_SEQNBR: it overwrites it with
		/// the next number from DataBase.Max before inserting.
		/// </summary>
		private decimal _LD_ID;
		private DateTime _LZP_DATE;
		private decimal _LZP_SECTION;
		private decimal _LZP_SEQNBR;
		/// <summary>
		/// Issuer id. Only the ISS_ID setter writes it, and that setter can ignore its argument and
		/// derive the value from _APP_ID instead. _APP_ID must therefore already be in the expected
		/// state at the moment ISS_ID is assigned.
		/// </summary>
		private decimal _ISS_ID;
		/// <summary>
		/// Application id. The lookup SELECTs deliver it as the composite issuer-plus-application
		/// number. Add and Update replace it with the five-digit application part only, so after
		/// either call the object no longer holds the composite.
		/// </summary>
		private decimal _APP_ID;
		/// <summary>
		/// Thirty numbered sections, each with an IDA and a VOLTA value. Add and Update treat 0 or
		/// -1 here as no value: Add leaves the column out of the INSERT, and Update writes NULL
		/// into it.
		/// </summary>
		private decimal _LZP_SCT1_IDA;
		private decimal _LZP_SCT1_VOLTA;
		private decimal _LZP_SCT2_IDA;
		private decimal _LZP_SCT2_VOLTA;
		private decimal _LZP_SCT3_IDA;
		private decimal _LZP_SCT3_VOLTA;
		private decimal _LZP_SCT4_IDA;
		private decimal _LZP_SCT4_VOLTA;
		private decimal _LZP_SCT5_IDA;
		private decimal _LZP_SCT5_VOLTA;
		private decimal _LZP_SCT6_IDA;
		private decimal _LZP_SCT6_VOLTA;
		private decimal _LZP_SCT7_IDA;
		private decimal _LZP_SCT7_VOLTA;
		private decimal _LZP_SCT8_IDA;
		private decimal _LZP_SCT8_VOLTA;
		private decimal _LZP_SCT9_IDA;
		private decimal _LZP_SCT9_VOLTA;
		private decimal _LZP_SCT10_IDA;
		private decimal _LZP_SCT10_VOLTA;
		private decimal _LZP_SCT11_IDA;
		private decimal _LZP_SCT11_VOLTA;
		private decimal _LZP_SCT12_IDA;
		private decimal _LZP_SCT12_VOLTA;
		private decimal _LZP_SCT13_IDA;
		private decimal _LZP_SCT13_VOLTA;
		private decimal _LZP_SCT14_IDA;
		private decimal _LZP_SCT14_VOLTA;
		private decimal _LZP_SCT15_IDA;
		private decimal _LZP_SCT15_VOLTA;
		private decimal _LZP_SCT16_IDA;
		private decimal _LZP_SCT16_VOLTA;
		private decimal _LZP_SCT17_IDA;
		private decimal _LZP_SCT17_VOLTA;
		private decimal _LZP_SCT18_IDA;
		private decimal _LZP_SCT18_VOLTA;
		private decimal _LZP_SCT19_IDA;
		private decimal _LZP_SCT19_VOLTA;
		private decimal _LZP_SCT20_IDA;
		private decimal _LZP_SCT20_VOLTA;
		private decimal _LZP_SCT21_IDA;
		private decimal _LZP_SCT21_VOLTA;
		private decimal _LZP_SCT22_IDA;
		private decimal _LZP_SCT22_VOLTA;
		private decimal _LZP_SCT23_IDA;
		private decimal _LZP_SCT23_VOLTA;
		private decimal _LZP_SCT24_IDA;
		private decimal _LZP_SCT24_VOLTA;
		private decimal _LZP_SCT25_IDA;
		private decimal _LZP_SCT25_VOLTA;
		private decimal _LZP_SCT26_IDA;
		private decimal _LZP_SCT26_VOLTA;
		private decimal _LZP_SCT27_IDA;
		private decimal _LZP_SCT27_VOLTA;
		private decimal _LZP_SCT28_IDA;
		private decimal _LZP_SCT28_VOLTA;
		private decimal _LZP_SCT29_IDA;
		private decimal _LZP_SCT29_VOLTA;
		private decimal _LZP_SCT30_IDA;
		private decimal _LZP_SCT30_VOLTA;
		/// <summary>
		/// One EMTUID per section, numbered 1 to 30 like the values above, and following the same
		/// rule that 0 or -1 means no value on writes. They come after all sixty IDA and VOLTA
		/// values in the SELECT list, in Build's parameters and in the BuildRow array.
		/// </summary>
		private decimal _LZP_SCT1_EMTUID;
		private decimal _LZP_SCT2_EMTUID;
		private decimal _LZP_SCT3_EMTUID;
		private decimal _LZP_SCT4_EMTUID;
		private decimal _LZP_SCT5_EMTUID;
		private decimal _LZP_SCT6_EMTUID;
		private decimal _LZP_SCT7_EMTUID;
		private decimal _LZP_SCT8_EMTUID;
		private decimal _LZP_SCT9_EMTUID;
		private decimal _LZP_SCT10_EMTUID;
		private decimal _LZP_SCT11_EMTUID;
		private decimal _LZP_SCT12_EMTUID;
		private decimal _LZP_SCT13_EMTUID;
		private decimal _LZP_SCT14_EMTUID;
		private decimal _LZP_SCT15_EMTUID;
		private decimal _LZP_SCT16_EMTUID;
		private decimal _LZP_SCT17_EMTUID;
		private decimal _LZP_SCT18_EMTUID;
		private decimal _LZP_SCT19_EMTUID;
		private decimal _LZP_SCT20_EMTUID;
		private decimal _LZP_SCT21_EMTUID;
		private decimal _LZP_SCT22_EMTUID;
		private decimal _LZP_SCT23_EMTUID;
		private decimal _LZP_SCT24_EMTUID;
		private decimal _LZP_SCT25_EMTUID;
		private decimal _LZP_SCT26_EMTUID;
		private decimal _LZP_SCT27_EMTUID;
		private decimal _LZP_SCT28_EMTUID;
		private decimal _LZP_SCT29_EMTUID;
		private decimal _LZP_SCT30_EMTUID;
		/// <summary>
		/// Status code, registration date and registration user. Every Add and Update writes them
		/// as they stand, with no NULL mapping, so a null string left by the parameterless
		/// constructor reaches the command unchanged.
		/// </summary>
		private string _LZP_STATUS;
		private DateTime _LZP_REGDATE;
		private string _LZP_REGUSER;

		#endregion

		#region GENERAL

		/// <summary>
		/// Loads by line id alone. The single-line query can match several rows, ordered by
		/// section, and the row that ReturnDataRow gives back is what reaches ReflectRow. Nothing
		/// is cached, so each construction goes to the database.
		/// </summary>
		public LineZonePrices(decimal pLd_id)
		{
			// DataBase.Instance.CreateDatabase() is called afresh for the type test and again for
			// each execution. Only DataBaseType.Oracle selects the NVL/LPAD text; every other type
			// gets the ISNULL/Replicate text.
			var lCommand = new SelectCommand(DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle ? QUERYLINEZONEPRICES : QUERYLINEZONEPRICESSQL);
			// LD_ID is bound as a number, and the name passed here is the one written after >> in
			// the query text.
			lCommand.Fields.Add("LD_ID", pLd_id, ItemType.Number);
			lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

			// ReflectRow receives a row shaped by the query's select list. APP_ID therefore
			// arrives in the composite form built by the SELECT, and ISS_ID arrives as its own
			// column.
			ReflectRow(lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase()));
		}

		/// <summary>
		/// Loads one row by its full key. On Oracle the date is compared as stored. On SQL Server
		/// the column side is first reduced to mm/dd/yyyy text, as the SSQL query shows.
		/// </summary>
		public LineZonePrices(decimal pLd_id, DateTime pLzp_date, decimal pLzp_section, decimal pLzp_seqnbr)
		{
			// The choice between database types follows the same rule as the single-line
			// constructor: Oracle or everything else.
			var lCommand = new SelectCommand(DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle ? QUERYLINEZONEPRICESSORACLE:QUERYLINEZONEPRICESSSQL);
			// The four key values are bound without an explicit ItemType, unlike the single-line
			// constructor and the write methods, so their typing is left to
			// SelectCommand.Fields.Add.
			lCommand.Fields.Add("LD_ID", pLd_id);
			lCommand.Fields.Add("LZP_DATE", pLzp_date);
			lCommand.Fields.Add("LZP_SECTION", pLzp_section);
			lCommand.Fields.Add("LZP_SEQNBR", pLzp_seqnbr);
			lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

			ReflectRow(lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase()));
		}

		/// <summary>
		/// Builds an instance from values already in hand, with no database access, by forwarding
		/// every argument in order to Build. Non-key columns are typed object so that a
		/// DBNull.Value read from a data row can be passed straight in. Each of them must be either
		/// DBNull.Value or a boxed decimal.
		/// </summary>
		public LineZonePrices(decimal pLd_id, DateTime pLzp_date, decimal pLzp_section, decimal pLzp_seqnbr, 
			object pIss_id, 
			object pApp_id, 
			object pLzp_sct1_ida, 
			object pLzp_sct1_volta, 
			object pLzp_sct2_ida, 
			object pLzp_sct2_volta, 
			object pLzp_sct3_ida, 
			object pLzp_sct3_volta, 
			object pLzp_sct4_ida, 
			object pLzp_sct4_volta, 
			object pLzp_sct5_ida, 
			object pLzp_sct5_volta, 
			object pLzp_sct6_ida, 
			object pLzp_sct6_volta, 
			object pLzp_sct7_ida, 
			object pLzp_sct7_volta, 
			object pLzp_sct8_ida, 
			object pLzp_sct8_volta, 
			object pLzp_sct9_ida, 
			object pLzp_sct9_volta, 
			object pLzp_sct10_ida, 
			object pLzp_sct10_volta, 
			object pLzp_sct11_ida, 
			object pLzp_sct11_volta, 
			object pLzp_sct12_ida, 
			object pLzp_sct12_volta, 
			object pLzp_sct13_ida, 
			object pLzp_sct13_volta, 
			object pLzp_sct14_ida, 
			object pLzp_sct14_volta, 
			object pLzp_sct15_ida, 
			object pLzp_sct15_volta, 
			object pLzp_sct16_ida, 
			object pLzp_sct16_volta, 
			object pLzp_sct17_ida, 
			object pLzp_sct17_volta, 
			object pLzp_sct18_ida, 
			object pLzp_sct18_volta, 
			object pLzp_sct19_ida, 
			object pLzp_sct19_volta, 
			object pLzp_sct20_ida, 
			object pLzp_sct20_volta, 
			object pLzp_sct21_ida, 
			object pLzp_sct21_volta, 
			object pLzp_sct22_ida, 
			object pLzp_sct22_volta, 
			object pLzp_sct23_ida, 
			object pLzp_sct23_volta, 
			object pLzp_sct24_ida, 
			object pLzp_sct24_volta, 
			object pLzp_sct25_ida, 
			object pLzp_sct25_volta, 
			object pLzp_sct26_ida, 
			object pLzp_sct26_volta, 
			object pLzp_sct27_ida, 
			object pLzp_sct27_volta, 
			object pLzp_sct28_ida, 
			object pLzp_sct28_volta, 
			object pLzp_sct29_ida, 
			object pLzp_sct29_volta, 
			object pLzp_sct30_ida, 
			object pLzp_sct30_volta, 
			object pLzp_sct1_emtuid, 
			object pLzp_sct2_emtuid, 
			object pLzp_sct3_emtuid, 
			object pLzp_sct4_emtuid, 
			object pLzp_sct5_emtuid, 
			object pLzp_sct6_emtuid, 
			object pLzp_sct7_emtuid, 
			object pLzp_sct8_emtuid, 
			object pLzp_sct9_emtuid, 
			object pLzp_sct10_emtuid, 
			object pLzp_sct11_emtuid, 
			object pLzp_sct12_emtuid, 
			object pLzp_sct13_emtuid, 
			object pLzp_sct14_emtuid, 
			object pLzp_sct15_emtuid, 
			object pLzp_sct16_emtuid, 
			object pLzp_sct17_emtuid, 
			object pLzp_sct18_emtuid, 
			object pLzp_sct19_emtuid, 
			object pLzp_sct20_emtuid, 
			object pLzp_sct21_emtuid, 
			object pLzp_sct22_emtuid, 
			object pLzp_sct23_emtuid, 
			object pLzp_sct24_emtuid, 
			object pLzp_sct25_emtuid, 
			object pLzp_sct26_emtuid, 
			object pLzp_sct27_emtuid, 
			object pLzp_sct28_emtuid, 
			object pLzp_sct29_emtuid, 
			object pLzp_sct30_emtuid, 
			string pLzp_status, 
			DateTime pLzp_regdate, 
			string pLzp_reguser)
		{
			Build(pLd_id, pLzp_date, pLzp_section, pLzp_seqnbr, pIss_id, pApp_id, pLzp_sct1_ida, pLzp_sct1_volta, pLzp_sct2_ida, pLzp_sct2_volta, pLzp_sct3_ida, pLzp_sct3_volta, pLzp_sct4_ida, pLzp_sct4_volta, pLzp_sct5_ida, pLzp_sct5_volta, pLzp_sct6_ida, pLzp_sct6_volta, pLzp_sct7_ida, pLzp_sct7_volta, pLzp_sct8_ida, pLzp_sct8_volta, pLzp_sct9_ida, pLzp_sct9_volta, pLzp_sct10_ida, pLzp_sct10_volta, pLzp_sct11_ida, pLzp_sct11_volta, pLzp_sct12_ida, pLzp_sct12_volta, pLzp_sct13_ida, pLzp_sct13_volta, pLzp_sct14_ida, pLzp_sct14_volta, pLzp_sct15_ida, pLzp_sct15_volta, pLzp_sct16_ida, pLzp_sct16_volta, pLzp_sct17_ida, pLzp_sct17_volta, pLzp_sct18_ida, pLzp_sct18_volta, pLzp_sct19_ida, pLzp_sct19_volta, pLzp_sct20_ida, pLzp_sct20_volta, pLzp_sct21_ida, pLzp_sct21_volta, pLzp_sct22_ida, pLzp_sct22_volta, pLzp_sct23_ida, pLzp_sct23_volta, pLzp_sct24_ida, pLzp_sct24_volta, pLzp_sct25_ida, pLzp_sct25_volta, pLzp_sct26_ida, pLzp_sct26_volta, pLzp_sct27_ida, pLzp_sct27_volta, pLzp_sct28_ida, pLzp_sct28_volta, pLzp_sct29_ida, pLzp_sct29_volta, pLzp_sct30_ida, pLzp_sct30_volta, pLzp_sct1_emtuid, pLzp_sct2_emtuid, pLzp_sct3_emtuid, pLzp_sct4_emtuid, pLzp_sct5_emtuid, pLzp_sct6_emtuid, pLzp_sct7_emtuid, pLzp_sct8_emtuid, pLzp_sct9_emtuid, pLzp_sct10_emtuid, pLzp_sct11_emtuid, pLzp_sct12_emtuid, pLzp_sct13_emtuid, pLzp_sct14_emtuid, pLzp_sct15_emtuid, pLzp_sct16_emtuid, pLzp_sct17_emtuid, pLzp_sct18_emtuid, pLzp_sct19_emtuid, pLzp_sct20_emtuid, pLzp_sct21_emtuid, pLzp_sct22_emtuid, pLzp_sct23_emtuid, pLzp_sct24_emtuid, pLzp_sct25_emtuid, pLzp_sct26_emtuid, pLzp_sct27_emtuid, pLzp_sct28_emtuid, pLzp_sct29_emtuid, pLzp_sct30_emtuid, pLzp_status, pLzp_regdate, pLzp_reguser);
		}

		/// <summary>
		/// Creates an empty instance: decimals are 0, dates are DateTime.MinValue and strings are
		/// null. Calling Add on it as it stands takes the zero branch for APP_ID, so the duplicate
		/// check uses APP_ID IS NULL and ISS_ID IS NULL.
		/// </summary>
		public LineZonePrices()
		{

		}

		#endregion

		#region METHODS

		/// <summary>
		/// Método usado para a atribuição de valores automática das propriedades desta classe.
		/// </summary>
		/// <param name="pLd_id">Valor que será atribuido a propriedade LD_ID.</param>
		/// <param name="pLzp_date">Valor que será atribuido a propriedade LZP_DATE.</param>
		/// <param name="pLzp_section">Valor que será atribuido a propriedade LZP_SECTION.</param>
		/// <param name="pLzp_seqnbr">Valor que será atribuido a propriedade LZP_SEQNBR.</param>
		/// <param name="pIss_id">Valor que será atribuido a propriedade ISS_ID.</param>
		/// <param name="pApp_id">Valor que será atribuido a propriedade APP_ID.</param>
		/// <param name="pLzp_sct1_ida">Valor que será atribuido a propriedade LZP_SCT1_IDA.</param>
		/// <param name="pLzp_sct1_volta">Valor que será atribuido a propriedade LZP_SCT1_VOLTA.</param>
		/// <param name="pLzp_sct2_ida">Valor que será atribuido a propriedade LZP_SCT2_IDA.</param>
		/// <param name="pLzp_sct2_volta">Valor que será atribuido a propriedade LZP_SCT2_VOLTA.</param>
		/// <param name="pLzp_sct3_ida">Valor que será atribuido a propriedade LZP_SCT3_IDA.</param>
		/// <param name="pLzp_sct3_volta">Valor que será atribuido a propriedade LZP_SCT3_VOLTA.</param>
		/// <param name="pLzp_sct4_ida">Valor que será atribuido a propriedade LZP_SCT4_IDA.</param>
		/// <param name="pLzp_sct4_volta">Valor que será atribuido a propriedade LZP_SCT4_VOLTA.</param>
		/// <param name="pLzp_sct5_ida">Valor que será atribuido a propriedade LZP_SCT5_IDA.</param>
		/// <param name="pLzp_sct5_volta">Valor que será atribuido a propriedade LZP_SCT5_VOLTA.</param>
		/// <param name="pLzp_sct6_ida">Valor que será atribuido a propriedade LZP_SCT6_IDA.</param>
		/// <param name="pLzp_sct6_volta">Valor que será atribuido a propriedade LZP_SCT6_VOLTA.</param>
		/// <param name="pLzp_sct7_ida">Valor que será atribuido a propriedade LZP_SCT7_IDA.</param>
		/// <param name="pLzp_sct7_volta">Valor que será atribuido a propriedade LZP_SCT7_VOLTA.</param>
		/// <param name="pLzp_sct8_ida">Valor que será atribuido a propriedade LZP_SCT8_IDA.</param>
		/// <param name="pLzp_sct8_volta">Valor que será atribuido a propriedade LZP_SCT8_VOLTA.</param>
		/// <param name="pLzp_sct9_ida">Valor que será atribuido a propriedade LZP_SCT9_IDA.</param>
		/// <param name="pLzp_sct9_volta">Valor que será atribuido a propriedade LZP_SCT9_VOLTA.</param>
		/// <param name="pLzp_sct10_ida">Valor que será atribuido a propriedade LZP_SCT10_IDA.</param>
		/// <param name="pLzp_sct10_volta">Valor que será atribuido a propriedade LZP_SCT10_VOLTA.</param>
		/// <param name="pLzp_sct11_ida">Valor que será atribuido a propriedade LZP_SCT11_IDA.</param>
		/// <param name="pLzp_sct11_volta">Valor que será atribuido a propriedade LZP_SCT11_VOLTA.</param>
		/// <param name="pLzp_sct12_ida">Valor que será atribuido a propriedade LZP_SCT12_IDA.</param>
		/// <param name="pLzp_sct12_volta">Valor que será atribuido a propriedade LZP_SCT12_VOLTA.</param>
		/// <param name="pLzp_sct13_ida">Valor que será atribuido a propriedade LZP_SCT13_IDA.</param>
		/// <param name="pLzp_sct13_volta">Valor que será atribuido a propriedade LZP_SCT13_VOLTA.</param>
		/// <param name="pLzp_sct14_ida">Valor que será atribuido a propriedade LZP_SCT14_IDA.</param>
		/// <param name="pLzp_sct14_volta">Valor que será atribuido a propriedade LZP_SCT14_VOLTA.</param>
		/// <param name="pLzp_sct15_ida">Valor que será atribuido a propriedade LZP_SCT15_IDA.</param>
		/// <param name="pLzp_sct15_volta">Valor que será atribuido a propriedade LZP_SCT15_VOLTA.</param>
		/// <param name="pLzp_sct16_ida">Valor que será atribuido a propriedade LZP_SCT16_IDA.</param>
		/// <param name="pLzp_sct16_volta">Valor que será atribuido a propriedade LZP_SCT16_VOLTA.</param>
		/// <param name="pLzp_sct17_ida">Valor que será atribuido a propriedade LZP_SCT17_IDA.</param>
		/// <param name="pLzp_sct17_volta">Valor que será atribuido a propriedade LZP_SCT17_VOLTA.</param>
		/// <param name="pLzp_sct18_ida">Valor que será atribuido a propriedade LZP_SCT18_IDA.</param>
		/// <param name="pLzp_sct18_volta">Valor que será atribuido a propriedade LZP_SCT18_VOLTA.</param>
		/// <param name="pLzp_sct19_ida">Valor que será atribuido a propriedade LZP_SCT19_IDA.</param>
		/// <param name="pLzp_sct19_volta">Valor que será atribuido a propriedade LZP_SCT19_VOLTA.</param>
		/// <param name="pLzp_sct20_ida">Valor que será atribuido a propriedade LZP_SCT20_IDA.</param>
		/// <param name="pLzp_sct20_volta">Valor que será atribuido a propriedade LZP_SCT20_VOLTA.</param>
		/// <param name="pLzp_sct21_ida">Valor que será atribuido a propriedade LZP_SCT21_IDA.</param>
		/// <param name="pLzp_sct21_volta">Valor que será atribuido a propriedade LZP_SCT21_VOLTA.</param>
		/// <param name="pLzp_sct22_ida">Valor que será atribuido a propriedade LZP_SCT22_IDA.</param>
		/// <param name="pLzp_sct22_volta">Valor que será atribuido a propriedade LZP_SCT22_VOLTA.</param>
		/// <param name="pLzp_sct23_ida">Valor que será atribuido a propriedade LZP_SCT23_IDA.</param>
		/// <param name="pLzp_sct23_volta">Valor que será atribuido a propriedade LZP_SCT23_VOLTA.</param>
		/// <param name="pLzp_sct24_ida">Valor que será atribuido a propriedade LZP_SCT24_IDA.</param>
		/// <param name="pLzp_sct24_volta">Valor que será atribuido a propriedade LZP_SCT24_VOLTA.</param>
		/// <param name="pLzp_sct25_ida">Valor que será atribuido a propriedade LZP_SCT25_IDA.</param>
		/// <param name="pLzp_sct25_volta">Valor que será atribuido a propriedade LZP_SCT25_VOLTA.</param>
		/// <param name="pLzp_sct26_ida">Valor que será atribuido a propriedade LZP_SCT26_IDA.</param>
		/// <param name="pLzp_sct26_volta">Valor que será atribuido a propriedade LZP_SCT26_VOLTA.</param>
		/// <param name="pLzp_sct27_ida">Valor que será atribuido a propriedade LZP_SCT27_IDA.</param>
		/// <param name="pLzp_sct27_volta">Valor que será atribuido a propriedade LZP_SCT27_VOLTA.</param>
		/// <param name="pLzp_sct28_ida">Valor que será atribuido a propriedade LZP_SCT28_IDA.</param>
		/// <param name="pLzp_sct28_volta">Valor que será atribuido a propriedade LZP_SCT28_VOLTA.</param>
		/// <param name="pLzp_sct29_ida">Valor que será atribuido a propriedade LZP_SCT29_IDA.</param>
		/// <param name="pLzp_sct29_volta">Valor que será atribuido a propriedade LZP_SCT29_VOLTA.</param>
		/// <param name="pLzp_sct30_ida">Valor que será atribuido a propriedade LZP_SCT30_IDA.</param>
		/// <param name="pLzp_sct30_volta">Valor que será atribuido a propriedade LZP_SCT30_VOLTA.</param>
		/// <param name="pLzp_sct1_emtuid">Valor que será atribuido a propriedade LZP_SCT1_EMTUID.</param>
		/// <param name="pLzp_sct2_emtuid">Valor que será atribuido a propriedade LZP_SCT2_EMTUID.</param>
		/// <param name="pLzp_sct3_emtuid">Valor que será atribuido a propriedade LZP_SCT3_EMTUID.</param>
		/// <param name="pLzp_sct4_emtuid">Valor que será atribuido a propriedade LZP_SCT4_EMTUID.</param>
		/// <param name="pLzp_sct5_emtuid">Valor que será atribuido a propriedade LZP_SCT5_EMTUID.</param>
		/// <param name="pLzp_sct6_emtuid">Valor que será atribuido a propriedade LZP_SCT6_EMTUID.</param>
		/// <param name="pLzp_sct7_emtuid">Valor que será atribuido a propriedade LZP_SCT7_EMTUID.</param>
		/// <param name="pLzp_sct8_emtuid">Valor que será atribuido a propriedade LZP_SCT8_EMTUID.</param>
		/// <param name="pLzp_sct9_emtuid">Valor que será atribuido a propriedade LZP_SCT9_EMTUID.</param>
		/// <param name="pLzp_sct10_emtuid">Valor que será atribuido a propriedade LZP_SCT10_EMTUID.</param>
		/// <param name="pLzp_sct11_emtuid">Valor que será atribuido a propriedade LZP_SCT11_EMTUID.</param>
		/// <param name="pLzp_sct12_emtuid">Valor que será atribuido a propriedade LZP_SCT12_EMTUID.</param>
		/// <param name="pLzp_sct13_emtuid">Valor que será atribuido a propriedade LZP_SCT13_EMTUID.</param>
		/// <param name="pLzp_sct14_emtuid">Valor que será atribuido a propriedade LZP_SCT14_EMTUID.</param>
		/// <param name="pLzp_sct15_emtuid">Valor que será atribuido a propriedade LZP_SCT15_EMTUID.</param>
		/// <param name="pLzp_sct16_emtuid">Valor que será atribuido a propriedade LZP_SCT16_EMTUID.</param>
		/// <param name="pLzp_sct17_emtuid">Valor que será atribuido a propriedade LZP_SCT17_EMTUID.</param>
		/// <param name="pLzp_sct18_emtuid">Valor que será atribuido a propriedade LZP_SCT18_EMTUID.</param>
		/// <param name="pLzp_sct19_emtuid">Valor que será atribuido a propriedade LZP_SCT19_EMTUID.</param>
		/// <param name="pLzp_sct20_emtuid">Valor que será atribuido a propriedade LZP_SCT20_EMTUID.</param>
		/// <param name="pLzp_sct21_emtuid">Valor que será atribuido a propriedade LZP_SCT21_EMTUID.</param>
		/// <param name="pLzp_sct22_emtuid">Valor que será atribuido a propriedade LZP_SCT22_EMTUID.</param>
		/// <param name="pLzp_sct23_emtuid">Valor que será atribuido a propriedade LZP_SCT23_EMTUID.</param>
		/// <param name="pLzp_sct24_emtuid">Valor que será atribuido a propriedade LZP_SCT24_EMTUID.</param>
		/// <param name="pLzp_sct25_emtuid">Valor que será atribuido a propriedade LZP_SCT25_EMTUID.</param>
		/// <param name="pLzp_sct26_emtuid">Valor que será atribuido a propriedade LZP_SCT26_EMTUID.</param>
		/// <param name="pLzp_sct27_emtuid">Valor que será atribuido a propriedade LZP_SCT27_EMTUID.</param>
		/// <param name="pLzp_sct28_emtuid">Valor que será atribuido a propriedade LZP_SCT28_EMTUID.</param>
		/// <param name="pLzp_sct29_emtuid">Valor que será atribuido a propriedade LZP_SCT29_EMTUID.</param>
		/// <param name="pLzp_sct30_emtuid">Valor que será atribuido a propriedade LZP_SCT30_EMTUID.</param>
		/// <param name="pLzp_status">Valor que será atribuido a propriedade LZP_STATUS.</param>
		/// <param name="pLzp_regdate">Valor que será atribuido a propriedade LZP_REGDATE.</param>
		/// <param name="pLzp_reguser">Valor que será atribuido a propriedade LZP_REGUSER.</param>
		public void Build(decimal pLd_id, DateTime pLzp_date, decimal pLzp_section, decimal pLzp_seqnbr, object pIss_id, object pApp_id, object pLzp_sct1_ida, object pLzp_sct1_volta, object pLzp_sct2_ida, object pLzp_sct2_volta, object pLzp_sct3_ida, object pLzp_sct3_volta, object pLzp_sct4_ida, object pLzp_sct4_volta, object pLzp_sct5_ida, object pLzp_sct5_volta, object pLzp_sct6_ida, object pLzp_sct6_volta, object pLzp_sct7_ida, object pLzp_sct7_volta, object pLzp_sct8_ida, object pLzp_sct8_volta, object pLzp_sct9_ida, object pLzp_sct9_volta, object pLzp_sct10_ida, object pLzp_sct10_volta, object pLzp_sct11_ida, object pLzp_sct11_volta, object pLzp_sct12_ida, object pLzp_sct12_volta, object pLzp_sct13_ida, object pLzp_sct13_volta, object pLzp_sct14_ida, object pLzp_sct14_volta, object pLzp_sct15_ida, object pLzp_sct15_volta, object pLzp_sct16_ida, object pLzp_sct16_volta, object pLzp_sct17_ida, object pLzp_sct17_volta, object pLzp_sct18_ida, object pLzp_sct18_volta, object pLzp_sct19_ida, object pLzp_sct19_volta, object pLzp_sct20_ida, object pLzp_sct20_volta, object pLzp_sct21_ida, object pLzp_sct21_volta, object pLzp_sct22_ida, object pLzp_sct22_volta, object pLzp_sct23_ida, object pLzp_sct23_volta, object pLzp_sct24_ida, object pLzp_sct24_volta, object pLzp_sct25_ida, object pLzp_sct25_volta, object pLzp_sct26_ida, object pLzp_sct26_volta, object pLzp_sct27_ida, object pLzp_sct27_volta, object pLzp_sct28_ida, object pLzp_sct28_volta, object pLzp_sct29_ida, object pLzp_sct29_volta, object pLzp_sct30_ida, object pLzp_sct30_volta, object pLzp_sct1_emtuid, object pLzp_sct2_emtuid, object pLzp_sct3_emtuid, object pLzp_sct4_emtuid, object pLzp_sct5_emtuid, object pLzp_sct6_emtuid, object pLzp_sct7_emtuid, object pLzp_sct8_emtuid, object pLzp_sct9_emtuid, object pLzp_sct10_emtuid, object pLzp_sct11_emtuid, object pLzp_sct12_emtuid, object pLzp_sct13_emtuid, object pLzp_sct14_emtuid, object pLzp_sct15_emtuid, object pLzp_sct16_emtuid, object pLzp_sct17_emtuid, object pLzp_sct18_emtuid, object pLzp_sct19_emtuid, object pLzp_sct20_emtuid, object pLzp_sct21_emtuid, object pLzp_sct22_emtuid, object pLzp_sct23_emtuid, object pLzp_sct24_emtuid, object pLzp_sct25_emtuid, object pLzp_sct26_emtuid, object pLzp_sct27_emtuid, object pLzp_sct28_emtuid, object pLzp_sct29_emtuid, object pLzp_sct30_emtuid, string pLzp_status, DateTime pLzp_regdate, string pLzp_reguser)
		{
			// The four key arguments are already strongly typed and go straight to their
			// properties, so no DBNull handling is needed for them.
			LD_ID = pLd_id;
			LZP_DATE = pLzp_date;
			LZP_SECTION = pLzp_section;
			LZP_SEQNBR = pLzp_seqnbr;
			// DBNull.Value becomes 0; anything else is unboxed with (decimal), which succeeds only
			// for a boxed decimal. A boxed int or double throws InvalidCastException, and a plain
			// null throws NullReferenceException. ISS_ID is assigned before APP_ID, so its setter
			// looks at the previous _APP_ID. On a fresh object that is 0 and the argument is kept.
			// On an object whose _APP_ID already prints with seven or more characters, the
			// argument is replaced by the first three characters of that old composite.
			ISS_ID = pIss_id == DBNull.Value ? 0 : (decimal)pIss_id;
			// APP_ID takes the argument as given, so a composite number passed here stays
			// composite until Add or Update splits it.
			APP_ID = pApp_id == DBNull.Value ? 0 : (decimal)pApp_id;
			// Every section value follows the same conversion. A DBNull and a stored zero both end
			// up as 0, and Add and Update treat 0 as no value. A row loaded here and then passed
			// to Update therefore has such columns written back as NULL.
			LZP_SCT1_IDA = pLzp_sct1_ida == DBNull.Value ? 0 : (decimal)pLzp_sct1_ida;
			LZP_SCT1_VOLTA = pLzp_sct1_volta == DBNull.Value ? 0 : (decimal)pLzp_sct1_volta;
			LZP_SCT2_IDA = pLzp_sct2_ida == DBNull.Value ? 0 : (decimal)pLzp_sct2_ida;
			LZP_SCT2_VOLTA = pLzp_sct2_volta == DBNull.Value ? 0 : (decimal)pLzp_sct2_volta;
			LZP_SCT3_IDA = pLzp_sct3_ida == DBNull.Value ? 0 : (decimal)pLzp_sct3_ida;
			LZP_SCT3_VOLTA = pLzp_sct3_volta == DBNull.Value ? 0 : (decimal)pLzp_sct3_volta;
			LZP_SCT4_IDA = pLzp_sct4_ida == DBNull.Value ? 0 : (decimal)pLzp_sct4_ida;
			LZP_SCT4_VOLTA = pLzp_sct4_volta == DBNull.Value ? 0 : (decimal)pLzp_sct4_volta;
			LZP_SCT5_IDA = pLzp_sct5_ida == DBNull.Value ? 0 : (decimal)pLzp_sct5_ida;
			LZP_SCT5_VOLTA = pLzp_sct5_volta == DBNull.Value ? 0 : (decimal)pLzp_sct5_volta;
			LZP_SCT6_IDA = pLzp_sct6_ida == DBNull.Value ? 0 : (decimal)pLzp_sct6_ida;
			LZP_SCT6_VOLTA = pLzp_sct6_volta == DBNull.Value ? 0 : (decimal)pLzp_sct6_volta;
			LZP_SCT7_IDA = pLzp_sct7_ida == DBNull.Value ? 0 : (decimal)pLzp_sct7_ida;
			LZP_SCT7_VOLTA = pLzp_sct7_volta == DBNull.Value ? 0 : (decimal)pLzp_sct7_volta;
			LZP_SCT8_IDA = pLzp_sct8_ida == DBNull.Value ? 0 : (decimal)pLzp_sct8_ida;
			LZP_SCT8_VOLTA = pLzp_sct8_volta == DBNull.Value ? 0 : (decimal)pLzp_sct8_volta;
			LZP_SCT9_IDA = pLzp_sct9_ida == DBNull.Value ? 0 : (decimal)pLzp_sct9_ida;
			LZP_SCT9_VOLTA = pLzp_sct9_volta == DBNull.Value ? 0 : (decimal)pLzp_sct9_volta;
			LZP_SCT10_IDA = pLzp_sct10_ida == DBNull.Value ? 0 : (decimal)pLzp_sct10_ida;
			LZP_SCT10_VOLTA = pLzp_sct10_volta == DBNull.Value ? 0 : (decimal)pLzp_sct10_volta;
			LZP_SCT11_IDA = pLzp_sct11_ida == DBNull.Value ? 0 : (decimal)pLzp_sct11_ida;
			LZP_SCT11_VOLTA = pLzp_sct11_volta == DBNull.Value ? 0 : (decimal)pLzp_sct11_volta;
			LZP_SCT12_IDA = pLzp_sct12_ida == DBNull.Value ? 0 : (decimal)pLzp_sct12_ida;
			LZP_SCT12_VOLTA = pLzp_sct12_volta == DBNull.Value ? 0 : (decimal)pLzp_sct12_volta;
			LZP_SCT13_IDA = pLzp_sct13_ida == DBNull.Value ? 0 : (decimal)pLzp_sct13_ida;
			LZP_SCT13_VOLTA = pLzp_sct13_volta == DBNull.Value ? 0 : (decimal)pLzp_sct13_volta;
			LZP_SCT14_IDA = pLzp_sct14_ida == DBNull.Value ? 0 : (decimal)pLzp_sct14_ida;
			LZP_SCT14_VOLTA = pLzp_sct14_volta == DBNull.Value ? 0 : (decimal)pLzp_sct14_volta;
			LZP_SCT15_IDA = pLzp_sct15_ida == DBNull.Value ? 0 : (decimal)pLzp_sct15_ida;
			LZP_SCT15_VOLTA = pLzp_sct15_volta == DBNull.Value ? 0 : (decimal)pLzp_sct15_volta;
			LZP_SCT16_IDA = pLzp_sct16_ida == DBNull.Value ? 0 : (decimal)pLzp_sct16_ida;
			LZP_SCT16_VOLTA = pLzp_sct16_volta == DBNull.Value ? 0 : (decimal)pLzp_sct16_volta;
			LZP_SCT17_IDA = pLzp_sct17_ida == DBNull.Value ? 0 : (decimal)pLzp_sct17_ida;
			LZP_SCT17_VOLTA = pLzp_sct17_volta == DBNull.Value ? 0 : (decimal)pLzp_sct17_volta;
			LZP_SCT18_IDA = pLzp_sct18_ida == DBNull.Value ? 0 : (decimal)pLzp_sct18_ida;
			LZP_SCT18_VOLTA = pLzp_sct18_volta == DBNull.Value ? 0 : (decimal)pLzp_sct18_volta;
			LZP_SCT19_IDA = pLzp_sct19_ida == DBNull.Value ? 0 : (decimal)pLzp_sct19_ida;
			LZP_SCT19_VOLTA = pLzp_sct19_volta == DBNull.Value ? 0 : (decimal)pLzp_sct19_volta;
			LZP_SCT20_IDA = pLzp_sct20_ida == DBNull.Value ? 0 : (decimal)pLzp_sct20_ida;
			LZP_SCT20_VOLTA = pLzp_sct20_volta == DBNull.Value ? 0 : (decimal)pLzp_sct20_volta;
			LZP_SCT21_IDA = pLzp_sct21_ida == DBNull.Value ? 0 : (decimal)pLzp_sct21_ida;
			LZP_SCT21_VOLTA = pLzp_sct21_volta == DBNull.Value ? 0 : (decimal)pLzp_sct21_volta;
			LZP_SCT22_IDA = pLzp_sct22_ida == DBNull.Value ? 0 : (decimal)pLzp_sct22_ida;
			LZP_SCT22_VOLTA = pLzp_sct22_volta == DBNull.Value ? 0 : (decimal)pLzp_sct22_volta;
			LZP_SCT23_IDA = pLzp_sct23_ida == DBNull.Value ? 0 : (decimal)pLzp_sct23_ida;
			LZP_SCT23_VOLTA = pLzp_sct23_volta == DBNull.Value ? 0 : (decimal)pLzp_sct23_volta;
			LZP_SCT24_IDA = pLzp_sct24_ida == DBNull.Value ? 0 : (decimal)pLzp_sct24_ida;
			LZP_SCT24_VOLTA = pLzp_sct24_volta == DBNull.Value ? 0 : (decimal)pLzp_sct24_volta;
			LZP_SCT25_IDA = pLzp_sct25_ida == DBNull.Value ? 0 : (decimal)pLzp_sct25_ida;
			LZP_SCT25_VOLTA = pLzp_sct25_volta == DBNull.Value ? 0 : (decimal)pLzp_sct25_volta;
			LZP_SCT26_IDA = pLzp_sct26_ida == DBNull.Value ? 0 : (decimal)pLzp_sct26_ida;
			LZP_SCT26_VOLTA = pLzp_sct26_volta == DBNull.Value ? 0 : (decimal)pLzp_sct26_volta;
			LZP_SCT27_IDA = pLzp_sct27_ida == DBNull.Value ? 0 : (decimal)pLzp_sct27_ida;
			LZP_SCT27_VOLTA = pLzp_sct27_volta == DBNull.Value ? 0 : (decimal)pLzp_sct27_volta;
			LZP_SCT28_IDA = pLzp_sct28_ida == DBNull.Value ? 0 : (decimal)pLzp_sct28_ida;
			LZP_SCT28_VOLTA = pLzp_sct28_volta == DBNull.Value ? 0 : (decimal)pLzp_sct28_volta;
			LZP_SCT29_IDA = pLzp_sct29_ida == DBNull.Value ? 0 : (decimal)pLzp_sct29_ida;
			LZP_SCT29_VOLTA = pLzp_sct29_volta == DBNull.Value ? 0 : (decimal)pLzp_sct29_volta;
			LZP_SCT30_IDA = pLzp_sct30_ida == DBNull.Value ? 0 : (decimal)pLzp_sct30_ida;
			LZP_SCT30_VOLTA = pLzp_sct30_volta == DBNull.Value ? 0 : (decimal)pLzp_sct30_volta;
			// EMTUID values are converted the same way, so a DBNull and a stored 0 cannot be told
			// apart afterwards.
			LZP_SCT1_EMTUID = pLzp_sct1_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct1_emtuid;
			LZP_SCT2_EMTUID = pLzp_sct2_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct2_emtuid;
			LZP_SCT3_EMTUID = pLzp_sct3_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct3_emtuid;
			LZP_SCT4_EMTUID = pLzp_sct4_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct4_emtuid;
			LZP_SCT5_EMTUID = pLzp_sct5_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct5_emtuid;
			LZP_SCT6_EMTUID = pLzp_sct6_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct6_emtuid;
			LZP_SCT7_EMTUID = pLzp_sct7_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct7_emtuid;
			LZP_SCT8_EMTUID = pLzp_sct8_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct8_emtuid;
			LZP_SCT9_EMTUID = pLzp_sct9_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct9_emtuid;
			LZP_SCT10_EMTUID = pLzp_sct10_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct10_emtuid;
			LZP_SCT11_EMTUID = pLzp_sct11_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct11_emtuid;
			LZP_SCT12_EMTUID = pLzp_sct12_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct12_emtuid;
			LZP_SCT13_EMTUID = pLzp_sct13_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct13_emtuid;
			LZP_SCT14_EMTUID = pLzp_sct14_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct14_emtuid;
			LZP_SCT15_EMTUID = pLzp_sct15_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct15_emtuid;
			LZP_SCT16_EMTUID = pLzp_sct16_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct16_emtuid;
			LZP_SCT17_EMTUID = pLzp_sct17_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct17_emtuid;
			LZP_SCT18_EMTUID = pLzp_sct18_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct18_emtuid;
			LZP_SCT19_EMTUID = pLzp_sct19_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct19_emtuid;
			LZP_SCT20_EMTUID = pLzp_sct20_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct20_emtuid;
			LZP_SCT21_EMTUID = pLzp_sct21_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct21_emtuid;
			LZP_SCT22_EMTUID = pLzp_sct22_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct22_emtuid;
			LZP_SCT23_EMTUID = pLzp_sct23_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct23_emtuid;
			LZP_SCT24_EMTUID = pLzp_sct24_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct24_emtuid;
			LZP_SCT25_EMTUID = pLzp_sct25_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct25_emtuid;
			LZP_SCT26_EMTUID = pLzp_sct26_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct26_emtuid;
			LZP_SCT27_EMTUID = pLzp_sct27_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct27_emtuid;
			LZP_SCT28_EMTUID = pLzp_sct28_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct28_emtuid;
			LZP_SCT29_EMTUID = pLzp_sct29_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct29_emtuid;
			LZP_SCT30_EMTUID = pLzp_sct30_emtuid == DBNull.Value ? 0 : (decimal)pLzp_sct30_emtuid;
			// Status, registration date and user are typed parameters and are copied unchanged; a
			// null status or user stays null.
			LZP_STATUS = pLzp_status;
			LZP_REGDATE = pLzp_regdate;
			LZP_REGUSER = pLzp_reguser;

			// BuildRow receives the raw arguments, not the converted properties, so Row keeps
			// DBNull.Value where the property now reads 0. The array runs: key columns, ISS_ID,
			// APP_ID, the thirty IDA and VOLTA pairs, the thirty EMTUIDs, then status,
			// registration date and user. That is the same order as the lookup SELECT column list
			// and Build's parameter list, so keep all three in step when a column changes.
			BuildRow(Row, new object[] { pLd_id, pLzp_date, pLzp_section, pLzp_seqnbr, pIss_id, pApp_id, pLzp_sct1_ida, pLzp_sct1_volta, pLzp_sct2_ida, pLzp_sct2_volta, pLzp_sct3_ida, pLzp_sct3_volta, pLzp_sct4_ida, pLzp_sct4_volta, pLzp_sct5_ida, pLzp_sct5_volta, pLzp_sct6_ida, pLzp_sct6_volta, pLzp_sct7_ida, pLzp_sct7_volta, pLzp_sct8_ida, pLzp_sct8_volta, pLzp_sct9_ida, pLzp_sct9_volta, pLzp_sct10_ida, pLzp_sct10_volta, pLzp_sct11_ida, pLzp_sct11_volta, pLzp_sct12_ida, pLzp_sct12_volta, pLzp_sct13_ida, pLzp_sct13_volta, pLzp_sct14_ida, pLzp_sct14_volta, pLzp_sct15_ida, pLzp_sct15_volta, pLzp_sct16_ida, pLzp_sct16_volta, pLzp_sct17_ida, pLzp_sct17_volta, pLzp_sct18_ida, pLzp_sct18_volta, pLzp_sct19_ida, pLzp_sct19_volta, pLzp_sct20_ida, pLzp_sct20_volta, pLzp_sct21_ida, pLzp_sct21_volta, pLzp_sct22_ida, pLzp_sct22_volta, pLzp_sct23_ida, pLzp_sct23_volta, pLzp_sct24_ida, pLzp_sct24_volta, pLzp_sct25_ida, pLzp_sct25_volta, pLzp_sct26_ida, pLzp_sct26_volta, pLzp_sct27_ida, pLzp_sct27_volta, pLzp_sct28_ida, pLzp_sct28_volta, pLzp_sct29_ida, pLzp_sct29_volta, pLzp_sct30_ida, pLzp_sct30_volta, pLzp_sct1_emtuid, pLzp_sct2_emtuid, pLzp_sct3_emtuid, pLzp_sct4_emtuid, pLzp_sct5_emtuid, pLzp_sct6_emtuid, pLzp_sct7_emtuid, pLzp_sct8_emtuid, pLzp_sct9_emtuid, pLzp_sct10_emtuid, pLzp_sct11_emtuid, pLzp_sct12_emtuid, pLzp_sct13_emtuid, pLzp_sct14_emtuid, pLzp_sct15_emtuid, pLzp_sct16_emtuid, pLzp_sct17_emtuid, pLzp_sct18_emtuid, pLzp_sct19_emtuid, pLzp_sct20_emtuid, pLzp_sct21_emtuid, pLzp_sct22_emtuid, pLzp_sct23_emtuid, pLzp_sct24_emtuid, pLzp_sct25_emtuid, pLzp_sct26_emtuid, pLzp_sct27_emtuid, pLzp_sct28_emtuid, pLzp_sct29_emtuid, pLzp_sct30_emtuid, pLzp_status, pLzp_regdate, pLzp_reguser });
		}

		/// <summary>
		/// Método usado para a adição de registros de LineZonePrices.
		/// </summary>
		public void Add()
		{

			// Holds the application part while ISS_ID is extracted, because both extractions must
			// read the composite still held in _APP_ID.
			decimal subVal;
			// The test compares the text form of _APP_ID, so it matches only values that print
			// exactly as -1 or 0. A zero carrying decimal places, such as 0.00, prints as 0.00 and
			// takes the splitting branch.
			if (_APP_ID.ToString() != "-1" && _APP_ID.ToString() != "0")
			{
				// PadLeftAppID's result must be at least eight characters long, or Substring
				// throws ArgumentOutOfRangeException. The five characters after the first three
				// are the application part. Example: if the padded text of 1200345 is 01200345,
				// Substring(3, 5) is 00345 and subVal becomes 345.
				subVal = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(3, 5));
				// The first three characters are the issuer: with the same padded text,
				// Substring(0, 3) is 012 and ISS_ID is set to 12. Because _APP_ID is still the
				// composite here, the ISS_ID setter's own length check also applies. For a
				// composite of seven or more characters it recomputes the same three leading
				// characters.
				ISS_ID = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
				// APP_ID is overwritten last. Assigning it before ISS_ID would make the issuer be
				// read from the five-digit application part instead of from the composite.
				APP_ID = subVal;
			}
			else
			{
				// -1 and 0 both mean no application, so issuer and application are cleared to 0.
				// MethodIsNull later reports both as NULL, which means neither column is inserted
				// and the duplicate check uses IS NULL for both.
				ISS_ID = 0;
				APP_ID = 0;
			}


			// Duplicate check, run before any insert. string.Format puts in APP_ID IS NULL or
			// ISS_ID IS NULL when the value is 0. Add never sends a 0 for these columns, and SQL
			// equality never matches NULL, so = would miss such rows. Example: APP_ID 345 with
			// ISS_ID 0 produces ... AND APP_ID = >>APP_ID AND ISS_ID IS NULL.
			var command2 = new SelectCommand(string.Format(@"SELECT * FROM LINEZONEPRICES WHERE LD_ID = >>LD_ID AND LZP_DATE = >>LZP_DATE AND LZP_STATUS = >>LZP_STATUS AND LZP_SECTION = >>LZP_SECTION AND {0} AND {1}",
				APP_ID == 0 ? "APP_ID IS NULL" : "APP_ID = >>APP_ID",
				ISS_ID == 0 ? "ISS_ID IS NULL" : "ISS_ID = >>ISS_ID"));


			// LZP_STATUS is part of the match, so an existing row with a different status does not
			// block the insert. LZP_SEQNBR is left out because a new one is generated for each
			// insert. The check therefore spans every sequence number of that line, date and
			// section.
			command2.Fields.Add("LD_ID", LD_ID, ItemType.Number);
			command2.Fields.Add("LZP_DATE", LZP_DATE, ItemType.Date);
			command2.Fields.Add("LZP_STATUS", LZP_STATUS, ItemType.String);
			command2.Fields.Add("LZP_SECTION", LZP_SECTION, ItemType.Number);
			// APP_ID and ISS_ID are bound only when their placeholder was put into the text, which
			// keeps the parameter list in step with the SQL chosen above.
			if (APP_ID != 0) command2.Fields.Add("APP_ID", APP_ID, ItemType.Number);
			if (ISS_ID != 0) command2.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);

			// Runs the check on a freshly created database handle; only the row count of the
			// result is used.
			var result2 = command2.ReturnData(DataBase.Instance.CreateDatabase()); ;


			// No matching row means the combination is free. Any match, even a single one, goes to
			// the else branch and aborts without writing.
			if (result2.Rows.Count == 0)
			{
				try
				{
					// The new LZP_SEQNBR is requested from DataBase.Max.NextValue, which gets the
					// table name, the column name and a single LD_ID item. It replaces whatever
					// the caller had set and is stored in the property, so the caller can read
					// back the number that was inserted.
					var items = new List<DBItem>();
					items.Add(new DBItem("LD_ID", LD_ID));
					LZP_SEQNBR = DataBase.Max.NextValue("LINEZONEPRICES", "LZP_SEQNBR",items);

					// Inserts into LINEZONEPRICES by column name. The four key columns are always
					// sent; the other numeric columns are sent only when they carry a real value.
					var command = new InsertCommand("LINEZONEPRICES");
					command.Fields.Add("LD_ID", LD_ID, ItemType.Number);
					command.Fields.Add("LZP_DATE", LZP_DATE, ItemType.Date);
					command.Fields.Add("LZP_SECTION", LZP_SECTION, ItemType.Number);
					command.Fields.Add("LZP_SEQNBR", LZP_SEQNBR, ItemType.Number);
					// MethodIsNull returns NULL for a decimal 0 or -1, so such a column is left
					// out of the INSERT and gets whatever the table gives a missing column. After
					// the split above, ISS_ID and APP_ID are both 0 when no application was
					// chosen, so both are omitted.
					if (MethodIsNull(ISS_ID) != "NULL") command.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
					if (MethodIsNull(APP_ID) != "NULL") command.Fields.Add("APP_ID", APP_ID, ItemType.Number);
					// Each section contributes up to three columns, added in the order IDA, VOLTA,
					// EMTUID and named explicitly. A section whose three values are all 0 or -1
					// adds nothing to the statement.
					if (MethodIsNull(LZP_SCT1_IDA) != "NULL") command.Fields.Add("LZP_SCT1_IDA", LZP_SCT1_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT1_VOLTA) != "NULL") command.Fields.Add("LZP_SCT1_VOLTA", LZP_SCT1_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT1_EMTUID) != "NULL") command.Fields.Add("LZP_SCT1_EMTUID", LZP_SCT1_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT2_IDA) != "NULL") command.Fields.Add("LZP_SCT2_IDA", LZP_SCT2_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT2_VOLTA) != "NULL") command.Fields.Add("LZP_SCT2_VOLTA", LZP_SCT2_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT2_EMTUID) != "NULL") command.Fields.Add("LZP_SCT2_EMTUID", LZP_SCT2_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT3_IDA) != "NULL") command.Fields.Add("LZP_SCT3_IDA", LZP_SCT3_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT3_VOLTA) != "NULL") command.Fields.Add("LZP_SCT3_VOLTA", LZP_SCT3_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT3_EMTUID) != "NULL") command.Fields.Add("LZP_SCT3_EMTUID", LZP_SCT3_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT4_IDA) != "NULL") command.Fields.Add("LZP_SCT4_IDA", LZP_SCT4_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT4_VOLTA) != "NULL") command.Fields.Add("LZP_SCT4_VOLTA", LZP_SCT4_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT4_EMTUID) != "NULL") command.Fields.Add("LZP_SCT4_EMTUID", LZP_SCT4_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT5_IDA) != "NULL") command.Fields.Add("LZP_SCT5_IDA", LZP_SCT5_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT5_VOLTA) != "NULL") command.Fields.Add("LZP_SCT5_VOLTA", LZP_SCT5_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT5_EMTUID) != "NULL") command.Fields.Add("LZP_SCT5_EMTUID", LZP_SCT5_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT6_IDA) != "NULL") command.Fields.Add("LZP_SCT6_IDA", LZP_SCT6_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT6_VOLTA) != "NULL") command.Fields.Add("LZP_SCT6_VOLTA", LZP_SCT6_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT6_EMTUID) != "NULL") command.Fields.Add("LZP_SCT6_EMTUID", LZP_SCT6_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT7_IDA) != "NULL") command.Fields.Add("LZP_SCT7_IDA", LZP_SCT7_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT7_VOLTA) != "NULL") command.Fields.Add("LZP_SCT7_VOLTA", LZP_SCT7_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT7_EMTUID) != "NULL") command.Fields.Add("LZP_SCT7_EMTUID", LZP_SCT7_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT8_IDA) != "NULL") command.Fields.Add("LZP_SCT8_IDA", LZP_SCT8_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT8_VOLTA) != "NULL") command.Fields.Add("LZP_SCT8_VOLTA", LZP_SCT8_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT8_EMTUID) != "NULL") command.Fields.Add("LZP_SCT8_EMTUID", LZP_SCT8_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT9_IDA) != "NULL") command.Fields.Add("LZP_SCT9_IDA", LZP_SCT9_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT9_VOLTA) != "NULL") command.Fields.Add("LZP_SCT9_VOLTA", LZP_SCT9_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT9_EMTUID) != "NULL") command.Fields.Add("LZP_SCT9_EMTUID", LZP_SCT9_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT10_IDA) != "NULL") command.Fields.Add("LZP_SCT10_IDA", LZP_SCT10_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT10_VOLTA) != "NULL") command.Fields.Add("LZP_SCT10_VOLTA", LZP_SCT10_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT10_EMTUID) != "NULL") command.Fields.Add("LZP_SCT10_EMTUID", LZP_SCT10_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT11_IDA) != "NULL") command.Fields.Add("LZP_SCT11_IDA", LZP_SCT11_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT11_VOLTA) != "NULL") command.Fields.Add("LZP_SCT11_VOLTA", LZP_SCT11_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT11_EMTUID) != "NULL") command.Fields.Add("LZP_SCT11_EMTUID", LZP_SCT11_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT12_IDA) != "NULL") command.Fields.Add("LZP_SCT12_IDA", LZP_SCT12_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT12_VOLTA) != "NULL") command.Fields.Add("LZP_SCT12_VOLTA", LZP_SCT12_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT12_EMTUID) != "NULL") command.Fields.Add("LZP_SCT12_EMTUID", LZP_SCT12_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT13_IDA) != "NULL") command.Fields.Add("LZP_SCT13_IDA", LZP_SCT13_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT13_VOLTA) != "NULL") command.Fields.Add("LZP_SCT13_VOLTA", LZP_SCT13_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT13_EMTUID) != "NULL") command.Fields.Add("LZP_SCT13_EMTUID", LZP_SCT13_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT14_IDA) != "NULL") command.Fields.Add("LZP_SCT14_IDA", LZP_SCT14_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT14_VOLTA) != "NULL") command.Fields.Add("LZP_SCT14_VOLTA", LZP_SCT14_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT14_EMTUID) != "NULL") command.Fields.Add("LZP_SCT14_EMTUID", LZP_SCT14_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT15_IDA) != "NULL") command.Fields.Add("LZP_SCT15_IDA", LZP_SCT15_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT15_VOLTA) != "NULL") command.Fields.Add("LZP_SCT15_VOLTA", LZP_SCT15_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT15_EMTUID) != "NULL") command.Fields.Add("LZP_SCT15_EMTUID", LZP_SCT15_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT16_IDA) != "NULL") command.Fields.Add("LZP_SCT16_IDA", LZP_SCT16_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT16_VOLTA) != "NULL") command.Fields.Add("LZP_SCT16_VOLTA", LZP_SCT16_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT16_EMTUID) != "NULL") command.Fields.Add("LZP_SCT16_EMTUID", LZP_SCT16_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT17_IDA) != "NULL") command.Fields.Add("LZP_SCT17_IDA", LZP_SCT17_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT17_VOLTA) != "NULL") command.Fields.Add("LZP_SCT17_VOLTA", LZP_SCT17_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT17_EMTUID) != "NULL") command.Fields.Add("LZP_SCT17_EMTUID", LZP_SCT17_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT18_IDA) != "NULL") command.Fields.Add("LZP_SCT18_IDA", LZP_SCT18_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT18_VOLTA) != "NULL") command.Fields.Add("LZP_SCT18_VOLTA", LZP_SCT18_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT18_EMTUID) != "NULL") command.Fields.Add("LZP_SCT18_EMTUID", LZP_SCT18_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT19_IDA) != "NULL") command.Fields.Add("LZP_SCT19_IDA", LZP_SCT19_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT19_VOLTA) != "NULL") command.Fields.Add("LZP_SCT19_VOLTA", LZP_SCT19_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT19_EMTUID) != "NULL") command.Fields.Add("LZP_SCT19_EMTUID", LZP_SCT19_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT20_IDA) != "NULL") command.Fields.Add("LZP_SCT20_IDA", LZP_SCT20_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT20_VOLTA) != "NULL") command.Fields.Add("LZP_SCT20_VOLTA", LZP_SCT20_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT20_EMTUID) != "NULL") command.Fields.Add("LZP_SCT20_EMTUID", LZP_SCT20_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT21_IDA) != "NULL") command.Fields.Add("LZP_SCT21_IDA", LZP_SCT21_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT21_VOLTA) != "NULL") command.Fields.Add("LZP_SCT21_VOLTA", LZP_SCT21_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT21_EMTUID) != "NULL") command.Fields.Add("LZP_SCT21_EMTUID", LZP_SCT21_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT22_IDA) != "NULL") command.Fields.Add("LZP_SCT22_IDA", LZP_SCT22_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT22_VOLTA) != "NULL") command.Fields.Add("LZP_SCT22_VOLTA", LZP_SCT22_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT22_EMTUID) != "NULL") command.Fields.Add("LZP_SCT22_EMTUID", LZP_SCT22_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT23_IDA) != "NULL") command.Fields.Add("LZP_SCT23_IDA", LZP_SCT23_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT23_VOLTA) != "NULL") command.Fields.Add("LZP_SCT23_VOLTA", LZP_SCT23_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT23_EMTUID) != "NULL") command.Fields.Add("LZP_SCT23_EMTUID", LZP_SCT23_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT24_IDA) != "NULL") command.Fields.Add("LZP_SCT24_IDA", LZP_SCT24_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT24_VOLTA) != "NULL") command.Fields.Add("LZP_SCT24_VOLTA", LZP_SCT24_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT24_EMTUID) != "NULL") command.Fields.Add("LZP_SCT24_EMTUID", LZP_SCT24_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT25_IDA) != "NULL") command.Fields.Add("LZP_SCT25_IDA", LZP_SCT25_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT25_VOLTA) != "NULL") command.Fields.Add("LZP_SCT25_VOLTA", LZP_SCT25_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT25_EMTUID) != "NULL") command.Fields.Add("LZP_SCT25_EMTUID", LZP_SCT25_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT26_IDA) != "NULL") command.Fields.Add("LZP_SCT26_IDA", LZP_SCT26_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT26_VOLTA) != "NULL") command.Fields.Add("LZP_SCT26_VOLTA", LZP_SCT26_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT26_EMTUID) != "NULL") command.Fields.Add("LZP_SCT26_EMTUID", LZP_SCT26_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT27_IDA) != "NULL") command.Fields.Add("LZP_SCT27_IDA", LZP_SCT27_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT27_VOLTA) != "NULL") command.Fields.Add("LZP_SCT27_VOLTA", LZP_SCT27_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT27_EMTUID) != "NULL") command.Fields.Add("LZP_SCT27_EMTUID", LZP_SCT27_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT28_IDA) != "NULL") command.Fields.Add("LZP_SCT28_IDA", LZP_SCT28_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT28_VOLTA) != "NULL") command.Fields.Add("LZP_SCT28_VOLTA", LZP_SCT28_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT28_EMTUID) != "NULL") command.Fields.Add("LZP_SCT28_EMTUID", LZP_SCT28_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT29_IDA) != "NULL") command.Fields.Add("LZP_SCT29_IDA", LZP_SCT29_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT29_VOLTA) != "NULL") command.Fields.Add("LZP_SCT29_VOLTA", LZP_SCT29_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT29_EMTUID) != "NULL") command.Fields.Add("LZP_SCT29_EMTUID", LZP_SCT29_EMTUID, ItemType.Number);
					if (MethodIsNull(LZP_SCT30_IDA) != "NULL") command.Fields.Add("LZP_SCT30_IDA", LZP_SCT30_IDA, ItemType.Number);
					if (MethodIsNull(LZP_SCT30_VOLTA) != "NULL") command.Fields.Add("LZP_SCT30_VOLTA", LZP_SCT30_VOLTA, ItemType.Number);
					if (MethodIsNull(LZP_SCT30_EMTUID) != "NULL") command.Fields.Add("LZP_SCT30_EMTUID", LZP_SCT30_EMTUID, ItemType.Number);
					// Status, registration date and registration user bypass MethodIsNull and are
					// always sent, so an empty status string is written as it is rather than
					// omitted.
					command.Fields.Add("LZP_STATUS", LZP_STATUS, ItemType.String);
					command.Fields.Add("LZP_REGDATE", LZP_REGDATE, ItemType.Date);
					command.Fields.Add("LZP_REGUSER", LZP_REGUSER, ItemType.String);

					// Executes the INSERT on another freshly created database handle; the
					// duplicate check and this write are separate statements.
					command.Execute(DataBase.Instance.CreateDatabase());
				}
				catch (Exception ex)
				{
					// Any failure from the sequence lookup, the command building or the INSERT is
					// rethrown as a new Exception whose message means error while inserting. The
					// original exception becomes its InnerException, which is where callers find
					// the database error.
					throw new Exception("Erro ao inserir", ex);
				}
			}
			else
			{
				// Thrown outside the try, so it is not wrapped. Its message says that an active
				// value already exists for this line in this zone section on this date.
				throw new Exception("Nesta seção por zona já existe um valor ativo nesta data para esta linha");
			}
		}

		/// <summary>
		/// Maps a value to text for the write methods, which only test whether the result equals
		/// NULL. A decimal 0 or -1 and an empty string give NULL, and any other decimal or string
		/// gives its ToString text. Every other type, such as DateTime or int, gives an empty
		/// string, which callers treat as a present value. A null argument throws
		/// NullReferenceException at GetType. Example: 12.50m gives 12.50 and -1m gives NULL. A
		/// string whose content is NULL also returns NULL, since its ToString is that same text.
		/// </summary>
		public string MethodIsNull(object value)
		{
			// Starts empty, so a type that is neither decimal nor string falls through both
			// branches and returns an empty string.
			string lRtr = string.Empty;
			// Type.GetType("System.Decimal") resolves to the same Type as typeof(decimal), so this
			// is an exact runtime type test; a boxed int or double does not enter this branch.
			if (value.GetType() == Type.GetType("System.Decimal"))
			{
				// The comparison is numeric, so 0, 0.0 and 0.00 all count as no value, as does -1
				// written with trailing zeros.
				if (((decimal)value == 0) || ((decimal)value == -1))
				{
					lRtr = "NULL";
				}
				else
				{
					// Any other decimal returns its ToString text in the current culture. Callers
					// only compare the result with NULL, so the exact format does not matter to
					// them.
					lRtr = value.ToString();
				}
			}
			else if (value.GetType() == Type.GetType("System.String"))
			{
				// Both comparisons test for the empty string, so a string of spaces is not empty
				// and is returned as it stands.
				if (((string)value == "") || ((string)value == string.Empty))
				{
					lRtr = "NULL";
				}
				else
				{
					lRtr = value.ToString();
				}
			}

			return lRtr;

		}

		/// <summary>
		/// Método usado para a alteração de registros de LineZonePrices.
		/// </summary>
		public void Update()
		{
			// The whole body, including the APP_ID split, sits inside the try. A failing Substring
			// or a database error therefore surfaces as an Exception whose message means error
			// while inserting, with the cause as InnerException.
			try
			{
				decimal subVal;
				// Same split as in Add: a composite such as 1200345 becomes ISS_ID 12 and APP_ID
				// 345 when PadLeftAppID yields 01200345, while -1 and 0 clear both ids. Update
				// runs no duplicate check first.
				if (_APP_ID.ToString() != "-1" && _APP_ID.ToString() != "0")
				{
					subVal = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(3, 5));
					ISS_ID = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
					APP_ID = subVal;
				}
				else
				{
					ISS_ID = 0;
					APP_ID = 0;
				}

				// Add leaves empty columns out, but here every non-key column appears in the SET
				// list, so Update always rewrites the whole row apart from its key.
				var command = new UpdateCommand("LINEZONEPRICES");

				// A value that MethodIsNull reports as NULL is sent as DBNull.Value, so 0 and -1
				// clear the stored column. A row loaded with a real zero in such a column is
				// therefore saved back with NULL there.
				if (MethodIsNull(ISS_ID) != "NULL") command.Fields.Add("ISS_ID", ISS_ID, ItemType.Number); else command.Fields.Add("ISS_ID", DBNull.Value);
				if (MethodIsNull(APP_ID) != "NULL") command.Fields.Add("APP_ID", APP_ID, ItemType.Number); else command.Fields.Add("APP_ID", DBNull.Value);
				// Sections follow the same rule, in IDA, VOLTA, EMTUID order for each of the
				// thirty sections.
				if (MethodIsNull(LZP_SCT1_IDA) != "NULL") command.Fields.Add("LZP_SCT1_IDA", LZP_SCT1_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT1_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT1_VOLTA) != "NULL") command.Fields.Add("LZP_SCT1_VOLTA", LZP_SCT1_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT1_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT1_EMTUID) != "NULL") command.Fields.Add("LZP_SCT1_EMTUID", LZP_SCT1_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT1_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT2_IDA) != "NULL") command.Fields.Add("LZP_SCT2_IDA", LZP_SCT2_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT2_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT2_VOLTA) != "NULL") command.Fields.Add("LZP_SCT2_VOLTA", LZP_SCT2_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT2_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT2_EMTUID) != "NULL") command.Fields.Add("LZP_SCT2_EMTUID", LZP_SCT2_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT2_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT3_IDA) != "NULL") command.Fields.Add("LZP_SCT3_IDA", LZP_SCT3_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT3_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT3_VOLTA) != "NULL") command.Fields.Add("LZP_SCT3_VOLTA", LZP_SCT3_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT3_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT3_EMTUID) != "NULL") command.Fields.Add("LZP_SCT3_EMTUID", LZP_SCT3_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT3_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT4_IDA) != "NULL") command.Fields.Add("LZP_SCT4_IDA", LZP_SCT4_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT4_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT4_VOLTA) != "NULL") command.Fields.Add("LZP_SCT4_VOLTA", LZP_SCT4_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT4_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT4_EMTUID) != "NULL") command.Fields.Add("LZP_SCT4_EMTUID", LZP_SCT4_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT4_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT5_IDA) != "NULL") command.Fields.Add("LZP_SCT5_IDA", LZP_SCT5_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT5_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT5_VOLTA) != "NULL") command.Fields.Add("LZP_SCT5_VOLTA", LZP_SCT5_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT5_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT5_EMTUID) != "NULL") command.Fields.Add("LZP_SCT5_EMTUID", LZP_SCT5_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT5_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT6_IDA) != "NULL") command.Fields.Add("LZP_SCT6_IDA", LZP_SCT6_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT6_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT6_VOLTA) != "NULL") command.Fields.Add("LZP_SCT6_VOLTA", LZP_SCT6_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT6_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT6_EMTUID) != "NULL") command.Fields.Add("LZP_SCT6_EMTUID", LZP_SCT6_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT6_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT7_IDA) != "NULL") command.Fields.Add("LZP_SCT7_IDA", LZP_SCT7_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT7_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT7_VOLTA) != "NULL") command.Fields.Add("LZP_SCT7_VOLTA", LZP_SCT7_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT7_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT7_EMTUID) != "NULL") command.Fields.Add("LZP_SCT7_EMTUID", LZP_SCT7_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT7_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT8_IDA) != "NULL") command.Fields.Add("LZP_SCT8_IDA", LZP_SCT8_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT8_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT8_VOLTA) != "NULL") command.Fields.Add("LZP_SCT8_VOLTA", LZP_SCT8_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT8_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT8_EMTUID) != "NULL") command.Fields.Add("LZP_SCT8_EMTUID", LZP_SCT8_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT8_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT9_IDA) != "NULL") command.Fields.Add("LZP_SCT9_IDA", LZP_SCT9_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT9_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT9_VOLTA) != "NULL") command.Fields.Add("LZP_SCT9_VOLTA", LZP_SCT9_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT9_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT9_EMTUID) != "NULL") command.Fields.Add("LZP_SCT9_EMTUID", LZP_SCT9_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT9_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT10_IDA) != "NULL") command.Fields.Add("LZP_SCT10_IDA", LZP_SCT10_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT10_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT10_VOLTA) != "NULL") command.Fields.Add("LZP_SCT10_VOLTA", LZP_SCT10_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT10_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT10_EMTUID) != "NULL") command.Fields.Add("LZP_SCT10_EMTUID", LZP_SCT10_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT10_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT11_IDA) != "NULL") command.Fields.Add("LZP_SCT11_IDA", LZP_SCT11_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT11_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT11_VOLTA) != "NULL") command.Fields.Add("LZP_SCT11_VOLTA", LZP_SCT11_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT11_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT11_EMTUID) != "NULL") command.Fields.Add("LZP_SCT11_EMTUID", LZP_SCT11_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT11_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT12_IDA) != "NULL") command.Fields.Add("LZP_SCT12_IDA", LZP_SCT12_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT12_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT12_VOLTA) != "NULL") command.Fields.Add("LZP_SCT12_VOLTA", LZP_SCT12_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT12_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT12_EMTUID) != "NULL") command.Fields.Add("LZP_SCT12_EMTUID", LZP_SCT12_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT12_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT13_IDA) != "NULL") command.Fields.Add("LZP_SCT13_IDA", LZP_SCT13_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT13_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT13_VOLTA) != "NULL") command.Fields.Add("LZP_SCT13_VOLTA", LZP_SCT13_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT13_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT13_EMTUID) != "NULL") command.Fields.Add("LZP_SCT13_EMTUID", LZP_SCT13_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT13_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT14_IDA) != "NULL") command.Fields.Add("LZP_SCT14_IDA", LZP_SCT14_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT14_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT14_VOLTA) != "NULL") command.Fields.Add("LZP_SCT14_VOLTA", LZP_SCT14_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT14_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT14_EMTUID) != "NULL") command.Fields.Add("LZP_SCT14_EMTUID", LZP_SCT14_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT14_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT15_IDA) != "NULL") command.Fields.Add("LZP_SCT15_IDA", LZP_SCT15_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT15_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT15_VOLTA) != "NULL") command.Fields.Add("LZP_SCT15_VOLTA", LZP_SCT15_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT15_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT15_EMTUID) != "NULL") command.Fields.Add("LZP_SCT15_EMTUID", LZP_SCT15_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT15_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT16_IDA) != "NULL") command.Fields.Add("LZP_SCT16_IDA", LZP_SCT16_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT16_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT16_VOLTA) != "NULL") command.Fields.Add("LZP_SCT16_VOLTA", LZP_SCT16_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT16_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT16_EMTUID) != "NULL") command.Fields.Add("LZP_SCT16_EMTUID", LZP_SCT16_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT16_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT17_IDA) != "NULL") command.Fields.Add("LZP_SCT17_IDA", LZP_SCT17_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT17_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT17_VOLTA) != "NULL") command.Fields.Add("LZP_SCT17_VOLTA", LZP_SCT17_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT17_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT17_EMTUID) != "NULL") command.Fields.Add("LZP_SCT17_EMTUID", LZP_SCT17_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT17_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT18_IDA) != "NULL") command.Fields.Add("LZP_SCT18_IDA", LZP_SCT18_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT18_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT18_VOLTA) != "NULL") command.Fields.Add("LZP_SCT18_VOLTA", LZP_SCT18_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT18_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT18_EMTUID) != "NULL") command.Fields.Add("LZP_SCT18_EMTUID", LZP_SCT18_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT18_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT19_IDA) != "NULL") command.Fields.Add("LZP_SCT19_IDA", LZP_SCT19_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT19_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT19_VOLTA) != "NULL") command.Fields.Add("LZP_SCT19_VOLTA", LZP_SCT19_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT19_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT19_EMTUID) != "NULL") command.Fields.Add("LZP_SCT19_EMTUID", LZP_SCT19_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT19_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT20_IDA) != "NULL") command.Fields.Add("LZP_SCT20_IDA", LZP_SCT20_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT20_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT20_VOLTA) != "NULL") command.Fields.Add("LZP_SCT20_VOLTA", LZP_SCT20_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT20_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT20_EMTUID) != "NULL") command.Fields.Add("LZP_SCT20_EMTUID", LZP_SCT20_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT20_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT21_IDA) != "NULL") command.Fields.Add("LZP_SCT21_IDA", LZP_SCT21_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT21_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT21_VOLTA) != "NULL") command.Fields.Add("LZP_SCT21_VOLTA", LZP_SCT21_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT21_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT21_EMTUID) != "NULL") command.Fields.Add("LZP_SCT21_EMTUID", LZP_SCT21_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT21_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT22_IDA) != "NULL") command.Fields.Add("LZP_SCT22_IDA", LZP_SCT22_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT22_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT22_VOLTA) != "NULL") command.Fields.Add("LZP_SCT22_VOLTA", LZP_SCT22_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT22_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT22_EMTUID) != "NULL") command.Fields.Add("LZP_SCT22_EMTUID", LZP_SCT22_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT22_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT23_IDA) != "NULL") command.Fields.Add("LZP_SCT23_IDA", LZP_SCT23_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT23_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT23_VOLTA) != "NULL") command.Fields.Add("LZP_SCT23_VOLTA", LZP_SCT23_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT23_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT23_EMTUID) != "NULL") command.Fields.Add("LZP_SCT23_EMTUID", LZP_SCT23_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT23_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT24_IDA) != "NULL") command.Fields.Add("LZP_SCT24_IDA", LZP_SCT24_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT24_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT24_VOLTA) != "NULL") command.Fields.Add("LZP_SCT24_VOLTA", LZP_SCT24_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT24_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT24_EMTUID) != "NULL") command.Fields.Add("LZP_SCT24_EMTUID", LZP_SCT24_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT24_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT25_IDA) != "NULL") command.Fields.Add("LZP_SCT25_IDA", LZP_SCT25_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT25_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT25_VOLTA) != "NULL") command.Fields.Add("LZP_SCT25_VOLTA", LZP_SCT25_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT25_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT25_EMTUID) != "NULL") command.Fields.Add("LZP_SCT25_EMTUID", LZP_SCT25_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT25_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT26_IDA) != "NULL") command.Fields.Add("LZP_SCT26_IDA", LZP_SCT26_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT26_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT26_VOLTA) != "NULL") command.Fields.Add("LZP_SCT26_VOLTA", LZP_SCT26_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT26_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT26_EMTUID) != "NULL") command.Fields.Add("LZP_SCT26_EMTUID", LZP_SCT26_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT26_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT27_IDA) != "NULL") command.Fields.Add("LZP_SCT27_IDA", LZP_SCT27_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT27_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT27_VOLTA) != "NULL") command.Fields.Add("LZP_SCT27_VOLTA", LZP_SCT27_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT27_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT27_EMTUID) != "NULL") command.Fields.Add("LZP_SCT27_EMTUID", LZP_SCT27_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT27_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT28_IDA) != "NULL") command.Fields.Add("LZP_SCT28_IDA", LZP_SCT28_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT28_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT28_VOLTA) != "NULL") command.Fields.Add("LZP_SCT28_VOLTA", LZP_SCT28_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT28_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT28_EMTUID) != "NULL") command.Fields.Add("LZP_SCT28_EMTUID", LZP_SCT28_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT28_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT29_IDA) != "NULL") command.Fields.Add("LZP_SCT29_IDA", LZP_SCT29_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT29_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT29_VOLTA) != "NULL") command.Fields.Add("LZP_SCT29_VOLTA", LZP_SCT29_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT29_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT29_EMTUID) != "NULL") command.Fields.Add("LZP_SCT29_EMTUID", LZP_SCT29_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT29_EMTUID", DBNull.Value);
				if (MethodIsNull(LZP_SCT30_IDA) != "NULL") command.Fields.Add("LZP_SCT30_IDA", LZP_SCT30_IDA, ItemType.Number); else command.Fields.Add("LZP_SCT30_IDA", DBNull.Value);
				if (MethodIsNull(LZP_SCT30_VOLTA) != "NULL") command.Fields.Add("LZP_SCT30_VOLTA", LZP_SCT30_VOLTA, ItemType.Number); else command.Fields.Add("LZP_SCT30_VOLTA", DBNull.Value);
				if (MethodIsNull(LZP_SCT30_EMTUID) != "NULL") command.Fields.Add("LZP_SCT30_EMTUID", LZP_SCT30_EMTUID, ItemType.Number); else command.Fields.Add("LZP_SCT30_EMTUID", DBNull.Value);
				// Status, registration date and user are always written from the properties, so
				// whatever they hold now replaces the stored values.
				command.Fields.Add("LZP_STATUS", LZP_STATUS, ItemType.String);
				command.Fields.Add("LZP_REGDATE", LZP_REGDATE, ItemType.Date);
				command.Fields.Add("LZP_REGUSER", LZP_REGUSER, ItemType.String);

				// The row is addressed by all four key columns, none of which is in the SET list,
				// so Update never changes a key. When no row matches, the statement changes no
				// row.
				command.Condition = "LD_ID = >>LD_ID AND LZP_DATE = >>LZP_DATE AND LZP_SECTION = >>LZP_SECTION AND LZP_SEQNBR = >>LZP_SEQNBR";

				// The key values bound here are the properties' current ones. LZP_SEQNBR must
				// already hold the number the row carries in the table, for example the value Add
				// left in it after inserting.
				command.Conditions.Add("LD_ID", LD_ID, ItemType.Number);
				command.Conditions.Add("LZP_DATE", LZP_DATE, ItemType.Date);
				command.Conditions.Add("LZP_SECTION", LZP_SECTION, ItemType.Number);
				command.Conditions.Add("LZP_SEQNBR", LZP_SEQNBR, ItemType.Number);

				// Executes the UPDATE on a freshly created database handle.
				command.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (Exception alterEx)
			{
				// Wraps the cause in a new Exception with the same message Add uses, so the
				// message alone does not tell an insert failure from an update failure.
				throw new Exception("Erro ao inserir", alterEx);
			}
		}

		#endregion

		#region PROPERTIES

		/// <summary>
		/// First of the four key columns. Update's WHERE clause, Add's duplicate check and Add's
		/// sequence lookup all use it. DefaultValue carries the text PARENT.
		/// </summary>
		[PropertyDetails("Linha", Attributes.VarType.Decimal)]
		[HiddenDataGrid(true)]
		[DefaultValue("PARENT")]
		[PrimaryKey]
		[Hidden(true, true, true)]
		public decimal LD_ID
		{
			get
			{
				return _LD_ID;
			}
			set
			{
				_LD_ID = value;
			}
		}

		/// <summary>
		/// Key date. Add binds it as ItemType.Date both in the duplicate check and in the INSERT,
		/// and Update matches on it, so the value set here identifies the row.
		/// </summary>
		[PrimaryKey]
		[PropertyDetails("Data", Attributes.VarType.DateTime, -1,InterfaceType.Date)]
		[Hidden(true, true, false)]
		public DateTime LZP_DATE
		{
			get
			{
				return _LZP_DATE;
			}
			set
			{
				_LZP_DATE = value;
			}
		}

		/// <summary>
		/// Key section number. The lookup queries sort by it, and Add's duplicate check includes
		/// it, so rows that differ only in section do not block each other.
		/// </summary>
		[PrimaryKey]
		[PropertyDetails("Orig. Seção", Attributes.VarType.Decimal)]
		
		[Hidden(true, false, false)]
		public decimal LZP_SECTION
		{
			get
			{
				return _LZP_SECTION;
			}
			set
			{
				_LZP_SECTION = value;
			}
		}

		/// <summary>
		/// Key sequence number. Add overwrites it with the value from DataBase.Max.NextValue before
		/// inserting, so a value set by the caller matters only to Update.
		/// </summary>
		[PrimaryKey]
		[PropertyDetails("Sequencial", Attributes.VarType.Decimal)]
		[Hidden(true, true, true)]
		public decimal LZP_SEQNBR
		{
			get
			{
				return _LZP_SEQNBR;
			}
			set
			{
				_LZP_SEQNBR = value;
			}
		}

		/// <summary>
		/// Issuer id. Its getter returns the stored value, while the setter holds the logic that
		/// ties this value to _APP_ID.
		/// </summary>
		[PropertyDetails("Emissor", Attributes.VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.IssuerCollection", "ISS_DESCSHORT", "ISS_ID")]
		[HiddenDataGrid(true)]
		[Hidden(true, true, true)]
		public decimal ISS_ID
		{
			get
			{
				return _ISS_ID;
			}
			// When _APP_ID prints with seven or more characters, the argument is ignored and the
			// issuer is taken from the first three characters of PadLeftAppID's text; shorter
			// values store the argument. With the composite layout of the lookup SELECTs, ISS_ID
			// 10 to 99 yields seven digits and 100 to 999 yields eight. ISS_ID 1 to 9 yields only
			// six (1 and 345 give 00100345, read as 100345), so that case keeps the argument. The
			// length counts every printed character, including a minus sign or decimal point.
			set
			{
				// Example: with _APP_ID 1200345, which has seven characters, and PadLeftAppID
				// giving 01200345, setting ISS_ID to 99 stores 12.
				if (_APP_ID.ToString().Length == 7)
				{
					_ISS_ID = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
				}
				else if (_APP_ID.ToString().Length > 7)
				{
					// Eight or more characters take the same extraction as seven. For 34500012
					// (ISS_ID 345 with APP_ID 12), the first three characters give 345 if
					// PadLeftAppID leaves that text unchanged.
					_ISS_ID = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
				}
				else
				{
					// Values of six characters or fewer, including 0 and -1, store the argument as
					// given.
					_ISS_ID = value;
				}
			}
		}

		/// <summary>
		/// Plain storage: the composite and split forms both pass through unchanged. Setting APP_ID
		/// does not update ISS_ID; only the next assignment to ISS_ID reads it.
		/// </summary>
		[PropertyDetails("Aplicação", Attributes.VarType.Decimal, 30, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ApplicationXIssCollection", "APP_NAMES", "APP_ID_ORIG", true, "Selecione")]
		[UniLine]
		public decimal APP_ID
		{
			get
			{
				return _APP_ID;
			}
			set
			{
				_APP_ID = value;
			}
		}

		/// <summary>
		/// Section values such as this one are plain storage, and 0 or -1 means no value when Add
		/// and Update write them.
		/// </summary>
		[PropertyDetails("Seção01 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT1_IDA
		{
			get
			{
				return _LZP_SCT1_IDA;
			}
			set
			{
				_LZP_SCT1_IDA = value;
			}
		}

		[PropertyDetails("Seção01 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT1_VOLTA
		{
			get
			{
				return _LZP_SCT1_VOLTA;
			}
			set
			{
				_LZP_SCT1_VOLTA = value;
			}
		}

		/// <summary>
		/// Section EMTUID codes are plain decimals. Like the section values, a 0 or -1 is omitted
		/// on insert and written as NULL on update.
		/// </summary>
		[PropertyDetails("Seção01 EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT1_EMTUID
		{
			get
			{
				return _LZP_SCT1_EMTUID;
			}
			set
			{
				_LZP_SCT1_EMTUID = value;
			}
		}

		/// <summary>
		/// Sections 2 onward repeat the section 1 pattern of IDA, VOLTA and EMTUID properties with
		/// plain getters and setters.
		/// </summary>
		[PropertyDetails("Seção02 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT2_IDA
		{
			get
			{
				return _LZP_SCT2_IDA;
			}
			set
			{
				_LZP_SCT2_IDA = value;
			}
		}

		[PropertyDetails("Seção02 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT2_VOLTA
		{
			get
			{
				return _LZP_SCT2_VOLTA;
			}
			set
			{
				_LZP_SCT2_VOLTA = value;
			}
		}

		[PropertyDetails("Seção02 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT2_EMTUID
		{
			get
			{
				return _LZP_SCT2_EMTUID;
			}
			set
			{
				_LZP_SCT2_EMTUID = value;
			}
		}

		[PropertyDetails("Seção03 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT3_IDA
		{
			get
			{
				return _LZP_SCT3_IDA;
			}
			set
			{
				_LZP_SCT3_IDA = value;
			}
		}

		[PropertyDetails("Seção03 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT3_VOLTA
		{
			get
			{
				return _LZP_SCT3_VOLTA;
			}
			set
			{
				_LZP_SCT3_VOLTA = value;
			}
		}

		[PropertyDetails("Seção03 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT3_EMTUID
		{
			get
			{
				return _LZP_SCT3_EMTUID;
			}
			set
			{
				_LZP_SCT3_EMTUID = value;
			}
		}

		[PropertyDetails("Seção04 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT4_IDA
		{
			get
			{
				return _LZP_SCT4_IDA;
			}
			set
			{
				_LZP_SCT4_IDA = value;
			}
		}

		[PropertyDetails("Seção04 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT4_VOLTA
		{
			get
			{
				return _LZP_SCT4_VOLTA;
			}
			set
			{
				_LZP_SCT4_VOLTA = value;
			}
		}

		[PropertyDetails("Seção04 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT4_EMTUID
		{
			get
			{
				return _LZP_SCT4_EMTUID;
			}
			set
			{
				_LZP_SCT4_EMTUID = value;
			}
		}

		[PropertyDetails("Seção05 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT5_IDA
		{
			get
			{
				return _LZP_SCT5_IDA;
			}
			set
			{
				_LZP_SCT5_IDA = value;
			}
		}

		[PropertyDetails("Seção05 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT5_VOLTA
		{
			get
			{
				return _LZP_SCT5_VOLTA;
			}
			set
			{
				_LZP_SCT5_VOLTA = value;
			}
		}

		[PropertyDetails("Seção05 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT5_EMTUID
		{
			get
			{
				return _LZP_SCT5_EMTUID;
			}
			set
			{
				_LZP_SCT5_EMTUID = value;
			}
		}

		[PropertyDetails("Seção06 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT6_IDA
		{
			get
			{
				return _LZP_SCT6_IDA;
			}
			set
			{
				_LZP_SCT6_IDA = value;
			}
		}

		[PropertyDetails("Seção06 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT6_VOLTA
		{
			get
			{
				return _LZP_SCT6_VOLTA;
			}
			set
			{
				_LZP_SCT6_VOLTA = value;
			}
		}

		[PropertyDetails("Seção06 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT6_EMTUID
		{
			get
			{
				return _LZP_SCT6_EMTUID;
			}
			set
			{
				_LZP_SCT6_EMTUID = value;
			}
		}

		[PropertyDetails("Seção07 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT7_IDA
		{
			get
			{
				return _LZP_SCT7_IDA;
			}
			set
			{
				_LZP_SCT7_IDA = value;
			}
		}

		[PropertyDetails("Seção07 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT7_VOLTA
		{
			get
			{
				return _LZP_SCT7_VOLTA;
			}
			set
			{
				_LZP_SCT7_VOLTA = value;
			}
		}

		[PropertyDetails("Seção07 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT7_EMTUID
		{
			get
			{
				return _LZP_SCT7_EMTUID;
			}
			set
			{
				_LZP_SCT7_EMTUID = value;
			}
		}

		[PropertyDetails("Seção08 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT8_IDA
		{
			get
			{
				return _LZP_SCT8_IDA;
			}
			set
			{
				_LZP_SCT8_IDA = value;
			}
		}

		[PropertyDetails("Seção08 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT8_VOLTA
		{
			get
			{
				return _LZP_SCT8_VOLTA;
			}
			set
			{
				_LZP_SCT8_VOLTA = value;
			}
		}

		[PropertyDetails("Seção08 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT8_EMTUID
		{
			get
			{
				return _LZP_SCT8_EMTUID;
			}
			set
			{
				_LZP_SCT8_EMTUID = value;
			}
		}

		[PropertyDetails("Seção09 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT9_IDA
		{
			get
			{
				return _LZP_SCT9_IDA;
			}
			set
			{
				_LZP_SCT9_IDA = value;
			}
		}

		[PropertyDetails("Seção09 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT9_VOLTA
		{
			get
			{
				return _LZP_SCT9_VOLTA;
			}
			set
			{
				_LZP_SCT9_VOLTA = value;
			}
		}

		[PropertyDetails("Seção09 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT9_EMTUID
		{
			get
			{
				return _LZP_SCT9_EMTUID;
			}
			set
			{
				_LZP_SCT9_EMTUID = value;
			}
		}

		[PropertyDetails("Seção10 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT10_IDA
		{
			get
			{
				return _LZP_SCT10_IDA;
			}
			set
			{
				_LZP_SCT10_IDA = value;
			}
		}

		[PropertyDetails("Seção10 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT10_VOLTA
		{
			get
			{
				return _LZP_SCT10_VOLTA;
			}
			set
			{
				_LZP_SCT10_VOLTA = value;
			}
		}

		[PropertyDetails("Seção10 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT10_EMTUID
		{
			get
			{
				return _LZP_SCT10_EMTUID;
			}
			set
			{
				_LZP_SCT10_EMTUID = value;
			}
		}

		[PropertyDetails("Seção11 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT11_IDA
		{
			get
			{
				return _LZP_SCT11_IDA;
			}
			set
			{
				_LZP_SCT11_IDA = value;
			}
		}

		[PropertyDetails("Seção11 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT11_VOLTA
		{
			get
			{
				return _LZP_SCT11_VOLTA;
			}
			set
			{
				_LZP_SCT11_VOLTA = value;
			}
		}

		[PropertyDetails("Seção11 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT11_EMTUID
		{
			get
			{
				return _LZP_SCT11_EMTUID;
			}
			set
			{
				_LZP_SCT11_EMTUID = value;
			}
		}

		[PropertyDetails("Seção12 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT12_IDA
		{
			get
			{
				return _LZP_SCT12_IDA;
			}
			set
			{
				_LZP_SCT12_IDA = value;
			}
		}

		[PropertyDetails("Seção12 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT12_VOLTA
		{
			get
			{
				return _LZP_SCT12_VOLTA;
			}
			set
			{
				_LZP_SCT12_VOLTA = value;
			}
		}

		[PropertyDetails("Seção12 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT12_EMTUID
		{
			get
			{
				return _LZP_SCT12_EMTUID;
			}
			set
			{
				_LZP_SCT12_EMTUID = value;
			}
		}

		[PropertyDetails("Seção13 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT13_IDA
		{
			get
			{
				return _LZP_SCT13_IDA;
			}
			set
			{
				_LZP_SCT13_IDA = value;
			}
		}

		[PropertyDetails("Seção13 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT13_VOLTA
		{
			get
			{
				return _LZP_SCT13_VOLTA;
			}
			set
			{
				_LZP_SCT13_VOLTA = value;
			}
		}

		[PropertyDetails("Seção13 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT13_EMTUID
		{
			get
			{
				return _LZP_SCT13_EMTUID;
			}
			set
			{
				_LZP_SCT13_EMTUID = value;
			}
		}

		[PropertyDetails("Seção14 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT14_IDA
		{
			get
			{
				return _LZP_SCT14_IDA;
			}
			set
			{
				_LZP_SCT14_IDA = value;
			}
		}

		[PropertyDetails("Seção14 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT14_VOLTA
		{
			get
			{
				return _LZP_SCT14_VOLTA;
			}
			set
			{
				_LZP_SCT14_VOLTA = value;
			}
		}

		[PropertyDetails("Seção14 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT14_EMTUID
		{
			get
			{
				return _LZP_SCT14_EMTUID;
			}
			set
			{
				_LZP_SCT14_EMTUID = value;
			}
		}

		[PropertyDetails("Seção15 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT15_IDA
		{
			get
			{
				return _LZP_SCT15_IDA;
			}
			set
			{
				_LZP_SCT15_IDA = value;
			}
		}

		[PropertyDetails("Seção15 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT15_VOLTA
		{
			get
			{
				return _LZP_SCT15_VOLTA;
			}
			set
			{
				_LZP_SCT15_VOLTA = value;
			}
		}

		[PropertyDetails("Seção15 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT15_EMTUID
		{
			get
			{
				return _LZP_SCT15_EMTUID;
			}
			set
			{
				_LZP_SCT15_EMTUID = value;
			}
		}

		[PropertyDetails("Seção16 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT16_IDA
		{
			get
			{
				return _LZP_SCT16_IDA;
			}
			set
			{
				_LZP_SCT16_IDA = value;
			}
		}

		[PropertyDetails("Seção16 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT16_VOLTA
		{
			get
			{
				return _LZP_SCT16_VOLTA;
			}
			set
			{
				_LZP_SCT16_VOLTA = value;
			}
		}

		[PropertyDetails("Seção16 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT16_EMTUID
		{
			get
			{
				return _LZP_SCT16_EMTUID;
			}
			set
			{
				_LZP_SCT16_EMTUID = value;
			}
		}

		[PropertyDetails("Seção17 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT17_IDA
		{
			get
			{
				return _LZP_SCT17_IDA;
			}
			set
			{
				_LZP_SCT17_IDA = value;
			}
		}

		[PropertyDetails("Seção17 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT17_VOLTA
		{
			get
			{
				return _LZP_SCT17_VOLTA;
			}
			set
			{
				_LZP_SCT17_VOLTA = value;
			}
		}

		[PropertyDetails("Seção17 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT17_EMTUID
		{
			get
			{
				return _LZP_SCT17_EMTUID;
			}
			set
			{
				_LZP_SCT17_EMTUID = value;
			}
		}

		[PropertyDetails("Seção18 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT18_IDA
		{
			get
			{
				return _LZP_SCT18_IDA;
			}
			set
			{
				_LZP_SCT18_IDA = value;
			}
		}

		[PropertyDetails("Seção18 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT18_VOLTA
		{
			get
			{
				return _LZP_SCT18_VOLTA;
			}
			set
			{
				_LZP_SCT18_VOLTA = value;
			}
		}

		[PropertyDetails("Seção18 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT18_EMTUID
		{
			get
			{
				return _LZP_SCT18_EMTUID;
			}
			set
			{
				_LZP_SCT18_EMTUID = value;
			}
		}

		[PropertyDetails("Seção19 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT19_IDA
		{
			get
			{
				return _LZP_SCT19_IDA;
			}
			set
			{
				_LZP_SCT19_IDA = value;
			}
		}

		[PropertyDetails("Seção19 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT19_VOLTA
		{
			get
			{
				return _LZP_SCT19_VOLTA;
			}
			set
			{
				_LZP_SCT19_VOLTA = value;
			}
		}

		[PropertyDetails("Seção19 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT19_EMTUID
		{
			get
			{
				return _LZP_SCT19_EMTUID;
			}
			set
			{
				_LZP_SCT19_EMTUID = value;
			}
		}

		[PropertyDetails("Seção20 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT20_IDA
		{
			get
			{
				return _LZP_SCT20_IDA;
			}
			set
			{
				_LZP_SCT20_IDA = value;
			}
		}

		[PropertyDetails("Seção20 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT20_VOLTA
		{
			get
			{
				return _LZP_SCT20_VOLTA;
			}
			set
			{
				_LZP_SCT20_VOLTA = value;
			}
		}

		[PropertyDetails("Seção20 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT20_EMTUID
		{
			get
			{
				return _LZP_SCT20_EMTUID;
			}
			set
			{
				_LZP_SCT20_EMTUID = value;
			}
		}

		[PropertyDetails("Seção21 Ida", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT21_IDA
		{
			get
			{
				return _LZP_SCT21_IDA;
			}
			set
			{
				_LZP_SCT21_IDA = value;
			}
		}

		[PropertyDetails("Seção21 Volta", Attributes.VarType.Decimal)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT21_VOLTA
		{
			get
			{
				return _LZP_SCT21_VOLTA;
			}
			set
			{
				_LZP_SCT21_VOLTA = value;
			}
		}

		[PropertyDetails("Seção21 Código EMTU", Attributes.VarType.Currency)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT21_EMTUID
		{
			get
			{
				return _LZP_SCT21_EMTUID;
			}
			set
			{
				_LZP_SCT21_EMTUID = value;
			}
		}

		[PropertyDetails("Seção22 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT22_IDA
		{
			get
			{
				return _LZP_SCT22_IDA;
			}
			set
			{
				_LZP_SCT22_IDA = value;
			}
		}

		[PropertyDetails("Seção22 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT22_VOLTA
		{
			get
			{
				return _LZP_SCT22_VOLTA;
			}
			set
			{
				_LZP_SCT22_VOLTA = value;
			}
		}

		[PropertyDetails("Seção22 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT22_EMTUID
		{
			get
			{
				return _LZP_SCT22_EMTUID;
			}
			set
			{
				_LZP_SCT22_EMTUID = value;
			}
		}

		[PropertyDetails("Seção23 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT23_IDA
		{
			get
			{
				return _LZP_SCT23_IDA;
			}
			set
			{
				_LZP_SCT23_IDA = value;
			}
		}

		[PropertyDetails("Seção23 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT23_VOLTA
		{
			get
			{
				return _LZP_SCT23_VOLTA;
			}
			set
			{
				_LZP_SCT23_VOLTA = value;
			}
		}

		[PropertyDetails("Seção23 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT23_EMTUID
		{
			get
			{
				return _LZP_SCT23_EMTUID;
			}
			set
			{
				_LZP_SCT23_EMTUID = value;
			}
		}

		[PropertyDetails("Seção24 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT24_IDA
		{
			get
			{
				return _LZP_SCT24_IDA;
			}
			set
			{
				_LZP_SCT24_IDA = value;
			}
		}

		[PropertyDetails("Seção24 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT24_VOLTA
		{
			get
			{
				return _LZP_SCT24_VOLTA;
			}
			set
			{
				_LZP_SCT24_VOLTA = value;
			}
		}

		[PropertyDetails("Seção24 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT24_EMTUID
		{
			get
			{
				return _LZP_SCT24_EMTUID;
			}
			set
			{
				_LZP_SCT24_EMTUID = value;
			}
		}

		[PropertyDetails("Seção25 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT25_IDA
		{
			get
			{
				return _LZP_SCT25_IDA;
			}
			set
			{
				_LZP_SCT25_IDA = value;
			}
		}

		[PropertyDetails("Seção25 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT25_VOLTA
		{
			get
			{
				return _LZP_SCT25_VOLTA;
			}
			set
			{
				_LZP_SCT25_VOLTA = value;
			}
		}

		[PropertyDetails("Seção25 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT25_EMTUID
		{
			get
			{
				return _LZP_SCT25_EMTUID;
			}
			set
			{
				_LZP_SCT25_EMTUID = value;
			}
		}

		[PropertyDetails("Seção26 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT26_IDA
		{
			get
			{
				return _LZP_SCT26_IDA;
			}
			set
			{
				_LZP_SCT26_IDA = value;
			}
		}

		[PropertyDetails("Seção26 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT26_VOLTA
		{
			get
			{
				return _LZP_SCT26_VOLTA;
			}
			set
			{
				_LZP_SCT26_VOLTA = value;
			}
		}

		[PropertyDetails("Seção26 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT26_EMTUID
		{
			get
			{
				return _LZP_SCT26_EMTUID;
			}
			set
			{
				_LZP_SCT26_EMTUID = value;
			}
		}

		[PropertyDetails("Seção27 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT27_IDA
		{
			get
			{
				return _LZP_SCT27_IDA;
			}
			set
			{
				_LZP_SCT27_IDA = value;
			}
		}

		[PropertyDetails("Seção27 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT27_VOLTA
		{
			get
			{
				return _LZP_SCT27_VOLTA;
			}
			set
			{
				_LZP_SCT27_VOLTA = value;
			}
		}

		[PropertyDetails("Seção27 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT27_EMTUID
		{
			get
			{
				return _LZP_SCT27_EMTUID;
			}
			set
			{
				_LZP_SCT27_EMTUID = value;
			}
		}

		[PropertyDetails("Seção28 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT28_IDA
		{
			get
			{
				return _LZP_SCT28_IDA;
			}
			set
			{
				_LZP_SCT28_IDA = value;
			}
		}

		[PropertyDetails("Seção28 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT28_VOLTA
		{
			get
			{
				return _LZP_SCT28_VOLTA;
			}
			set
			{
				_LZP_SCT28_VOLTA = value;
			}
		}

		[PropertyDetails("Seção28 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT28_EMTUID
		{
			get
			{
				return _LZP_SCT28_EMTUID;
			}
			set
			{
				_LZP_SCT28_EMTUID = value;
			}
		}

		[PropertyDetails("Seção29 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT29_IDA
		{
			get
			{
				return _LZP_SCT29_IDA;
			}
			set
			{
				_LZP_SCT29_IDA = value;
			}
		}

		[PropertyDetails("Seção29 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT29_VOLTA
		{
			get
			{
				return _LZP_SCT29_VOLTA;
			}
			set
			{
				_LZP_SCT29_VOLTA = value;
			}
		}

		[PropertyDetails("Seção29 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT29_EMTUID
		{
			get
			{
				return _LZP_SCT29_EMTUID;
			}
			set
			{
				_LZP_SCT29_EMTUID = value;
			}
		}

		/// <summary>
		/// Last numbered section. The count of thirty is repeated in the field list, every query,
		/// Build's parameters, the BuildRow array and both write methods, so another section would
		/// have to be added in all of them.
		/// </summary>
		[PropertyDetails("Seção30 Ida", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT30_IDA
		{
			get
			{
				return _LZP_SCT30_IDA;
			}
			set
			{
				_LZP_SCT30_IDA = value;
			}
		}

		[PropertyDetails("Seção30 Volta", Attributes.VarType.Currency)]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT30_VOLTA
		{
			get
			{
				return _LZP_SCT30_VOLTA;
			}
			set
			{
				_LZP_SCT30_VOLTA = value;
			}
		}

		[PropertyDetails("Seção30 Código EMTU", Attributes.VarType.Decimal)]
		[UniLine]
		[HiddenDataGrid(true)]
		public decimal LZP_SCT30_EMTUID
		{
			get
			{
				return _LZP_SCT30_EMTUID;
			}
			set
			{
				_LZP_SCT30_EMTUID = value;
			}
		}

		/// <summary>
		/// Status code, at most one character per its PropertyDetails. It is part of Add's
		/// duplicate check, so two rows for the same line, date, section and application can
		/// coexist when their statuses differ.
		/// </summary>
		[PropertyDetails("Status", Attributes.VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string LZP_STATUS
		{
			get
			{
				return _LZP_STATUS;
			}
			set
			{
				_LZP_STATUS = value;
			}
		}

		/// <summary>
		/// Registration date; DefaultValue carries REGDATE. Every Add and Update writes it as is,
		/// and the parameterless constructor leaves it at DateTime.MinValue.
		/// </summary>
		[PropertyDetails("Data Registro", Attributes.VarType.DateTime, -1,InterfaceType.Date)]
		[DefaultValue("REGDATE")]
		[Hidden(false, true, true)]
		public DateTime LZP_REGDATE
		{
			get
			{
				return _LZP_REGDATE;
			}
			set
			{
				_LZP_REGDATE = value;
			}
		}

		/// <summary>
		/// Registration user, up to 20 characters per its PropertyDetails; DefaultValue carries
		/// REGUSER. A null value is passed to the INSERT or UPDATE unchanged.
		/// </summary>
		[PropertyDetails("Usuário", Attributes.VarType.String, 20)]
		[DefaultValue("REGUSER")]
		[Hidden(false, true, true)]
		public string LZP_REGUSER
		{
			get
			{
				return _LZP_REGUSER;
			}
			set
			{
				_LZP_REGUSER = value;
			}
		}

		#endregion

	}

	#endregion
}
