/*
 * Generates HTML payment slips for pending usage-plan bill closures using the CobreBemX component,
 * and lists closure records. CreateBilletPostPay reads the closures that still need a slip. For
 * each one it calls CreateBilletCobreBemX, which fills a ContaCorrente from the joined row
 * (issuer, payer, address, amounts and dates) and returns it. The slip's HTML is then written back
 * to the closure inside that row's own transaction. The two List overloads run the same base
 * closure query: one adds optional filters and paging, the other binds the supplied values
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Windows;

using CYREVIA.Framework.DataBase;

using CobreBemX;
using System.Web.UI;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
  public static class UsagePlanBillClosure
  {
    public static OperationResult CreateBilletPostPay(string pPathLicense, string pLogoImage, string pURLBilletImages, System.Globalization.CultureInfo pCultureInfo, ConnectionInfo pConnInfo)
    {
      SqlQuery lQuery;
      Transaction lTrans = null;

      DataTable lTable;
      ContaCorrente lContaCorrente;

      OperationResult lResult = new OperationResult();

      DataFieldCollection lUpdateFields = null;

      try
      {
        // Each row must carry issuer, payer, address, scheduled-payment and closure columns,
        // because CreateBilletCobreBemX reads all of them by column name.
        lQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), UsagePlanBillClosureQd.qUsagePlanBillClosureToGenerateBill);

        lTable = lQuery.ExecuteDataTable();

        // The update collection is created only when there are rows, and the loop reuses it by
        // clearing it for each row.
        if (lTable.Rows.Count > 0)
          lUpdateFields = new DataFieldCollection();

        foreach (DataRow lRow in lTable.Rows)
        {
          // A fresh transaction is opened for every row. If the slip cannot be built, the
          // transaction is rolled back.
          lTrans = new Transaction(Instance.CreateDatabase(pConnInfo));

          // lResult is overwritten on every row. The method therefore returns the outcome of the
          // last row processed, or an empty OperationResult when there are no rows.
          lResult = CreateBilletCobreBemX(lRow, pConnInfo, pPathLicense, pLogoImage, pURLBilletImages, pCultureInfo);

          if (lResult.IsValid)
          {
            lContaCorrente = new CobreBemX.ContaCorrenteClass();
            lContaCorrente = (ContaCorrente)lResult.ReturnObject;

            // Index 0 is the only document, because CreateBilletCobreBemX adds exactly one
            // DocumentosCobranca entry per ContaCorrente.
            String lHTML = lContaCorrente.get_GeraHTMLBoleto(0);

            lUpdateFields.Clear();
            // The closure ID is included alongside the HTML so that the update targets the row the
            // slip was built from.
            lUpdateFields.Add(UsagePlanBillClosureTd._UPBC_ID, lRow[UsagePlanBillClosureTd._UPBC_ID.Name]);
            lUpdateFields.Add(UsagePlanBillClosureTd._UPBC_BILLETHTML, lHTML);
            lResult = UsagePlanBillClosureDo.Update(lTrans, lUpdateFields);

            if (lResult.IsValid)
              lTrans.Commit();
            else
              lTrans.Rollback();

            lContaCorrente = null;
          }
          else
            lTrans.Rollback();
        }

      }
      catch (Exception ex)
      {
        // An exception stops the loop, so later rows are not processed. Rows already committed in
        // earlier iterations stay committed.
        if (lTrans != null)
          lTrans.Rollback();

        lResult.OperationException = new SerializableException(ex);

      }

      return lResult;
    }

    /// <summary>
    /// Maps one closure row onto a new ContaCorrente with one billing document. On success the
    /// account is placed in ReturnObject. On an exception only OperationException is set, so
    /// callers read ReturnObject only after checking IsValid.
    /// </summary>
    private static OperationResult CreateBilletCobreBemX(DataRow pScheduledPaymentRow, ConnectionInfo pConnInfo, string pPathLicenseFile, string pLogoImage, string pURLBilletImages, System.Globalization.CultureInfo pCultInfo)
    {
      String lfirstNossoNumero = "0";
      OperationResult lResult = new OperationResult();
      ContaCorrente lContaCorrente = new CobreBemX.ContaCorrenteClass();

      try
      {
        // The license path is a plain string concatenation of the directory and the file name from
        // the row, and no separator is inserted between them.
        lContaCorrente.ArquivoLicenca = pPathLicenseFile + pScheduledPaymentRow[CedenteTd._CED_ARQUIVOLICENCA.Name];

        lContaCorrente.CodigoAgencia = pScheduledPaymentRow[CedenteTd._CED_AGENCY.Name].ToString();
        lContaCorrente.NumeroContaCorrente = pScheduledPaymentRow[CedenteTd._CED_CC.Name].ToString();
        lContaCorrente.CodigoCedente = pScheduledPaymentRow[CedenteTd._CED_CODCEDENTE.Name].ToString();


        // The payment-location text is assigned only when the column is neither null nor empty, so
        // a blank value never overwrites the component's own setting.
        if (pScheduledPaymentRow[CedenteTd._CED_LOCALPGTO.Name] != System.DBNull.Value)
          if (pScheduledPaymentRow[CedenteTd._CED_LOCALPGTO.Name].ToString() != String.Empty)
            lContaCorrente.LocalPagamento = pScheduledPaymentRow[CedenteTd._CED_LOCALPGTO.Name].ToString();

        lContaCorrente.FimNossoNumero = pScheduledPaymentRow[CedenteTd._CED_FIMNOSSONUMERO.Name].ToString();
        // The start of the number range is zeros with the same width as the end value. For
        // example, an end of "99999999" (8 characters) gives "00000000".
        lContaCorrente.InicioNossoNumero = lfirstNossoNumero.PadLeft(pScheduledPaymentRow[CedenteTd._CED_FIMNOSSONUMERO.Name].ToString().Length, '0').ToString();


        // The row's number is passed in reduced by one. For example, a stored 1234 becomes "1233".
        lContaCorrente.ProximoNossoNumero = ((Convert.ToDecimal(pScheduledPaymentRow[ScheduledPaymentTd._SP_NN.Name])) - 1).ToString();

        lContaCorrente.OutroDadoConfiguracao1 = pScheduledPaymentRow[CedenteTd._CED_OBS01.Name].ToString();
        lContaCorrente.OutroDadoConfiguracao2 = pScheduledPaymentRow[CedenteTd._CED_OBS02.Name].ToString();


        lContaCorrente.PadroesBoleto.PadroesBoletoEmail.URLLogotipo = pLogoImage;
        lContaCorrente.PadroesBoleto.PadroesBoletoEmail.URLImagensCodigoBarras = pURLBilletImages;

        IDocumentoCobranca lDocumentoCobranca = lContaCorrente.DocumentosCobranca.Add;

        lDocumentoCobranca.NomeSacado = pScheduledPaymentRow[UserTd._USR_NAME.Name].ToString();
        lDocumentoCobranca.CPFSacado = pScheduledPaymentRow[UserDocumentsTd._USRDOC_NUMBER.Name].ToString();
        lDocumentoCobranca.EnderecoSacado = pScheduledPaymentRow[UserAddressesTd._USRADD_ADDRESS.Name].ToString()
          + " " + pScheduledPaymentRow[UserAddressesTd._USRADD_ADDNBR.Name].ToString()
          + " " + pScheduledPaymentRow[UserAddressesTd._USRADD_ADDCOMP.Name].ToString();
        lDocumentoCobranca.BairroSacado = pScheduledPaymentRow[UserAddressesTd._USRADD_DISTRICT.Name].ToString();
        lDocumentoCobranca.CidadeSacado = pScheduledPaymentRow[UserAddressesTd._USRADD_CITY.Name].ToString();
        lDocumentoCobranca.EstadoSacado = pScheduledPaymentRow[UserAddressesTd._ST_CODE.Name].ToString();
        lDocumentoCobranca.CepSacado = pScheduledPaymentRow[UserAddressesTd._USRADD_ZIP.Name].ToString();

        // Both dates are sent as dd/MM/yyyy strings regardless of pCultInfo.
        lDocumentoCobranca.DataDocumento = Convert.ToDateTime(pScheduledPaymentRow[UsagePlanBillClosureTd._UPBC_GENERATIONDATE.Name]).ToString("dd/MM/yyyy");

        // The due date goes through a string and DateTime.Parse, so a null column (empty string)
        // throws and ends in the catch. A date equal to DateTime.MinValue leaves DataVencimento
        // unset.
        if (DateTime.Parse(pScheduledPaymentRow[ScheduledPaymentTd._SP_DTVCTO.Name].ToString()) != DateTime.MinValue)
          lDocumentoCobranca.DataVencimento = Convert.ToDateTime(pScheduledPaymentRow[ScheduledPaymentTd._SP_DTVCTO.Name]).ToString("dd/MM/yyyy");

        // The closure ID doubles as the document number, which ties the printed slip back to its
        // closure record.
        lDocumentoCobranca.NumeroDocumento = pScheduledPaymentRow[UsagePlanBillClosureTd._UPBC_ID.Name].ToString();
        // The charged amount is the scheduled value plus the slip fee, summed as decimal before
        // the conversion to double. For example, 100.00 + 2.50 gives 102.50.
        lDocumentoCobranca.ValorDocumento = Convert.ToDouble(Convert.ToDecimal(pScheduledPaymentRow[ScheduledPaymentTd._SP_VALUE.Name]) + Convert.ToDecimal(pScheduledPaymentRow[ScheduledPaymentTd._SP_VALORBOLETO.Name]));

        // The instruction templates contain placeholders. %P1% is always replaced with a zero
        // amount in currency format.
        string lFinalMessage1 = pScheduledPaymentRow[CedenteTd._CED_INSTRUCT1.Name].ToString().Replace("%P1%", string.Format(pCultInfo, "{0:c}", 0));
        string lFinalMessage2 = pScheduledPaymentRow[CedenteTd._CED_INSTRUCT2.Name].ToString().Replace("%P1%", string.Format(pCultInfo, "{0:c}", 0));

        // %P2% (slip fee), %P3% (scheduled value) and %P4% (discount) are formatted as currency
        // with pCultInfo. For example, a fee of 2.5 under a pt-BR culture appears as "R$ 2,50".
        lFinalMessage1 =  lFinalMessage1.Replace("%P2%", string.Format(pCultInfo, "{0:c}", pScheduledPaymentRow[ScheduledPaymentTd._SP_VALORBOLETO.Name]));
        lFinalMessage1 =	lFinalMessage1.Replace("%P3%", string.Format(pCultInfo, "{0:c}", Convert.ToDecimal(pScheduledPaymentRow[ScheduledPaymentTd._SP_VALUE.Name])));
        lFinalMessage1 =  lFinalMessage1.Replace("%P4%", string.Format(pCultInfo, "{0:c}", pScheduledPaymentRow[UsagePlanBillClosureTd._UPBC_DISCOUNTVALUE.Name]));
        // The second message only has %P2% substituted, so any %P3% or %P4% in it stays as literal
        // text.
        lFinalMessage2 =  lFinalMessage2.Replace("%P2%", string.Format(pCultInfo, "{0:c}", pScheduledPaymentRow[ScheduledPaymentTd._SP_VALORBOLETO.Name]));
        
        lDocumentoCobranca.PadroesBoleto.Demonstrativo = lFinalMessage1;
        lDocumentoCobranca.PadroesBoleto.InstrucoesCaixa = lFinalMessage2;
 
        lResult.ReturnObject = lContaCorrente;
      }
      catch (Exception ex)
      {
        lResult.OperationException = new SerializableException(ex);
      }

      return lResult;
    }

    /// <summary>
    /// Lista o Fecham./Conta. do Plano de Uso - UPBC
    /// </summary>
    /// <param name="pConnInfo"></param>
    /// <param name="pUsagePlanBillClosure"></param>
    /// <param name="pPage"></param>
    /// <param name="pRowCount"></param>
    /// <returns>DataTable</returns>
    public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pUsagePlanBillClosure, Int32 pPage, Int32 pRowCount)
    {
      // Builds the base closure query and appends one AND clause for each filter key present, then
      // runs it with paging.
      DataBase lDataBase;
      SelectCommand lSelectCmd;
      // Each clause refers to a bind placeholder written as ">>" plus a name. The same name is
      // used as the key in lFilters, which is how values reach the placeholders.
      FieldList lFilters = new FieldList();
      String lStrQuery;

      OperationResult lResult = new OperationResult();

      try
      {
        lDataBase = Instance.CreateDatabase(pConnInfo);

        lStrQuery = UsagePlanBillClosureQd.qUsagePlanBillClosure;

        // Only keys present in the collection add a clause. An empty collection runs the base
        // query unfiltered, limited only by pPage and pRowCount.
        if (pUsagePlanBillClosure.ContainsKey(ScheduledPaymentTd._PRV_ID))
        {
          lStrQuery += " AND " + ScheduledPaymentTd._PRV_ID.Name + @" = >>" + ScheduledPaymentTd._PRV_ID.Name;
          lFilters.Add(ScheduledPaymentTd._PRV_ID.Name, Extensions.DBToDecimal(pUsagePlanBillClosure[ScheduledPaymentTd._PRV_ID]));
        }

        if (pUsagePlanBillClosure.ContainsKey(UsagePlanBillClosureTd._USR_ID))
        {
          // The user ID column is qualified with the closure table alias, while the other filter
          // columns are written unqualified.
          lStrQuery += " AND " + UsagePlanBillClosureTd.TableAlias + "." + UsagePlanBillClosureTd._USR_ID.Name + @" = >>" + UsagePlanBillClosureTd._USR_ID.Name;
          lFilters.Add(UsagePlanBillClosureTd._USR_ID.Name, Extensions.DBToDecimal(pUsagePlanBillClosure[UsagePlanBillClosureTd._USR_ID]));
        }

        // The MIN and MAX keys bind to separate placeholders against the same column. Both
        // comparisons are inclusive, so setting MIN and MAX to the same value selects that single
        // value.
        if (pUsagePlanBillClosure.ContainsKey(UsagePlanBillClosureTd._UPBC_PAYLIMITDATE_MIN))
        {
          lStrQuery += " AND " + UsagePlanBillClosureTd._UPBC_PAYLIMITDATE.Name + @" >= >>" + UsagePlanBillClosureTd._UPBC_PAYLIMITDATE_MIN.Name;
          lFilters.Add(UsagePlanBillClosureTd._UPBC_PAYLIMITDATE_MIN.Name, Extensions.DBToDateTime(pUsagePlanBillClosure[UsagePlanBillClosureTd._UPBC_PAYLIMITDATE_MIN]));
        }

        if (pUsagePlanBillClosure.ContainsKey(UsagePlanBillClosureTd._UPBC_PAYLIMITDATE_MAX))
        {
          lStrQuery += " AND " + UsagePlanBillClosureTd._UPBC_PAYLIMITDATE.Name + @" <= >>" + UsagePlanBillClosureTd._UPBC_PAYLIMITDATE_MAX.Name;
          lFilters.Add(UsagePlanBillClosureTd._UPBC_PAYLIMITDATE_MAX.Name, Extensions.DBToDateTime(pUsagePlanBillClosure[UsagePlanBillClosureTd._UPBC_PAYLIMITDATE_MAX]));
        }

        if (pUsagePlanBillClosure.ContainsKey(UsagePlanBillClosureTd._UPBC_GENERATIONDATE_MIN))
        {
          lStrQuery += " AND " + UsagePlanBillClosureTd._UPBC_GENERATIONDATE.Name + @" >= >>" + UsagePlanBillClosureTd._UPBC_GENERATIONDATE_MIN.Name;
          lFilters.Add(UsagePlanBillClosureTd._UPBC_GENERATIONDATE_MIN.Name, Extensions.DBToDateTime(pUsagePlanBillClosure[UsagePlanBillClosureTd._UPBC_GENERATIONDATE_MIN]));
        }

        if (pUsagePlanBillClosure.ContainsKey(UsagePlanBillClosureTd._UPBC_GENERATIONDATE_MAX))
        {
          lStrQuery += " AND " + UsagePlanBillClosureTd._UPBC_GENERATIONDATE.Name + @" <= >>" + UsagePlanBillClosureTd._UPBC_GENERATIONDATE_MAX.Name;
          lFilters.Add(UsagePlanBillClosureTd._UPBC_GENERATIONDATE_MAX.Name, Extensions.DBToDateTime(pUsagePlanBillClosure[UsagePlanBillClosureTd._UPBC_GENERATIONDATE_MAX]));
        }

        if (pUsagePlanBillClosure.ContainsKey(UsagePlanBillClosureTd._UPBC_STATUS))
        {
          lStrQuery += " AND " + UsagePlanBillClosureTd._UPBC_STATUS.Name + @" = >>" + UsagePlanBillClosureTd._UPBC_STATUS.Name;
          // Status is bound as its string form, while the ID filters are converted to decimals and
          // the date filters to DateTime.
          lFilters.Add(UsagePlanBillClosureTd._UPBC_STATUS.Name, pUsagePlanBillClosure[UsagePlanBillClosureTd._UPBC_STATUS].ToString());
        }


        lSelectCmd = new SelectCommand(lStrQuery);
        lSelectCmd.Fields.AddRange(lFilters);
        // The page number and row count go to ReturnData, so ReturnObject holds only the requested
        // slice of the result.
        lResult.ReturnObject = lSelectCmd.ReturnData(lDataBase, pPage, pRowCount);
      }
      catch (Exception ex)
      {
        lResult.OperationException = new SerializableException(ex);
      }

      return lResult;
    }

    /// <summary>
    /// Runs the same base query with no clauses appended and no paging, binding every value in the
    /// collection as a parameter. The DataTable holds all matching rows.
    /// </summary>
    public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pUsagePlanBillClosureValues)
    {
      DataBase lDataBase;
      SqlQuery lSqlQuery;

      OperationResult lResult = new OperationResult();

      try
      {
        lDataBase = Instance.CreateDatabase(pConnInfo);
        lSqlQuery = new SqlQuery(lDataBase, UsagePlanBillClosureQd.qUsagePlanBillClosure);

        lSqlQuery.AddParameter(pUsagePlanBillClosureValues);

        lResult.ReturnObject = lSqlQuery.ExecuteDataTable();
      }
      catch (Exception ex)
      {
        lResult.OperationException = new SerializableException(ex);
      }

      return lResult;
    }
  }
}
