/*
 * Reads LINEPRICES_TOLL rows into LinepricesToll objects by handing a finished SELECT to the base
 * collection, either paged with a caller's Filter or as one unpaged load. Each constructor asks
 * DataBase.Instance.CreateDatabase() for the database type while its base arguments are built,
 * then picks Oracle SQL (lpad and ||) or the other branch (Replicate, LEN and +). Both branches
 * pad ISS_ID to 3 digits and APP_ID to 5, join them and cast the result to decimal under the name
 * APP_ID. For example, ISS_ID 7 and APP_ID 42 give "007" + "00042" = "00700042", read as 700042.
 */
using System;
using System.Collections;
using System.Data.Common;
using CYREVIA.Mercury.Library.Class;
using System.Data.OracleClient;
using System.Data.SqlClient;
using CYREVIA.Mercury.Library;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Reader for LINEPRICES_TOLL, with one outbound and one return price column per section, 1 to
	/// 30.
	/// </summary>
	[Serializable]
	[Obsolete("Não deve ser utilizada", true)]
	public sealed class LinePricesTollCollection : CollectionBase
	{
		/// <summary>
		/// Passes no row type and no query to the base, so this form reads nothing from
		/// LINEPRICES_TOLL and builds no SQL. Only the two constructors below choose a dialect and
		/// assemble the column list. As with the whole class, the Obsolete attribute with error set
		/// to true makes any compiled call to this constructor fail to build.
		/// </summary>
		public LinePricesTollCollection():base() { }
        /// <summary>
        /// The SQL dialect is chosen by calling DataBase.Instance.CreateDatabase() when the object
        /// is built. Both branches must keep the same column list so that LinepricesToll maps the
        /// same way.
        /// </summary>
        public LinePricesTollCollection(int Page, int NumberofRegs, string Filter) : 
			base(
				typeof(LinepricesToll), 
				NumberofRegs,
				Page,
				DataBase.Instance.CreateDatabase().DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle ? 
						"SELECT LD_ID,LP_DATE,LP_SEQNBR,ISS_ID,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) as APP_ID" +
                        ",LP_SCT1_IDA,LP_SCT1_VOLTA,LP_SCT2_IDA,LP_SCT2_VOLTA,LP_SCT3_IDA,LP_SCT3_VOLTA,LP_SCT4_IDA,LP_SCT4_VOLTA,LP_SCT5_IDA,LP_SCT5_VOLTA,LP_SCT6_IDA,LP_SCT6_VOLTA,LP_SCT7_IDA,LP_SCT7_VOLTA,LP_SCT8_IDA,LP_SCT8_VOLTA,LP_SCT9_IDA,LP_SCT9_VOLTA,LP_SCT10_IDA" +
                        ",LP_SCT10_VOLTA,LP_SCT11_IDA,LP_SCT11_VOLTA,LP_SCT12_IDA,LP_SCT12_VOLTA,LP_SCT13_IDA,LP_SCT13_VOLTA,LP_SCT14_IDA,LP_SCT14_VOLTA,LP_SCT15_IDA,LP_SCT15_VOLTA,LP_SCT16_IDA,LP_SCT16_VOLTA" +
                        ",LP_SCT17_IDA,LP_SCT17_VOLTA,LP_SCT18_IDA,LP_SCT18_VOLTA,LP_SCT19_IDA,LP_SCT19_VOLTA,LP_SCT20_IDA,LP_SCT20_VOLTA,LP_SCT21_IDA,LP_SCT21_VOLTA,LP_SCT22_IDA" +
                        ",LP_SCT22_VOLTA,LP_SCT23_IDA,LP_SCT23_VOLTA,LP_SCT24_IDA,LP_SCT24_VOLTA,LP_SCT25_IDA,LP_SCT25_VOLTA,LP_SCT26_IDA,LP_SCT26_VOLTA,LP_SCT27_IDA,LP_SCT27_VOLTA" +
                        ",LP_SCT28_IDA,LP_SCT28_VOLTA" +
                        ",LP_SCT29_IDA,LP_SCT29_VOLTA" +
                        ",LP_SCT30_IDA,LP_SCT30_VOLTA" +
                        ",LP_STATUS,LP_REGDATE" +
                        ",LP_REGUSER FROM LINEPRICES_TOLL " + Filter + " " :
						"SELECT LD_ID,LP_DATE,LP_SEQNBR,ISS_ID,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID" +
                        ",LP_SCT1_IDA,LP_SCT1_VOLTA,LP_SCT2_IDA,LP_SCT2_VOLTA,LP_SCT3_IDA,LP_SCT3_VOLTA,LP_SCT4_IDA,LP_SCT4_VOLTA,LP_SCT5_IDA,LP_SCT5_VOLTA,LP_SCT6_IDA,LP_SCT6_VOLTA,LP_SCT7_IDA,LP_SCT7_VOLTA,LP_SCT8_IDA,LP_SCT8_VOLTA,LP_SCT9_IDA,LP_SCT9_VOLTA,LP_SCT10_IDA" +
                        ",LP_SCT10_VOLTA,LP_SCT11_IDA,LP_SCT11_VOLTA,LP_SCT12_IDA,LP_SCT12_VOLTA,LP_SCT13_IDA,LP_SCT13_VOLTA,LP_SCT14_IDA,LP_SCT14_VOLTA,LP_SCT15_IDA,LP_SCT15_VOLTA,LP_SCT16_IDA,LP_SCT16_VOLTA" +
                        ",LP_SCT17_IDA,LP_SCT17_VOLTA,LP_SCT18_IDA,LP_SCT18_VOLTA,LP_SCT19_IDA,LP_SCT19_VOLTA,LP_SCT20_IDA,LP_SCT20_VOLTA,LP_SCT21_IDA,LP_SCT21_VOLTA,LP_SCT22_IDA" +
                        ",LP_SCT22_VOLTA,LP_SCT23_IDA,LP_SCT23_VOLTA,LP_SCT24_IDA,LP_SCT24_VOLTA,LP_SCT25_IDA,LP_SCT25_VOLTA,LP_SCT26_IDA,LP_SCT26_VOLTA,LP_SCT27_IDA,LP_SCT27_VOLTA" +
                        ",LP_SCT28_IDA,LP_SCT28_VOLTA" +
                        ",LP_SCT29_IDA,LP_SCT29_VOLTA" +
                        ",LP_SCT30_IDA,LP_SCT30_VOLTA" +
                        ",LP_STATUS,LP_REGDATE" +
                        ",LP_REGUSER FROM LINEPRICES_TOLL " + Filter +	"")
		{}
		/// <summary>
		/// All is ignored. Every row is loaded, with the same dialect switch and composite APP_ID
		/// as the paged form.
		/// </summary>
		public LinePricesTollCollection(bool All):
							base(typeof(LinepricesToll),
							   DataBase.Instance.CreateDatabase().DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle ? 
                               "SELECT LD_ID,LP_DATE,LP_SEQNBR,ISS_ID,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) as APP_ID" +
                               ",LP_SCT1_IDA,LP_SCT1_VOLTA,LP_SCT2_IDA,LP_SCT2_VOLTA,LP_SCT3_IDA,LP_SCT3_VOLTA,LP_SCT4_IDA,LP_SCT4_VOLTA,LP_SCT5_IDA,LP_SCT5_VOLTA,LP_SCT6_IDA,LP_SCT6_VOLTA,LP_SCT7_IDA,LP_SCT7_VOLTA,LP_SCT8_IDA,LP_SCT8_VOLTA,LP_SCT9_IDA,LP_SCT9_VOLTA,LP_SCT10_IDA" +
                               ",LP_SCT10_VOLTA,LP_SCT11_IDA,LP_SCT11_VOLTA,LP_SCT12_IDA,LP_SCT12_VOLTA,LP_SCT13_IDA,LP_SCT13_VOLTA,LP_SCT14_IDA,LP_SCT14_VOLTA,LP_SCT15_IDA,LP_SCT15_VOLTA,LP_SCT16_IDA,LP_SCT16_VOLTA" +
                               ",LP_SCT17_IDA,LP_SCT17_VOLTA,LP_SCT18_IDA,LP_SCT18_VOLTA,LP_SCT19_IDA,LP_SCT19_VOLTA,LP_SCT20_IDA,LP_SCT20_VOLTA,LP_SCT21_IDA,LP_SCT21_VOLTA,LP_SCT22_IDA" +
                               ",LP_SCT22_VOLTA,LP_SCT23_IDA,LP_SCT23_VOLTA,LP_SCT24_IDA,LP_SCT24_VOLTA,LP_SCT25_IDA,LP_SCT25_VOLTA,LP_SCT26_IDA,LP_SCT26_VOLTA,LP_SCT27_IDA,LP_SCT27_VOLTA" +
                               ",LP_SCT28_IDA,LP_SCT28_VOLTA" +
                               ",LP_SCT29_IDA,LP_SCT29_VOLTA" +
                               ",LP_SCT30_IDA,LP_SCT30_VOLTA" +
                               ",LP_STATUS,LP_REGDATE" +
                               ",LP_REGUSER FROM LINEPRICES_TOLL " :
						"SELECT LD_ID,LP_DATE,LP_SEQNBR,ISS_ID,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID" +
                               ",LP_SCT1_IDA,LP_SCT1_VOLTA,LP_SCT2_IDA,LP_SCT2_VOLTA,LP_SCT3_IDA,LP_SCT3_VOLTA,LP_SCT4_IDA,LP_SCT4_VOLTA,LP_SCT5_IDA,LP_SCT5_VOLTA,LP_SCT6_IDA,LP_SCT6_VOLTA,LP_SCT7_IDA,LP_SCT7_VOLTA,LP_SCT8_IDA,LP_SCT8_VOLTA,LP_SCT9_IDA,LP_SCT9_VOLTA,LP_SCT10_IDA" +
                               ",LP_SCT10_VOLTA,LP_SCT11_IDA,LP_SCT11_VOLTA,LP_SCT12_IDA,LP_SCT12_VOLTA,LP_SCT13_IDA,LP_SCT13_VOLTA,LP_SCT14_IDA,LP_SCT14_VOLTA,LP_SCT15_IDA,LP_SCT15_VOLTA,LP_SCT16_IDA,LP_SCT16_VOLTA" +
                               ",LP_SCT17_IDA,LP_SCT17_VOLTA,LP_SCT18_IDA,LP_SCT18_VOLTA,LP_SCT19_IDA,LP_SCT19_VOLTA,LP_SCT20_IDA,LP_SCT20_VOLTA,LP_SCT21_IDA,LP_SCT21_VOLTA,LP_SCT22_IDA" +
                               ",LP_SCT22_VOLTA,LP_SCT23_IDA,LP_SCT23_VOLTA,LP_SCT24_IDA,LP_SCT24_VOLTA,LP_SCT25_IDA,LP_SCT25_VOLTA,LP_SCT26_IDA,LP_SCT26_VOLTA,LP_SCT27_IDA,LP_SCT27_VOLTA" +
                               ",LP_SCT28_IDA,LP_SCT28_VOLTA" +
                               ",LP_SCT29_IDA,LP_SCT29_VOLTA" +
                               ",LP_SCT30_IDA,LP_SCT30_VOLTA" +
                               ",LP_STATUS,LP_REGDATE" +
                               ",LP_REGUSER FROM LINEPRICES_TOLL " )
		{}
	}
}
