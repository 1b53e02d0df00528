/*
 * Loads, builds, inserts and updates one row of LINEPRICES_TOLL. A row has a key of LD_ID, LP_DATE
 * and LP_SEQNBR, an issuer/application pair, sixty section prices (IDA and VOLTA for sections 1 to
 * 30), a status and registration columns. The read queries pick Oracle or SQL Server text by
 * database type and join ISS_ID and APP_ID into one combined number (3 + 5 digits), which is what
 * APP_ID holds in memory; Add and Update split it back into the two columns before writing. Build
 * maps DBNull to 0 on the way in, and MethodIsNull maps 0 and -1 back to null on the way out.
 * Because the ISS_ID setter reads _APP_ID, the order in which APP_ID and ISS_ID are assigned
 * matters.
 */
#region Using

using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
#endregion

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Sealed entity over LINEPRICES_TOLL. Row, BuildRow and ReflectRow are not declared in this
    /// class, so they are inherited from the base Object type. [Serializable] lets standard .NET
    /// serialization carry all the private fields declared below.
    /// </summary>
    [Serializable()]
    [Library.Attributes.ClassDetails("Preços de Pedágio das Linhas")]
    [Library.Attributes.ParameterSequence("LP_SCT", "LD_SECTIONSQTY", 1, 2)]
    public sealed class LinepricesToll : CYREVIA.Mercury.Library.Base.Object
    {
        #region Constantes

        //Construtores
        private const string ORACLE_QUERYCONSTRUCTOR_LD_ID_LP_DATE_LP_SEQNBR = @"SELECT LD_ID,LP_DATE,LP_SEQNBR,ISS_ID,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) as APP_ID,LP_SCT1_IDA,LP_SCT1_VOLTA,LP_SCT2_IDA,LP_SCT2_VOLTA,LP_SCT3_IDA,LP_SCT3_VOLTA,LP_SCT4_IDA,LP_SCT4_VOLTA,LP_SCT5_IDA,LP_SCT5_VOLTA,LP_SCT6_IDA,LP_SCT6_VOLTA,LP_SCT7_IDA,LP_SCT7_VOLTA,LP_SCT8_IDA,LP_SCT8_VOLTA,LP_SCT9_IDA,LP_SCT9_VOLTA,LP_SCT10_IDA,LP_SCT10_VOLTA,LP_SCT11_IDA,LP_SCT11_VOLTA,LP_SCT12_IDA,LP_SCT12_VOLTA,LP_SCT13_IDA,LP_SCT13_VOLTA,LP_SCT14_IDA,LP_SCT14_VOLTA,LP_SCT15_IDA,LP_SCT15_VOLTA,LP_SCT16_IDA,LP_SCT16_VOLTA,LP_SCT17_IDA,LP_SCT17_VOLTA,LP_SCT18_IDA,LP_SCT18_VOLTA,LP_SCT19_IDA,LP_SCT19_VOLTA,LP_SCT20_IDA,LP_SCT20_VOLTA,LP_SCT21_IDA,LP_SCT21_VOLTA,LP_SCT22_IDA,LP_SCT22_VOLTA,LP_SCT23_IDA,LP_SCT23_VOLTA,LP_SCT24_IDA,LP_SCT24_VOLTA,LP_SCT25_IDA,LP_SCT25_VOLTA,LP_SCT26_IDA,LP_SCT26_VOLTA,LP_SCT27_IDA,LP_SCT27_VOLTA,LP_SCT28_IDA,LP_SCT28_VOLTA,LP_SCT29_IDA,LP_SCT29_VOLTA,LP_SCT30_IDA,LP_SCT30_VOLTA,LP_STATUS,LP_REGDATE,LP_REGUSER FROM LINEPRICES_TOLL WHERE LD_ID = >>LD_ID AND LP_SEQNBR = >>LP_SEQNBR AND LP_DATE = >>LP_DATE";
        /// <summary>
        /// SQL Server counterpart of the Oracle key query above it. It builds the same combined
        /// APP_ID with Replicate and LEN instead of lpad, and reads the LP_DATE marker with CONVERT
        /// style 103, which parses text as dd/mm/yyyy. With ISS_ID 7 and APP_ID 42 it gives '007' +
        /// '00042' = '00700042', cast to 700042. ISS_ID must fit in three digits and APP_ID in
        /// five: a longer value makes 3-LEN or 5-LEN negative, and Replicate then returns NULL for
        /// the whole APP_ID.
        /// </summary>
        private const string SQL_QUERYCONSTRUCTOR_LD_ID_LP_DATE_LP_SEQNBR = @"SELECT LD_ID,LP_DATE,LP_SEQNBR,ISS_ID,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID,LP_SCT1_IDA,LP_SCT1_VOLTA,LP_SCT2_IDA,LP_SCT2_VOLTA,LP_SCT3_IDA,LP_SCT3_VOLTA,LP_SCT4_IDA,LP_SCT4_VOLTA,LP_SCT5_IDA,LP_SCT5_VOLTA,LP_SCT6_IDA,LP_SCT6_VOLTA,LP_SCT7_IDA,LP_SCT7_VOLTA,LP_SCT8_IDA,LP_SCT8_VOLTA,LP_SCT9_IDA,LP_SCT9_VOLTA,LP_SCT10_IDA,LP_SCT10_VOLTA,LP_SCT11_IDA,LP_SCT11_VOLTA,LP_SCT12_IDA,LP_SCT12_VOLTA,LP_SCT13_IDA,LP_SCT13_VOLTA,LP_SCT14_IDA,LP_SCT14_VOLTA,LP_SCT15_IDA,LP_SCT15_VOLTA,LP_SCT16_IDA,LP_SCT16_VOLTA,LP_SCT17_IDA,LP_SCT17_VOLTA,LP_SCT18_IDA,LP_SCT18_VOLTA,LP_SCT19_IDA,LP_SCT19_VOLTA,LP_SCT20_IDA,LP_SCT20_VOLTA,LP_SCT21_IDA,LP_SCT21_VOLTA,LP_SCT22_IDA,LP_SCT22_VOLTA,LP_SCT23_IDA,LP_SCT23_VOLTA,LP_SCT24_IDA,LP_SCT24_VOLTA,LP_SCT25_IDA,LP_SCT25_VOLTA,LP_SCT26_IDA,LP_SCT26_VOLTA,LP_SCT27_IDA,LP_SCT27_VOLTA,LP_SCT28_IDA,LP_SCT28_VOLTA,LP_SCT29_IDA,LP_SCT29_VOLTA,LP_SCT30_IDA,LP_SCT30_VOLTA,LP_STATUS,LP_REGDATE,LP_REGUSER FROM LINEPRICES_TOLL WHERE LD_ID = >>LD_ID AND LP_SEQNBR = >>LP_SEQNBR AND LP_DATE = CONVERT(DATETIME, >>LP_DATE, 103)";
        /// <summary>
        /// Same column list and combined APP_ID as the key query, filtered only on LD_ID, so it can
        /// match several rows, one per date and sequence number. lpad pads on the left with '0' to
        /// widths 3 and 5, and text longer than the width is cut to that width. Example: ISS_ID 12
        /// and APP_ID 345 give '012' || '00345' = '01200345', and the cast to decimal drops the
        /// leading zero, giving 1200345.
        /// </summary>
        private const string ORACLE_QUERYCONSTRUCTOR_LD_ID = @"SELECT LD_ID,LP_DATE,LP_SEQNBR,ISS_ID,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) as APP_ID,LP_SCT1_IDA,LP_SCT1_VOLTA,LP_SCT2_IDA,LP_SCT2_VOLTA,LP_SCT3_IDA,LP_SCT3_VOLTA,LP_SCT4_IDA,LP_SCT4_VOLTA,LP_SCT5_IDA,LP_SCT5_VOLTA,LP_SCT6_IDA,LP_SCT6_VOLTA,LP_SCT7_IDA,LP_SCT7_VOLTA,LP_SCT8_IDA,LP_SCT8_VOLTA,LP_SCT9_IDA,LP_SCT9_VOLTA,LP_SCT10_IDA,LP_SCT10_VOLTA,LP_SCT11_IDA,LP_SCT11_VOLTA,LP_SCT12_IDA,LP_SCT12_VOLTA,LP_SCT13_IDA,LP_SCT13_VOLTA,LP_SCT14_IDA,LP_SCT14_VOLTA,LP_SCT15_IDA,LP_SCT15_VOLTA,LP_SCT16_IDA,LP_SCT16_VOLTA,LP_SCT17_IDA,LP_SCT17_VOLTA,LP_SCT18_IDA,LP_SCT18_VOLTA,LP_SCT19_IDA,LP_SCT19_VOLTA,LP_SCT20_IDA,LP_SCT20_VOLTA,LP_SCT21_IDA,LP_SCT21_VOLTA,LP_SCT22_IDA,LP_SCT22_VOLTA,LP_SCT23_IDA,LP_SCT23_VOLTA,LP_SCT24_IDA,LP_SCT24_VOLTA,LP_SCT25_IDA,LP_SCT25_VOLTA,LP_SCT26_IDA,LP_SCT26_VOLTA,LP_SCT27_IDA,LP_SCT27_VOLTA,LP_SCT28_IDA,LP_SCT28_VOLTA,LP_SCT29_IDA,LP_SCT29_VOLTA,LP_SCT30_IDA,LP_SCT30_VOLTA,LP_STATUS,LP_REGDATE,LP_REGUSER FROM LINEPRICES_TOLL WHERE LD_ID = >>LD_ID";
        /// <summary>
        /// SQL Server form of the LD_ID-only query. It differs from the Oracle text only in the
        /// padding functions and in using + for concatenation, and it needs no date conversion
        /// because LP_DATE is not filtered. Both LD_ID-only texts and both key texts list the same
        /// 68 columns in the order Build and BuildRow use; keep all four in step when a column
        /// changes.
        /// </summary>
        private const string SQL_QUERYCONSTRUCTOR_LD_ID = @"SELECT LD_ID,LP_DATE,LP_SEQNBR,ISS_ID,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID,LP_SCT1_IDA,LP_SCT1_VOLTA,LP_SCT2_IDA,LP_SCT2_VOLTA,LP_SCT3_IDA,LP_SCT3_VOLTA,LP_SCT4_IDA,LP_SCT4_VOLTA,LP_SCT5_IDA,LP_SCT5_VOLTA,LP_SCT6_IDA,LP_SCT6_VOLTA,LP_SCT7_IDA,LP_SCT7_VOLTA,LP_SCT8_IDA,LP_SCT8_VOLTA,LP_SCT9_IDA,LP_SCT9_VOLTA,LP_SCT10_IDA,LP_SCT10_VOLTA,LP_SCT11_IDA,LP_SCT11_VOLTA,LP_SCT12_IDA,LP_SCT12_VOLTA,LP_SCT13_IDA,LP_SCT13_VOLTA,LP_SCT14_IDA,LP_SCT14_VOLTA,LP_SCT15_IDA,LP_SCT15_VOLTA,LP_SCT16_IDA,LP_SCT16_VOLTA,LP_SCT17_IDA,LP_SCT17_VOLTA,LP_SCT18_IDA,LP_SCT18_VOLTA,LP_SCT19_IDA,LP_SCT19_VOLTA,LP_SCT20_IDA,LP_SCT20_VOLTA,LP_SCT21_IDA,LP_SCT21_VOLTA,LP_SCT22_IDA,LP_SCT22_VOLTA,LP_SCT23_IDA,LP_SCT23_VOLTA,LP_SCT24_IDA,LP_SCT24_VOLTA,LP_SCT25_IDA,LP_SCT25_VOLTA,LP_SCT26_IDA,LP_SCT26_VOLTA,LP_SCT27_IDA,LP_SCT27_VOLTA,LP_SCT28_IDA,LP_SCT28_VOLTA,LP_SCT29_IDA,LP_SCT29_VOLTA,LP_SCT30_IDA,LP_SCT30_VOLTA,LP_STATUS,LP_REGDATE,LP_REGUSER FROM LINEPRICES_TOLL WHERE LD_ID = >>LD_ID";

        #endregion

        #region Atributos

        /// <summary>
        /// First of the three key parts. It is bound as a number in both read queries, in the
        /// duplicate check and insert of Add, and in the Update condition.
        /// </summary>
        private decimal _LD_ID;
        /// <summary>
        /// Second key part. SQL Server reads compare it after CONVERT style 103, and the Add
        /// duplicate check also filters on it, so two rows for one LD_ID can differ by date alone.
        /// </summary>
        private System.DateTime _LP_DATE;
        /// <summary>
        /// Third key part. Add replaces it with DataBase.Max.NextValue before inserting, so a
        /// caller's value is not used there, while Update uses it unchanged to find the row to
        /// overwrite.
        /// </summary>
        private decimal _LP_SEQNBR;
        /// <summary>
        /// Changed only through the ISS_ID setter, which may replace the assigned value with the
        /// first three digits of _APP_ID.
        /// </summary>
        private decimal _ISS_ID;
        /// <summary>
        /// Holds two shapes: after a read it is the combined issuer+application number (for example
        /// 1200345), and after Add or Update has run it holds only the 5-digit application part
        /// (345).
        /// </summary>
        private decimal _APP_ID;
        /// <summary>
        /// First of sixty section price fields, an IDA and a VOLTA for each section 1 to 30. On the
        /// way in, 0 stands for DBNull (Build); on the way out, 0 and -1 become null again
        /// (MethodIsNull).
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
        /// <summary>
        /// Section fields carry no state beyond their value; nothing in this class ties a section
        /// number to any other column.
        /// </summary>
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
        /// <summary>
        /// Last price field. In the select column list and the BuildRow array it sits at index 64,
        /// right before LP_STATUS.
        /// </summary>
        private decimal _LP_SCT30_VOLTA;
        /// <summary>
        /// Not passed through MethodIsNull on write, so an empty status is sent as it is. Add also
        /// filters on it in the duplicate check.
        /// </summary>
        private string _LP_STATUS;
        /// <summary>
        /// Copied as it is into the insert and the update; neither Add nor Update assigns it.
        /// </summary>
        private System.DateTime _LP_REGDATE;
        /// <summary>
        /// Like LP_REGDATE, written as the caller set it by both Add and Update.
        /// </summary>
        private string _LP_REGUSER;
        #endregion

        #region Construtores

        /// <summary>
        /// Construtor com chave primaria
        /// </summary>
        /// <param name="pLd_id"></param>
        /// <param name="pLp_date"></param>
        /// <param name="pLp_seqnbr"></param>
        public LinepricesToll(decimal pLd_id, System.DateTime pLp_date, decimal pLp_seqnbr)
        {
            // Picks the Oracle or SQL Server text by asking one CreateDatabase() result for its
            // type, then runs the query on another CreateDatabase() result. The >>LD_ID,
            // >>LP_SEQNBR and >>LP_DATE markers in the text line up with the Fields entries of the
            // same names added below, so a renamed entry must be renamed in all the query texts
            // too.
            Framework.DataBase.SelectCommand objCommand = (DataBase.Instance.CreateDatabase().DataBaseType == Framework.DataBase.DataBaseType.Oracle) ? new Framework.DataBase.SelectCommand(ORACLE_QUERYCONSTRUCTOR_LD_ID_LP_DATE_LP_SEQNBR) : new Framework.DataBase.SelectCommand(SQL_QUERYCONSTRUCTOR_LD_ID_LP_DATE_LP_SEQNBR);
            // LD_ID and LP_SEQNBR are typed as numbers. Order among the Fields entries does not
            // follow the order of markers in the WHERE clause, which lists LD_ID, LP_SEQNBR,
            // LP_DATE.
            objCommand.Fields.Add("LD_ID", pLd_id, Framework.DataBase.ItemType.Number);
            objCommand.Fields.Add("LP_SEQNBR", pLp_seqnbr, Framework.DataBase.ItemType.Number);
            // The date is typed as Date. The SQL Server text wraps its marker in CONVERT(DATETIME,
            // ..., 103), so whatever text the command puts there is parsed as day/month/year.
            objCommand.Fields.Add("LP_DATE", pLp_date, Framework.DataBase.ItemType.Date);
            // The row returned for the full key is handed to the base-class ReflectRow. No null or
            // empty check is made here, so the case of no matching row is left to ReturnDataRow
            // and ReflectRow.
            System.Data.DataRow objDataRow = objCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(objDataRow);
        }

        /// <summary>
        /// Loads by LD_ID alone. Because the query does not filter on LP_DATE or LP_SEQNBR, several
        /// rows can match, and which one ReturnDataRow returns is not chosen here. A caller that
        /// needs a specific date and sequence must use the three-part constructor.
        /// </summary>
        public LinepricesToll(decimal pLd_id)
        {
            // Same Oracle/SQL Server switch as the key constructor, using the LD_ID-only texts.
            Framework.DataBase.SelectCommand objCommand = (DataBase.Instance.CreateDatabase().DataBaseType == Framework.DataBase.DataBaseType.Oracle) ? new Framework.DataBase.SelectCommand(ORACLE_QUERYCONSTRUCTOR_LD_ID) : new Framework.DataBase.SelectCommand(SQL_QUERYCONSTRUCTOR_LD_ID);
            // Only one marker (>>LD_ID) appears in these texts, so one Fields entry is enough.
            objCommand.Fields.Add("LD_ID", pLd_id, Framework.DataBase.ItemType.Number);
            // As in the key constructor, the row goes straight to ReflectRow with no check for an
            // empty result.
            System.Data.DataRow objDataRow = objCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(objDataRow);
        }

        /// <summary>
        /// Construtor com todos os campos
        /// </summary>
        public LinepricesToll(
            decimal pLd_id,
            DateTime pLp_date,
            decimal pLp_seqnbr,
            object pIss_id,
            object pApp_id,
            object pLp_sct1_ida,
            object pLp_sct1_volta,
            object pLp_sct2_ida,
            object pLp_sct2_volta,
            object pLp_sct3_ida,
            object pLp_sct3_volta,
            object pLp_sct4_ida,
            object pLp_sct4_volta,
            object pLp_sct5_ida,
            object pLp_sct5_volta,
            object pLp_sct6_ida,
            object pLp_sct6_volta,
            object pLp_sct7_ida,
            object pLp_sct7_volta,
            object pLp_sct8_ida,
            object pLp_sct8_volta,
            object pLp_sct9_ida,
            object pLp_sct9_volta,
            object pLp_sct10_ida,
            object pLp_sct10_volta,
            object pLp_sct11_ida,
            object pLp_sct11_volta,
            object pLp_sct12_ida,
            object pLp_sct12_volta,
            object pLp_sct13_ida,
            object pLp_sct13_volta,
            object pLp_sct14_ida,
            object pLp_sct14_volta,
            object pLp_sct15_ida,
            object pLp_sct15_volta,
            object pLp_sct16_ida,
            object pLp_sct16_volta,
            object pLp_sct17_ida,
            object pLp_sct17_volta,
            object pLp_sct18_ida,
            object pLp_sct18_volta,
            object pLp_sct19_ida,
            object pLp_sct19_volta,
            object pLp_sct20_ida,
            object pLp_sct20_volta,
            object pLp_sct21_ida,
            object pLp_sct21_volta,
            object pLp_sct22_ida,
            object pLp_sct22_volta,
            object pLp_sct23_ida,
            object pLp_sct23_volta,
            object pLp_sct24_ida,
            object pLp_sct24_volta,
            object pLp_sct25_ida,
            object pLp_sct25_volta,
            object pLp_sct26_ida,
            object pLp_sct26_volta,
            object pLp_sct27_ida,
            object pLp_sct27_volta,
            object pLp_sct28_ida,
            object pLp_sct28_volta,
            object pLp_sct29_ida,
            object pLp_sct29_volta,
            object pLp_sct30_ida,
            object pLp_sct30_volta,
            string pLp_status,
            DateTime pLp_regdate,
            string pLp_reguser)
        {
            // Passes every argument on to Build in the same order. Building through this
            // constructor and calling Build on an instance from the empty constructor give the
            // same state.
            Build(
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
            pLp_reguser
            );
        }

        /// <summary>
        /// Construtor sem nenhum campo
        /// </summary>
        public LinepricesToll()
        {
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Completa o campo App_Id com zeros à esquerda até 8 dígitos
        /// </summary>
        public static string PadLeftApp_id(string pApp_id)
        {
            // Pads the text form of the combined APP_ID so that the 3-digit issuer prefix keeps
            // its leading zeros: '1200345' becomes '01200345'. Text of 8 or more characters is
            // returned unchanged, and the later Substring(0, 3) and Substring(3, 5) calls then
            // take its first eight characters. A null argument throws at .Length.
            if (pApp_id.Length < 8)
            {
                // PadLeft to total width 8 with '0'. For example, '345' becomes '00000345', which
                // Add and Update then split into issuer 0 and application 345.
                pApp_id = pApp_id.PadLeft(8, '0');
            }
            // Returns either the padded copy or the original string; the argument itself is a
            // local copy, so the caller's variable is not changed.
            return pApp_id;
        }

        /// <summary>
        /// Sets every property from loose values, then records the raw values in the base row.
        /// Nullable columns arrive as object so that DBNull can be passed: DBNull becomes 0, and
        /// any other value is unboxed with (decimal). That unboxing throws InvalidCastException
        /// unless the value is a boxed decimal (a boxed int or double will not do), and
        /// NullReferenceException for a plain null.
        /// </summary>
        public void Build(
            decimal pLd_id,
            DateTime pLp_date,
            decimal pLp_seqnbr,
            object pIss_id,
            object pApp_id,
            object pLp_sct1_ida,
            object pLp_sct1_volta,
            object pLp_sct2_ida,
            object pLp_sct2_volta,
            object pLp_sct3_ida,
            object pLp_sct3_volta,
            object pLp_sct4_ida,
            object pLp_sct4_volta,
            object pLp_sct5_ida,
            object pLp_sct5_volta,
            object pLp_sct6_ida,
            object pLp_sct6_volta,
            object pLp_sct7_ida,
            object pLp_sct7_volta,
            object pLp_sct8_ida,
            object pLp_sct8_volta,
            object pLp_sct9_ida,
            object pLp_sct9_volta,
            object pLp_sct10_ida,
            object pLp_sct10_volta,
            object pLp_sct11_ida,
            object pLp_sct11_volta,
            object pLp_sct12_ida,
            object pLp_sct12_volta,
            object pLp_sct13_ida,
            object pLp_sct13_volta,
            object pLp_sct14_ida,
            object pLp_sct14_volta,
            object pLp_sct15_ida,
            object pLp_sct15_volta,
            object pLp_sct16_ida,
            object pLp_sct16_volta,
            object pLp_sct17_ida,
            object pLp_sct17_volta,
            object pLp_sct18_ida,
            object pLp_sct18_volta,
            object pLp_sct19_ida,
            object pLp_sct19_volta,
            object pLp_sct20_ida,
            object pLp_sct20_volta,
            object pLp_sct21_ida,
            object pLp_sct21_volta,
            object pLp_sct22_ida,
            object pLp_sct22_volta,
            object pLp_sct23_ida,
            object pLp_sct23_volta,
            object pLp_sct24_ida,
            object pLp_sct24_volta,
            object pLp_sct25_ida,
            object pLp_sct25_volta,
            object pLp_sct26_ida,
            object pLp_sct26_volta,
            object pLp_sct27_ida,
            object pLp_sct27_volta,
            object pLp_sct28_ida,
            object pLp_sct28_volta,
            object pLp_sct29_ida,
            object pLp_sct29_volta,
            object pLp_sct30_ida,
            object pLp_sct30_volta,
            string pLp_status,
            DateTime pLp_regdate,
            string pLp_reguser)
        {
            // The three key parts are typed parameters and are copied without checks.
            LD_ID = pLd_id;
            LP_DATE = pLp_date;
            LP_SEQNBR = pLp_seqnbr;
            // ISS_ID is assigned before APP_ID, so its setter still sees the previous _APP_ID. On
            // a new instance that is 0 (text '0', length 1), and the given value is kept. On a
            // reused instance whose _APP_ID prints with 8 characters, the given ISS_ID is replaced
            // by that number's first three digits.
            ISS_ID = (pIss_id == System.DBNull.Value) ? 0 : (decimal)pIss_id;
            // APP_ID is expected here in the combined form the read queries produce; Add and
            // Update split it later, so it stays combined in memory until then.
            APP_ID = (pApp_id == System.DBNull.Value) ? 0 : (decimal)pApp_id;
            // Each section price from here on follows the same DBNull → 0 rule, so a missing price
            // and a price of 0 look the same through the properties.
            LP_SCT1_IDA = (pLp_sct1_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct1_ida;
            LP_SCT1_VOLTA = (pLp_sct1_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct1_volta;
            LP_SCT2_IDA = (pLp_sct2_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct2_ida;
            LP_SCT2_VOLTA = (pLp_sct2_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct2_volta;
            LP_SCT3_IDA = (pLp_sct3_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct3_ida;
            LP_SCT3_VOLTA = (pLp_sct3_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct3_volta;
            LP_SCT4_IDA = (pLp_sct4_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct4_ida;
            LP_SCT4_VOLTA = (pLp_sct4_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct4_volta;
            LP_SCT5_IDA = (pLp_sct5_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct5_ida;
            LP_SCT5_VOLTA = (pLp_sct5_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct5_volta;
            LP_SCT6_IDA = (pLp_sct6_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct6_ida;
            LP_SCT6_VOLTA = (pLp_sct6_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct6_volta;
            LP_SCT7_IDA = (pLp_sct7_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct7_ida;
            LP_SCT7_VOLTA = (pLp_sct7_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct7_volta;
            LP_SCT8_IDA = (pLp_sct8_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct8_ida;
            LP_SCT8_VOLTA = (pLp_sct8_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct8_volta;
            LP_SCT9_IDA = (pLp_sct9_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct9_ida;
            LP_SCT9_VOLTA = (pLp_sct9_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct9_volta;
            LP_SCT10_IDA = (pLp_sct10_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct10_ida;
            LP_SCT10_VOLTA = (pLp_sct10_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct10_volta;
            LP_SCT11_IDA = (pLp_sct11_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct11_ida;
            LP_SCT11_VOLTA = (pLp_sct11_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct11_volta;
            LP_SCT12_IDA = (pLp_sct12_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct12_ida;
            LP_SCT12_VOLTA = (pLp_sct12_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct12_volta;
            LP_SCT13_IDA = (pLp_sct13_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct13_ida;
            LP_SCT13_VOLTA = (pLp_sct13_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct13_volta;
            LP_SCT14_IDA = (pLp_sct14_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct14_ida;
            LP_SCT14_VOLTA = (pLp_sct14_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct14_volta;
            LP_SCT15_IDA = (pLp_sct15_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct15_ida;
            LP_SCT15_VOLTA = (pLp_sct15_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct15_volta;
            // The (decimal) unbox is strict for every price, so callers that build values by hand
            // must pass decimals or DBNull.Value, never ints or nulls.
            LP_SCT16_IDA = (pLp_sct16_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct16_ida;
            LP_SCT16_VOLTA = (pLp_sct16_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct16_volta;
            LP_SCT17_IDA = (pLp_sct17_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct17_ida;
            LP_SCT17_VOLTA = (pLp_sct17_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct17_volta;
            LP_SCT18_IDA = (pLp_sct18_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct18_ida;
            LP_SCT18_VOLTA = (pLp_sct18_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct18_volta;
            LP_SCT19_IDA = (pLp_sct19_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct19_ida;
            LP_SCT19_VOLTA = (pLp_sct19_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct19_volta;
            LP_SCT20_IDA = (pLp_sct20_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct20_ida;
            LP_SCT20_VOLTA = (pLp_sct20_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct20_volta;
            LP_SCT21_IDA = (pLp_sct21_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct21_ida;
            LP_SCT21_VOLTA = (pLp_sct21_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct21_volta;
            LP_SCT22_IDA = (pLp_sct22_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct22_ida;
            LP_SCT22_VOLTA = (pLp_sct22_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct22_volta;
            LP_SCT23_IDA = (pLp_sct23_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct23_ida;
            LP_SCT23_VOLTA = (pLp_sct23_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct23_volta;
            LP_SCT24_IDA = (pLp_sct24_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct24_ida;
            LP_SCT24_VOLTA = (pLp_sct24_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct24_volta;
            LP_SCT25_IDA = (pLp_sct25_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct25_ida;
            LP_SCT25_VOLTA = (pLp_sct25_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct25_volta;
            LP_SCT26_IDA = (pLp_sct26_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct26_ida;
            LP_SCT26_VOLTA = (pLp_sct26_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct26_volta;
            LP_SCT27_IDA = (pLp_sct27_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct27_ida;
            LP_SCT27_VOLTA = (pLp_sct27_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct27_volta;
            LP_SCT28_IDA = (pLp_sct28_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct28_ida;
            LP_SCT28_VOLTA = (pLp_sct28_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct28_volta;
            LP_SCT29_IDA = (pLp_sct29_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct29_ida;
            LP_SCT29_VOLTA = (pLp_sct29_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct29_volta;
            LP_SCT30_IDA = (pLp_sct30_ida == System.DBNull.Value) ? 0 : (decimal)pLp_sct30_ida;
            LP_SCT30_VOLTA = (pLp_sct30_volta == System.DBNull.Value) ? 0 : (decimal)pLp_sct30_volta;
            // Status and the registration fields are typed parameters and are copied without null
            // handling.
            LP_STATUS = pLp_status;
            LP_REGDATE = pLp_regdate;
            LP_REGUSER = pLp_reguser;
            // BuildRow receives the original, unconverted values (DBNull stays DBNull) in the
            // 68-column order of the select queries. The key parts are at 0 to 2, ISS_ID at 3 and
            // APP_ID at 4. Section n IDA is at 3 + 2n and VOLTA at 4 + 2n, so section 1 is at 5
            // and 6 and section 30 at 63 and 64. Status, regdate and reguser are at 65 to 67. Keep
            // this array in the same order as the query columns.
            BuildRow(Row, new object[] {
                        pLd_id , 
                        pLp_date, 
                        pLp_seqnbr, 
                        pIss_id, 
                        pApp_id , 
                        pLp_sct1_ida , 
                        pLp_sct1_volta , 
                        pLp_sct2_ida , 
                        pLp_sct2_volta , 
                        pLp_sct3_ida , 
                        pLp_sct3_volta , 
                        pLp_sct4_ida , 
                        pLp_sct4_volta , 
                        pLp_sct5_ida , 
                        pLp_sct5_volta , 
                        pLp_sct6_ida , 
                        pLp_sct6_volta , 
                        pLp_sct7_ida , 
                        pLp_sct7_volta , 
                        pLp_sct8_ida , 
                        pLp_sct8_volta , 
                        pLp_sct9_ida , 
                        pLp_sct9_volta , 
                        pLp_sct10_ida , 
                        pLp_sct10_volta , 
                        pLp_sct11_ida , 
                        pLp_sct11_volta , 
                        pLp_sct12_ida , 
                        pLp_sct12_volta , 
                        pLp_sct13_ida , 
                        pLp_sct13_volta , 
                        pLp_sct14_ida , 
                        pLp_sct14_volta , 
                        pLp_sct15_ida , 
                        pLp_sct15_volta , 
                        pLp_sct16_ida , 
                        pLp_sct16_volta , 
                        pLp_sct17_ida , 
                        pLp_sct17_volta , 
                        pLp_sct18_ida , 
                        pLp_sct18_volta , 
                        pLp_sct19_ida , 
                        pLp_sct19_volta , 
                        pLp_sct20_ida , 
                        pLp_sct20_volta , 
                        pLp_sct21_ida , 
                        pLp_sct21_volta , 
                        pLp_sct22_ida , 
                        pLp_sct22_volta , 
                        pLp_sct23_ida , 
                        pLp_sct23_volta , 
                        pLp_sct24_ida , 
                        pLp_sct24_volta , 
                        pLp_sct25_ida , 
                        pLp_sct25_volta , 
                        pLp_sct26_ida , 
                        pLp_sct26_volta , 
                        pLp_sct27_ida , 
                        pLp_sct27_volta , 
                        pLp_sct28_ida , 
                        pLp_sct28_volta , 
                        pLp_sct29_ida , 
                        pLp_sct29_volta , 
                        pLp_sct30_ida , 
                        pLp_sct30_volta , 
                        pLp_status, 
                        pLp_regdate , 
                        pLp_reguser } );

        }

        /// <summary>
        /// Inserts the current state as a new row. It splits the combined APP_ID into ISS_ID and
        /// APP_ID, looks for a row with the same LD_ID, LP_DATE, LP_STATUS, APP_ID and ISS_ID, and
        /// inserts only when none exists, with a fresh LP_SEQNBR. The split changes this object's
        /// own APP_ID and ISS_ID, so after Add, APP_ID holds the 5-digit part only.
        /// </summary>
        public void Add()
        {
            decimal v_App_id;
            // The test compares text, so only decimals that print exactly as '-1' or '0' take the
            // else branch. A zero with scale, such as 0.00m, prints as '0.00' and goes through the
            // split instead.
            if (_APP_ID.ToString() != "-1" && _APP_ID.ToString() != "0")
            {
                // Worked example: APP_ID 1200345 prints as '1200345', is padded to '01200345', and
                // characters 3 to 7, '00345', convert to application 345.
                v_App_id = System.Convert.ToDecimal(PadLeftApp_id(APP_ID.ToString()).Substring(3, 5));
                // Characters 0 to 2, '012', give issuer 12. This runs while _APP_ID still holds
                // the combined value. With 7 digits, as here, the setter keeps the given 12; with
                // 8 digits, such as 12300345, the setter derives 123 from _APP_ID itself, which is
                // the same value.
                ISS_ID = System.Convert.ToDecimal(PadLeftApp_id(APP_ID.ToString()).Substring(0, 3));
                // APP_ID is reduced to its 5-digit part only now. The line above reads APP_ID
                // again, so moving this assignment above it would split 345 instead and yield
                // issuer 0.
                APP_ID = v_App_id;
            }
            else
            {
                // -1 and 0 both mean no application. Both parts become 0, which the duplicate
                // check turns into IS NULL and MethodIsNull turns into null on insert.
                ISS_ID = 0;
                APP_ID = 0;
            }

            // The issuer and application filters are written into the SQL text, as a literal or as
            // IS NULL, because 0 is stored as null and an equality test never matches a NULL
            // column. For example, APP_ID 345 and ISS_ID 12 give 'AND APP_ID = 345 AND ISS_ID =
            // 12', and both 0 give 'AND APP_ID IS NULL AND ISS_ID IS NULL'. LP_SEQNBR is not
            // filtered, so any row on the same line, date, status and pair counts as a duplicate,
            // whatever its sequence number.
            string strSQL = string.Format(@"SELECT * FROM LINEPRICES_TOLL WHERE LD_ID=>>LD_ID AND LP_DATE= >>LP_DATE AND LP_STATUS = >>LP_STATUS 
                                                 AND {0} AND {1}", APP_ID == 0 ? "APP_ID IS NULL" : "APP_ID = " + APP_ID.ToString(), ISS_ID == 0 ? "ISS_ID IS NULL" : "ISS_ID = " + ISS_ID.ToString());

            // This plain SelectCommand has no Oracle/SQL Server switch, so its text has to run as
            // is on either database.
            Framework.DataBase.SelectCommand objSelectCommand = new Framework.DataBase.SelectCommand(strSQL);
            objSelectCommand.Fields.Add("LD_ID", LD_ID, Framework.DataBase.ItemType.Number);
            objSelectCommand.Fields.Add("LP_DATE", LP_DATE, Framework.DataBase.ItemType.Date);
            // LP_STATUS is bound as a string. Together with the text filters above, it makes the
            // duplicate test specific to one status value.
            objSelectCommand.Fields.Add("LP_STATUS", LP_STATUS, Framework.DataBase.ItemType.String);

            // The check runs on its own CreateDatabase() result, and the insert below runs on
            // another, so the check and the insert are two separate statements.
            DataTable objDataTableSelect = objSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());

            // Inserting happens only when no row matches. One or more matches raise the exception
            // in the else branch without touching the database again.
            if (objDataTableSelect.Rows.Count == 0)
            {
                try
                {
                    // The new sequence number comes from DataBase.Max.NextValue for
                    // LINEPRICES_TOLL.LP_SEQNBR and replaces whatever LP_SEQNBR held. It stays on
                    // the object after the insert.
                    LP_SEQNBR = DataBase.Max.NextValue("LINEPRICES_TOLL", "LP_SEQNBR");

                    // InsertCommand takes the table name; the column list is built from the Fields
                    // entries that follow.
                    Framework.DataBase.InsertCommand objCommand = new Framework.DataBase.InsertCommand("LINEPRICES_TOLL");

                    // The three key parts are added directly, not through MethodIsNull, so a key
                    // of 0 is written as 0.
                    objCommand.Fields.Add("LD_ID", LD_ID, Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_DATE", LP_DATE, Framework.DataBase.ItemType.Date);
                    objCommand.Fields.Add("LP_SEQNBR", LP_SEQNBR, Framework.DataBase.ItemType.Number);
                    // ISS_ID and APP_ID are now the split parts. MethodIsNull passes 0 as null,
                    // which matches the IS NULL form of the duplicate check above.
                    objCommand.Fields.Add("ISS_ID", MethodIsNull(ISS_ID), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("APP_ID", MethodIsNull(APP_ID), Framework.DataBase.ItemType.Number);
                    // Each price goes through MethodIsNull: 0 and -1 are sent as null, and any
                    // other price as its ToString() text, typed as Number for the command.
                    objCommand.Fields.Add("LP_SCT1_IDA", MethodIsNull(LP_SCT1_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT1_VOLTA", MethodIsNull(LP_SCT1_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT2_IDA", MethodIsNull(LP_SCT2_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT2_VOLTA", MethodIsNull(LP_SCT2_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT3_IDA", MethodIsNull(LP_SCT3_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT3_VOLTA", MethodIsNull(LP_SCT3_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT4_IDA", MethodIsNull(LP_SCT4_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT4_VOLTA", MethodIsNull(LP_SCT4_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT5_IDA", MethodIsNull(LP_SCT5_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT5_VOLTA", MethodIsNull(LP_SCT5_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT6_IDA", MethodIsNull(LP_SCT6_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT6_VOLTA", MethodIsNull(LP_SCT6_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT7_IDA", MethodIsNull(LP_SCT7_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT7_VOLTA", MethodIsNull(LP_SCT7_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT8_IDA", MethodIsNull(LP_SCT8_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT8_VOLTA", MethodIsNull(LP_SCT8_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT9_IDA", MethodIsNull(LP_SCT9_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT9_VOLTA", MethodIsNull(LP_SCT9_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT10_IDA", MethodIsNull(LP_SCT10_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT10_VOLTA", MethodIsNull(LP_SCT10_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT11_IDA", MethodIsNull(LP_SCT11_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT11_VOLTA", MethodIsNull(LP_SCT11_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT12_IDA", MethodIsNull(LP_SCT12_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT12_VOLTA", MethodIsNull(LP_SCT12_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT13_IDA", MethodIsNull(LP_SCT13_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT13_VOLTA", MethodIsNull(LP_SCT13_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT14_IDA", MethodIsNull(LP_SCT14_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT14_VOLTA", MethodIsNull(LP_SCT14_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT15_IDA", MethodIsNull(LP_SCT15_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT15_VOLTA", MethodIsNull(LP_SCT15_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT16_IDA", MethodIsNull(LP_SCT16_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT16_VOLTA", MethodIsNull(LP_SCT16_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT17_IDA", MethodIsNull(LP_SCT17_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT17_VOLTA", MethodIsNull(LP_SCT17_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT18_IDA", MethodIsNull(LP_SCT18_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT18_VOLTA", MethodIsNull(LP_SCT18_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT19_IDA", MethodIsNull(LP_SCT19_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT19_VOLTA", MethodIsNull(LP_SCT19_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT20_IDA", MethodIsNull(LP_SCT20_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT20_VOLTA", MethodIsNull(LP_SCT20_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT21_IDA", MethodIsNull(LP_SCT21_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT21_VOLTA", MethodIsNull(LP_SCT21_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT22_IDA", MethodIsNull(LP_SCT22_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT22_VOLTA", MethodIsNull(LP_SCT22_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT23_IDA", MethodIsNull(LP_SCT23_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT23_VOLTA", MethodIsNull(LP_SCT23_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT24_IDA", MethodIsNull(LP_SCT24_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT24_VOLTA", MethodIsNull(LP_SCT24_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT25_IDA", MethodIsNull(LP_SCT25_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT25_VOLTA", MethodIsNull(LP_SCT25_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT26_IDA", MethodIsNull(LP_SCT26_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT26_VOLTA", MethodIsNull(LP_SCT26_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT27_IDA", MethodIsNull(LP_SCT27_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT27_VOLTA", MethodIsNull(LP_SCT27_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT28_IDA", MethodIsNull(LP_SCT28_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT28_VOLTA", MethodIsNull(LP_SCT28_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT29_IDA", MethodIsNull(LP_SCT29_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT29_VOLTA", MethodIsNull(LP_SCT29_VOLTA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT30_IDA", MethodIsNull(LP_SCT30_IDA), Framework.DataBase.ItemType.Number);
                    objCommand.Fields.Add("LP_SCT30_VOLTA", MethodIsNull(LP_SCT30_VOLTA), Framework.DataBase.ItemType.Number);
                    // Status and the registration fields skip MethodIsNull and go in with their
                    // own types.
                    objCommand.Fields.Add("LP_STATUS", LP_STATUS, Framework.DataBase.ItemType.String);
                    objCommand.Fields.Add("LP_REGDATE", LP_REGDATE, Framework.DataBase.ItemType.Date);
                    objCommand.Fields.Add("LP_REGUSER", LP_REGUSER, Framework.DataBase.ItemType.String);
                    // Any failure from NextValue onward, while building or running the insert, is
                    // caught below and rethrown wrapped.
                    objCommand.Execute(DataBase.Instance.CreateDatabase());
                }
                catch (Exception objException)
                {
                    // The original error is kept as InnerException, so the database cause has to
                    // be read from there.
                    throw new Exception("Erro ao inserir um Preço de Linha", objException);
                }
            }
            else
            {
                // Raised outside the try, so it reaches the caller unwrapped and stays distinct
                // from an insert failure.
                throw new Exception("Nesta linha já existe um valor ativo nesta data");
            }
        }

        /// <summary>
        /// Turns a property value into the text handed to insert and update commands, where null
        /// means no value. Decimals 0 and -1 give null, and other decimals give their ToString()
        /// text in the current culture. Strings give null when empty and themselves otherwise. Any
        /// other type, such as DateTime, matches neither branch and returns string.Empty. A null
        /// argument throws NullReferenceException at GetType().
        /// </summary>
        public string MethodIsNull(object pValue)
        {
            string v_retorno = string.Empty;
            // The type comparison is exact: a boxed int or double fails this test and the string
            // test, and ends with string.Empty.
            if (pValue.GetType() == typeof(System.Decimal))
            {
                // -1 is treated like 0, matching the '-1' text Add and Update test for on APP_ID.
                // A real price of -1 is therefore written as null.
                if ((decimal)pValue == 0 || (decimal)pValue == -1)
                {
                    v_retorno = null;
                }
                else
                {
                    // Example: 12.50m gives '12.50', or '12,50' under a culture with a decimal
                    // comma, since decimal keeps its scale in ToString.
                    v_retorno = pValue.ToString();
                }
            }
            else if (pValue.GetType() == typeof(System.String))
            {
                // An empty string maps to null. Whitespace is not trimmed, so ' ' is returned as
                // it is.
                if (((string)pValue == "") || ((string)pValue == string.Empty))
                {
                    v_retorno = null;
                }
                else
                {
                    v_retorno = pValue.ToString();
                }
            }
            // string.Empty comes back only for types matched by neither branch.
            return v_retorno;
        }

        /// <summary>
        /// Overwrites the row found by the full key LD_ID, LP_DATE and LP_SEQNBR, so those must
        /// match a stored row, such as one loaded with the three-part constructor. It repeats the
        /// APP_ID split of Add but does no duplicate check and leaves LP_SEQNBR unchanged. The key
        /// columns appear only in the condition, never among the updated values.
        /// </summary>
        public void Update()
        {
            try
            {
                decimal v_App_id;

                // Same text test and split as Add. With the combined 1200345, this object ends up
                // with ISS_ID 12 and APP_ID 345 before the command is built.
                if (_APP_ID.ToString() != "-1" && _APP_ID.ToString() != "0")
                {
                    // Characters 3 to 7 of the padded text; a value longer than 8 characters would
                    // use only its first eight.
                    v_App_id = System.Convert.ToDecimal(PadLeftApp_id(APP_ID.ToString()).Substring(3, 5));
                    ISS_ID = System.Convert.ToDecimal(PadLeftApp_id(APP_ID.ToString()).Substring(0, 3));
                    APP_ID = v_App_id;
                }
                else
                {
                    // Here APP_ID is cleared before ISS_ID, the reverse of the order in Add. With
                    // _APP_ID at 0, the ISS_ID setter keeps the given 0 either way.
                    APP_ID = 0;
                    ISS_ID = 0;
                }

                // Every non-key column is listed, so an update replaces all sixty prices, the
                // issuer/application pair, the status and the registration fields, not only the
                // changed ones.
                Framework.DataBase.UpdateCommand objCommand = new Framework.DataBase.UpdateCommand("LINEPRICES_TOLL");

                // As in Add, 0 and -1 become null through MethodIsNull, so an issuer or
                // application of 0 clears the column.
                objCommand.Fields.Add("ISS_ID", MethodIsNull(ISS_ID), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("APP_ID", MethodIsNull(APP_ID), Framework.DataBase.ItemType.Number);
                // A price left at 0 in memory, for example one that was null when loaded, is
                // written back as null rather than 0.
                objCommand.Fields.Add("LP_SCT1_IDA", MethodIsNull(LP_SCT1_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT1_VOLTA", MethodIsNull(LP_SCT1_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT2_IDA", MethodIsNull(LP_SCT2_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT2_VOLTA", MethodIsNull(LP_SCT2_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT3_IDA", MethodIsNull(LP_SCT3_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT3_VOLTA", MethodIsNull(LP_SCT3_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT4_IDA", MethodIsNull(LP_SCT4_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT4_VOLTA", MethodIsNull(LP_SCT4_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT5_IDA", MethodIsNull(LP_SCT5_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT5_VOLTA", MethodIsNull(LP_SCT5_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT6_IDA", MethodIsNull(LP_SCT6_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT6_VOLTA", MethodIsNull(LP_SCT6_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT7_IDA", MethodIsNull(LP_SCT7_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT7_VOLTA", MethodIsNull(LP_SCT7_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT8_IDA", MethodIsNull(LP_SCT8_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT8_VOLTA", MethodIsNull(LP_SCT8_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT9_IDA", MethodIsNull(LP_SCT9_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT9_VOLTA", MethodIsNull(LP_SCT9_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT10_IDA", MethodIsNull(LP_SCT10_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT10_VOLTA", MethodIsNull(LP_SCT10_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT11_IDA", MethodIsNull(LP_SCT11_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT11_VOLTA", MethodIsNull(LP_SCT11_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT12_IDA", MethodIsNull(LP_SCT12_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT12_VOLTA", MethodIsNull(LP_SCT12_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT13_IDA", MethodIsNull(LP_SCT13_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT13_VOLTA", MethodIsNull(LP_SCT13_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT14_IDA", MethodIsNull(LP_SCT14_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT14_VOLTA", MethodIsNull(LP_SCT14_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT15_IDA", MethodIsNull(LP_SCT15_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT15_VOLTA", MethodIsNull(LP_SCT15_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT16_IDA", MethodIsNull(LP_SCT16_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT16_VOLTA", MethodIsNull(LP_SCT16_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT17_IDA", MethodIsNull(LP_SCT17_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT17_VOLTA", MethodIsNull(LP_SCT17_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT18_IDA", MethodIsNull(LP_SCT18_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT18_VOLTA", MethodIsNull(LP_SCT18_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT19_IDA", MethodIsNull(LP_SCT19_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT19_VOLTA", MethodIsNull(LP_SCT19_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT20_IDA", MethodIsNull(LP_SCT20_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT20_VOLTA", MethodIsNull(LP_SCT20_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT21_IDA", MethodIsNull(LP_SCT21_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT21_VOLTA", MethodIsNull(LP_SCT21_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT22_IDA", MethodIsNull(LP_SCT22_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT22_VOLTA", MethodIsNull(LP_SCT22_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT23_IDA", MethodIsNull(LP_SCT23_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT23_VOLTA", MethodIsNull(LP_SCT23_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT24_IDA", MethodIsNull(LP_SCT24_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT24_VOLTA", MethodIsNull(LP_SCT24_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT25_IDA", MethodIsNull(LP_SCT25_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT25_VOLTA", MethodIsNull(LP_SCT25_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT26_IDA", MethodIsNull(LP_SCT26_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT26_VOLTA", MethodIsNull(LP_SCT26_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT27_IDA", MethodIsNull(LP_SCT27_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT27_VOLTA", MethodIsNull(LP_SCT27_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT28_IDA", MethodIsNull(LP_SCT28_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT28_VOLTA", MethodIsNull(LP_SCT28_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT29_IDA", MethodIsNull(LP_SCT29_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT29_VOLTA", MethodIsNull(LP_SCT29_VOLTA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT30_IDA", MethodIsNull(LP_SCT30_IDA), Framework.DataBase.ItemType.Number);
                objCommand.Fields.Add("LP_SCT30_VOLTA", MethodIsNull(LP_SCT30_VOLTA), Framework.DataBase.ItemType.Number);
                // Status and the registration fields are written as given, without MethodIsNull.
                objCommand.Fields.Add("LP_STATUS", LP_STATUS, Framework.DataBase.ItemType.String);
                objCommand.Fields.Add("LP_REGDATE", LP_REGDATE, Framework.DataBase.ItemType.Date);
                objCommand.Fields.Add("LP_REGUSER", LP_REGUSER, Framework.DataBase.ItemType.String);
                // The condition uses '<<' markers, paired with the Conditions entries added below,
                // while the updated values come from Fields. Keeping the two collections apart
                // lets LD_ID be matched without also being updated.
                objCommand.Condition = @"WHERE LD_ID = <<LD_ID AND LP_DATE = <<LP_DATE AND LP_SEQNBR = <<LP_SEQNBR";
                // Conditions carry the same three names as the markers in the condition text.
                objCommand.Conditions.Add("LD_ID", LD_ID, Framework.DataBase.ItemType.Number);
                objCommand.Conditions.Add("LP_DATE", LP_DATE, Framework.DataBase.ItemType.Date);
                // LP_SEQNBR must still hold the stored sequence number; Update never changes it.
                objCommand.Conditions.Add("LP_SEQNBR", LP_SEQNBR, Framework.DataBase.ItemType.Number);
                // Runs on a newly created database object, as the other commands do.
                objCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception objException)
            {
                // Failures anywhere in the try, including a conversion error in the APP_ID split,
                // are wrapped in a new Exception with the original as InnerException.
                throw new Exception("Erro ao inserir", objException);
            }
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Chave primária de identificação da Linha x Sentido 
        /// </summary>
        [Library.Attributes.PrimaryKey]
        [Library.Attributes.PropertyDetails("ID", Library.Attributes.VarType.Decimal, -1)]
        [Library.Attributes.Hidden(true, true, true)]
        [Library.Attributes.ReadOnly()]
        [Library.Attributes.HiddenDataGrid(false)]
        [Library.Attributes.UniLine()]
        [System.ComponentModel.DefaultValue("PARENT")]
        public decimal LD_ID
        {
            // LD_ID, LP_DATE and LP_SEQNBR together form the key used by the three-part
            // constructor and by Update; each is a plain stored value with no checks.
            get
            {
                return _LD_ID;
            }
            // No validation here; a 0 key is stored and later bound as 0 in reads and commands.
            set
            {
                _LD_ID = value;
            }
        }

        /// <summary>
        /// Data do preço 
        /// </summary>
        [Library.Attributes.PropertyDetails("Data", Library.Attributes.VarType.DateTime, -1, Library.Attributes.InterfaceType.Date)]
        [Library.Attributes.PrimaryKey]
        [Library.Attributes.Hidden(true, false, false)]
        public System.DateTime LP_DATE
        {
            // Returned as stored, time part included; nothing in this class cuts the value to the
            // day.
            get
            {
                return _LP_DATE;
            }
            set
            {
                _LP_DATE = value;
            }
        }


        /// <summary>
        /// Número sequencial do pedágio logico 
        /// </summary>
        [Library.Attributes.Hidden(true, true, true)]
        [Library.Attributes.PropertyDetails("Sequencial", Library.Attributes.VarType.Decimal, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PrimaryKey]
        [Library.Attributes.ReadOnly()]
        public decimal LP_SEQNBR
        {
            get
            {
                return _LP_SEQNBR;
            }
            // The setter is public, but Add overwrites this value with the next number from
            // DataBase.Max before inserting.
            set
            {
                _LP_SEQNBR = value;
            }
        }

        /// <summary>
        /// Chave primária do Emissor 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Emissor", Library.Attributes.VarType.Decimal, -1, Library.Attributes.InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.IssuerCollection", "ISS_DESCSHORT", "ISS_ID", true, "Selecione")]
        [Library.Attributes.Hidden(true, true, true)]
        public decimal ISS_ID
        {
            get
            {
                return _ISS_ID;
            }
            // The value is ignored when _APP_ID prints as exactly 8 characters: _APP_ID 12300345
            // forces ISS_ID 123, whatever is assigned. With any other length, such as an issuer
            // under 100 or an APP_ID already split, the given value is stored. Decimal scale
            // counts toward the length, so 1200345.0 (9 characters) also keeps the given value.
            set
            {
                if (_APP_ID.ToString().Length == 8)
                {
                    // PadLeftApp_id changes nothing here because the text already has 8
                    // characters; only Substring(0, 3) matters.
                    _ISS_ID = System.Convert.ToDecimal(PadLeftApp_id(_APP_ID.ToString()).Substring(0, 3));
                }
                else
                {
                    // Reached for every length other than 8, including 0 and -1.
                    _ISS_ID = value;
                }
            }
        }

        /// <summary>
        /// Chave primária de Aplicação da Tag 
        /// </summary>
        [Library.Attributes.PropertyDetails("Aplicação", Library.Attributes.VarType.Decimal, 30, Library.Attributes.InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ApplicationXIssCollection", "APP_NAMES", "APP_ID_ORIG", true, "Selecione")]
        [Library.Attributes.UniLine()]
        public decimal APP_ID
        {
            get
            {
                return _APP_ID;
            }
            // Stores as given and does not update _ISS_ID. Setting APP_ID after ISS_ID therefore
            // leaves ISS_ID as it was; assign APP_ID first when the ISS_ID setter should derive
            // the issuer from it.
            set
            {
                _APP_ID = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da Seção 01 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção01 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.Required(false)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT1_IDA
        {
            get
            {
                return _LP_SCT1_IDA;
            }
            // Section 1 IDA, at index 5 in the select and the BuildRow array. No range check is
            // made: 0 and -1 are accepted here but written as null by Add and Update.
            set
            {
                _LP_SCT1_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da Seção 01 no Sentido Volta 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção01 Volta", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT1_VOLTA
        {
            get
            {
                return _LP_SCT1_VOLTA;
            }
            set
            {
                // Section 1 VOLTA, at index 6. Each VOLTA value follows its IDA partner directly
                // in the queries, the Build parameters, the BuildRow array and both commands.
                _LP_SCT1_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da Seção 02 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção02 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT2_IDA
        {
            get
            {
                return _LP_SCT2_IDA;
            }
            set
            {
                // Index 7 (3 + 2 × 2). Each IDA setter writes only its own field and never touches
                // the matching VOLTA value.
                _LP_SCT2_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da Seção 02 no Sentido Volta 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção02 Volta", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT2_VOLTA
        {
            get
            {
                return _LP_SCT2_VOLTA;
            }
            set
            {
                // Index 8 (4 + 2 × 2); the same position rule holds for every later section.
                _LP_SCT2_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da Seção 03 no Sentido Ida 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção03 Ida", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT3_IDA
        {
            get
            {
                return _LP_SCT3_IDA;
            }
            set
            {
                _LP_SCT3_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 03 no Sentido Volta 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção03 Volta", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT3_VOLTA
        {
            get
            {
                return _LP_SCT3_VOLTA;
            }
            set
            {
                _LP_SCT3_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 04 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção04 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT4_IDA
        {
            get
            {
                return _LP_SCT4_IDA;
            }
            set
            {
                _LP_SCT4_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 04 no Sentido Volta 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção04 Volta", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT4_VOLTA
        {
            get
            {
                return _LP_SCT4_VOLTA;
            }
            set
            {
                _LP_SCT4_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 05 no Sentido Ida 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção05 Ida", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT5_IDA
        {
            get
            {
                return _LP_SCT5_IDA;
            }
            set
            {
                // Index 13. A negative price other than -1 is stored and written as its text; only
                // 0 and -1 map to null.
                _LP_SCT5_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 05 no Sentido Volta 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção05 Volta", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT5_VOLTA
        {
            get
            {
                return _LP_SCT5_VOLTA;
            }
            set
            {
                _LP_SCT5_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 06 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção06 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT6_IDA
        {
            get
            {
                return _LP_SCT6_IDA;
            }
            set
            {
                _LP_SCT6_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 06 no Sentido Volta 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção06 Volta", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT6_VOLTA
        {
            get
            {
                return _LP_SCT6_VOLTA;
            }
            set
            {
                _LP_SCT6_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 07 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção07 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT7_IDA
        {
            get
            {
                return _LP_SCT7_IDA;
            }
            set
            {
                _LP_SCT7_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 07 no Sentido Volta 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção07 Volta", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT7_VOLTA
        {
            get
            {
                return _LP_SCT7_VOLTA;
            }
            set
            {
                // Index 18. After Build from a DBNull column this reads 0, while the base row
                // keeps DBNull at that index.
                _LP_SCT7_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 08 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção08 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT8_IDA
        {
            get
            {
                return _LP_SCT8_IDA;
            }
            set
            {
                _LP_SCT8_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 08 no Sentido Volta 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção08 Volta", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT8_VOLTA
        {
            get
            {
                return _LP_SCT8_VOLTA;
            }
            set
            {
                _LP_SCT8_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 09 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção09 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT9_IDA
        {
            get
            {
                return _LP_SCT9_IDA;
            }
            set
            {
                _LP_SCT9_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 09 no Sentido Volta 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção09 Volta", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT9_VOLTA
        {
            get
            {
                return _LP_SCT9_VOLTA;
            }
            set
            {
                _LP_SCT9_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 10 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção10 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT10_IDA
        {
            get
            {
                return _LP_SCT10_IDA;
            }
            set
            {
                // Index 23. Decimal keeps the scale it was given, so 4.5 and 4.50 are equal in
                // value but print differently when MethodIsNull turns them into text.
                _LP_SCT10_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 10 no Sentido Volta 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção10 Volta", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT10_VOLTA
        {
            get
            {
                return _LP_SCT10_VOLTA;
            }
            set
            {
                _LP_SCT10_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 11 no Sentido Ida
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção11 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT11_IDA
        {
            get
            {
                return _LP_SCT11_IDA;
            }
            set
            {
                _LP_SCT11_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 11 no Sentido Volta 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção11 Volta", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT11_VOLTA
        {
            get
            {
                return _LP_SCT11_VOLTA;
            }
            set
            {
                _LP_SCT11_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 12 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção12 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT12_IDA
        {
            get
            {
                return _LP_SCT12_IDA;
            }
            set
            {
                _LP_SCT12_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 12 no Sentido Volta 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção12 Volta", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT12_VOLTA
        {
            get
            {
                return _LP_SCT12_VOLTA;
            }
            set
            {
                // Index 28. On load, the field is filled only by ReflectRow; nothing in the
                // constructors sets it directly.
                _LP_SCT12_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 13 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção13 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT13_IDA
        {
            get
            {
                return _LP_SCT13_IDA;
            }
            set
            {
                _LP_SCT13_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 13 no Sentido Volta 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção13 Volta", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT13_VOLTA
        {
            get
            {
                return _LP_SCT13_VOLTA;
            }
            set
            {
                _LP_SCT13_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 14 no Sentido Ida
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção14 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT14_IDA
        {
            get
            {
                return _LP_SCT14_IDA;
            }
            set
            {
                _LP_SCT14_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 14 no Sentido Volta 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção14 Volta", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT14_VOLTA
        {
            get
            {
                return _LP_SCT14_VOLTA;
            }
            set
            {
                _LP_SCT14_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 15 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção15 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT15_IDA
        {
            get
            {
                return _LP_SCT15_IDA;
            }
            set
            {
                // Index 33, halfway through the thirty sections. Like the others, it is written on
                // every Update, whether or not it changed.
                _LP_SCT15_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 15 no Sentido Volta 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção15 Volta", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT15_VOLTA
        {
            get
            {
                return _LP_SCT15_VOLTA;
            }
            set
            {
                _LP_SCT15_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 16 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção16 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT16_IDA
        {
            get
            {
                return _LP_SCT16_IDA;
            }
            set
            {
                _LP_SCT16_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 16 no Sentido Volta 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção16 Volta", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT16_VOLTA
        {
            get
            {
                return _LP_SCT16_VOLTA;
            }
            set
            {
                _LP_SCT16_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 17 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção17 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT17_IDA
        {
            get
            {
                return _LP_SCT17_IDA;
            }
            set
            {
                _LP_SCT17_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 17 no Sentido Volta 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção17 Volta", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT17_VOLTA
        {
            get
            {
                return _LP_SCT17_VOLTA;
            }
            set
            {
                // Index 38; the partner IDA value is at 37.
                _LP_SCT17_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 18 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção18 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT18_IDA
        {
            get
            {
                return _LP_SCT18_IDA;
            }
            set
            {
                _LP_SCT18_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 18 no Sentido Volta 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção18 Volta", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT18_VOLTA
        {
            get
            {
                return _LP_SCT18_VOLTA;
            }
            set
            {
                _LP_SCT18_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 19 no Sentido Ida 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção19 Ida", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT19_IDA
        {
            get
            {
                return _LP_SCT19_IDA;
            }
            set
            {
                _LP_SCT19_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 19 no Sentido Volta 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção19 Volta", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT19_VOLTA
        {
            get
            {
                return _LP_SCT19_VOLTA;
            }
            set
            {
                _LP_SCT19_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 20 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção20 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT20_IDA
        {
            get
            {
                return _LP_SCT20_IDA;
            }
            set
            {
                // Index 43. It has no link to LD_SECTIONSQTY or any other column in this class, so
                // a price for a section beyond a line's own count is still stored.
                _LP_SCT20_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 20 no Sentido Volta 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção20 Volta", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT20_VOLTA
        {
            get
            {
                return _LP_SCT20_VOLTA;
            }
            set
            {
                _LP_SCT20_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 21 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção21 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT21_IDA
        {
            get
            {
                return _LP_SCT21_IDA;
            }
            set
            {
                _LP_SCT21_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 21 no Sentido Volta 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção21 Volta", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT21_VOLTA
        {
            get
            {
                return _LP_SCT21_VOLTA;
            }
            set
            {
                _LP_SCT21_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 22 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção22 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT22_IDA
        {
            get
            {
                return _LP_SCT22_IDA;
            }
            set
            {
                _LP_SCT22_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 22 no Sentido Volta 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção22 Volta", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT22_VOLTA
        {
            get
            {
                return _LP_SCT22_VOLTA;
            }
            set
            {
                // Index 48.
                _LP_SCT22_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 23 no Sentido Ida 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção23 Ida", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT23_IDA
        {
            get
            {
                return _LP_SCT23_IDA;
            }
            set
            {
                _LP_SCT23_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 23 no Sentido Volta 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção23 Volta", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT23_VOLTA
        {
            get
            {
                return _LP_SCT23_VOLTA;
            }
            set
            {
                _LP_SCT23_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 24 no Sentido Ida 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção24 Ida", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT24_IDA
        {
            get
            {
                return _LP_SCT24_IDA;
            }
            set
            {
                _LP_SCT24_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 24 no Sentido Volta 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção24 Volta", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT24_VOLTA
        {
            get
            {
                return _LP_SCT24_VOLTA;
            }
            set
            {
                _LP_SCT24_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 25 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção25 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT25_IDA
        {
            get
            {
                return _LP_SCT25_IDA;
            }
            set
            {
                // Index 53. An unset price stays at the decimal default 0 and is therefore written
                // as null.
                _LP_SCT25_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 25 no Sentido Volta 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção25 Volta", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT25_VOLTA
        {
            get
            {
                return _LP_SCT25_VOLTA;
            }
            set
            {
                _LP_SCT25_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 26 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção26 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT26_IDA
        {
            get
            {
                return _LP_SCT26_IDA;
            }
            set
            {
                _LP_SCT26_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 26 no Sentido Volta 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção26 Volta", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT26_VOLTA
        {
            get
            {
                return _LP_SCT26_VOLTA;
            }
            set
            {
                _LP_SCT26_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 27 no Sentido Ida 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção27 Ida", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT27_IDA
        {
            get
            {
                return _LP_SCT27_IDA;
            }
            set
            {
                _LP_SCT27_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 27 no Sentido Volta 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção27 Volta", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT27_VOLTA
        {
            get
            {
                return _LP_SCT27_VOLTA;
            }
            set
            {
                // Index 58.
                _LP_SCT27_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 28 no Sentido Ida 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção28 Ida", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT28_IDA
        {
            get
            {
                return _LP_SCT28_IDA;
            }
            set
            {
                _LP_SCT28_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 28 no Sentido Volta 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção28 Volta", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT28_VOLTA
        {
            get
            {
                return _LP_SCT28_VOLTA;
            }
            set
            {
                _LP_SCT28_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 29 no Sentido Ida 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção29 Ida", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT29_IDA
        {
            get
            {
                return _LP_SCT29_IDA;
            }
            set
            {
                _LP_SCT29_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 29 no Sentido Volta 
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção29 Volta", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT29_VOLTA
        {
            get
            {
                return _LP_SCT29_VOLTA;
            }
            set
            {
                _LP_SCT29_VOLTA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 30 no Sentido Ida
        /// </summary>
        [Library.Attributes.HiddenDataGrid(true)]
        [Library.Attributes.PropertyDetails("Seção30 Ida", Library.Attributes.VarType.Currency, -1)]
        public decimal LP_SCT30_IDA
        {
            get
            {
                return _LP_SCT30_IDA;
            }
            set
            {
                // Index 63, the last IDA price.
                _LP_SCT30_IDA = value;
            }
        }

        /// <summary>
        /// Preço Pedágio da seção 30 no Sentido Volta 
        /// </summary>
        [Library.Attributes.PropertyDetails("Seção30 Volta", Library.Attributes.VarType.Currency, -1)]
        [Library.Attributes.HiddenDataGrid(true)]
        public decimal LP_SCT30_VOLTA
        {
            get
            {
                return _LP_SCT30_VOLTA;
            }
            set
            {
                // Last price, at index 64, right before LP_STATUS at 65. A section 31 would need
                // new entries at this position in all four query texts, the field list, both Build
                // signatures, the BuildRow array and the Add and Update field lists.
                _LP_SCT30_VOLTA = value;
            }
        }

        /// <summary>
        /// Status do Registro 
        /// </summary>
        [Library.Attributes.PropertyDetails("Status", Library.Attributes.VarType.String, 20, Library.Attributes.InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string LP_STATUS
        {
            get
            {
                return _LP_STATUS;
            }
            set
            {
                // Stored as given. Add includes it in the duplicate check, so a row with a
                // different status on the same line, date and issuer/application pair does not
                // block an insert.
                _LP_STATUS = value;
            }
        }

        /// <summary>
        /// Data do Registro 
        /// </summary>
        [Library.Attributes.Hidden(false, true, true)]
        [Library.Attributes.PropertyDetails("Data Registro", Library.Attributes.VarType.DateTime, -1, Library.Attributes.InterfaceType.Date)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        public System.DateTime LP_REGDATE
        {
            get
            {
                return _LP_REGDATE;
            }
            set
            {
                // Plain setter. Add and Update write this value as given, so callers set it before
                // saving.
                _LP_REGDATE = value;
            }
        }

        /// <summary>
        /// Usuário do Registro 
        /// </summary>
        [Library.Attributes.Hidden(false, true, true)]
        [Library.Attributes.PropertyDetails("Usuário", Library.Attributes.VarType.String, 20)]
        [System.ComponentModel.DefaultValue("REGUSER")]
        public string LP_REGUSER
        {
            get
            {
                return _LP_REGUSER;
            }
            set
            {
                // Plain setter, written by Add and Update without MethodIsNull, so an empty string
                // is sent as empty rather than null.
                _LP_REGUSER = value;
            }
        }
        #endregion
    }
}
