/*
 * Reads and updates one DEPOSITRETURNFILESDT line together with provider data derived from its
 * identifier. The id constructor picks the Oracle or the other query text from the database type.
 * It binds the record status 'A', the line status 'U' and the given DFD_ID, then passes the single
 * row to ReflectRow. The eight-value constructor sets the properties directly, while Build fills
 * only the base Row. Update writes back DFD_STATUS alone, keyed on DFD_ID.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    public sealed class PayDeposit : Library.Base.Object
    {
        /// <summary>
        /// PRV_ID, PROVIDERNAME and COUNTORDER are not stored in the deposit tables; the queries
        /// compute them from dfd_identifier.
        /// </summary>
        private string _DFD_STATUS;
        private string _DFD_IDENTIFIER;
        private decimal _DFD_PYODERVALUE;
        private decimal _DFD_TOTALVALUE;
        private decimal _PRV_ID;
        private string _PROVIDERNAME;
        private decimal _COUNTORDER;
        private decimal _DFD_ID;

        public decimal COUNTORDER
        {
            get { return _COUNTORDER; }
            set { _COUNTORDER = value; }
        }
        public string PROVIDERNAME
        {
            get { return this._PROVIDERNAME; }
            set { this._PROVIDERNAME = value; }
        }
        public decimal PRV_ID
        {
            get { return _PRV_ID; }
            set { _PRV_ID = value; }
        }
        public string DFD_STATUS
        {
            get { return _DFD_STATUS; }
            set { _DFD_STATUS = value; }
        }
        public decimal DFD_TOTALVALUE
        {
            get { return _DFD_TOTALVALUE; }
            set { _DFD_TOTALVALUE = value; }
        }
        public decimal DFD_PYODERVALUE
        {
            get { return _DFD_PYODERVALUE; }
            set { _DFD_PYODERVALUE = value; }
        }
        public string DFD_IDENTIFIER
        {
            get { return _DFD_IDENTIFIER; }
            set { _DFD_IDENTIFIER = value; }
        }
        public decimal DFD_ID{
            get { return _DFD_ID; }
            set { _DFD_ID = value; }
        }

        /// <summary>
        /// The provider id comes from dfd_identifier: substring(x,2,8) takes eight characters
        /// starting at the second. For example, 'D00001234XYZ' gives '00001234', which is cast to
        /// 1234. The CASE returns that provider's prv_desc, or the fixed text
        /// NAO_FOI_POSSIVEL_IDENTIFICAR_O_PROVIDER when no provider has that id. countorder counts
        /// that provider's rechargeordermt rows with rom_status 'N' and the bound ROM_RECSTAT. The
        /// GROUP BY collapses any repeated rows from the join.
        /// </summary>
        private const string SQL_QUERYCONSTRUCTOR = @"
    SELECT depdt.dfd_identifier,
       depdt.dfd_totalvalue,
       case
         when (select prv.prv_desc
                 from providers prv
                where prv.prv_id = cast(substring(depdt.dfd_identifier,2,8) as number(10)) ) is null then
          'NAO_FOI_POSSIVEL_IDENTIFICAR_O_PROVIDER'
         else
          (select prv.prv_desc
             from providers prv
            where prv.prv_id = cast(substring(depdt.dfd_identifier,2,8) as number(10)))
       end providername,
       (select count(*)
                 from rechargeordermt rmt
                where rmt.rom_status in ('N') and
                      rmt.prv_id = cast(substring(depdt.dfd_identifier,2,8) as number(10)) AND ROM_RECSTAT = >>ROM_RECSTAT) AS countorder,
       cast(substring(depdt.dfd_identifier,2,8) as number(10)) as prv_id,
       depdt.dfd_pyodervalue,
       DEPdt.Dfd_Status,
       depdt.dfd_id
  FROM depositreturnfilesmt DEPmt inner join DEPOSITRETURNFILESDT DEPdt on depdt.drf_id = depmt.drf_id and DEPdt.Dfd_Status = >>DFD_STATUS 
where depdt.dfd_id = >>DFD_ID group by depdt.dfd_identifier, depdt.dfd_totalvalue,depdt.dfd_pyodervalue,DEPdt.Dfd_Status,DEPDT.DFD_ID  order by cast(substring(depdt.dfd_identifier,2,8) as number(10))";

        /// <summary>
        /// The same query as above, except that it calls substr, the Oracle spelling, instead of
        /// substring. A change to one text has to be made to the other as well.
        /// </summary>
        private const string ORACLE_QUERYCONSTRUCTOR = @"SELECT depdt.dfd_identifier,
       depdt.dfd_totalvalue,
       case
         when (select prv.prv_desc
                 from providers prv
                where prv.prv_id = cast(substr(depdt.dfd_identifier,2,8) as number(10)) ) is null then
          'NAO_FOI_POSSIVEL_IDENTIFICAR_O_PROVIDER'
         else
          (select prv.prv_desc
             from providers prv
            where prv.prv_id = cast(substr(depdt.dfd_identifier,2,8) as number(10)))
       end providername,
       (select count(*)
                 from rechargeordermt rmt
                where rmt.rom_status in ('N') and
                      rmt.prv_id = cast(substr(depdt.dfd_identifier,2,8) as number(10)) AND ROM_RECSTAT = >>ROM_RECSTAT) AS countorder,
       cast(substr(depdt.dfd_identifier,2,8) as number(10)) as prv_id,
       depdt.dfd_pyodervalue,
       DEPdt.Dfd_Status,
       depdt.dfd_id
  FROM depositreturnfilesmt DEPmt inner join DEPOSITRETURNFILESDT DEPdt on depdt.drf_id = depmt.drf_id and DEPdt.Dfd_Status = >>DFD_STATUS
  where depdt.dfd_id = >>DFD_ID group by depdt.dfd_identifier, depdt.dfd_totalvalue, depdt.dfd_pyodervalue,DEPdt.Dfd_Status,DEPDT.DFD_ID  order by cast(substr(depdt.dfd_identifier,2,8) as number(10))";

        public PayDeposit() { }

        public PayDeposit(decimal p_dfd_id)
        {
            // Oracle gets ORACLE_QUERYCONSTRUCTOR and every other DataBaseType gets
            // SQL_QUERYCONSTRUCTOR. A separate database object is created again below to run the
            // query.
            SelectCommand CommandGet = (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle) ? new SelectCommand(ORACLE_QUERYCONSTRUCTOR) : new SelectCommand(SQL_QUERYCONSTRUCTOR);

            // The statuses are bound as char values. Only lines still in status 'U' can be loaded,
            // and only orders with record status 'A' are counted.
            CommandGet.Fields.Add("ROM_RECSTAT", 'A');
            CommandGet.Fields.Add("DFD_STATUS", 'U');
            CommandGet.Fields.Add("DFD_ID", p_dfd_id);

            DataRow RowGet = CommandGet.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(RowGet);
        }

        /// <summary>
        /// Takes its values in the same order as the query columns and sets the properties only; it
        /// does no database access.
        /// </summary>
        public PayDeposit(string p_dfd_identifier, decimal p_dfd_totalvalue,
                                              string p_providername, decimal p_countorder, decimal p_prv_id,
                                              decimal p_dfd_pyodervalue, string p_dfd_status, decimal pDfd_id)
        {
            DFD_STATUS = p_dfd_status;
            DFD_IDENTIFIER = p_dfd_identifier;
            DFD_PYODERVALUE = p_dfd_pyodervalue;
            DFD_TOTALVALUE = p_dfd_totalvalue;
            PRV_ID = p_prv_id;

            PROVIDERNAME = p_providername;
            COUNTORDER = p_countorder;
            DFD_ID = pDfd_id;
        }

        /// <summary>
        /// Passes the values to BuildRow for the base Row, in query column order. Unlike the
        /// constructor, it leaves the properties as they are.
        /// </summary>
        public void Build(string p_dfd_identifier, decimal p_dfd_totalvalue,
                                              string p_providername, decimal p_countorder, decimal p_prv_id,
                                              decimal p_dfd_pyodervalue, string p_dfd_status, decimal p_dfd_id)
        {
            BuildRow(Row,p_dfd_identifier, p_dfd_totalvalue,
                                              p_providername, p_countorder, p_prv_id,
                                              p_dfd_pyodervalue, p_dfd_status, p_dfd_id);
        }
        /// <summary>
        /// Only DFD_STATUS is written, so changes to the other properties never reach the database.
        /// If no line has this DFD_ID, nothing is updated. There is no try/catch, so errors reach
        /// the caller unwrapped.
        /// </summary>
        public void Update()
        {
            UpdateCommand CommandUpdate = new UpdateCommand("DEPOSITRETURNFILESDT");
            CommandUpdate.Fields.Add("DFD_STATUS",this.DFD_STATUS);        
            CommandUpdate.Condition="WHERE DFD_ID = <<DFD_ID";
            CommandUpdate.Conditions.Add("DFD_ID",this.DFD_ID);            
            CommandUpdate.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Each member name is the suffix of a CONST_/QUERY_ pair below, one for each SQL spelling.
        /// </summary>
        public enum SelectType
        {
            GetPayDepositOracle,
            GetPayDepositSQL
        }

        /// <summary>
        /// This list form has no DFD_ID filter and returns every deposit line with status 'U'. The
        /// 'A' and 'U' values are written into the text itself. Its aliases providername and
        /// countorder match the property names, as do those of the single-row query.
        /// </summary>
        public const string CONST_GetPayDepositOracle = @"SELECT depdt.dfd_identifier,
       depdt.dfd_totalvalue,
       case
         when (select prv.prv_desc
                 from providers prv
                where prv.prv_id = cast(substr(depdt.dfd_identifier,2,8) as number(10)) ) is null then
          'NAO_FOI_POSSIVEL_IDENTIFICAR_O_PROVIDER'
         else
          (select prv.prv_desc
             from providers prv
            where prv.prv_id = cast(substr(depdt.dfd_identifier,2,8) as number(10)))
       end providername,
       (select count(*)
                 from rechargeordermt rmt
                where rmt.rom_status in ('N') and
                      rmt.prv_id = cast(substr(depdt.dfd_identifier,2,8) as number(10)) AND ROM_RECSTAT = 'A') AS countorder,
       cast(substr(depdt.dfd_identifier,2,8) as number(10)) as prv_id,
       depdt.dfd_pyodervalue,
       DEPdt.Dfd_Status,
       depdt.dfd_id
  FROM depositreturnfilesmt DEPmt inner join DEPOSITRETURNFILESDT DEPdt on depdt.drf_id = depmt.drf_id and DEPdt.Dfd_Status = 'U'
 group by depdt.dfd_identifier, depdt.dfd_totalvalue,depdt.dfd_pyodervalue,DEPdt.Dfd_Status,depdt.dfd_id
 order by cast(substr(depdt.dfd_identifier,2,8) as number(10))";

        /// <summary>
        /// Private alias of the public text, following the same CONST_/QUERY_ pairing used for
        /// PopulateCombo in Nationality.
        /// </summary>
        private const string QUERY_GetPayDepositOracle = CONST_GetPayDepositOracle;

        /// <summary>
        /// The same list query as the Oracle form, with substring in place of substr. Neither list
        /// query binds any parameters.
        /// </summary>
        public const string CONST_GetPayDepositSQL = @"SELECT depdt.dfd_identifier,
       depdt.dfd_totalvalue,
       case
         when (select prv.prv_desc
                 from providers prv
                where prv.prv_id = cast(substring(depdt.dfd_identifier,2,8) as number(10)) ) is null then
          'NAO_FOI_POSSIVEL_IDENTIFICAR_O_PROVIDER'
         else
          (select prv.prv_desc
             from providers prv
            where prv.prv_id = cast(substring(depdt.dfd_identifier,2,8) as number(10)))
       end providername,
       (select count(*)
                 from rechargeordermt rmt
                where rmt.rom_status in ('N') and
                      rmt.prv_id = cast(substring(depdt.dfd_identifier,2,8) as number(10)) AND ROM_RECSTAT = 'A') AS countorder,
       cast(substring(depdt.dfd_identifier,2,8) as number(10)) as prv_id,
       depdt.dfd_pyodervalue,
       DEPdt.Dfd_Status,
       depdt.dfd_id
  FROM depositreturnfilesmt DEPmt inner join DEPOSITRETURNFILESDT DEPdt on depdt.drf_id = depmt.drf_id and DEPdt.Dfd_Status = 'U'
group by depdt.dfd_identifier, depdt.dfd_totalvalue,depdt.dfd_pyodervalue,DEPdt.Dfd_Status,depdt.dfd_id
 order by cast(substring(depdt.dfd_identifier,2,8) as number(10))";

        private const string QUERY_GetPayDepositSQL = CONST_GetPayDepositSQL;

    }
}
