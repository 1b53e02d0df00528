/*
 * Reads and writes one LINEPRICES row as a typed object, and separately calls a stored price
 * function. Data comes in through the keyed or line-only constructors or through Build. The
 * constructors pick an Oracle or SQL Server query that returns APP_ID as an
 * issuer-plus-application composite. Build takes values already in hand and turns DBNull into 0.
 * Add and Update split that composite back into ISS_ID and a bare APP_ID with PadLeftApp_id before
 * binding, and pass numeric columns through MethodIsNull so that 0 and -1 are sent as null; Add
 * also checks for a matching row first and takes LP_SEQNBR from the table's next value. The ISS_ID
 * setter reads the current _APP_ID, so the order in which ISS_ID and APP_ID are assigned decides
 * which issuer is kept. GetLinePrices stands apart: it binds Oracle-typed parameters to
 * LIN_GETLINEPRICE and returns the function value or the caught exception in an OperationResult.
 */
namespace CYREVIA.Mercury.Library.Class
{
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.Library.Attributes;
    using CYREVIA.Mercury.Library.Base;
    using CYREVIA.Mercury.Library.Collections;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.OracleClient;
    using ItemType = CYREVIA.Framework.DataBase.ItemType;
    using DataBase = CYREVIA.Mercury.Library.DataBase;

    /// <summary>
    /// Entity for one row of LINEPRICES: a line's fares for up to thirty sections, each with an
    /// outbound (IDA) and a return (VOLTA) price, for one issuer/application, time group and
    /// remuneration fare. The key is LD_ID, LP_DATE and LP_SEQNBR.
    /// </summary>
    [ClassDetails("Preços das Linhas"), Serializable, ParameterSequence("LP_SCT", "LD_SECTIONSQTY", 1, 2)]
    public sealed class Lineprices : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// APP_ID comes back as one number: a 3-digit issuer followed by a 5-digit application. For
        /// example, ISS_ID 12 and APP_ID 345 give "012" || "00345", which casts to 1200345. Add and
        /// Update split it back with PadLeftApp_id, so both parts of this layout must stay in step
        /// with that split.
        /// </summary>
        private const string ORACLE_QUERYCONSTRUCTOR_LD_ID_LP_DATE_LP_SEQNBR = "SELECT LD_ID,LP_DATE,LP_SEQNBR,ISS_ID,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) as APP_ID,LP_SCT1_IDA,LP_SCT1_VOLTA,LP_SCT2_IDA,LP_SCT2_VOLTA,LP_SCT3_IDA,LP_SCT3_VOLTA,LP_SCT4_IDA,LP_SCT4_VOLTA,LP_SCT5_IDA,LP_SCT5_VOLTA,LP_SCT6_IDA,LP_SCT6_VOLTA,LP_SCT7_IDA,LP_SCT7_VOLTA,LP_SCT8_IDA,LP_SCT8_VOLTA,LP_SCT9_IDA,LP_SCT9_VOLTA,LP_SCT10_IDA,LP_SCT10_VOLTA,LP_SCT11_IDA,LP_SCT11_VOLTA,LP_SCT12_IDA,LP_SCT12_VOLTA,LP_SCT13_IDA,LP_SCT13_VOLTA,LP_SCT14_IDA,LP_SCT14_VOLTA,LP_SCT15_IDA,LP_SCT15_VOLTA,LP_SCT16_IDA,LP_SCT16_VOLTA,LP_SCT17_IDA,LP_SCT17_VOLTA,LP_SCT18_IDA,LP_SCT18_VOLTA,LP_SCT19_IDA,LP_SCT19_VOLTA,LP_SCT20_IDA,LP_SCT20_VOLTA,LP_SCT21_IDA,LP_SCT21_VOLTA,LP_SCT22_IDA,LP_SCT22_VOLTA,LP_SCT23_IDA,LP_SCT23_VOLTA,LP_SCT24_IDA,LP_SCT24_VOLTA,LP_SCT25_IDA,LP_SCT25_VOLTA,LP_SCT26_IDA,LP_SCT26_VOLTA,LP_SCT27_IDA,LP_SCT27_VOLTA,LP_SCT28_IDA,LP_SCT28_VOLTA,LP_SCT29_IDA,LP_SCT29_VOLTA,LP_SCT30_IDA,LP_SCT30_VOLTA,LP_STATUS,LP_REGDATE,LP_REGUSER,LITG_ID,LP_REMUNERATIONFLAG,LP_REMUNERATIONFARE FROM LINEPRICES WHERE LD_ID = >>LD_ID AND LP_SEQNBR = >>LP_SEQNBR AND LP_DATE = >>LP_DATE";
        /// <summary>
        /// SQL Server form of the same query. It builds the same 3+5 digit APP_ID with Replicate.
        /// CONVERT style 103 reads LP_DATE as dd/mm/yyyy, so the bound date text must use that
        /// order.
        /// </summary>
        private const string SQL_QUERYCONSTRUCTOR_LD_ID_LP_DATE_LP_SEQNBR = "SELECT LD_ID,LP_DATE,LP_SEQNBR,ISS_ID,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID,LP_SCT1_IDA,LP_SCT1_VOLTA,LP_SCT2_IDA,LP_SCT2_VOLTA,LP_SCT3_IDA,LP_SCT3_VOLTA,LP_SCT4_IDA,LP_SCT4_VOLTA,LP_SCT5_IDA,LP_SCT5_VOLTA,LP_SCT6_IDA,LP_SCT6_VOLTA,LP_SCT7_IDA,LP_SCT7_VOLTA,LP_SCT8_IDA,LP_SCT8_VOLTA,LP_SCT9_IDA,LP_SCT9_VOLTA,LP_SCT10_IDA,LP_SCT10_VOLTA,LP_SCT11_IDA,LP_SCT11_VOLTA,LP_SCT12_IDA,LP_SCT12_VOLTA,LP_SCT13_IDA,LP_SCT13_VOLTA,LP_SCT14_IDA,LP_SCT14_VOLTA,LP_SCT15_IDA,LP_SCT15_VOLTA,LP_SCT16_IDA,LP_SCT16_VOLTA,LP_SCT17_IDA,LP_SCT17_VOLTA,LP_SCT18_IDA,LP_SCT18_VOLTA,LP_SCT19_IDA,LP_SCT19_VOLTA,LP_SCT20_IDA,LP_SCT20_VOLTA,LP_SCT21_IDA,LP_SCT21_VOLTA,LP_SCT22_IDA,LP_SCT22_VOLTA,LP_SCT23_IDA,LP_SCT23_VOLTA,LP_SCT24_IDA,LP_SCT24_VOLTA,LP_SCT25_IDA,LP_SCT25_VOLTA,LP_SCT26_IDA,LP_SCT26_VOLTA,LP_SCT27_IDA,LP_SCT27_VOLTA,LP_SCT28_IDA,LP_SCT28_VOLTA,LP_SCT29_IDA,LP_SCT29_VOLTA,LP_SCT30_IDA,LP_SCT30_VOLTA,LP_STATUS,LP_REGDATE,LP_REGUSER,LITG_ID,LP_REMUNERATIONFLAG,LP_REMUNERATIONFARE FROM LINEPRICES WHERE LD_ID = >>LD_ID AND LP_SEQNBR = >>LP_SEQNBR AND LP_DATE = CONVERT(DATETIME, >>LP_DATE, 103)";
        /// <summary>
        /// Same columns and APP_ID composition as the keyed query, filtered by line only.
        /// </summary>
        private const string ORACLE_QUERYCONSTRUCTOR_LD_ID = "SELECT LD_ID,LP_DATE,LP_SEQNBR,ISS_ID,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) as APP_ID,LP_SCT1_IDA,LP_SCT1_VOLTA,LP_SCT2_IDA,LP_SCT2_VOLTA,LP_SCT3_IDA,LP_SCT3_VOLTA,LP_SCT4_IDA,LP_SCT4_VOLTA,LP_SCT5_IDA,LP_SCT5_VOLTA,LP_SCT6_IDA,LP_SCT6_VOLTA,LP_SCT7_IDA,LP_SCT7_VOLTA,LP_SCT8_IDA,LP_SCT8_VOLTA,LP_SCT9_IDA,LP_SCT9_VOLTA,LP_SCT10_IDA,LP_SCT10_VOLTA,LP_SCT11_IDA,LP_SCT11_VOLTA,LP_SCT12_IDA,LP_SCT12_VOLTA,LP_SCT13_IDA,LP_SCT13_VOLTA,LP_SCT14_IDA,LP_SCT14_VOLTA,LP_SCT15_IDA,LP_SCT15_VOLTA,LP_SCT16_IDA,LP_SCT16_VOLTA,LP_SCT17_IDA,LP_SCT17_VOLTA,LP_SCT18_IDA,LP_SCT18_VOLTA,LP_SCT19_IDA,LP_SCT19_VOLTA,LP_SCT20_IDA,LP_SCT20_VOLTA,LP_SCT21_IDA,LP_SCT21_VOLTA,LP_SCT22_IDA,LP_SCT22_VOLTA,LP_SCT23_IDA,LP_SCT23_VOLTA,LP_SCT24_IDA,LP_SCT24_VOLTA,LP_SCT25_IDA,LP_SCT25_VOLTA,LP_SCT26_IDA,LP_SCT26_VOLTA,LP_SCT27_IDA,LP_SCT27_VOLTA,LP_SCT28_IDA,LP_SCT28_VOLTA,LP_SCT29_IDA,LP_SCT29_VOLTA,LP_SCT30_IDA,LP_SCT30_VOLTA,LP_STATUS,LP_REGDATE,LP_REGUSER,LITG_ID,LP_REMUNERATIONFLAG,LP_REMUNERATIONFARE FROM LINEPRICES WHERE LD_ID = >>LD_ID";
        /// <summary>
        /// SQL Server form of the line-only query, with the same 3+5 digit APP_ID composition.
        /// </summary>
        private const string SQL_QUERYCONSTRUCTOR_LD_ID = "SELECT LD_ID,LP_DATE,LP_SEQNBR,ISS_ID,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID,LP_SCT1_IDA,LP_SCT1_VOLTA,LP_SCT2_IDA,LP_SCT2_VOLTA,LP_SCT3_IDA,LP_SCT3_VOLTA,LP_SCT4_IDA,LP_SCT4_VOLTA,LP_SCT5_IDA,LP_SCT5_VOLTA,LP_SCT6_IDA,LP_SCT6_VOLTA,LP_SCT7_IDA,LP_SCT7_VOLTA,LP_SCT8_IDA,LP_SCT8_VOLTA,LP_SCT9_IDA,LP_SCT9_VOLTA,LP_SCT10_IDA,LP_SCT10_VOLTA,LP_SCT11_IDA,LP_SCT11_VOLTA,LP_SCT12_IDA,LP_SCT12_VOLTA,LP_SCT13_IDA,LP_SCT13_VOLTA,LP_SCT14_IDA,LP_SCT14_VOLTA,LP_SCT15_IDA,LP_SCT15_VOLTA,LP_SCT16_IDA,LP_SCT16_VOLTA,LP_SCT17_IDA,LP_SCT17_VOLTA,LP_SCT18_IDA,LP_SCT18_VOLTA,LP_SCT19_IDA,LP_SCT19_VOLTA,LP_SCT20_IDA,LP_SCT20_VOLTA,LP_SCT21_IDA,LP_SCT21_VOLTA,LP_SCT22_IDA,LP_SCT22_VOLTA,LP_SCT23_IDA,LP_SCT23_VOLTA,LP_SCT24_IDA,LP_SCT24_VOLTA,LP_SCT25_IDA,LP_SCT25_VOLTA,LP_SCT26_IDA,LP_SCT26_VOLTA,LP_SCT27_IDA,LP_SCT27_VOLTA,LP_SCT28_IDA,LP_SCT28_VOLTA,LP_SCT29_IDA,LP_SCT29_VOLTA,LP_SCT30_IDA,LP_SCT30_VOLTA,LP_STATUS,LP_REGDATE,LP_REGUSER,LITG_ID,LP_REMUNERATIONFLAG,LP_REMUNERATIONFARE FROM LINEPRICES WHERE LD_ID = >>LD_ID";
        /// <summary>
        /// The three key fields. LD_ID, LP_DATE and LP_SEQNBR pick one row in the keyed query, the
        /// Update condition and the insert. They are never passed through MethodIsNull, so a value
        /// of 0 is sent as 0 rather than as null.
        /// </summary>
        private decimal _LD_ID;
        /// <summary>
        /// LP_DATE is matched by equality in the keyed query, in Add's duplicate check and in
        /// Update's condition. The value held here must be exactly the stored one for the row to be
        /// found.
        /// </summary>
        private DateTime _LP_DATE;
        /// <summary>
        /// Sequence number within the key. Add overwrites it with the next table value. Update uses
        /// it only in the WHERE condition and never writes it as a field.
        /// </summary>
        private decimal _LP_SEQNBR;
        /// <summary>
        /// Issuer part of the application. After a load it can hold the table's ISS_ID column while
        /// _APP_ID still holds a composite whose leading digits carry the same issuer.
        /// </summary>
        private decimal _ISS_ID;
        /// <summary>
        /// Holds either the composite returned by the queries or, after Add or Update has run on
        /// this instance, the bare application number. Nothing in the field records which of the
        /// two it currently holds.
        /// </summary>
        private decimal _APP_ID;
        /// <summary>
        /// Thirty outbound/return price pairs follow, one pair per section. Build loads each with
        /// the DBNull-to-0 rule, and Add and Update write each through MethodIsNull, so an unset
        /// section and a zero price end up in the same state.
        /// </summary>
        private decimal _LP_SCT1_IDA;
        private decimal _LP_SCT1_VOLTA;
        private decimal _LP_SCT2_IDA;
        private decimal _LP_SCT2_VOLTA;
        private decimal _LP_SCT3_IDA;
        private decimal _LP_SCT3_VOLTA;
        private decimal _LP_SCT4_IDA;
        private decimal _LP_SCT4_VOLTA;
        private decimal _LP_SCT5_IDA;
        private decimal _LP_SCT5_VOLTA;
        private decimal _LP_SCT6_IDA;
        private decimal _LP_SCT6_VOLTA;
        private decimal _LP_SCT7_IDA;
        private decimal _LP_SCT7_VOLTA;
        private decimal _LP_SCT8_IDA;
        private decimal _LP_SCT8_VOLTA;
        private decimal _LP_SCT9_IDA;
        private decimal _LP_SCT9_VOLTA;
        private decimal _LP_SCT10_IDA;
        private decimal _LP_SCT10_VOLTA;
        private decimal _LP_SCT11_IDA;
        private decimal _LP_SCT11_VOLTA;
        private decimal _LP_SCT12_IDA;
        private decimal _LP_SCT12_VOLTA;
        private decimal _LP_SCT13_IDA;
        private decimal _LP_SCT13_VOLTA;
        private decimal _LP_SCT14_IDA;
        private decimal _LP_SCT14_VOLTA;
        private decimal _LP_SCT15_IDA;
        private decimal _LP_SCT15_VOLTA;
        private decimal _LP_SCT16_IDA;
        private decimal _LP_SCT16_VOLTA;
        private decimal _LP_SCT17_IDA;
        private decimal _LP_SCT17_VOLTA;
        private decimal _LP_SCT18_IDA;
        private decimal _LP_SCT18_VOLTA;
        private decimal _LP_SCT19_IDA;
        private decimal _LP_SCT19_VOLTA;
        private decimal _LP_SCT20_IDA;
        private decimal _LP_SCT20_VOLTA;
        private decimal _LP_SCT21_IDA;
        private decimal _LP_SCT21_VOLTA;
        private decimal _LP_SCT22_IDA;
        private decimal _LP_SCT22_VOLTA;
        private decimal _LP_SCT23_IDA;
        private decimal _LP_SCT23_VOLTA;
        private decimal _LP_SCT24_IDA;
        private decimal _LP_SCT24_VOLTA;
        private decimal _LP_SCT25_IDA;
        private decimal _LP_SCT25_VOLTA;
        private decimal _LP_SCT26_IDA;
        private decimal _LP_SCT26_VOLTA;
        private decimal _LP_SCT27_IDA;
        private decimal _LP_SCT27_VOLTA;
        private decimal _LP_SCT28_IDA;
        private decimal _LP_SCT28_VOLTA;
        private decimal _LP_SCT29_IDA;
        private decimal _LP_SCT29_VOLTA;
        private decimal _LP_SCT30_IDA;
        private decimal _LP_SCT30_VOLTA;
        /// <summary>
        /// Time group. Build turns a DBNull column into 0, and the writes turn 0 into null through
        /// MethodIsNull, so 0 stands for "no time group" on both paths.
        /// </summary>
        private decimal _LITG_ID;
        /// <summary>
        /// The remuneration flag and fare keep the same 0-means-none convention as the section
        /// prices and are written through MethodIsNull as well.
        /// </summary>
        private decimal _LP_REMUNERATIONFLAG;
        private decimal _LP_REMUNERATIONFARE;
        /// <summary>
        /// Status and registration user are strings. Build stores them as given, and Add and Update
        /// bind them directly without MethodIsNull, so an empty string is sent as an empty string.
        /// </summary>
        private string _LP_STATUS;
        /// <summary>
        /// Registration date. It is bound directly in Add and Update, so on an instance made with
        /// the parameterless constructor, default(DateTime) is sent unless a caller sets it.
        /// </summary>
        private DateTime _LP_REGDATE;
        private string _LP_REGUSER;
        /// <summary>
        /// Loads one record by its full key. The query text is chosen by database type, because the
        /// composite APP_ID and the date comparison are written differently for each engine.
        /// </summary>
        public Lineprices(decimal pLd_id, DateTime pLp_date, decimal pLp_seqnbr)
        {
            // The engine check and the query use separate CreateDatabase calls. The text chosen
            // here must match the engine that runs it.
            SelectCommand cmd = (DataBase.Instance.CreateDatabase().DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle) ? new SelectCommand(Lineprices.ORACLE_QUERYCONSTRUCTOR_LD_ID_LP_DATE_LP_SEQNBR) : new SelectCommand(Lineprices.SQL_QUERYCONSTRUCTOR_LD_ID_LP_DATE_LP_SEQNBR);
            // Each name added here matches a >> placeholder in the chosen text, and all three
            // placeholders appear in both the Oracle and the SQL Server query. Renaming one side
            // without the other leaves a placeholder without a value.
            cmd.Fields.Add("LD_ID", pLd_id, ItemType.Integer);
            cmd.Fields.Add("LP_SEQNBR", pLp_seqnbr, ItemType.Integer);
            // The date is bound with ItemType.Date for both engines. Only the SQL Server text
            // additionally wraps the bound value in CONVERT.
            cmd.Fields.Add("LP_DATE", pLp_date, ItemType.Date);
            // ReflectRow fills the properties from whatever ReturnDataRow yields for this key.
            var dr = cmd.ReturnDataRow(DataBase.Instance.CreateDatabase());
            // No check is made on dr here. Whatever ReturnDataRow gives when no row matches the
            // key goes straight to ReflectRow, and this constructor sets no property in any other
            // way.
            this.ReflectRow(dr);
        }
        /// <summary>
        /// Loads by line only. If several dates or sequence numbers exist for the line, the row
        /// handed to ReflectRow is whichever ReturnDataRow yields.
        /// </summary>
        public Lineprices(decimal pLd_id)
        {
            // Same engine test as the keyed constructor, but with the line-only text, so only the
            // >>LD_ID placeholder needs a value.
            SelectCommand cmd = (DataBase.Instance.CreateDatabase().DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle) ? new SelectCommand(Lineprices.ORACLE_QUERYCONSTRUCTOR_LD_ID) : new SelectCommand(Lineprices.SQL_QUERYCONSTRUCTOR_LD_ID);
            // LD_ID is the only bound value. No date or sequence number narrows the match, so
            // every row of the line qualifies.
            cmd.Fields.Add("LD_ID", pLd_id, ItemType.Integer);
            // A new CreateDatabase result is passed here, separate from the one used for the
            // engine test on the previous statement.
            var dr = cmd.ReturnDataRow(DataBase.Instance.CreateDatabase());
            // APP_ID loaded this way is the composite built by the query, so a later Add or Update
            // on this instance splits it into issuer and application.
            this.ReflectRow(dr);
        }
        /// <summary>
        /// Builds the object from values that are already at hand, such as the columns of a data
        /// row. Nullable columns arrive as object so that DBNull can be passed.
        /// </summary>
        public Lineprices(decimal pLd_id, DateTime pLp_date, decimal pLp_seqnbr, object pIss_id, object pApp_id, object pLp_sct1_ida, object pLp_sct1_volta, object pLp_sct2_ida, object pLp_sct2_volta, object pLp_sct3_ida, object pLp_sct3_volta, object pLp_sct4_ida, object pLp_sct4_volta, object pLp_sct5_ida, object pLp_sct5_volta, object pLp_sct6_ida, object pLp_sct6_volta, object pLp_sct7_ida, object pLp_sct7_volta, object pLp_sct8_ida, object pLp_sct8_volta, object pLp_sct9_ida, object pLp_sct9_volta, object pLp_sct10_ida, object pLp_sct10_volta, object pLp_sct11_ida, object pLp_sct11_volta, object pLp_sct12_ida, object pLp_sct12_volta, object pLp_sct13_ida, object pLp_sct13_volta, object pLp_sct14_ida, object pLp_sct14_volta, object pLp_sct15_ida, object pLp_sct15_volta, object pLp_sct16_ida, object pLp_sct16_volta, object pLp_sct17_ida, object pLp_sct17_volta, object pLp_sct18_ida, object pLp_sct18_volta, object pLp_sct19_ida, object pLp_sct19_volta, object pLp_sct20_ida, object pLp_sct20_volta, object pLp_sct21_ida, object pLp_sct21_volta, object pLp_sct22_ida, object pLp_sct22_volta, object pLp_sct23_ida, object pLp_sct23_volta, object pLp_sct24_ida, object pLp_sct24_volta, object pLp_sct25_ida, object pLp_sct25_volta, object pLp_sct26_ida, object pLp_sct26_volta, object pLp_sct27_ida, object pLp_sct27_volta, object pLp_sct28_ida, object pLp_sct28_volta, object pLp_sct29_ida, object pLp_sct29_volta, object pLp_sct30_ida, object pLp_sct30_volta, string pLp_status, DateTime pLp_regdate, string pLp_reguser, object pLitg_id, object pLp_remunerationflag, object pLp_remunerationfare)
        {
            // All seventy-one values are forwarded unchanged to Build, which applies the
            // DBNull-to-0 rule and fills the row. This constructor adds no logic of its own.
            this.Build(pLd_id, pLp_date, pLp_seqnbr, pIss_id, pApp_id, pLp_sct1_ida, pLp_sct1_volta, pLp_sct2_ida, pLp_sct2_volta, pLp_sct3_ida, pLp_sct3_volta, pLp_sct4_ida, pLp_sct4_volta, pLp_sct5_ida, pLp_sct5_volta, pLp_sct6_ida, pLp_sct6_volta, pLp_sct7_ida, pLp_sct7_volta, pLp_sct8_ida, pLp_sct8_volta, pLp_sct9_ida, pLp_sct9_volta, pLp_sct10_ida, pLp_sct10_volta, pLp_sct11_ida, pLp_sct11_volta, pLp_sct12_ida, pLp_sct12_volta, pLp_sct13_ida, pLp_sct13_volta, pLp_sct14_ida, pLp_sct14_volta, pLp_sct15_ida, pLp_sct15_volta, pLp_sct16_ida, pLp_sct16_volta, pLp_sct17_ida, pLp_sct17_volta, pLp_sct18_ida, pLp_sct18_volta, pLp_sct19_ida, pLp_sct19_volta, pLp_sct20_ida, pLp_sct20_volta, pLp_sct21_ida, pLp_sct21_volta, pLp_sct22_ida, pLp_sct22_volta, pLp_sct23_ida, pLp_sct23_volta, pLp_sct24_ida, pLp_sct24_volta, pLp_sct25_ida, pLp_sct25_volta, pLp_sct26_ida, pLp_sct26_volta, pLp_sct27_ida, pLp_sct27_volta, pLp_sct28_ida, pLp_sct28_volta, pLp_sct29_ida, pLp_sct29_volta, pLp_sct30_ida, pLp_sct30_volta, pLp_status, pLp_regdate, pLp_reguser, pLitg_id, pLp_remunerationflag, pLp_remunerationfare);
        }
        /// <summary>
        /// Empty instance for the caller to fill through the properties, for example before Add.
        /// </summary>
        public Lineprices()
        {
        }
        /// <summary>
        /// Restores the leading zeros lost when the composite APP_ID was cast to a number. For
        /// example, 1200345 becomes "01200345". Text of eight or more characters is returned
        /// unchanged, and a null argument throws on Length.
        /// </summary>
        public static string PadLeftApp_id(string pApp_id)
        {
            // Only text shorter than eight characters is padded. Example: "345" becomes
            // "00000345", whose first three characters "000" give issuer 0 and whose last five
            // give application 345.
            if (pApp_id.Length < 8)
            {
                // PadLeft adds '0' characters on the left until the text has exactly eight
                // characters. After that the issuer sits in positions 0 to 2 and the application
                // in positions 3 to 7, which is what the Substring calls in Add, Update and the
                // ISS_ID setter expect.
                pApp_id = pApp_id.PadLeft(8, '0');
            }
            // Text of eight or more characters comes back as given. The callers then take
            // Substring(0, 3) and Substring(3, 5) from its first eight characters.
            return pApp_id;
        }
        /// <summary>
        /// Copies every value into the typed properties and into the underlying row.
        /// </summary>
        public void Build(decimal pLd_id, DateTime pLp_date, decimal pLp_seqnbr, object pIss_id, object pApp_id, object pLp_sct1_ida, object pLp_sct1_volta, object pLp_sct2_ida, object pLp_sct2_volta, object pLp_sct3_ida, object pLp_sct3_volta, object pLp_sct4_ida, object pLp_sct4_volta, object pLp_sct5_ida, object pLp_sct5_volta, object pLp_sct6_ida, object pLp_sct6_volta, object pLp_sct7_ida, object pLp_sct7_volta, object pLp_sct8_ida, object pLp_sct8_volta, object pLp_sct9_ida, object pLp_sct9_volta, object pLp_sct10_ida, object pLp_sct10_volta, object pLp_sct11_ida, object pLp_sct11_volta, object pLp_sct12_ida, object pLp_sct12_volta, object pLp_sct13_ida, object pLp_sct13_volta, object pLp_sct14_ida, object pLp_sct14_volta, object pLp_sct15_ida, object pLp_sct15_volta, object pLp_sct16_ida, object pLp_sct16_volta, object pLp_sct17_ida, object pLp_sct17_volta, object pLp_sct18_ida, object pLp_sct18_volta, object pLp_sct19_ida, object pLp_sct19_volta, object pLp_sct20_ida, object pLp_sct20_volta, object pLp_sct21_ida, object pLp_sct21_volta, object pLp_sct22_ida, object pLp_sct22_volta, object pLp_sct23_ida, object pLp_sct23_volta, object pLp_sct24_ida, object pLp_sct24_volta, object pLp_sct25_ida, object pLp_sct25_volta, object pLp_sct26_ida, object pLp_sct26_volta, object pLp_sct27_ida, object pLp_sct27_volta, object pLp_sct28_ida, object pLp_sct28_volta, object pLp_sct29_ida, object pLp_sct29_volta, object pLp_sct30_ida, object pLp_sct30_volta, string pLp_status, DateTime pLp_regdate, string pLp_reguser, object pLitg_id, object pLp_remunerationflag, object pLp_remunerationfare)
        {
            // The key values are copied without a DBNull test, because their parameters are typed
            // decimal and DateTime and cannot carry DBNull.
            this.LD_ID = pLd_id;
            this.LP_DATE = pLp_date;
            // LP_SEQNBR keeps the given value here. Only Add replaces it.
            this.LP_SEQNBR = pLp_seqnbr;
            // DBNull becomes 0, which the rest of the class reads as "no value". Any other
            // argument must be a boxed decimal; a boxed int or double throws InvalidCastException
            // on unboxing.
            this.ISS_ID = ((pIss_id == DBNull.Value) ? 0.0M : ((decimal)pIss_id));
            // This runs after ISS_ID is set. The ISS_ID setter reads _APP_ID, which at that moment
            // still holds its previous value.
            this.APP_ID = ((pApp_id == DBNull.Value) ? 0.0M : ((decimal)pApp_id));
            // Each section price from here follows one pattern: the exact object DBNull.Value
            // gives 0, and anything else is unboxed as decimal. Example: DBNull for section 1
            // outbound sets LP_SCT1_IDA to 0, while the row built below still receives DBNull for
            // that column.
            this.LP_SCT1_IDA = ((pLp_sct1_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct1_ida));
            this.LP_SCT1_VOLTA = ((pLp_sct1_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct1_volta));
            this.LP_SCT2_IDA = ((pLp_sct2_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct2_ida));
            this.LP_SCT2_VOLTA = ((pLp_sct2_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct2_volta));
            this.LP_SCT3_IDA = ((pLp_sct3_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct3_ida));
            this.LP_SCT3_VOLTA = ((pLp_sct3_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct3_volta));
            this.LP_SCT4_IDA = ((pLp_sct4_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct4_ida));
            this.LP_SCT4_VOLTA = ((pLp_sct4_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct4_volta));
            this.LP_SCT5_IDA = ((pLp_sct5_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct5_ida));
            this.LP_SCT5_VOLTA = ((pLp_sct5_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct5_volta));
            this.LP_SCT6_IDA = ((pLp_sct6_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct6_ida));
            this.LP_SCT6_VOLTA = ((pLp_sct6_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct6_volta));
            this.LP_SCT7_IDA = ((pLp_sct7_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct7_ida));
            this.LP_SCT7_VOLTA = ((pLp_sct7_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct7_volta));
            this.LP_SCT8_IDA = ((pLp_sct8_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct8_ida));
            this.LP_SCT8_VOLTA = ((pLp_sct8_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct8_volta));
            this.LP_SCT9_IDA = ((pLp_sct9_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct9_ida));
            this.LP_SCT9_VOLTA = ((pLp_sct9_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct9_volta));
            this.LP_SCT10_IDA = ((pLp_sct10_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct10_ida));
            this.LP_SCT10_VOLTA = ((pLp_sct10_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct10_volta));
            this.LP_SCT11_IDA = ((pLp_sct11_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct11_ida));
            this.LP_SCT11_VOLTA = ((pLp_sct11_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct11_volta));
            this.LP_SCT12_IDA = ((pLp_sct12_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct12_ida));
            this.LP_SCT12_VOLTA = ((pLp_sct12_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct12_volta));
            this.LP_SCT13_IDA = ((pLp_sct13_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct13_ida));
            this.LP_SCT13_VOLTA = ((pLp_sct13_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct13_volta));
            this.LP_SCT14_IDA = ((pLp_sct14_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct14_ida));
            this.LP_SCT14_VOLTA = ((pLp_sct14_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct14_volta));
            this.LP_SCT15_IDA = ((pLp_sct15_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct15_ida));
            this.LP_SCT15_VOLTA = ((pLp_sct15_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct15_volta));
            this.LP_SCT16_IDA = ((pLp_sct16_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct16_ida));
            this.LP_SCT16_VOLTA = ((pLp_sct16_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct16_volta));
            this.LP_SCT17_IDA = ((pLp_sct17_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct17_ida));
            this.LP_SCT17_VOLTA = ((pLp_sct17_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct17_volta));
            this.LP_SCT18_IDA = ((pLp_sct18_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct18_ida));
            this.LP_SCT18_VOLTA = ((pLp_sct18_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct18_volta));
            this.LP_SCT19_IDA = ((pLp_sct19_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct19_ida));
            this.LP_SCT19_VOLTA = ((pLp_sct19_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct19_volta));
            this.LP_SCT20_IDA = ((pLp_sct20_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct20_ida));
            this.LP_SCT20_VOLTA = ((pLp_sct20_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct20_volta));
            this.LP_SCT21_IDA = ((pLp_sct21_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct21_ida));
            this.LP_SCT21_VOLTA = ((pLp_sct21_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct21_volta));
            this.LP_SCT22_IDA = ((pLp_sct22_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct22_ida));
            this.LP_SCT22_VOLTA = ((pLp_sct22_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct22_volta));
            this.LP_SCT23_IDA = ((pLp_sct23_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct23_ida));
            this.LP_SCT23_VOLTA = ((pLp_sct23_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct23_volta));
            this.LP_SCT24_IDA = ((pLp_sct24_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct24_ida));
            this.LP_SCT24_VOLTA = ((pLp_sct24_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct24_volta));
            this.LP_SCT25_IDA = ((pLp_sct25_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct25_ida));
            this.LP_SCT25_VOLTA = ((pLp_sct25_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct25_volta));
            this.LP_SCT26_IDA = ((pLp_sct26_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct26_ida));
            this.LP_SCT26_VOLTA = ((pLp_sct26_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct26_volta));
            this.LP_SCT27_IDA = ((pLp_sct27_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct27_ida));
            this.LP_SCT27_VOLTA = ((pLp_sct27_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct27_volta));
            this.LP_SCT28_IDA = ((pLp_sct28_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct28_ida));
            this.LP_SCT28_VOLTA = ((pLp_sct28_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct28_volta));
            this.LP_SCT29_IDA = ((pLp_sct29_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct29_ida));
            this.LP_SCT29_VOLTA = ((pLp_sct29_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct29_volta));
            this.LP_SCT30_IDA = ((pLp_sct30_ida == DBNull.Value) ? 0.0M : ((decimal)pLp_sct30_ida));
            // Section 30 return is the last pair. The class stores thirty pairs, sixty prices, and
            // Add and Update bind exactly these sixty price columns.
            this.LP_SCT30_VOLTA = ((pLp_sct30_volta == DBNull.Value) ? 0.0M : ((decimal)pLp_sct30_volta));
            // None of these setters has side effects, so their order among themselves does not
            // matter. Only the ISS_ID-before-APP_ID order earlier in this method changes a result.
            this.LP_REMUNERATIONFLAG = ((pLp_remunerationflag == DBNull.Value) ? 0.0M : ((decimal)pLp_remunerationflag));
            // The object array given to BuildRow lists the values in the SELECT column order, with
            // LITG_ID after LP_REGUSER, which is also the constructor's parameter order. It is not
            // the order of the assignments in this method, so any new column has to be placed in
            // the array by that column order.
            this.LP_REMUNERATIONFARE = ((pLp_remunerationfare == DBNull.Value) ? 0.0M : ((decimal)pLp_remunerationfare));
            // Strings are taken as given, including null.
            this.LP_STATUS = pLp_status;
            // LP_REGDATE is typed DateTime and is copied without a DBNull test.
            this.LP_REGDATE = pLp_regdate;
            // LP_REGUSER may be null here. Add and Update later bind it directly, without
            // MethodIsNull.
            this.LP_REGUSER = pLp_reguser;
            // LITG_ID follows the same DBNull-to-0 rule as the section prices.
            this.LITG_ID = ((pLitg_id == DBNull.Value) ? 0.0M : ((decimal)pLitg_id));
            // The row receives the raw arguments, with DBNull kept. The typed properties receive 0
            // instead, so the two can differ for null columns.
            this.BuildRow(this.Row, new object[]
            {
                pLd_id,
                pLp_date,
                pLp_seqnbr,
                pIss_id,
                pApp_id,
                pLp_sct1_ida,
                pLp_sct1_volta,
                pLp_sct2_ida,
                pLp_sct2_volta,
                pLp_sct3_ida,
                pLp_sct3_volta,
                pLp_sct4_ida,
                pLp_sct4_volta,
                pLp_sct5_ida,
                pLp_sct5_volta,
                pLp_sct6_ida,
                pLp_sct6_volta,
                pLp_sct7_ida,
                pLp_sct7_volta,
                pLp_sct8_ida,
                pLp_sct8_volta,
                pLp_sct9_ida,
                pLp_sct9_volta,
                pLp_sct10_ida,
                pLp_sct10_volta,
                pLp_sct11_ida,
                pLp_sct11_volta,
                pLp_sct12_ida,
                pLp_sct12_volta,
                pLp_sct13_ida,
                pLp_sct13_volta,
                pLp_sct14_ida,
                pLp_sct14_volta,
                pLp_sct15_ida,
                pLp_sct15_volta,
                pLp_sct16_ida,
                pLp_sct16_volta,
                pLp_sct17_ida,
                pLp_sct17_volta,
                pLp_sct18_ida,
                pLp_sct18_volta,
                pLp_sct19_ida,
                pLp_sct19_volta,
                pLp_sct20_ida,
                pLp_sct20_volta,
                pLp_sct21_ida,
                pLp_sct21_volta,
                pLp_sct22_ida,
                pLp_sct22_volta,
                pLp_sct23_ida,
                pLp_sct23_volta,
                pLp_sct24_ida,
                pLp_sct24_volta,
                pLp_sct25_ida,
                pLp_sct25_volta,
                pLp_sct26_ida,
                pLp_sct26_volta,
                pLp_sct27_ida,
                pLp_sct27_volta,
                pLp_sct28_ida,
                pLp_sct28_volta,
                pLp_sct29_ida,
                pLp_sct29_volta,
                pLp_sct30_ida,
                pLp_sct30_volta,
                pLp_status,
                pLp_regdate,
                pLp_reguser,
                pLitg_id,
                pLp_remunerationflag,
                pLp_remunerationfare

            });
        }
        /// <summary>
        /// Inserts a new record. It first splits the composite APP_ID into issuer and application,
        /// then refuses the insert if a record with the same line, date, status, issuer and
        /// application already exists.
        /// </summary>
        public void Add()
        {
            // The texts "-1" and "0" mean "no application". In that case both the issuer and the
            // application are cleared to 0, so they are stored as NULL.
            if ((this._APP_ID.ToString() != "-1") && (this._APP_ID.ToString() != "0"))
            {
                // The 5-digit application part is read before APP_ID is overwritten. For example,
                // "01200345" gives Substring(3, 5) = "00345", which is 345.
                var isApp_id = Convert.ToDecimal(PadLeftApp_id(APP_ID.ToString()).Substring(3, 5));
                // The issuer is the first three digits ("012" gives 12). This must run while
                // _APP_ID still holds the composite value, because the ISS_ID setter derives the
                // issuer from _APP_ID when that value has 8 digits.
                this.ISS_ID = Convert.ToDecimal(PadLeftApp_id(APP_ID.ToString()).Substring(0, 3));
                // After this assignment the instance no longer holds the composite. The duplicate
                // query and the insert below both use the split issuer and application values.
                this.APP_ID = isApp_id;
            }
            else
            {
                // With no application, the issuer is cleared too, so the duplicate check looks for
                // rows whose APP_ID and ISS_ID are both NULL.
                this.ISS_ID = 0.0M;
                // APP_ID is cleared after ISS_ID. With the text "-1" or "0" the ISS_ID setter's
                // eight-digit test is false, so the 0 assigned on the previous statement is kept.
                this.APP_ID = 0.0M;
            }

            // The issuer and application columns are stored as NULL when their value is 0. An
            // equality test never matches NULL, so those cases use IS NULL. The >>APP_ID and
            // >>ISS_ID placeholders appear only when the value is non-zero.
            string applyNull = string.Format("SELECT * FROM LINEPRICES WHERE LD_ID=>>LD_ID AND LP_DATE= >>LP_DATE AND LP_STATUS = >>LP_STATUS \r\n                                                 AND {0} AND {1}", (this.APP_ID == 0.0M) ? "APP_ID IS NULL" : "APP_ID = >>APP_ID", (this.ISS_ID == 0.0M) ? "ISS_ID IS NULL" : "ISS_ID = >>ISS_ID");
            // The query text is built on each call, because whether IS NULL or an equality with a
            // placeholder is used depends on the current APP_ID and ISS_ID.
            SelectCommand cmdFindApplyOrApp = new SelectCommand(applyNull);
            // These three values are always bound, because their placeholders appear in every form
            // of the duplicate query.
            cmdFindApplyOrApp.Fields.Add("LD_ID", this.LD_ID, ItemType.Integer);
            cmdFindApplyOrApp.Fields.Add("LP_DATE", this.LP_DATE, ItemType.Date);
            // LP_STATUS takes part in the match only through a plain equality test. Unlike APP_ID
            // and ISS_ID it has no IS NULL form.
            cmdFindApplyOrApp.Fields.Add("LP_STATUS", this.LP_STATUS, ItemType.String);
            // A parameter is added only when its placeholder was written into the query text
            // above. These two conditions must stay identical to the ones in the string.Format
            // call.
            if (this.APP_ID != 0.0M)
            {
                // Example: composite 1200345 splits into APP_ID 345, so the text holds APP_ID =
                // >>APP_ID and 345 is bound here.
                cmdFindApplyOrApp.Fields.Add("APP_ID", this.APP_ID, ItemType.Integer);
            }
            if (this.ISS_ID != 0.0M)
            {
                // Example: the same composite gives ISS_ID 12, which is bound here. With no
                // application both conditions are false, and only the three base values are bound.
                cmdFindApplyOrApp.Fields.Add("ISS_ID", this.ISS_ID, ItemType.Integer);
            }
            // The match includes LP_STATUS. A record with the same line, date and application but
            // a different status does not block the insert.
            DataTable dtb = cmdFindApplyOrApp.ReturnData(DataBase.Instance.CreateDatabase());
            // Zero matching rows is the only case that inserts. One or more matches throws the
            // "already an active value" exception.
            if (dtb.Rows.Count == 0)
            {
                try
                {
                    // The sequence number is taken as the next value of LP_SEQNBR across the whole
                    // table. It overwrites any value set by the caller.
                    this.LP_SEQNBR = DataBase.Max.NextValue("LINEPRICES", "LP_SEQNBR");
                    // The field names added below are LINEPRICES column names. The set is the same
                    // as the columns read by the SELECT texts at the top of the class.
                    InsertCommand cmd = new InsertCommand("LINEPRICES");
                    cmd.Fields.Add("LD_ID", this.LD_ID, ItemType.Integer);
                    cmd.Fields.Add("LP_DATE", this.LP_DATE, ItemType.Date);
                    // The sequence number just fetched is bound directly, without MethodIsNull, so
                    // it is sent as fetched even if it is 0.
                    cmd.Fields.Add("LP_SEQNBR", this.LP_SEQNBR, ItemType.Integer);
                    // MethodIsNull sends 0 and -1 as NULL. A price, time group or fare of 0 is
                    // therefore stored as NULL, and it is read back as 0 through Build.
                    cmd.Fields.Add("LITG_ID", this.MethodIsNull(this.LITG_ID), ItemType.Integer);
                    // ISS_ID and APP_ID hold the split values here. Example: issuer 12 and
                    // application 345 are sent as the texts "12" and "345". When the
                    // no-application branch left both at 0, both are sent as null.
                    cmd.Fields.Add("ISS_ID", this.MethodIsNull(this.ISS_ID), ItemType.Integer);
                    cmd.Fields.Add("APP_ID", this.MethodIsNull(this.APP_ID), ItemType.Integer);
                    // Each price goes through MethodIsNull, which returns decimal.ToString text in
                    // the current culture, and is then bound with ItemType.Integer. The same
                    // pairing repeats for all sixty section columns.
                    cmd.Fields.Add("LP_SCT1_IDA", this.MethodIsNull(this.LP_SCT1_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT1_VOLTA", this.MethodIsNull(this.LP_SCT1_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT2_IDA", this.MethodIsNull(this.LP_SCT2_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT2_VOLTA", this.MethodIsNull(this.LP_SCT2_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT3_IDA", this.MethodIsNull(this.LP_SCT3_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT3_VOLTA", this.MethodIsNull(this.LP_SCT3_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT4_IDA", this.MethodIsNull(this.LP_SCT4_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT4_VOLTA", this.MethodIsNull(this.LP_SCT4_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT5_IDA", this.MethodIsNull(this.LP_SCT5_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT5_VOLTA", this.MethodIsNull(this.LP_SCT5_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT6_IDA", this.MethodIsNull(this.LP_SCT6_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT6_VOLTA", this.MethodIsNull(this.LP_SCT6_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT7_IDA", this.MethodIsNull(this.LP_SCT7_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT7_VOLTA", this.MethodIsNull(this.LP_SCT7_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT8_IDA", this.MethodIsNull(this.LP_SCT8_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT8_VOLTA", this.MethodIsNull(this.LP_SCT8_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT9_IDA", this.MethodIsNull(this.LP_SCT9_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT9_VOLTA", this.MethodIsNull(this.LP_SCT9_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT10_IDA", this.MethodIsNull(this.LP_SCT10_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT10_VOLTA", this.MethodIsNull(this.LP_SCT10_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT11_IDA", this.MethodIsNull(this.LP_SCT11_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT11_VOLTA", this.MethodIsNull(this.LP_SCT11_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT12_IDA", this.MethodIsNull(this.LP_SCT12_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT12_VOLTA", this.MethodIsNull(this.LP_SCT12_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT13_IDA", this.MethodIsNull(this.LP_SCT13_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT13_VOLTA", this.MethodIsNull(this.LP_SCT13_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT14_IDA", this.MethodIsNull(this.LP_SCT14_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT14_VOLTA", this.MethodIsNull(this.LP_SCT14_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT15_IDA", this.MethodIsNull(this.LP_SCT15_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT15_VOLTA", this.MethodIsNull(this.LP_SCT15_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT16_IDA", this.MethodIsNull(this.LP_SCT16_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT16_VOLTA", this.MethodIsNull(this.LP_SCT16_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT17_IDA", this.MethodIsNull(this.LP_SCT17_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT17_VOLTA", this.MethodIsNull(this.LP_SCT17_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT18_IDA", this.MethodIsNull(this.LP_SCT18_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT18_VOLTA", this.MethodIsNull(this.LP_SCT18_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT19_IDA", this.MethodIsNull(this.LP_SCT19_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT19_VOLTA", this.MethodIsNull(this.LP_SCT19_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT20_IDA", this.MethodIsNull(this.LP_SCT20_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT20_VOLTA", this.MethodIsNull(this.LP_SCT20_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT21_IDA", this.MethodIsNull(this.LP_SCT21_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT21_VOLTA", this.MethodIsNull(this.LP_SCT21_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT22_IDA", this.MethodIsNull(this.LP_SCT22_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT22_VOLTA", this.MethodIsNull(this.LP_SCT22_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT23_IDA", this.MethodIsNull(this.LP_SCT23_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT23_VOLTA", this.MethodIsNull(this.LP_SCT23_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT24_IDA", this.MethodIsNull(this.LP_SCT24_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT24_VOLTA", this.MethodIsNull(this.LP_SCT24_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT25_IDA", this.MethodIsNull(this.LP_SCT25_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT25_VOLTA", this.MethodIsNull(this.LP_SCT25_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT26_IDA", this.MethodIsNull(this.LP_SCT26_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT26_VOLTA", this.MethodIsNull(this.LP_SCT26_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT27_IDA", this.MethodIsNull(this.LP_SCT27_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT27_VOLTA", this.MethodIsNull(this.LP_SCT27_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT28_IDA", this.MethodIsNull(this.LP_SCT28_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT28_VOLTA", this.MethodIsNull(this.LP_SCT28_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT29_IDA", this.MethodIsNull(this.LP_SCT29_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT29_VOLTA", this.MethodIsNull(this.LP_SCT29_VOLTA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT30_IDA", this.MethodIsNull(this.LP_SCT30_IDA), ItemType.Integer);
                    cmd.Fields.Add("LP_SCT30_VOLTA", this.MethodIsNull(this.LP_SCT30_VOLTA), ItemType.Integer);
                    // Status, registration date and user are bound directly. They reach the insert
                    // without the null conversion used for the numeric columns.
                    cmd.Fields.Add("LP_STATUS", this.LP_STATUS, ItemType.String);
                    cmd.Fields.Add("LP_REGDATE", this.LP_REGDATE, ItemType.Date);
                    cmd.Fields.Add("LP_REGUSER", this.LP_REGUSER, ItemType.String);
                    // A remuneration flag of -1 is sent as null, the same as 0, because
                    // MethodIsNull treats both alike.
                    cmd.Fields.Add("LP_REMUNERATIONFLAG", this.MethodIsNull(this.LP_REMUNERATIONFLAG), ItemType.Integer);
                    // This completes seventy-one fields, one for each column read by the SELECT
                    // texts at the top of the class.
                    cmd.Fields.Add("LP_REMUNERATIONFARE", this.MethodIsNull(this.LP_REMUNERATIONFARE), ItemType.Integer);
                    // Any failure here, including the sequence fetch, is wrapped with the insert
                    // message. The original exception is kept as InnerException.
                    cmd.Execute(DataBase.Instance.CreateDatabase());
                }
                catch (Exception ex)
                {
                    // The new exception carries only the generic insert message. The database
                    // error text is kept in InnerException.
                    throw new Exception("Erro ao inserir um Preço de Linha", ex);
                }
            }
            else
            {
                // This is raised outside the try block, so it reaches the caller unwrapped.
                throw new Exception("Nesta linha já existe um valor ativo nesta data");
            }
        }
        /// <summary>
        /// Converts a value to text for a field. A decimal of 0 or -1 becomes null, an empty string
        /// becomes null, and any other value becomes its ToString text. Types other than decimal
        /// and string return string.Empty. A null argument throws on GetType.
        /// </summary>
        public string MethodIsNull(object pValue)
        {
            // The default result is string.Empty. That is what any type other than decimal or
            // string returns, for example a DateTime or a boxed int.
            string returned = string.Empty;
            // The type must match exactly. A boxed int or double is not treated as decimal and
            // falls through to string.Empty.
            if (pValue.GetType() == Type.GetType("System.Decimal"))
            {
                // Decimal equality ignores scale, so 0M, 0.0M and 0.00M all match the first test.
                // Example: 0.0M returns null, -1M returns null, and 15M returns "15".
                if ((decimal)pValue == 0.0M || (decimal)pValue == -1.0M)
                {
                    returned = null;
                }
                else
                {
                    // The text comes from decimal.ToString in the current culture and keeps the
                    // value's scale, so 2.50M keeps both decimal places.
                    returned = pValue.ToString();
                }
            }
            else
            {
                // Reached only for values that are not decimal. A string is handled here, and
                // anything else leaves the result as string.Empty.
                if (pValue.GetType() == Type.GetType("System.String"))
                {
                    // The two comparisons are equivalent. Both test for the empty string.
                    if ((string)pValue == "" || (string)pValue == string.Empty)
                    {
                        returned = null;
                    }
                    else
                    {
                        // For a string, ToString returns the same string, so a non-empty argument
                        // is returned unchanged. Whitespace-only text such as " " is not treated
                        // as empty.
                        returned = pValue.ToString();
                    }
                }
            }
            // The possible results are null, the value's text, or string.Empty for unsupported
            // types.
            return returned;
        }
        /// <summary>
        /// Like MethodIsNull, but for decimals only -1 becomes null, so 0 is kept as "0". Strings
        /// follow the MethodIsNull rules, and other types return string.Empty.
        /// </summary>
        public string MethodIsValid(object pValue)
        {
            // Same default as MethodIsNull: unsupported types return string.Empty.
            string returned = string.Empty;
            // Strings are tested first here, the reverse of MethodIsNull's order. The result is
            // unaffected, because a value has only one runtime type.
            if (pValue.GetType() == Type.GetType("System.String"))
            {
                // Delegating means an empty string gives null and any other string is returned
                // unchanged, exactly as in MethodIsNull.
                return this.MethodIsNull(pValue);
            }
            else
            {
                if (pValue.GetType() == Type.GetType("System.Decimal"))
                {
                    // Only -1 is mapped to null, and 0 goes on to ToString. Example: 0M returns
                    // "0", 0.0M returns "0.0", and -1M returns null.
                    if ((decimal)pValue == -1.0M)
                    {
                        returned = null;
                    }
                    else
                    {
                        returned = pValue.ToString();
                    }
                }
            }
            // A null argument never reaches this point, because the first GetType call throws
            // NullReferenceException.
            return returned;
        }
        /// <summary>
        /// Rewrites every non-key column of the record identified by LD_ID, LP_DATE and LP_SEQNBR.
        /// Unlike Add, it runs no duplicate check. Issuer and application are split from the
        /// composite APP_ID in the same way as in Add.
        /// </summary>
        public void Update()
        {
            // Every step sits inside the try, including the split that changes ISS_ID and APP_ID.
            // If the command later fails, the instance keeps the split values.
            try
            {
                // This split expects APP_ID to still hold the composite value. An object whose
                // APP_ID was already split is split again: for example, 345 pads to "00000345",
                // giving issuer 0 and application 345.
                if ((this._APP_ID.ToString() != "-1") && (this._APP_ID.ToString() != "0"))
                {
                    // This is captured before APP_ID changes, for the same reason as in Add.
                    var isApp_id = Convert.ToDecimal(PadLeftApp_id(APP_ID.ToString()).Substring(3, 5));
                    // ISS_ID is assigned while _APP_ID still holds the composite. An eight-digit
                    // composite triggers the setter's own derivation, and a shorter one keeps this
                    // parsed value; both give the same issuer.
                    this.ISS_ID = Convert.ToDecimal(PadLeftApp_id(APP_ID.ToString()).Substring(0, 3));
                    // From here on the instance holds the bare application number, the same state
                    // Add leaves behind.
                    this.APP_ID = isApp_id;
                }
                else
                {
                    // In the no-application branch Update clears APP_ID before ISS_ID, the reverse
                    // of Add. With APP_ID already 0 the setter's eight-digit test fails, so ISS_ID
                    // becomes 0.
                    this.APP_ID = 0.0M;
                    this.ISS_ID = 0.0M;
                }

                // Zero or -1 values are written as NULL, matching Add.
                UpdateCommand cmd = new UpdateCommand("LINEPRICES");
                // The field list follows Add's insert list without the three key columns, and
                // every numeric value goes through MethodIsNull in the same way.
                cmd.Fields.Add("LITG_ID", this.MethodIsNull(this.LITG_ID), ItemType.Integer);
                cmd.Fields.Add("ISS_ID", this.MethodIsNull(this.ISS_ID), ItemType.Integer);
                // Split values are bound here. Example: composite 1200345 writes ISS_ID "12" and
                // APP_ID "345".
                cmd.Fields.Add("APP_ID", this.MethodIsNull(this.APP_ID), ItemType.Integer);
                cmd.Fields.Add("LP_SCT1_IDA", this.MethodIsNull(this.LP_SCT1_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT1_VOLTA", this.MethodIsNull(this.LP_SCT1_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT2_IDA", this.MethodIsNull(this.LP_SCT2_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT2_VOLTA", this.MethodIsNull(this.LP_SCT2_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT3_IDA", this.MethodIsNull(this.LP_SCT3_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT3_VOLTA", this.MethodIsNull(this.LP_SCT3_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT4_IDA", this.MethodIsNull(this.LP_SCT4_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT4_VOLTA", this.MethodIsNull(this.LP_SCT4_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT5_IDA", this.MethodIsNull(this.LP_SCT5_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT5_VOLTA", this.MethodIsNull(this.LP_SCT5_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT6_IDA", this.MethodIsNull(this.LP_SCT6_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT6_VOLTA", this.MethodIsNull(this.LP_SCT6_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT7_IDA", this.MethodIsNull(this.LP_SCT7_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT7_VOLTA", this.MethodIsNull(this.LP_SCT7_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT8_IDA", this.MethodIsNull(this.LP_SCT8_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT8_VOLTA", this.MethodIsNull(this.LP_SCT8_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT9_IDA", this.MethodIsNull(this.LP_SCT9_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT9_VOLTA", this.MethodIsNull(this.LP_SCT9_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT10_IDA", this.MethodIsNull(this.LP_SCT10_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT10_VOLTA", this.MethodIsNull(this.LP_SCT10_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT11_IDA", this.MethodIsNull(this.LP_SCT11_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT11_VOLTA", this.MethodIsNull(this.LP_SCT11_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT12_IDA", this.MethodIsNull(this.LP_SCT12_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT12_VOLTA", this.MethodIsNull(this.LP_SCT12_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT13_IDA", this.MethodIsNull(this.LP_SCT13_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT13_VOLTA", this.MethodIsNull(this.LP_SCT13_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT14_IDA", this.MethodIsNull(this.LP_SCT14_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT14_VOLTA", this.MethodIsNull(this.LP_SCT14_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT15_IDA", this.MethodIsNull(this.LP_SCT15_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT15_VOLTA", this.MethodIsNull(this.LP_SCT15_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT16_IDA", this.MethodIsNull(this.LP_SCT16_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT16_VOLTA", this.MethodIsNull(this.LP_SCT16_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT17_IDA", this.MethodIsNull(this.LP_SCT17_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT17_VOLTA", this.MethodIsNull(this.LP_SCT17_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT18_IDA", this.MethodIsNull(this.LP_SCT18_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT18_VOLTA", this.MethodIsNull(this.LP_SCT18_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT19_IDA", this.MethodIsNull(this.LP_SCT19_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT19_VOLTA", this.MethodIsNull(this.LP_SCT19_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT20_IDA", this.MethodIsNull(this.LP_SCT20_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT20_VOLTA", this.MethodIsNull(this.LP_SCT20_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT21_IDA", this.MethodIsNull(this.LP_SCT21_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT21_VOLTA", this.MethodIsNull(this.LP_SCT21_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT22_IDA", this.MethodIsNull(this.LP_SCT22_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT22_VOLTA", this.MethodIsNull(this.LP_SCT22_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT23_IDA", this.MethodIsNull(this.LP_SCT23_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT23_VOLTA", this.MethodIsNull(this.LP_SCT23_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT24_IDA", this.MethodIsNull(this.LP_SCT24_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT24_VOLTA", this.MethodIsNull(this.LP_SCT24_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT25_IDA", this.MethodIsNull(this.LP_SCT25_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT25_VOLTA", this.MethodIsNull(this.LP_SCT25_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT26_IDA", this.MethodIsNull(this.LP_SCT26_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT26_VOLTA", this.MethodIsNull(this.LP_SCT26_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT27_IDA", this.MethodIsNull(this.LP_SCT27_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT27_VOLTA", this.MethodIsNull(this.LP_SCT27_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT28_IDA", this.MethodIsNull(this.LP_SCT28_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT28_VOLTA", this.MethodIsNull(this.LP_SCT28_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT29_IDA", this.MethodIsNull(this.LP_SCT29_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT29_VOLTA", this.MethodIsNull(this.LP_SCT29_VOLTA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT30_IDA", this.MethodIsNull(this.LP_SCT30_IDA), ItemType.Integer);
                cmd.Fields.Add("LP_SCT30_VOLTA", this.MethodIsNull(this.LP_SCT30_VOLTA), ItemType.Integer);
                // Status, registration date and user are bound without MethodIsNull, as in Add.
                cmd.Fields.Add("LP_STATUS", this.LP_STATUS, ItemType.String);
                cmd.Fields.Add("LP_REGDATE", this.LP_REGDATE, ItemType.Date);
                cmd.Fields.Add("LP_REGUSER", this.LP_REGUSER, ItemType.String);
                cmd.Fields.Add("LP_REMUNERATIONFLAG", this.MethodIsNull(this.LP_REMUNERATIONFLAG), ItemType.Integer);
                // The remuneration fare is the last updated field, sixty-eight in all: the
                // seventy-one selected columns less the three key columns.
                cmd.Fields.Add("LP_REMUNERATIONFARE", this.MethodIsNull(this.LP_REMUNERATIONFARE), ItemType.Integer);
                // The WHERE clause uses << placeholders, which are bound from Conditions, not from
                // Fields. The key columns themselves are not among the updated fields.
                cmd.Condition = "WHERE LD_ID = <<LD_ID AND LP_DATE = <<LP_DATE AND LP_SEQNBR = <<LP_SEQNBR";
                // The key is bound from the current properties, so LP_SEQNBR must already hold the
                // stored row's value, for example the one Add assigned.
                cmd.Conditions.Add("LD_ID", this.LD_ID, ItemType.Integer);
                cmd.Conditions.Add("LP_DATE", this.LP_DATE, ItemType.Date);
                cmd.Conditions.Add("LP_SEQNBR", this.LP_SEQNBR, ItemType.Integer);
                // Execute runs on a new CreateDatabase result. This method reads no result from it
                // and makes no check of its own on how many rows were changed.
                cmd.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Every failure is rethrown with this message, and the cause is kept as
                // InnerException.
                throw new Exception("Erro ao inserir", ex);
            }
        }     

        /// <summary>
        /// Calls the LIN_GETLINEPRICE stored function. It returns its result in
        /// OperationResult.ReturnObject, or any error in OperationException; exceptions never
        /// propagate to the caller. A key missing from pParameters is passed as DBNull.
        /// </summary>
        public OperationResult GetLinePrices(Dictionary<string, string> pParameters)
        {
            // The transaction is opened on its own CreateDatabase instance, and the SqlQuery is
            // bound to it.
            Framework.DataBase.Transaction cmdTrans = new Framework.DataBase.Transaction(DataBase.Instance.CreateDatabase());
            // The result object is created before the try, so it can be returned either with the
            // function value or with the caught exception.
            var oResult = new OperationResult();
            Framework.DataBase.SqlQuery pSqlQuery = null;
            // One variable is reused for each parameter in turn. Each parameter is added to the
            // list before the variable is reassigned, so the list ends up with seven distinct
            // parameters.
            IDataParameter param;

            try
            {
                // The list collects the parameters in the order they are created, and they are
                // attached to the query together by AddRange.
                var pListParameter = new List<IDataParameter>();

                // The SqlQuery is built on the transaction and names LIN_GETLINEPRICE. Its
                // DataBase property supplies the CreateParameter factory used for every parameter
                // below.
                pSqlQuery = new Framework.DataBase.SqlQuery(cmdTrans, "LIN_GETLINEPRICE");
                // Each parameter is cast to OracleParameter to set OracleType. This runs only
                // where CreateParameter returns an OracleParameter; any other type throws
                // InvalidCastException, which ends up in OperationException.
                param = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Number;
                // This is a fixed input value, sent unchanged on every call.
                param.ParameterName = "P_FUNC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = 14020;
                pListParameter.Add(param);
                param = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Number;
                // The keys read from pParameters are the parameter names themselves, including the
                // P_ prefix.
                param.ParameterName = "P_APP_ISS_ID";
                param.Direction = ParameterDirection.Input;
                // Numeric inputs go through DBToUInt16. Values above 65535 or below 0 cannot be
                // represented as UInt16.
                if (pParameters.ContainsKey("P_APP_ISS_ID"))
                    param.Value = pParameters["P_APP_ISS_ID"].DBToUInt16();
                else
                    param.Value = DBNull.Value;
                // An absent key gives DBNull, so a caller may leave out any input. A null
                // dictionary throws on ContainsKey inside the try and comes back as
                // OperationException.
                pListParameter.Add(param);
                param = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Number;
                ((OracleParameter)param).Size = 2000;
                // P_APP_ID also sets Size 2000, unlike the other numeric inputs. Its value still
                // goes through DBToUInt16.
                param.ParameterName = "P_APP_ID";
                param.Direction = ParameterDirection.Input;
                if (pParameters.ContainsKey("P_APP_ID"))
                    param.Value = pParameters["P_APP_ID"].DBToUInt16();
                else
                    param.Value = DBNull.Value;
                pListParameter.Add(param);
                param = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Number;
                param.ParameterName = "P_LD_ID";
                param.Direction = ParameterDirection.Input;
                // P_LD_ID follows the same pattern: a present key is converted, and an absent key
                // sends DBNull.
                if (pParameters.ContainsKey("P_LD_ID"))
                    param.Value = pParameters["P_LD_ID"].DBToUInt16();
                else
                    param.Value = DBNull.Value;
                pListParameter.Add(param);
                param = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Number;
                // P_SECTION_DIR is the fifth parameter. Like the other numeric inputs, it arrives
                // as text in the dictionary and is converted with DBToUInt16.
                param.ParameterName = "P_SECTION_DIR";
                param.Direction = ParameterDirection.Input;
                if (pParameters.ContainsKey("P_SECTION_DIR"))
                    param.Value = pParameters["P_SECTION_DIR"].DBToUInt16();
                else
                    param.Value = DBNull.Value;
                pListParameter.Add(param);
                param = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.DateTime;
                // P_DATE is the only input converted with DBToDateTime and typed
                // OracleType.DateTime.
                param.ParameterName = "P_DATE";
                param.Direction = ParameterDirection.Input;
                if (pParameters.ContainsKey("P_DATE"))
                    param.Value = pParameters["P_DATE"].DBToDateTime();
                else
                    param.Value = DBNull.Value;
                // The six inputs are now in the list, at indexes 0 to 5.
                pListParameter.Add(param);
                param = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Number;
                // The name is P_RETURNVALUE, but the value is found by index below. Renaming it
                // does not affect the read, while moving it does.
                param.ParameterName = "P_RETURNVALUE";
                // The function result comes back through this ReturnValue parameter. It must stay
                // the seventh parameter added, because its value is read by index.
                param.Direction = ParameterDirection.ReturnValue;
                // Added last, so it sits at index 6.
                pListParameter.Add(param);
                // The parameters are bound in the order added. Index 6 below refers to
                // P_RETURNVALUE.
                pSqlQuery.Parameters.AddRange(pListParameter);
                // If this throws, ReturnObject stays unset and the catch fills OperationException
                // instead.
                pSqlQuery.ExecuteNonQueryProc();
                // The value read here is whatever the function returned, boxed as the provider
                // delivers it.
                oResult.ReturnObject = pSqlQuery.Parameters[6].Value;

            }
            catch (Exception ex)
            {
                // Any failure, whether from a cast, a conversion or the call itself, is stored
                // here and not rethrown.
                oResult.OperationException = new SerializableException(ex);
            }
            // When the method returns, either ReturnObject or OperationException has been
            // assigned, never both.
            return oResult;
        }

        /// <summary>
        /// Part of the primary key. It takes the parent's value (DefaultValue "PARENT") and is
        /// read-only in the interface.
        /// </summary>
        [DefaultValue("PARENT"), PrimaryKey, Hidden(true, true, true), UniLine, Attributes.ReadOnly, HiddenDataGrid(false), PropertyDetails("ID", VarType.Decimal, -1)]
        public decimal LD_ID
        {
            get
            {
                return this._LD_ID;
            }
            set
            {
                // Plain storage with no checks. The PARENT default and the read-only flag are
                // attributes only, so code can still assign any value.
                this._LD_ID = value;
            }
        }
        /// <summary>
        /// LP_DATE is the second key column and is shown with a date input. It is also the date
        /// that Add's duplicate check matches on.
        /// </summary>
        [Hidden(true, false, false), PrimaryKey, PropertyDetails("Data", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime LP_DATE
        {
            get
            {
                return this._LP_DATE;
            }
            set
            {
                // No normalisation is applied, so the time part assigned here is the one every key
                // comparison uses.
                this._LP_DATE = value;
            }
        }
        /// <summary>
        /// Part of the primary key. Add assigns it from the table's next value, so any value set
        /// earlier is replaced.
        /// </summary>
        [Hidden(true, true, true), PrimaryKey, HiddenDataGrid(true), PropertyDetails("Sequencial", VarType.Decimal, -1), Attributes.ReadOnly]
        public decimal LP_SEQNBR
        {
            get
            {
                return this._LP_SEQNBR;
            }
            set
            {
                // Plain storage. A value set before Add does not reach the inserted row, because
                // Add replaces it.
                this._LP_SEQNBR = value;
            }
        }
        /// <summary>
        /// Issuer. It is normally derived from the composite APP_ID, not entered directly.
        /// </summary>
        [PropertyDetails("Emissor", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.IssuerCollection", "ISS_DESCSHORT", "ISS_ID", true, "Selecione"), HiddenDataGrid(true), Hidden(true, true, true)]
        public decimal ISS_ID
        {
            get
            {
                // The getter returns the stored field. Any derivation happens only when the setter
                // runs.
                return this._ISS_ID;
            }
            set
            {
                // When _APP_ID has eight digits, the assigned value is ignored and the issuer is
                // taken from its first three digits. For example, _APP_ID 12345678 gives ISS_ID
                // 123. A 7-digit composite such as 1200345 does not trigger this, so in that case
                // the value passed in is kept.
                if (this._APP_ID.ToString().Length == 8)
                {                    
                    // Example: _APP_ID 12300045 stays "12300045" after padding, and Substring(0,
                    // 3) gives "123", so ISS_ID becomes 123 whatever value was passed in.
                    this._ISS_ID = Convert.ToDecimal(PadLeftApp_id(this._APP_ID.ToString()).Substring(0, 3));
                }
                else
                {
                    // For any other length the value is stored as passed. Example: with _APP_ID at
                    // its default 0, the text "0" has length 1, so assigning 7 stores 7.
                    this._ISS_ID = value;
                }
            }
        }
        /// <summary>
        /// Holds the 3+5 digit composite from the queries until Add or Update splits it. After the
        /// split it holds only the 5-digit application.
        /// </summary>
        [PropertyDetails("Aplicação", VarType.Decimal, 30, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ApplicationXIssCollection", "APP_NAMES", "APP_ID_ORIG", true, "Selecione")]
        public decimal APP_ID
        {
            get
            {
                // No derivation happens in the getter. Callers see the composite or the split
                // value, whichever was assigned last.
                return this._APP_ID;
            }
            set
            {
                // Assigning APP_ID does not update ISS_ID. Only a later assignment to ISS_ID
                // derives the issuer from it.
                this._APP_ID = value;
            }
        }
        /// <summary>
        /// The time group is chosen from a list keyed by LITG_ID. A value of 0 means no time group
        /// and is written through MethodIsNull as null.
        /// </summary>
        [PropertyDetails("Grupos de Tempo", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LineIntegTimeGroupsCollection", "LITG_DESC", "LITG_ID", true, "Selecione")]
        public decimal LITG_ID
        {
            get
            {
                return this._LITG_ID;
            }
            set
            {
                this._LITG_ID = value;
            }
        }
        /// <summary>
        /// Outbound price of section 1, shown as currency. The same attributes and plain storage
        /// repeat for every section pair up to section 30.
        /// </summary>
        [PropertyDetails("Seção01 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT1_IDA
        {
            get
            {
                return this._LP_SCT1_IDA;
            }
            set
            {
                this._LP_SCT1_IDA = value;
            }
        }
        /// <summary>
        /// Return price of section 1. An unset value is 0, and MethodIsNull writes it as null.
        /// </summary>
        [PropertyDetails("Seção01 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT1_VOLTA
        {
            get
            {
                return this._LP_SCT1_VOLTA;
            }
            set
            {
                this._LP_SCT1_VOLTA = value;
            }
        }
        [PropertyDetails("Seção02 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT2_IDA
        {
            get
            {
                return this._LP_SCT2_IDA;
            }
            set
            {
                this._LP_SCT2_IDA = value;
            }
        }
        [PropertyDetails("Seção02 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT2_VOLTA
        {
            get
            {
                return this._LP_SCT2_VOLTA;
            }
            set
            {
                this._LP_SCT2_VOLTA = value;
            }
        }
        [PropertyDetails("Seção03 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT3_IDA
        {
            get
            {
                return this._LP_SCT3_IDA;
            }
            set
            {
                this._LP_SCT3_IDA = value;
            }
        }
        [PropertyDetails("Seção03 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT3_VOLTA
        {
            get
            {
                return this._LP_SCT3_VOLTA;
            }
            set
            {
                this._LP_SCT3_VOLTA = value;
            }
        }
        [PropertyDetails("Seção04 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT4_IDA
        {
            get
            {
                return this._LP_SCT4_IDA;
            }
            set
            {
                this._LP_SCT4_IDA = value;
            }
        }
        [PropertyDetails("Seção04 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT4_VOLTA
        {
            get
            {
                return this._LP_SCT4_VOLTA;
            }
            set
            {
                this._LP_SCT4_VOLTA = value;
            }
        }
        [PropertyDetails("Seção05 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT5_IDA
        {
            get
            {
                return this._LP_SCT5_IDA;
            }
            set
            {
                this._LP_SCT5_IDA = value;
            }
        }
        [PropertyDetails("Seção05 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT5_VOLTA
        {
            get
            {
                return this._LP_SCT5_VOLTA;
            }
            set
            {
                this._LP_SCT5_VOLTA = value;
            }
        }
        [PropertyDetails("Seção06 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT6_IDA
        {
            get
            {
                return this._LP_SCT6_IDA;
            }
            set
            {
                this._LP_SCT6_IDA = value;
            }
        }
        [PropertyDetails("Seção06 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT6_VOLTA
        {
            get
            {
                return this._LP_SCT6_VOLTA;
            }
            set
            {
                this._LP_SCT6_VOLTA = value;
            }
        }
        [PropertyDetails("Seção07 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT7_IDA
        {
            get
            {
                return this._LP_SCT7_IDA;
            }
            set
            {
                this._LP_SCT7_IDA = value;
            }
        }
        [PropertyDetails("Seção07 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT7_VOLTA
        {
            get
            {
                return this._LP_SCT7_VOLTA;
            }
            set
            {
                this._LP_SCT7_VOLTA = value;
            }
        }
        [PropertyDetails("Seção08 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT8_IDA
        {
            get
            {
                return this._LP_SCT8_IDA;
            }
            set
            {
                this._LP_SCT8_IDA = value;
            }
        }
        [PropertyDetails("Seção08 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT8_VOLTA
        {
            get
            {
                return this._LP_SCT8_VOLTA;
            }
            set
            {
                this._LP_SCT8_VOLTA = value;
            }
        }
        [PropertyDetails("Seção09 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT9_IDA
        {
            get
            {
                return this._LP_SCT9_IDA;
            }
            set
            {
                this._LP_SCT9_IDA = value;
            }
        }
        [PropertyDetails("Seção09 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT9_VOLTA
        {
            get
            {
                return this._LP_SCT9_VOLTA;
            }
            set
            {
                this._LP_SCT9_VOLTA = value;
            }
        }
        [PropertyDetails("Seção10 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT10_IDA
        {
            get
            {
                return this._LP_SCT10_IDA;
            }
            set
            {
                this._LP_SCT10_IDA = value;
            }
        }
        [PropertyDetails("Seção10 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT10_VOLTA
        {
            get
            {
                return this._LP_SCT10_VOLTA;
            }
            set
            {
                this._LP_SCT10_VOLTA = value;
            }
        }
        [PropertyDetails("Seção11 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT11_IDA
        {
            get
            {
                return this._LP_SCT11_IDA;
            }
            set
            {
                this._LP_SCT11_IDA = value;
            }
        }
        [PropertyDetails("Seção11 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT11_VOLTA
        {
            get
            {
                return this._LP_SCT11_VOLTA;
            }
            set
            {
                this._LP_SCT11_VOLTA = value;
            }
        }
        [PropertyDetails("Seção12 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT12_IDA
        {
            get
            {
                return this._LP_SCT12_IDA;
            }
            set
            {
                this._LP_SCT12_IDA = value;
            }
        }
        [PropertyDetails("Seção12 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT12_VOLTA
        {
            get
            {
                return this._LP_SCT12_VOLTA;
            }
            set
            {
                this._LP_SCT12_VOLTA = value;
            }
        }
        [PropertyDetails("Seção13 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT13_IDA
        {
            get
            {
                return this._LP_SCT13_IDA;
            }
            set
            {
                this._LP_SCT13_IDA = value;
            }
        }
        [PropertyDetails("Seção13 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT13_VOLTA
        {
            get
            {
                return this._LP_SCT13_VOLTA;
            }
            set
            {
                this._LP_SCT13_VOLTA = value;
            }
        }
        [PropertyDetails("Seção14 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT14_IDA
        {
            get
            {
                return this._LP_SCT14_IDA;
            }
            set
            {
                this._LP_SCT14_IDA = value;
            }
        }
        [PropertyDetails("Seção14 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT14_VOLTA
        {
            get
            {
                return this._LP_SCT14_VOLTA;
            }
            set
            {
                this._LP_SCT14_VOLTA = value;
            }
        }
        [PropertyDetails("Seção15 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT15_IDA
        {
            get
            {
                return this._LP_SCT15_IDA;
            }
            set
            {
                this._LP_SCT15_IDA = value;
            }
        }
        [PropertyDetails("Seção15 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT15_VOLTA
        {
            get
            {
                return this._LP_SCT15_VOLTA;
            }
            set
            {
                this._LP_SCT15_VOLTA = value;
            }
        }
        [PropertyDetails("Seção16 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT16_IDA
        {
            get
            {
                return this._LP_SCT16_IDA;
            }
            set
            {
                this._LP_SCT16_IDA = value;
            }
        }
        [PropertyDetails("Seção16 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT16_VOLTA
        {
            get
            {
                return this._LP_SCT16_VOLTA;
            }
            set
            {
                this._LP_SCT16_VOLTA = value;
            }
        }
        [PropertyDetails("Seção17 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT17_IDA
        {
            get
            {
                return this._LP_SCT17_IDA;
            }
            set
            {
                this._LP_SCT17_IDA = value;
            }
        }
        [PropertyDetails("Seção17 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT17_VOLTA
        {
            get
            {
                return this._LP_SCT17_VOLTA;
            }
            set
            {
                this._LP_SCT17_VOLTA = value;
            }
        }
        [PropertyDetails("Seção18 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT18_IDA
        {
            get
            {
                return this._LP_SCT18_IDA;
            }
            set
            {
                this._LP_SCT18_IDA = value;
            }
        }
        [PropertyDetails("Seção18 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT18_VOLTA
        {
            get
            {
                return this._LP_SCT18_VOLTA;
            }
            set
            {
                this._LP_SCT18_VOLTA = value;
            }
        }
        [PropertyDetails("Seção19 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT19_IDA
        {
            get
            {
                return this._LP_SCT19_IDA;
            }
            set
            {
                this._LP_SCT19_IDA = value;
            }
        }
        [PropertyDetails("Seção19 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT19_VOLTA
        {
            get
            {
                return this._LP_SCT19_VOLTA;
            }
            set
            {
                this._LP_SCT19_VOLTA = value;
            }
        }
        [PropertyDetails("Seção20 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT20_IDA
        {
            get
            {
                return this._LP_SCT20_IDA;
            }
            set
            {
                this._LP_SCT20_IDA = value;
            }
        }
        [PropertyDetails("Seção20 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT20_VOLTA
        {
            get
            {
                return this._LP_SCT20_VOLTA;
            }
            set
            {
                this._LP_SCT20_VOLTA = value;
            }
        }
        [PropertyDetails("Seção21 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT21_IDA
        {
            get
            {
                return this._LP_SCT21_IDA;
            }
            set
            {
                this._LP_SCT21_IDA = value;
            }
        }
        [PropertyDetails("Seção21 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT21_VOLTA
        {
            get
            {
                return this._LP_SCT21_VOLTA;
            }
            set
            {
                this._LP_SCT21_VOLTA = value;
            }
        }
        [PropertyDetails("Seção22 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT22_IDA
        {
            get
            {
                return this._LP_SCT22_IDA;
            }
            set
            {
                this._LP_SCT22_IDA = value;
            }
        }
        [PropertyDetails("Seção22 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT22_VOLTA
        {
            get
            {
                return this._LP_SCT22_VOLTA;
            }
            set
            {
                this._LP_SCT22_VOLTA = value;
            }
        }
        [PropertyDetails("Seção23 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT23_IDA
        {
            get
            {
                return this._LP_SCT23_IDA;
            }
            set
            {
                this._LP_SCT23_IDA = value;
            }
        }
        [PropertyDetails("Seção23 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT23_VOLTA
        {
            get
            {
                return this._LP_SCT23_VOLTA;
            }
            set
            {
                this._LP_SCT23_VOLTA = value;
            }
        }
        [PropertyDetails("Seção24 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT24_IDA
        {
            get
            {
                return this._LP_SCT24_IDA;
            }
            set
            {
                this._LP_SCT24_IDA = value;
            }
        }
        [PropertyDetails("Seção24 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT24_VOLTA
        {
            get
            {
                return this._LP_SCT24_VOLTA;
            }
            set
            {
                this._LP_SCT24_VOLTA = value;
            }
        }
        [PropertyDetails("Seção25 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT25_IDA
        {
            get
            {
                return this._LP_SCT25_IDA;
            }
            set
            {
                this._LP_SCT25_IDA = value;
            }
        }
        /// <summary>
        /// From section 25 return onward, some attribute lists are written in a different order.
        /// The order of attributes in the list does not change which attributes apply.
        /// </summary>
        [Hidden(true, false, false), PropertyDetails("Seção25 Volta", VarType.Currency, -1), HiddenDataGrid(true)]
        public decimal LP_SCT25_VOLTA
        {
            get
            {
                return this._LP_SCT25_VOLTA;
            }
            set
            {
                this._LP_SCT25_VOLTA = value;
            }
        }
        [Hidden(true, false, false), PropertyDetails("Seção26 Ida", VarType.Currency, -1), HiddenDataGrid(true)]
        public decimal LP_SCT26_IDA
        {
            get
            {
                return this._LP_SCT26_IDA;
            }
            set
            {
                this._LP_SCT26_IDA = value;
            }
        }
        [PropertyDetails("Seção26 Volta", VarType.Currency, -1), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal LP_SCT26_VOLTA
        {
            get
            {
                return this._LP_SCT26_VOLTA;
            }
            set
            {
                this._LP_SCT26_VOLTA = value;
            }
        }
        [PropertyDetails("Seção27 Ida", VarType.Currency, -1), Hidden(true, false, false), HiddenDataGrid(true)]
        public decimal LP_SCT27_IDA
        {
            get
            {
                return this._LP_SCT27_IDA;
            }
            set
            {
                this._LP_SCT27_IDA = value;
            }
        }
        [PropertyDetails("Seção27 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT27_VOLTA
        {
            get
            {
                return this._LP_SCT27_VOLTA;
            }
            set
            {
                this._LP_SCT27_VOLTA = value;
            }
        }
        [PropertyDetails("Seção28 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT28_IDA
        {
            get
            {
                return this._LP_SCT28_IDA;
            }
            set
            {
                this._LP_SCT28_IDA = value;
            }
        }
        [PropertyDetails("Seção28 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT28_VOLTA
        {
            get
            {
                return this._LP_SCT28_VOLTA;
            }
            set
            {
                this._LP_SCT28_VOLTA = value;
            }
        }
        [PropertyDetails("Seção29 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT29_IDA
        {
            get
            {
                return this._LP_SCT29_IDA;
            }
            set
            {
                this._LP_SCT29_IDA = value;
            }
        }
        [PropertyDetails("Seção29 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT29_VOLTA
        {
            get
            {
                return this._LP_SCT29_VOLTA;
            }
            set
            {
                this._LP_SCT29_VOLTA = value;
            }
        }
        /// <summary>
        /// Outbound price of section 30. Together with LP_SCT30_VOLTA it is the last of the sixty
        /// price columns that Add and Update write.
        /// </summary>
        [PropertyDetails("Seção30 Ida", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT30_IDA
        {
            get
            {
                return this._LP_SCT30_IDA;
            }
            set
            {
                this._LP_SCT30_IDA = value;
            }
        }
        [PropertyDetails("Seção30 Volta", VarType.Currency, -1), HiddenDataGrid(true), Hidden(true, false, false)]
        public decimal LP_SCT30_VOLTA
        {
            get
            {
                return this._LP_SCT30_VOLTA;
            }
            set
            {
                this._LP_SCT30_VOLTA = value;
            }
        }

        /// <summary>
        /// Status is part of the duplicate check in Add. Records with the same line, date and
        /// application count as duplicates only when their status is equal.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 20, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string LP_STATUS
        {
            get
            {
                return this._LP_STATUS;
            }
            set
            {
                // Status is stored as given, including null. Add then uses it as is, both in the
                // duplicate match and in the insert.
                this._LP_STATUS = value;
            }
        }
        /// <summary>
        /// The DefaultValue marker names REGDATE. Within this class the date is assigned only by
        /// Build or by a caller through this setter.
        /// </summary>
        [Hidden(false, true, true), DefaultValue("REGDATE"), PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime LP_REGDATE
        {
            get
            {
                return this._LP_REGDATE;
            }
            set
            {
                this._LP_REGDATE = value;
            }
        }
        /// <summary>
        /// Same pattern as LP_REGDATE: DefaultValue names REGUSER, and this class only stores what
        /// Build or a caller assigns.
        /// </summary>
        [DefaultValue("REGUSER"), PropertyDetails("Usuário", VarType.String, 20), Hidden(false, true, true)]
        public string LP_REGUSER
        {
            get
            {
                return this._LP_REGUSER;
            }
            set
            {
                this._LP_REGUSER = value;
            }
        }
        /// <summary>
        /// A value of 0 or -1 is stored as NULL, through MethodIsNull.
        /// </summary>
        [PropertyDetails("Tarifa de remuneração", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.RemunerationFeeCollection", "DESC", "CODE")]
        public decimal LP_REMUNERATIONFLAG
        {
            get
            {
                return this._LP_REMUNERATIONFLAG;
            }
            set                                      
            {
                // Plain storage. MethodIsNull sends both 0 and -1 as null, and Add and Update use
                // only MethodIsNull, never MethodIsValid, for this value.
                this._LP_REMUNERATIONFLAG = value;
            }
        }
        /// <summary>
        /// Although this is shown as a currency value, it is bound as ItemType.Integer in Add and
        /// Update. A value of 0 is stored as NULL.
        /// </summary>
        [PropertyDetails("Valor da tarifa de remuneração", VarType.Currency, -1, InterfaceType.TextBox), HiddenDataGrid(true)]
        public decimal LP_REMUNERATIONFARE
        {
            get
            {
                return this._LP_REMUNERATIONFARE;
            }
            set
            {
                // Stored unchanged. A fare of -1 is also sent as null by MethodIsNull, the same as
                // 0.
                this._LP_REMUNERATIONFARE = value;
            }
        }
    }
}
