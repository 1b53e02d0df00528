/*
 * Maps one LINEDISCOUNTS row onto an object and writes it back. An object is filled in one of two
 * ways: a constructor queries the row in the connection's SQL dialect and passes it to ReflectRow,
 * or Build sets every property from raw column values and copies the same values into the
 * inherited Row. Add and Update first split the composite APP_ID into its issuer and application
 * parts. They then turn the properties into an insert or update command, sending the nullable
 * numbers and dates through MethodIsNull as text or null. ISS_ID and APP_ID share state through
 * _APP_ID, so the order in which they are assigned changes the result. Every query and command
 * runs on an instance obtained from DataBase.Instance.CreateDatabase().
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// One discount row of LINEDISCOUNTS, keyed by LD_ID, LDI_ID and LDI_SEQNBR. It carries
    /// outbound (IDA) and return (VOLTA) values for thirty sections. Zero stands for "no value" in
    /// both directions: Build reads DBNull as 0, and MethodIsNull writes 0 or -1 back as NULL.
    /// </summary>
    [Serializable]
    [ClassDetails("Descontos de Linhas")]
    [ParameterSequence("LDI_SCT", "LD_SECTIONSQTY", 1, 2)]
    public sealed class LineDiscounts : Base.Object
    {
        #region Constantes QueryConstructors

        //QueryConstructor para a chave primaria LD_ID
        private const string ORACLE_QUERYCONSTRUCTOR_LD_ID =
            "SELECT LD_ID,LDI_ID,LDI_SEQNBR,DT_ID,ISS_ID,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) as APP_ID,LDI_DATESTART,LDI_DATEEND,LDI_TIMESTART,LDI_TIMEEND,LDI_SCT1_IDA,LDI_SCT1_VOLTA,LDI_SCT2_IDA,LDI_SCT2_VOLTA,LDI_SCT3_IDA,LDI_SCT3_VOLTA,LDI_SCT4_IDA,LDI_SCT4_VOLTA,LDI_SCT5_IDA,LDI_SCT5_VOLTA,LDI_SCT6_IDA,LDI_SCT6_VOLTA,LDI_SCT7_IDA,LDI_SCT7_VOLTA,LDI_SCT8_IDA,LDI_SCT8_VOLTA,LDI_SCT9_IDA,LDI_SCT9_VOLTA,LDI_SCT10_IDA,LDI_SCT10_VOLTA,LDI_SCT11_IDA,LDI_SCT11_VOLTA,LDI_SCT12_IDA,LDI_SCT12_VOLTA,LDI_SCT13_IDA,LDI_SCT13_VOLTA,LDI_SCT14_IDA,LDI_SCT14_VOLTA,LDI_SCT15_IDA,LDI_SCT15_VOLTA,LDI_SCT16_IDA,LDI_SCT16_VOLTA,LDI_SCT17_IDA,LDI_SCT17_VOLTA,LDI_SCT18_IDA,LDI_SCT18_VOLTA,LDI_SCT19_IDA,LDI_SCT19_VOLTA,LDI_SCT20_IDA,LDI_SCT20_VOLTA,LDI_SCT21_IDA,LDI_SCT21_VOLTA,LDI_SCT22_IDA,LDI_SCT22_VOLTA,LDI_SCT23_IDA,LDI_SCT23_VOLTA,LDI_SCT24_IDA,LDI_SCT24_VOLTA,LDI_SCT25_IDA,LDI_SCT25_VOLTA,LDI_SCT26_IDA,LDI_SCT26_VOLTA,LDI_SCT27_IDA,LDI_SCT27_VOLTA,LDI_SCT28_IDA,LDI_SCT28_VOLTA,LDI_SCT29_IDA,LDI_SCT29_VOLTA,LDI_SCT30_IDA,LDI_SCT30_VOLTA,LDI_STATUS,LDI_REGDATE,LDI_REGUSER,LDI_SECTION FROM LINEDISCOUNTS WHERE LD_ID = >>LD_ID";
        /// <summary>
        /// The APP_ID column returned here is a composite, not the stored value. ISS_ID is padded
        /// to three digits and APP_ID to five, then the two are joined and cast to decimal. For
        /// example, ISS_ID 12 and APP_ID 345 give "012" + "00345" = 1200345. Add, Update and the
        /// ISS_ID setter split this number back into its two parts, so both dialects must keep
        /// producing the same layout.
        /// </summary>
        private const string SQL_QUERYCONSTRUCTOR_LD_ID = "SELECT LD_ID,LDI_ID,LDI_SEQNBR,DT_ID,ISS_ID,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID,LDI_DATESTART,LDI_DATEEND,LDI_TIMESTART,LDI_TIMEEND,LDI_SCT1_IDA,LDI_SCT1_VOLTA,LDI_SCT2_IDA,LDI_SCT2_VOLTA,LDI_SCT3_IDA,LDI_SCT3_VOLTA,LDI_SCT4_IDA,LDI_SCT4_VOLTA,LDI_SCT5_IDA,LDI_SCT5_VOLTA,LDI_SCT6_IDA,LDI_SCT6_VOLTA,LDI_SCT7_IDA,LDI_SCT7_VOLTA,LDI_SCT8_IDA,LDI_SCT8_VOLTA,LDI_SCT9_IDA,LDI_SCT9_VOLTA,LDI_SCT10_IDA,LDI_SCT10_VOLTA,LDI_SCT11_IDA,LDI_SCT11_VOLTA,LDI_SCT12_IDA,LDI_SCT12_VOLTA,LDI_SCT13_IDA,LDI_SCT13_VOLTA,LDI_SCT14_IDA,LDI_SCT14_VOLTA,LDI_SCT15_IDA,LDI_SCT15_VOLTA,LDI_SCT16_IDA,LDI_SCT16_VOLTA,LDI_SCT17_IDA,LDI_SCT17_VOLTA,LDI_SCT18_IDA,LDI_SCT18_VOLTA,LDI_SCT19_IDA,LDI_SCT19_VOLTA,LDI_SCT20_IDA,LDI_SCT20_VOLTA,LDI_SCT21_IDA,LDI_SCT21_VOLTA,LDI_SCT22_IDA,LDI_SCT22_VOLTA,LDI_SCT23_IDA,LDI_SCT23_VOLTA,LDI_SCT24_IDA,LDI_SCT24_VOLTA,LDI_SCT25_IDA,LDI_SCT25_VOLTA,LDI_SCT26_IDA,LDI_SCT26_VOLTA,LDI_SCT27_IDA,LDI_SCT27_VOLTA,LDI_SCT28_IDA,LDI_SCT28_VOLTA,LDI_SCT29_IDA,LDI_SCT29_VOLTA,LDI_SCT30_IDA,LDI_SCT30_VOLTA,LDI_STATUS,LDI_REGDATE,LDI_REGUSER,LDI_SECTION FROM LINEDISCOUNTS WHERE LD_ID = >>LD_ID";

        //QueryConstructor para a chave primaria LD_ID,LDI_ID,LDI_SEQNBR
        private const string ORACLE_QUERYCONSTRUCTOR_LD_ID_LDI_ID_LDI_SEQNBR = @"
            SELECT LD_ID,LDI_ID,LDI_SEQNBR,DT_ID,ISS_ID,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) as APP_ID,LDI_DATESTART,LDI_DATEEND,to_char(LDI_TIMESTART,'HH24:MI:SS') as LDI_TIMESTART,to_char(LDI_TIMEEND,'HH24:MI:SS') as LDI_TIMEEND,LDI_SCT1_IDA,LDI_SCT1_VOLTA,LDI_SCT2_IDA,LDI_SCT2_VOLTA,LDI_SCT3_IDA,LDI_SCT3_VOLTA,LDI_SCT4_IDA,LDI_SCT4_VOLTA,LDI_SCT5_IDA,LDI_SCT5_VOLTA,LDI_SCT6_IDA,LDI_SCT6_VOLTA,LDI_SCT7_IDA,LDI_SCT7_VOLTA,LDI_SCT8_IDA,LDI_SCT8_VOLTA,LDI_SCT9_IDA,LDI_SCT9_VOLTA,LDI_SCT10_IDA,LDI_SCT10_VOLTA,LDI_SCT11_IDA,LDI_SCT11_VOLTA,LDI_SCT12_IDA,LDI_SCT12_VOLTA,LDI_SCT13_IDA,LDI_SCT13_VOLTA,LDI_SCT14_IDA,LDI_SCT14_VOLTA,LDI_SCT15_IDA,LDI_SCT15_VOLTA,LDI_SCT16_IDA,LDI_SCT16_VOLTA,LDI_SCT17_IDA,LDI_SCT17_VOLTA,LDI_SCT18_IDA,LDI_SCT18_VOLTA,LDI_SCT19_IDA,LDI_SCT19_VOLTA,LDI_SCT20_IDA,LDI_SCT20_VOLTA,LDI_SCT21_IDA,LDI_SCT21_VOLTA,LDI_SCT22_IDA,LDI_SCT22_VOLTA,LDI_SCT23_IDA,LDI_SCT23_VOLTA,LDI_SCT24_IDA,LDI_SCT24_VOLTA,LDI_SCT25_IDA,LDI_SCT25_VOLTA,LDI_SCT26_IDA,LDI_SCT26_VOLTA,LDI_SCT27_IDA,LDI_SCT27_VOLTA,LDI_SCT28_IDA,LDI_SCT28_VOLTA,LDI_SCT29_IDA,LDI_SCT29_VOLTA,LDI_SCT30_IDA,LDI_SCT30_VOLTA,LDI_STATUS,LDI_REGDATE,LDI_REGUSER,LDI_SECTION FROM LINEDISCOUNTS WHERE LD_ID = >>LD_ID AND LDI_ID = >>LDI_ID AND LDI_SEQNBR = >>LDI_SEQNBR";
        /// <summary>
        /// This lookup formats the time window as HH:MM:SS text in both dialects (to_char in
        /// Oracle, style 108 in SQL Server). The single-key queries return the raw time columns
        /// instead. The two shapes must stay the same across Oracle and SQL Server, because the
        /// same row loader reads both.
        /// </summary>
        private const string SQL_QUERYCONSTRUCTOR_LD_ID_LDI_ID_LDI_SEQNBR = @"
            SELECT LD_ID,LDI_ID,LDI_SEQNBR,DT_ID,ISS_ID,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID,LDI_DATESTART,LDI_DATEEND,convert(varchar(8), LDI_TIMESTART,108) as LDI_TIMESTART,convert(varchar(8), LDI_TIMEEND,108) as LDI_TIMEEND,LDI_SCT1_IDA,LDI_SCT1_VOLTA,LDI_SCT2_IDA,LDI_SCT2_VOLTA,LDI_SCT3_IDA,LDI_SCT3_VOLTA,LDI_SCT4_IDA,LDI_SCT4_VOLTA,LDI_SCT5_IDA,LDI_SCT5_VOLTA,LDI_SCT6_IDA,LDI_SCT6_VOLTA,LDI_SCT7_IDA,LDI_SCT7_VOLTA,LDI_SCT8_IDA,LDI_SCT8_VOLTA,LDI_SCT9_IDA,LDI_SCT9_VOLTA,LDI_SCT10_IDA,LDI_SCT10_VOLTA,LDI_SCT11_IDA,LDI_SCT11_VOLTA,LDI_SCT12_IDA,LDI_SCT12_VOLTA,LDI_SCT13_IDA,LDI_SCT13_VOLTA,LDI_SCT14_IDA,LDI_SCT14_VOLTA,LDI_SCT15_IDA,LDI_SCT15_VOLTA,LDI_SCT16_IDA,LDI_SCT16_VOLTA,LDI_SCT17_IDA,LDI_SCT17_VOLTA,LDI_SCT18_IDA,LDI_SCT18_VOLTA,LDI_SCT19_IDA,LDI_SCT19_VOLTA,LDI_SCT20_IDA,LDI_SCT20_VOLTA,LDI_SCT21_IDA,LDI_SCT21_VOLTA,LDI_SCT22_IDA,LDI_SCT22_VOLTA,LDI_SCT23_IDA,LDI_SCT23_VOLTA,LDI_SCT24_IDA,LDI_SCT24_VOLTA,LDI_SCT25_IDA,LDI_SCT25_VOLTA,LDI_SCT26_IDA,LDI_SCT26_VOLTA,LDI_SCT27_IDA,LDI_SCT27_VOLTA,LDI_SCT28_IDA,LDI_SCT28_VOLTA,LDI_SCT29_IDA,LDI_SCT29_VOLTA,LDI_SCT30_IDA,LDI_SCT30_VOLTA,LDI_STATUS,LDI_REGDATE,LDI_REGUSER,LDI_SECTION FROM LINEDISCOUNTS WHERE LD_ID = >>LD_ID AND LDI_ID = >>LDI_ID AND LDI_SEQNBR = >>LDI_SEQNBR";

        #endregion

        #region Membros de Variáveis Locais

        /// <summary>
        /// LD_ID, LDI_ID and LDI_SEQNBR together match the WHERE clause of the three-key query and
        /// of Update. A row is found or rewritten only when all three agree with the stored values.
        /// </summary>
        private decimal _LD_ID;
        private decimal _LDI_ID;
        private decimal _LDI_SEQNBR;
        /// <summary>
        /// _DT_ID is sent to the database as a plain decimal in both Add and Update, with no null
        /// mapping. A discount type of 0 therefore reaches the table as 0, not as NULL.
        /// </summary>
        private decimal _DT_ID;
        /// <summary>
        /// Code in this class writes _ISS_ID only through the ISS_ID setter. That setter may
        /// discard the assigned value and take the issuer from _APP_ID instead.
        /// </summary>
        private decimal _ISS_ID;
        /// <summary>
        /// _APP_ID holds the composite number produced by the queries until Add or Update runs, and
        /// the bare application part afterwards. The ISS_ID setter tests the character length of
        /// this value's text.
        /// </summary>
        private decimal _APP_ID;
        /// <summary>
        /// The two date fields keep a full DateTime. If either is still MinValue, Add and Update
        /// throw: MethodIsNull turns MinValue into null, and DateTime.Parse rejects null.
        /// </summary>
        private DateTime _LDI_DATESTART;
        private DateTime _LDI_DATEEND;
        /// <summary>
        /// Only the time of day of these two fields is saved. Before writing, their date part is
        /// replaced by a fixed one.
        /// </summary>
        private DateTime _LDI_TIMESTART;
        private DateTime _LDI_TIMEEND;
        /// <summary>
        /// Sixty section fields follow, an outbound (IDA) and a return (VOLTA) value for each of
        /// sections 1 to 30. Build fills each one from its own boxed argument, and Add and Update
        /// write each one through MethodIsNull.
        /// </summary>
        private decimal _LDI_SCT1_IDA;
        private decimal _LDI_SCT1_VOLTA;
        private decimal _LDI_SCT2_IDA;
        private decimal _LDI_SCT2_VOLTA;
        private decimal _LDI_SCT3_IDA;
        private decimal _LDI_SCT3_VOLTA;
        private decimal _LDI_SCT4_IDA;
        private decimal _LDI_SCT4_VOLTA;
        private decimal _LDI_SCT5_IDA;
        private decimal _LDI_SCT5_VOLTA;
        private decimal _LDI_SCT6_IDA;
        private decimal _LDI_SCT6_VOLTA;
        private decimal _LDI_SCT7_IDA;
        private decimal _LDI_SCT7_VOLTA;
        private decimal _LDI_SCT8_IDA;
        private decimal _LDI_SCT8_VOLTA;
        private decimal _LDI_SCT9_IDA;
        private decimal _LDI_SCT9_VOLTA;
        private decimal _LDI_SCT10_IDA;
        private decimal _LDI_SCT10_VOLTA;
        private decimal _LDI_SCT11_IDA;
        private decimal _LDI_SCT11_VOLTA;
        private decimal _LDI_SCT12_IDA;
        private decimal _LDI_SCT12_VOLTA;
        private decimal _LDI_SCT13_IDA;
        private decimal _LDI_SCT13_VOLTA;
        private decimal _LDI_SCT14_IDA;
        private decimal _LDI_SCT14_VOLTA;
        private decimal _LDI_SCT15_IDA;
        private decimal _LDI_SCT15_VOLTA;
        private decimal _LDI_SCT16_IDA;
        private decimal _LDI_SCT16_VOLTA;
        private decimal _LDI_SCT17_IDA;
        private decimal _LDI_SCT17_VOLTA;
        private decimal _LDI_SCT18_IDA;
        private decimal _LDI_SCT18_VOLTA;
        private decimal _LDI_SCT19_IDA;
        private decimal _LDI_SCT19_VOLTA;
        private decimal _LDI_SCT20_IDA;
        private decimal _LDI_SCT20_VOLTA;
        private decimal _LDI_SCT21_IDA;
        private decimal _LDI_SCT21_VOLTA;
        private decimal _LDI_SCT22_IDA;
        private decimal _LDI_SCT22_VOLTA;
        private decimal _LDI_SCT23_IDA;
        private decimal _LDI_SCT23_VOLTA;
        private decimal _LDI_SCT24_IDA;
        private decimal _LDI_SCT24_VOLTA;
        private decimal _LDI_SCT25_IDA;
        private decimal _LDI_SCT25_VOLTA;
        private decimal _LDI_SCT26_IDA;
        private decimal _LDI_SCT26_VOLTA;
        private decimal _LDI_SCT27_IDA;
        private decimal _LDI_SCT27_VOLTA;
        private decimal _LDI_SCT28_IDA;
        private decimal _LDI_SCT28_VOLTA;
        private decimal _LDI_SCT29_IDA;
        private decimal _LDI_SCT29_VOLTA;
        private decimal _LDI_SCT30_IDA;
        private decimal _LDI_SCT30_VOLTA;
        /// <summary>
        /// _LDI_SECTION is the only decimal that Build converts with Convert.ToDecimal instead of
        /// unboxing. That makes it the most permissive field about the type of value it is handed.
        /// </summary>
        private decimal _LDI_SECTION;
        private string _LDI_STATUS;
        /// <summary>
        /// _LDI_REGDATE and _LDI_REGUSER go to the database exactly as held, in both Add and
        /// Update. Neither method fills them, so a MinValue date or a null user is sent as such.
        /// </summary>
        private DateTime _LDI_REGDATE;
        private string _LDI_REGUSER;

        #endregion

        #region Construtor

        /// <summary>
        /// The parameterless constructor leaves every decimal at 0, both strings null and every
        /// DateTime at MinValue. Add on such an object fails at the first date field unless both
        /// dates are set first. By then NextValue has already run and LDI_ID has been replaced.
        /// </summary>
        public LineDiscounts()
            : base()
        { }

        /// <summary>
        /// Loads a single row by its full key. The command text is picked by the database type of
        /// the connection that will run it.
        /// </summary>
        public LineDiscounts(decimal pLd_id, decimal pLdi_id, decimal pLdi_seqnbr)
        {
            // The connection's DataBaseType chooses between the Oracle and SQL Server texts. The
            // same DBManager instance then runs the query, so dialect and connection always match.
            CYREVIA.Framework.DataBase.DataBase DBManager = DataBase.Instance.CreateDatabase();
            SelectCommand MethodDataBaseCommand = (DBManager.DataBaseType == DataBaseType.Oracle) ? new SelectCommand(ORACLE_QUERYCONSTRUCTOR_LD_ID_LDI_ID_LDI_SEQNBR) : new SelectCommand(SQL_QUERYCONSTRUCTOR_LD_ID_LDI_ID_LDI_SEQNBR);
            // Each key is bound by name to the placeholder of the same name in the query text. The
            // names must stay identical to the >> markers in the constants.
            MethodDataBaseCommand.Fields.Add("LD_ID", pLd_id, ItemType.Number);
            MethodDataBaseCommand.Fields.Add("LDI_ID", pLdi_id, ItemType.Number);
            MethodDataBaseCommand.Fields.Add("LDI_SEQNBR", pLdi_seqnbr, ItemType.Number);
            // ReturnDataRow yields a single DataRow, which is handed to the inherited ReflectRow
            // to populate this object. The time columns arrive as HH:MM:SS text from this query.
            DataRow MethodDataRow = MethodDataBaseCommand.ReturnDataRow(DBManager);
            ReflectRow(MethodDataRow);
        }
        /// <summary>
        /// Loads by LD_ID only. The time columns come back unformatted here, unlike in the
        /// three-key constructor.
        /// </summary>
        public LineDiscounts(decimal pLd_id)
        {
            // Here DBManager only picks the dialect. The query itself runs on a second instance
            // created inside the ReturnDataRow call below.
            CYREVIA.Framework.DataBase.DataBase DBManager = DataBase.Instance.CreateDatabase();
            SelectCommand MethodDataBaseCommand = (DBManager.DataBaseType == DataBaseType.Oracle) ? new SelectCommand(ORACLE_QUERYCONSTRUCTOR_LD_ID) : new SelectCommand(SQL_QUERYCONSTRUCTOR_LD_ID);
            // LD_ID alone is not the full key, because LDI_ID and LDI_SEQNBR complete it. The
            // query can therefore match several rows, while only one DataRow is returned and
            // reflected onto the object.
            MethodDataBaseCommand.Fields.Add("LD_ID", pLd_id, ItemType.Number);
            DataRow MethodDataRow = MethodDataBaseCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(MethodDataRow);
        }
        /// <summary>
        /// This overload leaves out the destination section, so LDI_SECTION is built as 0. Add and
        /// Update then store it as NULL.
        /// </summary>
        public LineDiscounts(Decimal pLd_id, Decimal pLdi_id, Decimal pLdi_seqnbr, Decimal pDt_id, Object pIss_id, Object pApp_id, DateTime pLdi_datestart, DateTime pLdi_dateend, DateTime pLdi_timestart, DateTime pLdi_timeend, Object pLdi_sct1_ida, Object pLdi_sct1_volta, Object pLdi_sct2_ida, Object pLdi_sct2_volta, Object pLdi_sct3_ida, Object pLdi_sct3_volta, Object pLdi_sct4_ida, Object pLdi_sct4_volta, Object pLdi_sct5_ida, Object pLdi_sct5_volta, Object pLdi_sct6_ida, Object pLdi_sct6_volta, Object pLdi_sct7_ida, Object pLdi_sct7_volta, Object pLdi_sct8_ida, Object pLdi_sct8_volta, Object pLdi_sct9_ida, Object pLdi_sct9_volta, Object pLdi_sct10_ida, Object pLdi_sct10_volta, Object pLdi_sct11_ida, Object pLdi_sct11_volta, Object pLdi_sct12_ida, Object pLdi_sct12_volta, Object pLdi_sct13_ida, Object pLdi_sct13_volta, Object pLdi_sct14_ida, Object pLdi_sct14_volta, Object pLdi_sct15_ida, Object pLdi_sct15_volta, Object pLdi_sct16_ida, Object pLdi_sct16_volta, Object pLdi_sct17_ida, Object pLdi_sct17_volta, Object pLdi_sct18_ida, Object pLdi_sct18_volta, Object pLdi_sct19_ida, Object pLdi_sct19_volta, Object pLdi_sct20_ida, Object pLdi_sct20_volta, Object pLdi_sct21_ida, Object pLdi_sct21_volta, Object pLdi_sct22_ida, Object pLdi_sct22_volta, Object pLdi_sct23_ida, Object pLdi_sct23_volta, Object pLdi_sct24_ida, Object pLdi_sct24_volta, Object pLdi_sct25_ida, Object pLdi_sct25_volta, Object pLdi_sct26_ida, Object pLdi_sct26_volta, Object pLdi_sct27_ida, Object pLdi_sct27_volta, Object pLdi_sct28_ida, Object pLdi_sct28_volta, Object pLdi_sct29_ida, Object pLdi_sct29_volta, Object pLdi_sct30_ida, Object pLdi_sct30_volta, String pLdi_status, DateTime pLdi_regdate, String pLdi_reguser)
        {
            // The trailing 0 is a boxed int, not a boxed decimal. Build reads the section with
            // Convert.ToDecimal, so this int is accepted there. The unboxing casts used for the
            // other object arguments would reject it with InvalidCastException.
            Build(pLd_id, pLdi_id, pLdi_seqnbr, pDt_id, pIss_id, pApp_id, pLdi_datestart, pLdi_dateend, pLdi_timestart, pLdi_timeend, pLdi_sct1_ida, pLdi_sct1_volta, pLdi_sct2_ida, pLdi_sct2_volta, pLdi_sct3_ida, pLdi_sct3_volta, pLdi_sct4_ida, pLdi_sct4_volta, pLdi_sct5_ida, pLdi_sct5_volta, pLdi_sct6_ida, pLdi_sct6_volta, pLdi_sct7_ida, pLdi_sct7_volta, pLdi_sct8_ida, pLdi_sct8_volta, pLdi_sct9_ida, pLdi_sct9_volta, pLdi_sct10_ida, pLdi_sct10_volta, pLdi_sct11_ida, pLdi_sct11_volta, pLdi_sct12_ida, pLdi_sct12_volta, pLdi_sct13_ida, pLdi_sct13_volta, pLdi_sct14_ida, pLdi_sct14_volta, pLdi_sct15_ida, pLdi_sct15_volta, pLdi_sct16_ida, pLdi_sct16_volta, pLdi_sct17_ida, pLdi_sct17_volta, pLdi_sct18_ida, pLdi_sct18_volta, pLdi_sct19_ida, pLdi_sct19_volta, pLdi_sct20_ida, pLdi_sct20_volta, pLdi_sct21_ida, pLdi_sct21_volta, pLdi_sct22_ida, pLdi_sct22_volta, pLdi_sct23_ida, pLdi_sct23_volta, pLdi_sct24_ida, pLdi_sct24_volta, pLdi_sct25_ida, pLdi_sct25_volta, pLdi_sct26_ida, pLdi_sct26_volta, pLdi_sct27_ida, pLdi_sct27_volta, pLdi_sct28_ida, pLdi_sct28_volta, pLdi_sct29_ida, pLdi_sct29_volta, pLdi_sct30_ida, pLdi_sct30_volta, pLdi_status, pLdi_regdate, pLdi_reguser, 0);
        }
        /// <summary>
        /// Taking the destination section as object lets a caller pass DBNull, which Build maps to
        /// 0. A boxed int or numeric text is also accepted through Convert.ToDecimal.
        /// </summary>
        public LineDiscounts(Decimal pLd_id, Decimal pLdi_id, Decimal pLdi_seqnbr, Decimal pDt_id, Object pIss_id, Object pApp_id, DateTime pLdi_datestart, DateTime pLdi_dateend, DateTime pLdi_timestart, DateTime pLdi_timeend, Object pLdi_sct1_ida, Object pLdi_sct1_volta, Object pLdi_sct2_ida, Object pLdi_sct2_volta, Object pLdi_sct3_ida, Object pLdi_sct3_volta, Object pLdi_sct4_ida, Object pLdi_sct4_volta, Object pLdi_sct5_ida, Object pLdi_sct5_volta, Object pLdi_sct6_ida, Object pLdi_sct6_volta, Object pLdi_sct7_ida, Object pLdi_sct7_volta, Object pLdi_sct8_ida, Object pLdi_sct8_volta, Object pLdi_sct9_ida, Object pLdi_sct9_volta, Object pLdi_sct10_ida, Object pLdi_sct10_volta, Object pLdi_sct11_ida, Object pLdi_sct11_volta, Object pLdi_sct12_ida, Object pLdi_sct12_volta, Object pLdi_sct13_ida, Object pLdi_sct13_volta, Object pLdi_sct14_ida, Object pLdi_sct14_volta, Object pLdi_sct15_ida, Object pLdi_sct15_volta, Object pLdi_sct16_ida, Object pLdi_sct16_volta, Object pLdi_sct17_ida, Object pLdi_sct17_volta, Object pLdi_sct18_ida, Object pLdi_sct18_volta, Object pLdi_sct19_ida, Object pLdi_sct19_volta, Object pLdi_sct20_ida, Object pLdi_sct20_volta, Object pLdi_sct21_ida, Object pLdi_sct21_volta, Object pLdi_sct22_ida, Object pLdi_sct22_volta, Object pLdi_sct23_ida, Object pLdi_sct23_volta, Object pLdi_sct24_ida, Object pLdi_sct24_volta, Object pLdi_sct25_ida, Object pLdi_sct25_volta, Object pLdi_sct26_ida, Object pLdi_sct26_volta, Object pLdi_sct27_ida, Object pLdi_sct27_volta, Object pLdi_sct28_ida, Object pLdi_sct28_volta, Object pLdi_sct29_ida, Object pLdi_sct29_volta, Object pLdi_sct30_ida, Object pLdi_sct30_volta, String pLdi_status, DateTime pLdi_regdate, String pLdi_reguser, Object pLDI_SECTION)
        {
            // Every argument is forwarded to Build unchanged, including a DBNull section. All the
            // null handling therefore lives in one place.
            Build(pLd_id, pLdi_id, pLdi_seqnbr, pDt_id, pIss_id, pApp_id, pLdi_datestart, pLdi_dateend, pLdi_timestart, pLdi_timeend, pLdi_sct1_ida, pLdi_sct1_volta, pLdi_sct2_ida, pLdi_sct2_volta, pLdi_sct3_ida, pLdi_sct3_volta, pLdi_sct4_ida, pLdi_sct4_volta, pLdi_sct5_ida, pLdi_sct5_volta, pLdi_sct6_ida, pLdi_sct6_volta, pLdi_sct7_ida, pLdi_sct7_volta, pLdi_sct8_ida, pLdi_sct8_volta, pLdi_sct9_ida, pLdi_sct9_volta, pLdi_sct10_ida, pLdi_sct10_volta, pLdi_sct11_ida, pLdi_sct11_volta, pLdi_sct12_ida, pLdi_sct12_volta, pLdi_sct13_ida, pLdi_sct13_volta, pLdi_sct14_ida, pLdi_sct14_volta, pLdi_sct15_ida, pLdi_sct15_volta, pLdi_sct16_ida, pLdi_sct16_volta, pLdi_sct17_ida, pLdi_sct17_volta, pLdi_sct18_ida, pLdi_sct18_volta, pLdi_sct19_ida, pLdi_sct19_volta, pLdi_sct20_ida, pLdi_sct20_volta, pLdi_sct21_ida, pLdi_sct21_volta, pLdi_sct22_ida, pLdi_sct22_volta, pLdi_sct23_ida, pLdi_sct23_volta, pLdi_sct24_ida, pLdi_sct24_volta, pLdi_sct25_ida, pLdi_sct25_volta, pLdi_sct26_ida, pLdi_sct26_volta, pLdi_sct27_ida, pLdi_sct27_volta, pLdi_sct28_ida, pLdi_sct28_volta, pLdi_sct29_ida, pLdi_sct29_volta, pLdi_sct30_ida, pLdi_sct30_volta, pLdi_status, pLdi_regdate, pLdi_reguser, pLDI_SECTION);
        }

        /// <summary>
        /// Fills the properties and the underlying Row from raw column values. Nullable columns
        /// arrive as object so that DBNull can be mapped to 0. Any other value must already be a
        /// boxed decimal, or the cast throws; LDI_SECTION alone is converted, so a boxed int is
        /// accepted there.
        /// </summary>
        public void Build(Decimal pLd_id, Decimal pLdi_id, Decimal pLdi_seqnbr, Decimal pDt_id, Object pIss_id, Object pApp_id, DateTime pLdi_datestart, DateTime pLdi_dateend, DateTime pLdi_timestart, DateTime pLdi_timeend, Object pLdi_sct1_ida, Object pLdi_sct1_volta, Object pLdi_sct2_ida, Object pLdi_sct2_volta, Object pLdi_sct3_ida, Object pLdi_sct3_volta, Object pLdi_sct4_ida, Object pLdi_sct4_volta, Object pLdi_sct5_ida, Object pLdi_sct5_volta, Object pLdi_sct6_ida, Object pLdi_sct6_volta, Object pLdi_sct7_ida, Object pLdi_sct7_volta, Object pLdi_sct8_ida, Object pLdi_sct8_volta, Object pLdi_sct9_ida, Object pLdi_sct9_volta, Object pLdi_sct10_ida, Object pLdi_sct10_volta, Object pLdi_sct11_ida, Object pLdi_sct11_volta, Object pLdi_sct12_ida, Object pLdi_sct12_volta, Object pLdi_sct13_ida, Object pLdi_sct13_volta, Object pLdi_sct14_ida, Object pLdi_sct14_volta, Object pLdi_sct15_ida, Object pLdi_sct15_volta, Object pLdi_sct16_ida, Object pLdi_sct16_volta, Object pLdi_sct17_ida, Object pLdi_sct17_volta, Object pLdi_sct18_ida, Object pLdi_sct18_volta, Object pLdi_sct19_ida, Object pLdi_sct19_volta, Object pLdi_sct20_ida, Object pLdi_sct20_volta, Object pLdi_sct21_ida, Object pLdi_sct21_volta, Object pLdi_sct22_ida, Object pLdi_sct22_volta, Object pLdi_sct23_ida, Object pLdi_sct23_volta, Object pLdi_sct24_ida, Object pLdi_sct24_volta, Object pLdi_sct25_ida, Object pLdi_sct25_volta, Object pLdi_sct26_ida, Object pLdi_sct26_volta, Object pLdi_sct27_ida, Object pLdi_sct27_volta, Object pLdi_sct28_ida, Object pLdi_sct28_volta, Object pLdi_sct29_ida, Object pLdi_sct29_volta, Object pLdi_sct30_ida, Object pLdi_sct30_volta, String pLdi_status, DateTime pLdi_regdate, String pLdi_reguser, Object pLDI_SECTION)
        {
            // The four leading ids are typed as decimal, so they can never be DBNull and are
            // assigned directly. DT_ID also counts as always present when built this way.
            this.LD_ID = pLd_id;
            this.LDI_ID = pLdi_id;
            this.LDI_SEQNBR = pLdi_seqnbr;
            this.DT_ID = pDt_id;
            // This goes through the ISS_ID setter. When _APP_ID already holds a composite of seven
            // or more digits, that setter derives the issuer from it and ignores this value.
            // _APP_ID is only assigned on the next line, so here the setter sees its previous
            // value.
            this.ISS_ID = (pIss_id == DBNull.Value) ? 0 : (Decimal)pIss_id;
            // A C# null here, as opposed to DBNull, reaches the unboxing cast and throws
            // NullReferenceException. The same holds for ISS_ID above and for every section
            // argument below.
            this.APP_ID = (pApp_id == DBNull.Value) ? 0 : (Decimal)pApp_id;
            // Dates and times are typed arguments and are copied without mapping. The time
            // arguments keep their date part on the object until Add or Update strips it while
            // writing.
            this.LDI_DATESTART = pLdi_datestart;
            this.LDI_DATEEND = pLdi_dateend;
            this.LDI_TIMESTART = pLdi_timestart;
            this.LDI_TIMEEND = pLdi_timeend;
            // Every section pair below follows one pattern: DBNull becomes 0, and anything else
            // must be a boxed decimal. For example, a boxed 12.5m is stored as 12.5, while a boxed
            // double 12.5 or a boxed int 12 throws InvalidCastException.
            this.LDI_SCT1_IDA = (pLdi_sct1_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct1_ida;
            this.LDI_SCT1_VOLTA = (pLdi_sct1_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct1_volta;
            this.LDI_SCT2_IDA = (pLdi_sct2_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct2_ida;
            this.LDI_SCT2_VOLTA = (pLdi_sct2_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct2_volta;
            this.LDI_SCT3_IDA = (pLdi_sct3_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct3_ida;
            this.LDI_SCT3_VOLTA = (pLdi_sct3_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct3_volta;
            this.LDI_SCT4_IDA = (pLdi_sct4_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct4_ida;
            this.LDI_SCT4_VOLTA = (pLdi_sct4_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct4_volta;
            this.LDI_SCT5_IDA = (pLdi_sct5_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct5_ida;
            this.LDI_SCT5_VOLTA = (pLdi_sct5_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct5_volta;
            this.LDI_SCT6_IDA = (pLdi_sct6_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct6_ida;
            this.LDI_SCT6_VOLTA = (pLdi_sct6_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct6_volta;
            this.LDI_SCT7_IDA = (pLdi_sct7_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct7_ida;
            this.LDI_SCT7_VOLTA = (pLdi_sct7_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct7_volta;
            // A stored -1 is not mapped here and stays -1 on the object. The next Add or Update
            // still sends it as NULL, because MethodIsNull treats -1 like 0.
            this.LDI_SCT8_IDA = (pLdi_sct8_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct8_ida;
            this.LDI_SCT8_VOLTA = (pLdi_sct8_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct8_volta;
            this.LDI_SCT9_IDA = (pLdi_sct9_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct9_ida;
            this.LDI_SCT9_VOLTA = (pLdi_sct9_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct9_volta;
            this.LDI_SCT10_IDA = (pLdi_sct10_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct10_ida;
            this.LDI_SCT10_VOLTA = (pLdi_sct10_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct10_volta;
            this.LDI_SCT11_IDA = (pLdi_sct11_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct11_ida;
            this.LDI_SCT11_VOLTA = (pLdi_sct11_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct11_volta;
            this.LDI_SCT12_IDA = (pLdi_sct12_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct12_ida;
            this.LDI_SCT12_VOLTA = (pLdi_sct12_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct12_volta;
            this.LDI_SCT13_IDA = (pLdi_sct13_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct13_ida;
            this.LDI_SCT13_VOLTA = (pLdi_sct13_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct13_volta;
            this.LDI_SCT14_IDA = (pLdi_sct14_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct14_ida;
            this.LDI_SCT14_VOLTA = (pLdi_sct14_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct14_volta;
            this.LDI_SCT15_IDA = (pLdi_sct15_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct15_ida;
            this.LDI_SCT15_VOLTA = (pLdi_sct15_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct15_volta;
            // From section 16 on, the pattern is unchanged. Each property must be set from the
            // argument with the same section number and direction. A swapped IDA and VOLTA would
            // compile and silently store the values crosswise.
            this.LDI_SCT16_IDA = (pLdi_sct16_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct16_ida;
            this.LDI_SCT16_VOLTA = (pLdi_sct16_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct16_volta;
            this.LDI_SCT17_IDA = (pLdi_sct17_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct17_ida;
            this.LDI_SCT17_VOLTA = (pLdi_sct17_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct17_volta;
            this.LDI_SCT18_IDA = (pLdi_sct18_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct18_ida;
            this.LDI_SCT18_VOLTA = (pLdi_sct18_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct18_volta;
            this.LDI_SCT19_IDA = (pLdi_sct19_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct19_ida;
            this.LDI_SCT19_VOLTA = (pLdi_sct19_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct19_volta;
            this.LDI_SCT20_IDA = (pLdi_sct20_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct20_ida;
            this.LDI_SCT20_VOLTA = (pLdi_sct20_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct20_volta;
            this.LDI_SCT21_IDA = (pLdi_sct21_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct21_ida;
            this.LDI_SCT21_VOLTA = (pLdi_sct21_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct21_volta;
            this.LDI_SCT22_IDA = (pLdi_sct22_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct22_ida;
            this.LDI_SCT22_VOLTA = (pLdi_sct22_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct22_volta;
            // The loading order of the sections does not matter for the result, because each
            // assignment touches only its own field and no setter here reads another section.
            this.LDI_SCT23_IDA = (pLdi_sct23_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct23_ida;
            this.LDI_SCT23_VOLTA = (pLdi_sct23_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct23_volta;
            this.LDI_SCT24_IDA = (pLdi_sct24_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct24_ida;
            this.LDI_SCT24_VOLTA = (pLdi_sct24_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct24_volta;
            this.LDI_SCT25_IDA = (pLdi_sct25_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct25_ida;
            this.LDI_SCT25_VOLTA = (pLdi_sct25_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct25_volta;
            this.LDI_SCT26_IDA = (pLdi_sct26_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct26_ida;
            this.LDI_SCT26_VOLTA = (pLdi_sct26_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct26_volta;
            this.LDI_SCT27_IDA = (pLdi_sct27_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct27_ida;
            this.LDI_SCT27_VOLTA = (pLdi_sct27_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct27_volta;
            this.LDI_SCT28_IDA = (pLdi_sct28_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct28_ida;
            this.LDI_SCT28_VOLTA = (pLdi_sct28_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct28_volta;
            this.LDI_SCT29_IDA = (pLdi_sct29_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct29_ida;
            this.LDI_SCT29_VOLTA = (pLdi_sct29_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct29_volta;
            this.LDI_SCT30_IDA = (pLdi_sct30_ida == DBNull.Value) ? 0 : (Decimal)pLdi_sct30_ida;
            // The last pair closes the section list. After it, the argument order continues with
            // status, registration date, user and then destination section, the same order the
            // SELECT constants use for their final four columns.
            this.LDI_SCT30_VOLTA = (pLdi_sct30_volta == DBNull.Value) ? 0 : (Decimal)pLdi_sct30_volta;
            // Status, registration date and user are typed as String and DateTime, so DBNull
            // cannot arrive through them. A null status or user is stored as null.
            this.LDI_STATUS = pLdi_status;
            this.LDI_REGDATE = pLdi_regdate;
            this.LDI_REGUSER = pLdi_reguser;
            // Convert.ToDecimal returns 0 for a C# null and accepts an int or numeric text. For
            // example, a boxed int 3 becomes 3, and the text "3" is parsed in the current culture.
            // Text that is not a number throws FormatException.
            this.LDI_SECTION = (pLDI_SECTION == DBNull.Value) ? 0 : Convert.ToDecimal(pLDI_SECTION);

            // The row receives the raw arguments, DBNull included, while the properties receive
            // the 0-mapped values. The two can therefore differ for null columns.
            BuildRow(Row, new object[]{pLd_id, pLdi_id, pLdi_seqnbr, pDt_id, pIss_id, pApp_id, pLdi_datestart, pLdi_dateend, pLdi_timestart, pLdi_timeend, pLdi_sct1_ida, pLdi_sct1_volta, pLdi_sct2_ida, pLdi_sct2_volta, pLdi_sct3_ida, pLdi_sct3_volta, pLdi_sct4_ida, pLdi_sct4_volta, pLdi_sct5_ida, pLdi_sct5_volta, pLdi_sct6_ida, pLdi_sct6_volta, pLdi_sct7_ida, pLdi_sct7_volta, pLdi_sct8_ida, pLdi_sct8_volta, pLdi_sct9_ida, pLdi_sct9_volta, pLdi_sct10_ida, pLdi_sct10_volta, pLdi_sct11_ida, pLdi_sct11_volta, pLdi_sct12_ida, pLdi_sct12_volta, pLdi_sct13_ida, pLdi_sct13_volta, pLdi_sct14_ida, pLdi_sct14_volta, pLdi_sct15_ida, pLdi_sct15_volta, pLdi_sct16_ida, pLdi_sct16_volta, pLdi_sct17_ida, pLdi_sct17_volta, pLdi_sct18_ida, pLdi_sct18_volta, pLdi_sct19_ida, pLdi_sct19_volta, pLdi_sct20_ida, pLdi_sct20_volta, pLdi_sct21_ida, pLdi_sct21_volta, pLdi_sct22_ida, pLdi_sct22_volta, pLdi_sct23_ida, pLdi_sct23_volta, pLdi_sct24_ida, pLdi_sct24_volta, pLdi_sct25_ida, pLdi_sct25_volta, pLdi_sct26_ida, pLdi_sct26_volta, pLdi_sct27_ida, pLdi_sct27_volta, pLdi_sct28_ida, pLdi_sct28_volta, pLdi_sct29_ida, pLdi_sct29_volta, pLdi_sct30_ida, pLdi_sct30_volta, pLdi_status, pLdi_regdate, pLdi_reguser, pLDI_SECTION });
        }

        #endregion

        
        #region Método Add	
		
		/// <summary>
		/// Inserts this discount. The composite APP_ID is first split into its issuer and
		/// application parts, so that each column stores its own part.
		/// </summary>
		public void Add()
		{
		    // The whole insert runs inside one try. A failure after the split or after NextValue
		    // leaves the changed ISS_ID, APP_ID and LDI_ID on the object, even though the rethrown
		    // exception reports that nothing was inserted.
		    try
			{
                decimal app_id;

                // 0 and -1 both mean "no application". They are compared as text, so a decimal
                // carrying a scale, such as 0.0, does not match either value.
                if (_APP_ID.ToString() != "-1" && _APP_ID.ToString() != "0")
                {
                    // The padded text is read as three issuer digits followed by five application
                    // digits. For example, "01200345" gives issuer 12 and application 345. Both
                    // parts are read before APP_ID is overwritten, because each one is derived
                    // from the composite.
                    app_id = Convert.ToDecimal(Base.Object.PadLeftAppID(_APP_ID.ToString()).Substring(3, 5));
                    // ISS_ID is assigned while _APP_ID still holds the composite, so its setter
                    // re-derives the same issuer from it. If APP_ID were assigned first, the
                    // setter would see the short application id and keep the value passed in.
                    ISS_ID = Convert.ToDecimal(Base.Object.PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
                    // After this line the object holds the split values, not the composite.
                    // Calling Add or Update again on the same object splits the already reduced
                    // APP_ID a second time.
                    APP_ID = app_id;
                }
                else
                {
                    // _APP_ID is 0 or -1 at this point, so the ISS_ID setter accepts the 0.
                    // MethodIsNull then stores both columns as NULL.
                    ISS_ID = 0;
                    // Setting APP_ID to 0 also turns a -1 into 0 on the object. After Add, the
                    // property therefore reads 0 in both cases.
                    APP_ID = 0;
                }

                List<DBItem> MethodDBItemCol = new List<DBItem>();
                MethodDBItemCol.Add(new DBItem("LD_ID", LD_ID));
                // LDI_ID is numbered per LD_ID. The next value is computed from the rows already
                // stored under the same line, and any LDI_ID set by the caller is replaced.
                LDI_ID = DataBase.Max.NextValue("LINEDISCOUNTS", "LDI_ID", MethodDBItemCol);

                // The insert names every column of the row. The three keys, DT_ID, status,
                // registration date and user are passed as their own values. The nullable numbers
                // go through MethodIsNull as text or null, and the four date and time columns are
                // reparsed from text.
                InsertCommand MethodDataBaseCommand = new InsertCommand("LINEDISCOUNTS");
                 MethodDataBaseCommand.Fields.Add("LD_ID",LD_ID, ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_ID",LDI_ID, ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SEQNBR",LDI_SEQNBR, ItemType.Number);
                      // DT_ID bypasses MethodIsNull, so a discount type of 0 is inserted as 0
                      // instead of NULL. This differs from ISS_ID and APP_ID on the next lines.
                      MethodDataBaseCommand.Fields.Add("DT_ID",DT_ID, ItemType.Number);
                      // ISS_ID now holds the issuer part, for example 12, which MethodIsNull turns
                      // into the text "12". An issuer of 0 becomes null, so the ISS_ID column
                      // stays empty.
                      MethodDataBaseCommand.Fields.Add("ISS_ID",MethodIsNull(ISS_ID), ItemType.Number);
                      // APP_ID is now the application part, for example 345, rather than the
                      // composite 1200345 that was loaded. An application of 0 becomes null.
                      MethodDataBaseCommand.Fields.Add("APP_ID",MethodIsNull(APP_ID), ItemType.Number);
                      // The start date goes through MethodIsNull, which returns text or null, and
                      // then through DateTime.Parse. For MinValue the text is null, and Parse
                      // throws ArgumentNullException, which the catch below wraps.
                      MethodDataBaseCommand.Fields.Add("LDI_DATESTART",DateTime.Parse(MethodIsNull(LDI_DATESTART)), ItemType.Date);
                      // The end date follows the same round trip, so it too must hold a real date
                      // before Add is called.
                      MethodDataBaseCommand.Fields.Add("LDI_DATEEND",DateTime.Parse(MethodIsNull(LDI_DATEEND)), ItemType.Date);
                      // Only the time of day is kept. It is pinned to a fixed date, for example
                      // "01/01/1900 08:30:00", so the stored value carries the time alone. The
                      // text is parsed with the current culture, which must read the date part as
                      // day and month in the same way.
                      MethodDataBaseCommand.Fields.Add("LDI_TIMESTART",DateTime.Parse(MethodIsNull("01/01/1900 "+LDI_TIMESTART.TimeOfDay)), ItemType.Date);
                      // TimeOfDay is a TimeSpan whose text gains a fraction when one is present,
                      // for example "01/01/1900 17:45:00.5000000". This string is never empty, so
                      // MethodIsNull returns it unchanged and the time columns are never sent as
                      // NULL. An unset time gives 00:00:00.
                      MethodDataBaseCommand.Fields.Add("LDI_TIMEEND",DateTime.Parse(MethodIsNull("01/01/1900 "+LDI_TIMEEND.TimeOfDay)), ItemType.Date);
                      // Each section value goes out as text or null. The text comes from
                      // decimal.ToString in the current culture, so 12.5 becomes "12,5" where the
                      // decimal separator is a comma.
                      MethodDataBaseCommand.Fields.Add("LDI_SCT1_IDA",MethodIsNull(LDI_SCT1_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT1_VOLTA",MethodIsNull(LDI_SCT1_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT2_IDA",MethodIsNull(LDI_SCT2_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT2_VOLTA",MethodIsNull(LDI_SCT2_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT3_IDA",MethodIsNull(LDI_SCT3_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT3_VOLTA",MethodIsNull(LDI_SCT3_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT4_IDA",MethodIsNull(LDI_SCT4_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT4_VOLTA",MethodIsNull(LDI_SCT4_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT5_IDA",MethodIsNull(LDI_SCT5_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT5_VOLTA",MethodIsNull(LDI_SCT5_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT6_IDA",MethodIsNull(LDI_SCT6_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT6_VOLTA",MethodIsNull(LDI_SCT6_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT7_IDA",MethodIsNull(LDI_SCT7_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT7_VOLTA",MethodIsNull(LDI_SCT7_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT8_IDA",MethodIsNull(LDI_SCT8_IDA), ItemType.Number);
                      // A section value of -1 is sent as null, just like 0. Values such as -2,
                      // -0.5 or 0.01 are not special and are sent as their text.
                      MethodDataBaseCommand.Fields.Add("LDI_SCT8_VOLTA",MethodIsNull(LDI_SCT8_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT9_IDA",MethodIsNull(LDI_SCT9_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT9_VOLTA",MethodIsNull(LDI_SCT9_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT10_IDA",MethodIsNull(LDI_SCT10_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT10_VOLTA",MethodIsNull(LDI_SCT10_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT11_IDA",MethodIsNull(LDI_SCT11_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT11_VOLTA",MethodIsNull(LDI_SCT11_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT12_IDA",MethodIsNull(LDI_SCT12_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT12_VOLTA",MethodIsNull(LDI_SCT12_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT13_IDA",MethodIsNull(LDI_SCT13_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT13_VOLTA",MethodIsNull(LDI_SCT13_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT14_IDA",MethodIsNull(LDI_SCT14_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT14_VOLTA",MethodIsNull(LDI_SCT14_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT15_IDA",MethodIsNull(LDI_SCT15_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT15_VOLTA",MethodIsNull(LDI_SCT15_VOLTA), ItemType.Number);
                      // MethodIsNull compares decimals numerically, so 0.00 and -1.0 also become
                      // null here. This differs from the text comparison used on APP_ID at the top
                      // of this method.
                      MethodDataBaseCommand.Fields.Add("LDI_SCT16_IDA",MethodIsNull(LDI_SCT16_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT16_VOLTA",MethodIsNull(LDI_SCT16_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT17_IDA",MethodIsNull(LDI_SCT17_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT17_VOLTA",MethodIsNull(LDI_SCT17_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT18_IDA",MethodIsNull(LDI_SCT18_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT18_VOLTA",MethodIsNull(LDI_SCT18_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT19_IDA",MethodIsNull(LDI_SCT19_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT19_VOLTA",MethodIsNull(LDI_SCT19_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT20_IDA",MethodIsNull(LDI_SCT20_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT20_VOLTA",MethodIsNull(LDI_SCT20_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT21_IDA",MethodIsNull(LDI_SCT21_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT21_VOLTA",MethodIsNull(LDI_SCT21_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT22_IDA",MethodIsNull(LDI_SCT22_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT22_VOLTA",MethodIsNull(LDI_SCT22_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT23_IDA",MethodIsNull(LDI_SCT23_IDA), ItemType.Number);
                      // The same MethodIsNull call is used for both directions of every section.
                      // An outbound value and a return value therefore follow identical rules.
                      MethodDataBaseCommand.Fields.Add("LDI_SCT23_VOLTA",MethodIsNull(LDI_SCT23_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT24_IDA",MethodIsNull(LDI_SCT24_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT24_VOLTA",MethodIsNull(LDI_SCT24_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT25_IDA",MethodIsNull(LDI_SCT25_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT25_VOLTA",MethodIsNull(LDI_SCT25_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT26_IDA",MethodIsNull(LDI_SCT26_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT26_VOLTA",MethodIsNull(LDI_SCT26_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT27_IDA",MethodIsNull(LDI_SCT27_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT27_VOLTA",MethodIsNull(LDI_SCT27_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT28_IDA",MethodIsNull(LDI_SCT28_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT28_VOLTA",MethodIsNull(LDI_SCT28_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT29_IDA",MethodIsNull(LDI_SCT29_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT29_VOLTA",MethodIsNull(LDI_SCT29_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT30_IDA",MethodIsNull(LDI_SCT30_IDA), ItemType.Number);
                      // The last section pair completes sixty section fields. The list is written
                      // out by hand, with no loop, so a renamed or added section column must be
                      // added here, in Update, in Build and in both query dialects.
                      MethodDataBaseCommand.Fields.Add("LDI_SCT30_VOLTA",MethodIsNull(LDI_SCT30_VOLTA), ItemType.Number);
					  // A destination section of 0 or -1 is stored as NULL, like the section
					  // values.
					  MethodDataBaseCommand.Fields.Add("LDI_SECTION",MethodIsNull(LDI_SECTION), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_STATUS",LDI_STATUS, ItemType.String);
                      // LDI_REGDATE is passed as a DateTime without the MethodIsNull round trip.
                      // Its fractional seconds, and even MinValue, are handed to the command
                      // unchanged.
                      MethodDataBaseCommand.Fields.Add("LDI_REGDATE",LDI_REGDATE, ItemType.Date);
                      // LDI_REGUSER is handed over as held. A null user reaches the command as
                      // null, with no conversion to an empty string.
                      MethodDataBaseCommand.Fields.Add("LDI_REGUSER",LDI_REGUSER, ItemType.String);
                       // The command runs on a new database instance from DataBase.Instance, not
                       // on the one used to load the record.
                       MethodDataBaseCommand.Execute(DataBase.Instance.CreateDatabase());
			}
		    catch(Exception ex)
			{
				// Every failure, including the id split and date parsing, is rethrown with this
				// message and the cause kept as the inner exception.
				throw new Exception("Erro ao inserir um desconto para a Linha",ex);
			}
		}
		#endregion
		
		#region Metodo MethodIsNull

        /// <summary>
        /// Converts a value to the text sent to the database, with null standing for SQL NULL. A
        /// decimal of 0 or -1, an empty string and DateTime.MinValue all become null. Any other
        /// type returns an empty string. pValue must not be null, because GetType is called on it.
        /// </summary>
        public string MethodIsNull(object pValue)
        {
            // string.Empty is the result for any type not tested below. A boxed int 0, for
            // example, returns "" rather than null, so only decimal zeros are mapped to NULL.
            string MethodValue = string.Empty;
            // The type test is exact. A boxed decimal matches, but a boxed int, long or double
            // falls through to the empty-string result.
            if (pValue.GetType() == Type.GetType("System.Decimal"))
            {
                // For example, 0m and -1m give null, 2.5m gives "2.5" in a culture that uses a
                // period, and -2m gives "-2". The text keeps the decimal's scale, so 2.50m gives
                // "2.50".
                if ((decimal)pValue == 0 || (decimal)pValue == -1)
                    MethodValue = null;
                else
                    MethodValue = pValue.ToString();
            }
            else if (pValue.GetType() == Type.GetType("System.String"))
            {
                // Both comparisons test the same empty value, so only "" becomes null. Whitespace
                // is kept.
                if (((string)pValue == "") || ((string)pValue == string.Empty))
                    MethodValue = null;
                else
                    MethodValue = pValue.ToString();
            }
            else if (pValue.GetType() == Type.GetType("System.DateTime"))
            {
                DateTime dtTemp = DateTime.MinValue;
                // The DateTime is formatted and then parsed back in the current culture. A value
                // that fails to parse leaves MinValue, and is therefore treated as null.
                DateTime.TryParse(pValue.ToString(), out dtTemp);
                // Only MinValue counts as empty. Any other date, including 01/01/1900, comes back
                // as text in the current culture's general format, which carries whole seconds but
                // no fraction.
                if (dtTemp == DateTime.MinValue)
                    MethodValue = null;
                else
                    MethodValue = dtTemp.ToString();
            }

            // Callers must handle both null and text. Add and Update pass a null date result
            // straight to DateTime.Parse, which is why an unset date stops them.
            return MethodValue;
        }
		#endregion
		
		#region Metodo Update
		/// <summary>
		/// Você irá atualizar uma linha na base de dados
		/// </summary>
		public void Update()
		{
		    // Rewrites every non-key column of the row matched by the three primary keys. The same
		    // composite APP_ID split as in Add runs first.
		    try
			{
                decimal app_id;

                // The same text test as in Add decides whether a split happens. A value such as
                // 0.0 or -1.0 therefore takes the split path instead of being cleared.
                if (_APP_ID.ToString() != "-1" && _APP_ID.ToString() != "0")
                {
                    // Both branches run the same split. A composite of seven or more digits and a
                    // shorter value are handled alike.
                    if (_APP_ID.ToString().Length == 7)
                    {
                        // Assuming the padded text is "01200345", as in the worked example in Add,
                        // this gives application 345 and, through the ISS_ID setter, issuer 12.
                        app_id = Convert.ToDecimal(Base.Object.PadLeftAppID(_APP_ID.ToString()).Substring(3, 5));
                        ISS_ID = Convert.ToDecimal(Base.Object.PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
                        APP_ID = app_id;
                    }
                    else
                    { // compatibilidade com o que tinha sido criado antes .. orquestra 3196 da Wave 2.3 RC
                        // If the padded text is eight digits such as "12345678", Substring(0, 3)
                        // gives 123 and Substring(3, 5) gives 45678. Any padded text shorter than
                        // eight characters makes Substring throw, and the catch below wraps the
                        // error.
                        app_id = Convert.ToDecimal(Base.Object.PadLeftAppID(_APP_ID.ToString()).Substring(3, 5));
                        ISS_ID = Convert.ToDecimal(Base.Object.PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
                        APP_ID = app_id;
                    }
                }
                else
                {
                    ISS_ID = 0;
                    // A -1 is normalised to 0 here, so after Update the object reads APP_ID 0
                    // rather than -1. Both columns are still sent as NULL.
                    APP_ID = 0;
                }
                
                // The key columns are not in the field list. They appear only in the condition, so
                // Update never changes a row's identity.
                UpdateCommand MethodDataBaseCommand = new UpdateCommand("LINEDISCOUNTS");
                       // Update, like Add, leaves DT_ID out of MethodIsNull, so the discount type
                       // is passed as the decimal itself, including 0.
                       MethodDataBaseCommand.Fields.Add("DT_ID",DT_ID, ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("ISS_ID",MethodIsNull(ISS_ID), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("APP_ID",MethodIsNull(APP_ID), ItemType.Number);
                      // The date round trip is the same as in Add. An unset start or end date
                      // makes Update throw before Execute is reached, so the row is left as it
                      // was.
                      MethodDataBaseCommand.Fields.Add("LDI_DATESTART",DateTime.Parse(MethodIsNull(LDI_DATESTART)), ItemType.Date);
                      MethodDataBaseCommand.Fields.Add("LDI_DATEEND",DateTime.Parse(MethodIsNull(LDI_DATEEND)), ItemType.Date);
                      // Times are pinned to the same fixed date as in Add. A row written by either
                      // method therefore stores its times in the same form.
                      MethodDataBaseCommand.Fields.Add("LDI_TIMESTART",DateTime.Parse(MethodIsNull("01/01/1900 "+LDI_TIMESTART.TimeOfDay)), ItemType.Date);
                      MethodDataBaseCommand.Fields.Add("LDI_TIMEEND",DateTime.Parse(MethodIsNull("01/01/1900 "+LDI_TIMEEND.TimeOfDay)), ItemType.Date);
                      // Every section column is overwritten. A section left at 0 on the object
                      // clears any value stored before by writing NULL into that column.
                      MethodDataBaseCommand.Fields.Add("LDI_SCT1_IDA",MethodIsNull(LDI_SCT1_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT1_VOLTA",MethodIsNull(LDI_SCT1_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT2_IDA",MethodIsNull(LDI_SCT2_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT2_VOLTA",MethodIsNull(LDI_SCT2_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT3_IDA",MethodIsNull(LDI_SCT3_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT3_VOLTA",MethodIsNull(LDI_SCT3_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT4_IDA",MethodIsNull(LDI_SCT4_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT4_VOLTA",MethodIsNull(LDI_SCT4_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT5_IDA",MethodIsNull(LDI_SCT5_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT5_VOLTA",MethodIsNull(LDI_SCT5_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT6_IDA",MethodIsNull(LDI_SCT6_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT6_VOLTA",MethodIsNull(LDI_SCT6_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT7_IDA",MethodIsNull(LDI_SCT7_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT7_VOLTA",MethodIsNull(LDI_SCT7_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT8_IDA",MethodIsNull(LDI_SCT8_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT8_VOLTA",MethodIsNull(LDI_SCT8_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT9_IDA",MethodIsNull(LDI_SCT9_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT9_VOLTA",MethodIsNull(LDI_SCT9_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT10_IDA",MethodIsNull(LDI_SCT10_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT10_VOLTA",MethodIsNull(LDI_SCT10_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT11_IDA",MethodIsNull(LDI_SCT11_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT11_VOLTA",MethodIsNull(LDI_SCT11_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT12_IDA",MethodIsNull(LDI_SCT12_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT12_VOLTA",MethodIsNull(LDI_SCT12_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT13_IDA",MethodIsNull(LDI_SCT13_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT13_VOLTA",MethodIsNull(LDI_SCT13_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT14_IDA",MethodIsNull(LDI_SCT14_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT14_VOLTA",MethodIsNull(LDI_SCT14_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT15_IDA",MethodIsNull(LDI_SCT15_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT15_VOLTA",MethodIsNull(LDI_SCT15_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT16_IDA",MethodIsNull(LDI_SCT16_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT16_VOLTA",MethodIsNull(LDI_SCT16_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT17_IDA",MethodIsNull(LDI_SCT17_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT17_VOLTA",MethodIsNull(LDI_SCT17_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT18_IDA",MethodIsNull(LDI_SCT18_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT18_VOLTA",MethodIsNull(LDI_SCT18_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT19_IDA",MethodIsNull(LDI_SCT19_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT19_VOLTA",MethodIsNull(LDI_SCT19_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT20_IDA",MethodIsNull(LDI_SCT20_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT20_VOLTA",MethodIsNull(LDI_SCT20_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT21_IDA",MethodIsNull(LDI_SCT21_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT21_VOLTA",MethodIsNull(LDI_SCT21_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT22_IDA",MethodIsNull(LDI_SCT22_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT22_VOLTA",MethodIsNull(LDI_SCT22_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT23_IDA",MethodIsNull(LDI_SCT23_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT23_VOLTA",MethodIsNull(LDI_SCT23_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT24_IDA",MethodIsNull(LDI_SCT24_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT24_VOLTA",MethodIsNull(LDI_SCT24_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT25_IDA",MethodIsNull(LDI_SCT25_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT25_VOLTA",MethodIsNull(LDI_SCT25_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT26_IDA",MethodIsNull(LDI_SCT26_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT26_VOLTA",MethodIsNull(LDI_SCT26_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT27_IDA",MethodIsNull(LDI_SCT27_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT27_VOLTA",MethodIsNull(LDI_SCT27_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT28_IDA",MethodIsNull(LDI_SCT28_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT28_VOLTA",MethodIsNull(LDI_SCT28_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT29_IDA",MethodIsNull(LDI_SCT29_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT29_VOLTA",MethodIsNull(LDI_SCT29_VOLTA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT30_IDA",MethodIsNull(LDI_SCT30_IDA), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_SCT30_VOLTA",MethodIsNull(LDI_SCT30_VOLTA), ItemType.Number);
					  // LDI_SECTION is rewritten as well. An object built through the constructor
					  // without a section argument holds 0, so Update clears any stored
					  // destination section.
					  MethodDataBaseCommand.Fields.Add("LDI_SECTION",MethodIsNull(LDI_SECTION), ItemType.Number);
                      MethodDataBaseCommand.Fields.Add("LDI_STATUS",LDI_STATUS, ItemType.String);
                      // Update replaces the registration date and user with whatever the object
                      // holds, and it does not set them itself. The caller decides whether they
                      // describe the original entry or the latest change.
                      MethodDataBaseCommand.Fields.Add("LDI_REGDATE",LDI_REGDATE, ItemType.Date);
                      MethodDataBaseCommand.Fields.Add("LDI_REGUSER",LDI_REGUSER, ItemType.String);
					  // The placeholders here use << and the SELECT constants use >>. Each must
					  // match the prefix that its command type expects.
					  MethodDataBaseCommand.Condition = "WHERE LD_ID = <<LD_ID AND LDI_ID = <<LDI_ID AND LDI_SEQNBR = <<LDI_SEQNBR";
					  // The key values are read from the properties at this point; the split above
					  // never touches them. A changed LD_ID, LDI_ID or LDI_SEQNBR makes the UPDATE
					  // statement target a different row, or match none at all.
					  MethodDataBaseCommand.Conditions.Add("LD_ID", LD_ID, ItemType.Number);
                      MethodDataBaseCommand.Conditions.Add("LDI_ID", LDI_ID, ItemType.Number);
                      MethodDataBaseCommand.Conditions.Add("LDI_SEQNBR", LDI_SEQNBR, ItemType.Number);
                      MethodDataBaseCommand.Execute(DataBase.Instance.CreateDatabase());
			}
		    catch(Exception ex)
			{
				// The wrapped exception keeps the original as InnerException. Its message differs
				// from Add's only in naming an update.
				throw new Exception("Erro ao atualizar um Desconto para a Linha",ex);
			}
		}
		#endregion

        #region Propriedades

        
            
                /// <summary>
                /// The ReadOnly and PrimaryKey attributes do not restrict the setter in this class.
                /// The value is used by Add to scope LDI_ID numbering and by Update in its
                /// condition. PARENT is a name passed to DefaultValue, not a decimal.
                /// </summary>
                [Hidden(false, true, true)]
            
                [PrimaryKey]
            
                [DefaultValue("PARENT")]
            
                [Attributes.ReadOnly]
            
                [PropertyDetails("Linha", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LinemtCollection", "LM_DESC", "LM_ID")]
            
            public Decimal LD_ID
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
                /// A value assigned here before Add is discarded by the numbering step. Update and
                /// the three-key constructor, however, use it exactly as given.
                /// </summary>
                [Hidden(true, false, true)]
            
            
                [HiddenDataGrid(true)]
            
            
                [Attributes.ReadOnly]
            
            
                [PrimaryKey]
            
            
                [PropertyDetails("ID", VarType.Decimal, -1)]
            
            public Decimal LDI_ID
            {
                get
                {
				    return _LDI_ID;
                }
                set
                {
				     _LDI_ID = value;
                }
            }
            
            
                /// <summary>
                /// Nothing in this class generates LDI_SEQNBR, so it must be set before Add; the
                /// insert writes it as held. Together with LD_ID and LDI_ID it forms the condition
                /// that Update matches.
                /// </summary>
                [Hidden(true, true, true)]
            
            
                [HiddenDataGrid(true)]
            
            
                [Attributes.ReadOnly]
            
            
                [PrimaryKey]
            
            
                [PropertyDetails("Sequencial", VarType.Decimal, -1)]
            
            public Decimal LDI_SEQNBR
            {
                get
                {
				    return _LDI_SEQNBR;
                }
                set
                {
				     _LDI_SEQNBR = value;
                }
            }
            
            
                /// <summary>
                /// Build takes DT_ID as a plain decimal, so a DBNull discount type cannot be passed
                /// in, unlike the issuer, the application and the sections.
                /// </summary>
                [PropertyDetails("Tipo Desconto", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.DiscountTypesCollection", "DT_DESC", "DT_ID")]
            
            public Decimal DT_ID
            {
                get
                {
				    return _DT_ID;
                }
                set
                {
				     _DT_ID = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Emissor", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.IssuerCollection", "ISS_DESCSHORT", "ISS_ID")]
            
                [Hidden(true, true, true)]
            
            public Decimal ISS_ID
            {
                get
                {
				    return _ISS_ID;
                }
                set
                {
				    // The issuer follows the composite APP_ID. When _APP_ID has seven digits or
				    // more, the assigned value is ignored and the first three padded digits are
				    // used. For example, _APP_ID 1200345 gives issuer 12. Only a shorter _APP_ID
				    // lets the assigned value through, so assign APP_ID before ISS_ID when setting
				    // both.
				    if (_APP_ID.ToString().Length == 7)
                    {
                        _ISS_ID = Convert.ToDecimal(Base.Object.PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
                    }
                    else
                    {
                        // Values whose text is longer than seven characters also come here. That
                        // includes eight-digit composites and a decimal printed with a scale, such
                        // as 1200345.0, whose text has nine characters.
                        if (_APP_ID.ToString().Length > 7)
                        {
                            _ISS_ID = Convert.ToDecimal(Base.Object.PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
                        }
                        else
                        {
                            // Short values let the assignment through as given. With _APP_ID at
                            // 345 or 0, ISS_ID is set directly, and the same happens for -1, whose
                            // text has two characters.
                            _ISS_ID = value;
                        }
                    }
                }
            }
            
            
                /// <summary>
                /// This holds the composite issuer-and-application number while the record is
                /// loaded or edited. Add and Update reduce it to the five-digit application part
                /// before saving.
                /// </summary>
                [PropertyDetails("Aplicação", VarType.Decimal, 30, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ApplicationXIssCollection", "APP_NAMES", "APP_ID_ORIG", true, "Selecione")]
            
            public Decimal APP_ID
            {
                get
                {
				    return _APP_ID;
                }
                // Assigning APP_ID leaves _ISS_ID as it was. The issuer changes only on the next
                // ISS_ID assignment, which then reads this new value.
                set
                {
				     _APP_ID = value;
                }
            }
            
            
                /// <summary>
                /// Add and Update format this value with MethodIsNull and parse it back, so any
                /// fractional seconds on the loaded value are dropped in the stored date.
                /// </summary>
                [PropertyDetails("Início", VarType.DateTime, -1, InterfaceType.Date)]
            
            public DateTime LDI_DATESTART
            {
                get
                {
				    return _LDI_DATESTART;
                }
                set
                {
				     _LDI_DATESTART = value;
                }
            }
            
            
                /// <summary>
                /// The date part of this value plays no role on save. For example, 08:30 on any day
                /// is stored as the same value, 08:30 on the fixed date used by Add and Update.
                /// </summary>
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Hora Inicial", VarType.DateTime, -1)]
            
            public DateTime LDI_TIMESTART
            {
                get
                {
				    return _LDI_TIMESTART;
                }
                set
                {
				     _LDI_TIMESTART = value;
                }
            }
            
            
                /// <summary>
                /// The end date is saved through the same MethodIsNull and DateTime.Parse round
                /// trip as the start date, so it has the same need for a real date.
                /// </summary>
                [PropertyDetails("Fim", VarType.DateTime, -1, InterfaceType.Date)]
            
            public DateTime LDI_DATEEND
            {
                get
                {
				    return _LDI_DATEEND;
                }
                set
                {
				     _LDI_DATEEND = value;
                }
            }
            
            
                /// <summary>
                /// An unset end time is MinValue, whose time of day is 00:00:00. It is saved as
                /// midnight rather than as NULL.
                /// </summary>
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Hora Final", VarType.DateTime, -1)]
            
            public DateTime LDI_TIMEEND
            {
                get
                {
				    return _LDI_TIMEEND;
                }
                set
                {
				     _LDI_TIMEEND = value;
                }
            }
            
					/// <summary>
					/// A value of 0 means no destination section, and it is stored as NULL.
					/// </summary>
					[PropertyDetails("Dest. Seção", VarType.Decimal, -1)]
            
                [UniLine]
				public Decimal LDI_SECTION
            {
            get
                {
				return _LDI_SECTION;
                }
            // A -1 assigned here is also written as NULL, because MethodIsNull treats it the same
            // as 0. The object itself keeps -1 until it is reloaded.
            set
                {
				    _LDI_SECTION = value;
                }
            }
			
            
                /// <summary>
                /// Section values of 0 and -1 are stored as NULL, and NULL is read back as 0. The
                /// same rule applies to all sixty section fields.
                /// </summary>
                [PropertyDetails("Seção01 Ida", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT1_IDA
            {
                get
                {
				    return _LDI_SCT1_IDA;
                }
                set
                {
				     _LDI_SCT1_IDA = value;
                }
            }
            
            
                /// <summary>
                /// This is the return value that pairs with LDI_SCT1_IDA for section 1. Build reads
                /// it from pLdi_sct1_volta, and Add and Update write it to column LDI_SCT1_VOLTA.
                /// </summary>
                [PropertyDetails("Seção01 Volta", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT1_VOLTA
            {
                get
                {
				    return _LDI_SCT1_VOLTA;
                }
                set
                {
				     _LDI_SCT1_VOLTA = value;
                }
            }
            
            
                /// <summary>
                /// Every section property is a plain accessor for its backing field. The null
                /// mapping lives only in Build and MethodIsNull, so a -1 set directly reads back as
                /// -1 until the object is reloaded.
                /// </summary>
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção02 Ida", VarType.Currency, -1)]
            
            public Decimal LDI_SCT2_IDA
            {
                get
                {
				    return _LDI_SCT2_IDA;
                }
                set
                {
				     _LDI_SCT2_IDA = value;
                }
            }
            
            
                [PropertyDetails("Seção02 Volta", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT2_VOLTA
            {
                get
                {
				    return _LDI_SCT2_VOLTA;
                }
                set
                {
				     _LDI_SCT2_VOLTA = value;
                }
            }
            
            
                [PropertyDetails("Seção03 Ida", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT3_IDA
            {
                get
                {
				    return _LDI_SCT3_IDA;
                }
                set
                {
				     _LDI_SCT3_IDA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção03 Volta", VarType.Currency, -1)]
            
            public Decimal LDI_SCT3_VOLTA
            {
                get
                {
				    return _LDI_SCT3_VOLTA;
                }
                set
                {
				     _LDI_SCT3_VOLTA = value;
                }
            }
            
            
                /// <summary>
                /// These sixty values are declared with VarType.Currency, while the ids above use
                /// VarType.Decimal. All of them are stored in decimal fields here.
                /// </summary>
                [PropertyDetails("Seção04 Ida", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT4_IDA
            {
                get
                {
				    return _LDI_SCT4_IDA;
                }
                set
                {
				     _LDI_SCT4_IDA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção04 Volta", VarType.Currency, -1)]
            
            public Decimal LDI_SCT4_VOLTA
            {
                get
                {
				    return _LDI_SCT4_VOLTA;
                }
                set
                {
				     _LDI_SCT4_VOLTA = value;
                }
            }
            
            
                [PropertyDetails("Seção05 Ida", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT5_IDA
            {
                get
                {
				    return _LDI_SCT5_IDA;
                }
                set
                {
				     _LDI_SCT5_IDA = value;
                }
            }
            
            
                [PropertyDetails("Seção05 Volta", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT5_VOLTA
            {
                get
                {
				    return _LDI_SCT5_VOLTA;
                }
                set
                {
				     _LDI_SCT5_VOLTA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção06 Ida", VarType.Currency, -1)]
            
            public Decimal LDI_SCT6_IDA
            {
                get
                {
				    return _LDI_SCT6_IDA;
                }
                set
                {
				     _LDI_SCT6_IDA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção06 Volta", VarType.Currency, -1)]
            
            public Decimal LDI_SCT6_VOLTA
            {
                get
                {
				    return _LDI_SCT6_VOLTA;
                }
                set
                {
				     _LDI_SCT6_VOLTA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção07 Ida", VarType.Currency, -1)]
            
            public Decimal LDI_SCT7_IDA
            {
                get
                {
				    return _LDI_SCT7_IDA;
                }
                set
                {
				     _LDI_SCT7_IDA = value;
                }
            }
            
            
                [PropertyDetails("Seção07 Volta", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT7_VOLTA
            {
                get
                {
				    return _LDI_SCT7_VOLTA;
                }
                set
                {
				     _LDI_SCT7_VOLTA = value;
                }
            }
            
            
                [PropertyDetails("Seção08 Ida", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT8_IDA
            {
                get
                {
				    return _LDI_SCT8_IDA;
                }
                set
                {
				     _LDI_SCT8_IDA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção08 Volta", VarType.Currency, -1)]
            
            public Decimal LDI_SCT8_VOLTA
            {
                get
                {
				    return _LDI_SCT8_VOLTA;
                }
                set
                {
				     _LDI_SCT8_VOLTA = value;
                }
            }
            
            
                [PropertyDetails("Seção09 Ida", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT9_IDA
            {
                get
                {
				    return _LDI_SCT9_IDA;
                }
                set
                {
				     _LDI_SCT9_IDA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção09 Volta", VarType.Currency, -1)]
            
            public Decimal LDI_SCT9_VOLTA
            {
                get
                {
				    return _LDI_SCT9_VOLTA;
                }
                set
                {
				     _LDI_SCT9_VOLTA = value;
                }
            }
            
            
                /// <summary>
                /// Column names use the bare section number, as in LDI_SCT10_IDA, while the labels
                /// pad it to two digits, as in Seção10. Renaming one does not rename the other.
                /// </summary>
                [PropertyDetails("Seção10 Ida", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT10_IDA
            {
                get
                {
				    return _LDI_SCT10_IDA;
                }
                set
                {
				     _LDI_SCT10_IDA = value;
                }
            }
            
            
                [PropertyDetails("Seção10 Volta", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT10_VOLTA
            {
                get
                {
				    return _LDI_SCT10_VOLTA;
                }
                set
                {
				     _LDI_SCT10_VOLTA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção11 Ida", VarType.Currency, -1)]
            
            public Decimal LDI_SCT11_IDA
            {
                get
                {
				    return _LDI_SCT11_IDA;
                }
                set
                {
				     _LDI_SCT11_IDA = value;
                }
            }
            
            
                [PropertyDetails("Seção11 Volta", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT11_VOLTA
            {
                get
                {
				    return _LDI_SCT11_VOLTA;
                }
                set
                {
				     _LDI_SCT11_VOLTA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção12 Ida", VarType.Currency, -1)]
            
            public Decimal LDI_SCT12_IDA
            {
                get
                {
				    return _LDI_SCT12_IDA;
                }
                set
                {
				     _LDI_SCT12_IDA = value;
                }
            }
            
            
                [PropertyDetails("Seção12 Volta", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT12_VOLTA
            {
                get
                {
				    return _LDI_SCT12_VOLTA;
                }
                set
                {
				     _LDI_SCT12_VOLTA = value;
                }
            }
            
            
                [PropertyDetails("Seção13 Ida", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT13_IDA
            {
                get
                {
				    return _LDI_SCT13_IDA;
                }
                set
                {
				     _LDI_SCT13_IDA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção13 Volta", VarType.Currency, -1)]
            
            public Decimal LDI_SCT13_VOLTA
            {
                get
                {
				    return _LDI_SCT13_VOLTA;
                }
                set
                {
				     _LDI_SCT13_VOLTA = value;
                }
            }
            
            
                [PropertyDetails("Seção14 Ida", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT14_IDA
            {
                get
                {
				    return _LDI_SCT14_IDA;
                }
                set
                {
				     _LDI_SCT14_IDA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção14 Volta", VarType.Currency, -1)]
            
            public Decimal LDI_SCT14_VOLTA
            {
                get
                {
				    return _LDI_SCT14_VOLTA;
                }
                set
                {
				     _LDI_SCT14_VOLTA = value;
                }
            }
            
            
                /// <summary>
                /// A negative value other than -1, such as -2, passes MethodIsNull as text and is
                /// written to the column as it stands.
                /// </summary>
                [PropertyDetails("Seção15 Ida", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT15_IDA
            {
                get
                {
				    return _LDI_SCT15_IDA;
                }
                set
                {
				     _LDI_SCT15_IDA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção15 Volta", VarType.Currency, -1)]
            
            public Decimal LDI_SCT15_VOLTA
            {
                get
                {
				    return _LDI_SCT15_VOLTA;
                }
                set
                {
				     _LDI_SCT15_VOLTA = value;
                }
            }
            
            
                [PropertyDetails("Seção16 Ida", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT16_IDA
            {
                get
                {
				    return _LDI_SCT16_IDA;
                }
                set
                {
				     _LDI_SCT16_IDA = value;
                }
            }
            
            
                [PropertyDetails("Seção16 Volta", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT16_VOLTA
            {
                get
                {
				    return _LDI_SCT16_VOLTA;
                }
                set
                {
				     _LDI_SCT16_VOLTA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção17 Ida", VarType.Currency, -1)]
            
            public Decimal LDI_SCT17_IDA
            {
                get
                {
				    return _LDI_SCT17_IDA;
                }
                set
                {
				     _LDI_SCT17_IDA = value;
                }
            }
            
            
                [PropertyDetails("Seção17 Volta", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT17_VOLTA
            {
                get
                {
				    return _LDI_SCT17_VOLTA;
                }
                set
                {
				     _LDI_SCT17_VOLTA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção18 Ida", VarType.Currency, -1)]
            
            public Decimal LDI_SCT18_IDA
            {
                get
                {
				    return _LDI_SCT18_IDA;
                }
                set
                {
				     _LDI_SCT18_IDA = value;
                }
            }
            
            
                [PropertyDetails("Seção18 Volta", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT18_VOLTA
            {
                get
                {
				    return _LDI_SCT18_VOLTA;
                }
                set
                {
				     _LDI_SCT18_VOLTA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção19 Ida", VarType.Currency, -1)]
            
            public Decimal LDI_SCT19_IDA
            {
                get
                {
				    return _LDI_SCT19_IDA;
                }
                set
                {
				     _LDI_SCT19_IDA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção19 Volta", VarType.Currency, -1)]
            
            public Decimal LDI_SCT19_VOLTA
            {
                get
                {
				    return _LDI_SCT19_VOLTA;
                }
                set
                {
				     _LDI_SCT19_VOLTA = value;
                }
            }
            
            
                /// <summary>
                /// All thirty pairs exist on every object and appear in every statement. A pair
                /// left at 0 and 0 is written as two NULLs.
                /// </summary>
                [PropertyDetails("Seção20 Ida", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT20_IDA
            {
                get
                {
				    return _LDI_SCT20_IDA;
                }
                set
                {
				     _LDI_SCT20_IDA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção20 Volta", VarType.Currency, -1)]
            
            public Decimal LDI_SCT20_VOLTA
            {
                get
                {
				    return _LDI_SCT20_VOLTA;
                }
                set
                {
				     _LDI_SCT20_VOLTA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção21 Ida", VarType.Currency, -1)]
            
            public Decimal LDI_SCT21_IDA
            {
                get
                {
				    return _LDI_SCT21_IDA;
                }
                set
                {
				     _LDI_SCT21_IDA = value;
                }
            }
            
            
                [PropertyDetails("Seção21 Volta", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT21_VOLTA
            {
                get
                {
				    return _LDI_SCT21_VOLTA;
                }
                set
                {
				     _LDI_SCT21_VOLTA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção22 Ida", VarType.Currency, -1)]
            
            public Decimal LDI_SCT22_IDA
            {
                get
                {
				    return _LDI_SCT22_IDA;
                }
                set
                {
				     _LDI_SCT22_IDA = value;
                }
            }
            
            
                [PropertyDetails("Seção22 Volta", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT22_VOLTA
            {
                get
                {
				    return _LDI_SCT22_VOLTA;
                }
                set
                {
				     _LDI_SCT22_VOLTA = value;
                }
            }
            
            
                [PropertyDetails("Seção23 Ida", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT23_IDA
            {
                get
                {
				    return _LDI_SCT23_IDA;
                }
                set
                {
				     _LDI_SCT23_IDA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção23 Volta", VarType.Currency, -1)]
            
            public Decimal LDI_SCT23_VOLTA
            {
                get
                {
				    return _LDI_SCT23_VOLTA;
                }
                set
                {
				     _LDI_SCT23_VOLTA = value;
                }
            }
            
            
                [PropertyDetails("Seção24 Ida", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT24_IDA
            {
                get
                {
				    return _LDI_SCT24_IDA;
                }
                set
                {
				     _LDI_SCT24_IDA = value;
                }
            }
            
            
                [PropertyDetails("Seção24 Volta", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT24_VOLTA
            {
                get
                {
				    return _LDI_SCT24_VOLTA;
                }
                set
                {
				     _LDI_SCT24_VOLTA = value;
                }
            }
            
            
                /// <summary>
                /// Loaded NULLs and explicit zeros look the same on the object. After a save, both
                /// are stored as NULL in this column.
                /// </summary>
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção25 Ida", VarType.Currency, -1)]
            
            public Decimal LDI_SCT25_IDA
            {
                get
                {
				    return _LDI_SCT25_IDA;
                }
                set
                {
				     _LDI_SCT25_IDA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção25 Volta", VarType.Currency, -1)]
            
            public Decimal LDI_SCT25_VOLTA
            {
                get
                {
				    return _LDI_SCT25_VOLTA;
                }
                set
                {
				     _LDI_SCT25_VOLTA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção26 Ida", VarType.Currency, -1)]
            
            public Decimal LDI_SCT26_IDA
            {
                get
                {
				    return _LDI_SCT26_IDA;
                }
                set
                {
				     _LDI_SCT26_IDA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção26 Volta", VarType.Currency, -1)]
            
            public Decimal LDI_SCT26_VOLTA
            {
                get
                {
				    return _LDI_SCT26_VOLTA;
                }
                set
                {
				     _LDI_SCT26_VOLTA = value;
                }
            }
            
            
                [PropertyDetails("Seção27 Ida", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT27_IDA
            {
                get
                {
				    return _LDI_SCT27_IDA;
                }
                set
                {
				     _LDI_SCT27_IDA = value;
                }
            }
            
            
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção27 Volta", VarType.Currency, -1)]
            
            public Decimal LDI_SCT27_VOLTA
            {
                get
                {
				    return _LDI_SCT27_VOLTA;
                }
                set
                {
				     _LDI_SCT27_VOLTA = value;
                }
            }
            
            
                [PropertyDetails("Seção28 Ida", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT28_IDA
            {
                get
                {
				    return _LDI_SCT28_IDA;
                }
                set
                {
				     _LDI_SCT28_IDA = value;
                }
            }
            
            
                [PropertyDetails("Seção28 Volta", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT28_VOLTA
            {
                get
                {
				    return _LDI_SCT28_VOLTA;
                }
                set
                {
				     _LDI_SCT28_VOLTA = value;
                }
            }
            
            
                [PropertyDetails("Seção29 Ida", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT29_IDA
            {
                get
                {
				    return _LDI_SCT29_IDA;
                }
                set
                {
				     _LDI_SCT29_IDA = value;
                }
            }
            
            
                [PropertyDetails("Seção29 Volta", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT29_VOLTA
            {
                get
                {
				    return _LDI_SCT29_VOLTA;
                }
                set
                {
				     _LDI_SCT29_VOLTA = value;
                }
            }
            
            
                /// <summary>
                /// Section 30 is the last pair. The queries, Build, the array passed to BuildRow,
                /// Add and Update each list all sixty section columns by hand, so a new section
                /// needs an edit in each of them.
                /// </summary>
                [PropertyDetails("Seção30 Ida", VarType.Currency, -1)]
            
                [HiddenDataGrid(true)]
            
            public Decimal LDI_SCT30_IDA
            {
                get
                {
				    return _LDI_SCT30_IDA;
                }
                set
                {
				     _LDI_SCT30_IDA = value;
                }
            }
            
            
                /// <summary>
                /// The return value of section 30 is the last section column in every SELECT. In
                /// each column list it sits just before the status and registration fields.
                /// </summary>
                [HiddenDataGrid(true)]
            
                [PropertyDetails("Seção30 Volta", VarType.Currency, -1)]
            
            public Decimal LDI_SCT30_VOLTA
            {
                get
                {
				    return _LDI_SCT30_VOLTA;
                }
                set
                {
				     _LDI_SCT30_VOLTA = value;
                }
            }
            
            
                /// <summary>
                /// This is a one-character code, and it is written as given, with no null mapping.
                /// </summary>
                [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
            
            public String LDI_STATUS
            {
                // Add and Update pass this string with ItemType.String. A null status is handed to
                // the command as null.
                get
                {
				    return _LDI_STATUS;
                }
                set
                {
				     _LDI_STATUS = value;
                }
            }
            
            
                /// <summary>
                /// DefaultValue names a placeholder, REGDATE, which is filled in elsewhere. It is
                /// not a literal default.
                /// </summary>
                [Hidden(false, true, true)]
            
                [DefaultValue("REGDATE")]
            
                [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
            
            public DateTime LDI_REGDATE
            {
                get
                {
				    return _LDI_REGDATE;
                }
                // Whatever is assigned here is what Add and Update write, because neither method
                // sets the registration date itself.
                set
                {
				     _LDI_REGDATE = value;
                }
            }
            
            
                /// <summary>
                /// Like LDI_REGDATE, this user field is written unchanged by both Add and Update.
                /// Its DefaultValue carries a name, REGUSER, rather than a literal user.
                /// </summary>
                [PropertyDetails("Usuário", VarType.String, 20)]
            
                [Hidden(false, true, true)]
            
                [DefaultValue("REGUSER")]
            
            public String LDI_REGUSER
            {
                get
                {
				    return _LDI_REGUSER;
                }
                set
                {
				     _LDI_REGUSER = value;
                }
            }

        #endregion

    }
}
