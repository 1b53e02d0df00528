/*
 * Inserts one record through the stored procedure UDP_INS_UNLOCKSECCARD, using three overloads
 * that never share state. Each overload builds a new SqlQuery, adds three fixed parameters (a
 * procedure version, an output result code and a result message) and then appends the column
 * parameters in a fixed order before executing once. The first overload copies values from a
 * DataFieldCollection and sends NULL for any key it lacks. It also adds an output P_ULSC_ID and
 * returns the executed query, so the caller reads the outputs itself. The other two take typed
 * arguments, send NULL for UDS_ID and every P_ULSC_OPR* column, and stamp status "A", the local
 * time and the given user name. They also scale the fare from hundredths and turn the result code
 * into a bool plus a message; the third differs from the second only by a trailing P_ULSC_TSN.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;
using System.Data;

namespace CYREVIA.Mercury.DataObjects
{
  /// <summary>
  /// The class has no fields, so any state lives in the DataBase passed in and in the SqlQuery that
  /// each call creates for itself.
  /// </summary>
  public static class CardSeccionamentoDo
  {
    /// <summary>
    /// The caller chooses which columns to send by putting their keys in pFieldValues, and absent
    /// keys become NULL. This overload does not read P_RESULT. It returns the executed query, so
    /// the caller must check the result code and message in its Parameters and reads the new
    /// P_ULSC_ID from there too.
    /// </summary>
    public static SqlQuery Ins_UnlockSecCard(DataBase pDatabase, DataFieldCollection pFieldValues)
    {
      // Binds the query to the given database and to the procedure name; all three overloads
      // target this same procedure, so a change to its parameter list affects each of them.
      SqlQuery oReturn = new SqlQuery(pDatabase, "UDP_INS_UNLOCKSECCARD");
      // Column parameters are gathered here and only added to the query after the three fixed
      // ones, so they always follow P_PROC_VERSION, P_RESULT and P_RESULT_MSG in the query's
      // parameter order.
      List<IDataParameter> parameters = new List<IDataParameter>();

      try
      {
        oReturn.AddParameter("P_PROC_VERSION", 11002, ParameterDirection.Input, DbType.Decimal);
        // P_RESULT carries the procedure's result code; in this overload its value is left in the
        // returned query for the caller, whereas the typed overloads read it by position.
        oReturn.AddParameter("P_RESULT", DBNull.Value, ParameterDirection.Output, DbType.Decimal);
        // No direction or type is given for the message parameter, so whatever this two-argument
        // AddParameter applies is what the procedure sees.
        oReturn.AddParameter("P_RESULT_MSG", DBNull.Value);

        // Parameters are created by the query's own DataBase object, so their concrete type comes
        // from the same object that runs the query.
        IDataParameter parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_ID";
        parameter.DbType = DbType.UInt32;
        parameter.Direction = ParameterDirection.Output;
        // P_ULSC_ID is the only column parameter with Output direction; it is seeded with 0 and,
        // after execution, its value is available through the returned query's Parameters.
        parameter.Value = 0;
        parameters.Add(parameter);

        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_UDS_ID";
        parameter.DbType = DbType.UInt32;
        parameter.Direction = ParameterDirection.Input;
        // The same pattern holds for every input column below: a present key is converted with
        // DBToDecimal, an absent key sends DBNull, so the procedure gets NULL for that column. For
        // example, a collection holding only SU_ID and ULSC_FAREVALUE yields NULL for UDS_ID and
        // for every other ULSC column.
        if (pFieldValues.ContainsKey(TableDefinitions.CardSeccionamentoTd.UDS_ID))
          parameter.Value = pFieldValues[TableDefinitions.CardSeccionamentoTd.UDS_ID].DBToDecimal();
        else
          parameter.Value = DBNull.Value;
        parameters.Add(parameter);

        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_SU_ID";
        parameter.DbType = DbType.UInt32;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        if (pFieldValues.ContainsKey(TableDefinitions.CardSeccionamentoTd.SU_ID))
          parameter.Value = pFieldValues[TableDefinitions.CardSeccionamentoTd.SU_ID].DBToDecimal();
        else
          parameter.Value = DBNull.Value;
        parameters.Add(parameter);

        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_USRISSID";
        parameter.DbType = DbType.UInt32;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        // The four P_ULSC_USR* columns follow the same present-or-NULL rule; in the typed
        // overloads these are among the values taken from arguments.
        if (pFieldValues.ContainsKey(TableDefinitions.CardSeccionamentoTd.ULSC_USRISSID))
          parameter.Value = pFieldValues[TableDefinitions.CardSeccionamentoTd.ULSC_USRISSID].DBToDecimal();
        else
          parameter.Value = DBNull.Value;
        parameters.Add(parameter);

        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_USRCDID";
        parameter.DbType = DbType.UInt32;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        if (pFieldValues.ContainsKey(TableDefinitions.CardSeccionamentoTd.ULSC_USRCDID))
          parameter.Value = pFieldValues[TableDefinitions.CardSeccionamentoTd.ULSC_USRCDID].DBToDecimal();
        else
          parameter.Value = DBNull.Value;
        parameters.Add(parameter);

        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_USRCRDSNR";
        parameter.DbType = DbType.UInt32;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        if (pFieldValues.ContainsKey(TableDefinitions.CardSeccionamentoTd.ULSC_USRCRDSNR))
          parameter.Value = pFieldValues[TableDefinitions.CardSeccionamentoTd.ULSC_USRCRDSNR].DBToDecimal();
        else
          parameter.Value = DBNull.Value;
        parameters.Add(parameter);

        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_USRCRDCHKDG";
        parameter.DbType = DbType.UInt32;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        if (pFieldValues.ContainsKey(TableDefinitions.CardSeccionamentoTd.ULSC_USRCRDCHKDG))
          parameter.Value = pFieldValues[TableDefinitions.CardSeccionamentoTd.ULSC_USRCRDCHKDG].DBToDecimal();
        else
          parameter.Value = DBNull.Value;
        parameters.Add(parameter);

        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_OPRPRSID";
        parameter.DbType = DbType.UInt32;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        // The five P_ULSC_OPR* columns can only be given values through this overload; the typed
        // overloads always send NULL for them.
        if (pFieldValues.ContainsKey(TableDefinitions.CardSeccionamentoTd.ULSC_OPRPRSID))
          parameter.Value = pFieldValues[TableDefinitions.CardSeccionamentoTd.ULSC_OPRPRSID].DBToDecimal();
        else
          parameter.Value = DBNull.Value;
        parameters.Add(parameter);

        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_OPRISSID";
        parameter.DbType = DbType.UInt32;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        if (pFieldValues.ContainsKey(TableDefinitions.CardSeccionamentoTd.ULSC_OPRISSID))
          parameter.Value = pFieldValues[TableDefinitions.CardSeccionamentoTd.ULSC_OPRISSID].DBToDecimal();
        else
          parameter.Value = DBNull.Value;
        parameters.Add(parameter);

        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_OPRCDID";
        parameter.DbType = DbType.UInt32;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        if (pFieldValues.ContainsKey(TableDefinitions.CardSeccionamentoTd.ULSC_OPRCDID))
          parameter.Value = pFieldValues[TableDefinitions.CardSeccionamentoTd.ULSC_OPRCDID].DBToDecimal();
        else
          parameter.Value = DBNull.Value;
        parameters.Add(parameter);

        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_OPRCRDSNR";
        parameter.DbType = DbType.UInt32;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        if (pFieldValues.ContainsKey(TableDefinitions.CardSeccionamentoTd.ULSC_OPRCRDSNR))
          parameter.Value = pFieldValues[TableDefinitions.CardSeccionamentoTd.ULSC_OPRCRDSNR].DBToDecimal();
        else
          parameter.Value = DBNull.Value;
        parameters.Add(parameter);

        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_OPRCRDCHKDG";
        parameter.DbType = DbType.UInt32;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        if (pFieldValues.ContainsKey(TableDefinitions.CardSeccionamentoTd.ULSC_OPRCRDCHKDG))
          parameter.Value = pFieldValues[TableDefinitions.CardSeccionamentoTd.ULSC_OPRCRDCHKDG].DBToDecimal();
        else
          parameter.Value = DBNull.Value;
        parameters.Add(parameter);

        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_SECIDENTRY";
        parameter.DbType = DbType.UInt32;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        if (pFieldValues.ContainsKey(TableDefinitions.CardSeccionamentoTd.ULSC_SECIDENTRY))
          parameter.Value = pFieldValues[TableDefinitions.CardSeccionamentoTd.ULSC_SECIDENTRY].DBToDecimal();
        else
          parameter.Value = DBNull.Value;
        parameters.Add(parameter);

        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_SECIDEXIT";
        parameter.DbType = DbType.UInt32;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        if (pFieldValues.ContainsKey(TableDefinitions.CardSeccionamentoTd.ULSC_SECIDEXIT))
          parameter.Value = pFieldValues[TableDefinitions.CardSeccionamentoTd.ULSC_SECIDEXIT].DBToDecimal();
        else
          parameter.Value = DBNull.Value;
        parameters.Add(parameter);

        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_FAREVALUE";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        // No scaling is done here: the value goes through DBToDecimal as given, while the typed
        // overloads divide by 100. To store the same fare as a typed call with 350, the collection
        // must already hold 3.50.
        if (pFieldValues.ContainsKey(TableDefinitions.CardSeccionamentoTd.ULSC_FAREVALUE))
          parameter.Value = pFieldValues[TableDefinitions.CardSeccionamentoTd.ULSC_FAREVALUE].DBToDecimal();
        else
          parameter.Value = DBNull.Value;
        parameters.Add(parameter);

        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_STATUS";
        parameter.DbType = DbType.String;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        // Status skips DBToDecimal, so whatever object the collection holds goes to the provider
        // as is; unlike the typed overloads no "A" default is applied, and a missing key sends
        // NULL.
        if (pFieldValues.ContainsKey(TableDefinitions.CardSeccionamentoTd.ULSC_STATUS))
          parameter.Value = pFieldValues[TableDefinitions.CardSeccionamentoTd.ULSC_STATUS];
        else
          parameter.Value = DBNull.Value;
        parameters.Add(parameter);

        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_REGDATE";
        parameter.DbType = DbType.DateTime;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        // The registration date is likewise neither converted nor defaulted; the typed overloads
        // stamp DateTime.Now, but here a missing key means NULL.
        if (pFieldValues.ContainsKey(TableDefinitions.CardSeccionamentoTd.ULSC_REGDATE))
          parameter.Value = pFieldValues[TableDefinitions.CardSeccionamentoTd.ULSC_REGDATE];
        else
          parameter.Value = DBNull.Value;
        parameters.Add(parameter);

        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_REGUSER";
        parameter.DbType = DbType.String;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        // The user name is passed through unchanged, and a missing key sends NULL.
        if (pFieldValues.ContainsKey(TableDefinitions.CardSeccionamentoTd.ULSC_REGUSER))
          parameter.Value = pFieldValues[TableDefinitions.CardSeccionamentoTd.ULSC_REGUSER];
        else
          parameter.Value = DBNull.Value;
        parameters.Add(parameter);

        // Appends the column parameters after the three fixed ones, in the order they were built
        // above.
        oReturn.Parameters.AddRange(parameters);

        // Runs the procedure once. Any exception it throws passes through the catch below, but a
        // non-zero P_RESULT is not checked here, so success must be judged by the caller.
        oReturn.ExecuteNonQueryProc();

        // Returns the executed query so its output parameters, including P_RESULT, P_RESULT_MSG
        // and P_ULSC_ID, stay readable.
        return oReturn;
      }
      catch (Exception ex)
      {
        // Exceptions go back to the caller; nothing is logged or converted, and no query is
        // returned in that case.
        throw ex;
      }
    }

    #region Insert Backoffice

    /// <summary>
    /// Fills the columns from typed arguments and fixed values, executes, and reports success as a
    /// bool with a message in pResultMsg. UDS_ID and every P_ULSC_OPR* column are sent as NULL. No
    /// P_ULSC_ID output is added, so the new row's ID is not returned.
    /// </summary>
    public static bool Ins_UnlockSecCard(DataBase pDatabase
                                      , decimal pSU_ID
                                      , string pUSERNAME
                                      , byte pULSC_USRISSID
                                      , byte pULSC_USRCDID
                                      , uint pULSC_USRCRDSNR
                                      , byte pULSC_USRCRDCHKDG
                                      , byte pULSC_SECIDENTRY
                                      , byte pULSC_SECIDEXIT
                                      , ushort pULSC_FAREVALUE
                                      , out string pResultMsg)
    {
      SqlQuery oReturn = new SqlQuery(pDatabase, "UDP_INS_UNLOCKSECCARD");
      List<IDataParameter> parameters = new List<IDataParameter>();

      try
      {
        // The procedure version is sent as a fixed 11002. The other overloads send the same number,
        // so they must be changed together when the procedure's expected version changes.
        oReturn.AddParameter("P_PROC_VERSION", 11002, ParameterDirection.Input, DbType.Decimal);
        oReturn.AddParameter("P_RESULT", DBNull.Value, ParameterDirection.Output, DbType.Decimal);
        oReturn.AddParameter("P_RESULT_MSG", DBNull.Value);

        IDataParameter parameter = oReturn.DataBase.CreateParameter();
        #region P_UDS_ID
        // UDS_ID is always NULL in this overload; only the collection overload can set it.
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_UDS_ID";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        parameters.Add(parameter);
        #endregion
        #region P_SU_ID
        // SU_ID is the only decimal argument and is sent unchanged.
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_SU_ID";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = pSU_ID;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_USRISSID
        // The four P_ULSC_USR* values come from the arguments; byte and uint values are boxed with
        // those types while DbType says Decimal, leaving the conversion to the provider.
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_USRISSID";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = pULSC_USRISSID;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_USRCDID
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_USRCDID";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = pULSC_USRCDID;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_USRCRDSNR
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_USRCRDSNR";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = pULSC_USRCRDSNR;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_USRCRDCHKDG
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_USRCRDCHKDG";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = pULSC_USRCRDCHKDG;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_OPRPRSID
        // Every P_ULSC_OPR* parameter from here down to P_ULSC_OPRCRDCHKDG is always NULL, the
        // same as in the TSN overload.
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_OPRPRSID";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_OPRISSID
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_OPRISSID";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_OPRCDID
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_OPRCDID";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_OPRCRDSNR
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_OPRCRDSNR";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_OPRCRDCHKDG
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_OPRCRDCHKDG";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_SECIDENTRY
        // Entry and exit values come straight from byte arguments, so each lies in 0–255.
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_SECIDENTRY";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = pULSC_SECIDENTRY;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_SECIDEXIT
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_SECIDEXIT";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = pULSC_SECIDEXIT;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_FAREVALUE
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_FAREVALUE";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        // The fare arrives as a ushort in hundredths and is divided by 100 in decimal arithmetic,
        // so 350 becomes 3.50 and the largest input, 65535, becomes 655.35. The cast happens
        // before the division, which avoids integer division that would turn 350 into 3.
        parameter.Value = ((decimal)pULSC_FAREVALUE / 100);
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_STATUS
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_STATUS";
        parameter.DbType = DbType.String;
        parameter.Direction = ParameterDirection.Input;
        // Status is always "A" for inserts made through this overload.
        parameter.Value = "A";
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_REGDATE
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_REGDATE";
        parameter.DbType = DbType.DateTime;
        parameter.Direction = ParameterDirection.Input;
        // Uses the local clock of the machine running this code, not the database server's time,
        // taken while building the parameters just before execution.
        parameter.Value = DateTime.Now;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_REGUSER
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_REGUSER";
        parameter.DbType = DbType.String;
        parameter.Direction = ParameterDirection.Input;
        // pUSERNAME is stored as the registering user without any change.
        parameter.Value = pUSERNAME;
        parameters.Add(parameter);
        #endregion

        // Column parameters go after the three fixed ones, which keeps P_RESULT at index 1 and
        // P_RESULT_MSG at index 2 for the reads below.
        oReturn.Parameters.AddRange(parameters);

        // Executes once; the output values are then read from this same query.
        oReturn.ExecuteNonQueryProc();

        // Indices 1 and 2 are P_RESULT and P_RESULT_MSG only because those were the second and
        // third parameters added, so adding another parameter ahead of them would shift these
        // reads. The unboxing cast needs a boxed decimal, so a NULL result code throws
        // InvalidCastException.
        if ((decimal)oReturn.Parameters[1].Value != 0)
          pResultMsg = oReturn.Parameters[2].Value.ToString();
        else
          pResultMsg = "Registro inserido com sucesso na base de dados";

        // Returns true only for a result code of exactly 0; for example, 0 gives true with the
        // fixed text, while 5 gives false with whatever message the procedure returned.
        return (decimal)oReturn.Parameters[1].Value == 0;
      }
      catch (Exception ex)
      {
        // Exceptions go back to the caller; the method then does not return normally, so no bool
        // or message reaches it.
        throw ex;
      }
    }

    #endregion

    #region Insert CashRegister with TSN

    /// <summary>
    /// Insert CashRegister com TSN
    /// </summary>
    public static bool Ins_UnlockSecCard(DataBase pDatabase
                                     , decimal pSU_ID
                                     , string pUSERNAME
                                     , byte pULSC_USRISSID
                                     , byte pULSC_USRCDID
                                     , uint pULSC_USRCRDSNR
                                     , byte pULSC_USRCRDCHKDG
                                     , byte pULSC_SECIDENTRY
                                     , byte pULSC_SECIDEXIT
                                     , ushort pULSC_FAREVALUE
                                     , out string pResultMsg
                                     , ushort pULSC_TSN)
    {
      // Takes the same steps as the backoffice overload, with P_ULSC_TSN appended as the last
      // parameter. The out pResultMsg comes before pULSC_TSN in the signature, so callers pass the
      // message variable second to last.
      SqlQuery oReturn = new SqlQuery(pDatabase, "UDP_INS_UNLOCKSECCARD");
      List<IDataParameter> parameters = new List<IDataParameter>();

      try
      {
        oReturn.AddParameter("P_PROC_VERSION", 11002, ParameterDirection.Input, DbType.Decimal);
        oReturn.AddParameter("P_RESULT", DBNull.Value, ParameterDirection.Output, DbType.Decimal);
        oReturn.AddParameter("P_RESULT_MSG", DBNull.Value);

        IDataParameter parameter = oReturn.DataBase.CreateParameter();
        #region P_UDS_ID
        // UDS_ID is always NULL here as well.
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_UDS_ID";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        parameters.Add(parameter);
        #endregion
        #region P_SU_ID
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_SU_ID";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = pSU_ID;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_USRISSID
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_USRISSID";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = pULSC_USRISSID;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_USRCDID
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_USRCDID";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = pULSC_USRCDID;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_USRCRDSNR
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_USRCRDSNR";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = pULSC_USRCRDSNR;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_USRCRDCHKDG
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_USRCRDCHKDG";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = pULSC_USRCRDCHKDG;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_OPRPRSID
        // The P_ULSC_OPR* columns are all sent as NULL, as in the backoffice overload.
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_OPRPRSID";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_OPRISSID
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_OPRISSID";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_OPRCDID
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_OPRCDID";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_OPRCRDSNR
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_OPRCRDSNR";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_OPRCRDCHKDG
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_OPRCRDCHKDG";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = DBNull.Value;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_SECIDENTRY
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_SECIDENTRY";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = pULSC_SECIDENTRY;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_SECIDEXIT
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_SECIDEXIT";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = pULSC_SECIDEXIT;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_FAREVALUE
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_FAREVALUE";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        // The same hundredths scaling applies: 350 is sent as 3.50.
        parameter.Value = ((decimal)pULSC_FAREVALUE / 100);
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_STATUS
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_STATUS";
        parameter.DbType = DbType.String;
        parameter.Direction = ParameterDirection.Input;
        // Status is fixed to "A".
        parameter.Value = "A";
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_REGDATE
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_REGDATE";
        parameter.DbType = DbType.DateTime;
        parameter.Direction = ParameterDirection.Input;
        // Local machine time at the moment the parameters are built.
        parameter.Value = DateTime.Now;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_REGUSER
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_REGUSER";
        parameter.DbType = DbType.String;
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = pUSERNAME;
        parameters.Add(parameter);
        #endregion
        #region P_ULSC_TSN
        parameter = oReturn.DataBase.CreateParameter();
        parameter.ParameterName = "P_ULSC_TSN";
        parameter.DbType = DbType.Decimal;
        parameter.Direction = ParameterDirection.Input;
        // The TSN is a ushort, so it ranges over 0–65535 and is boxed as such under a Decimal
        // DbType; it comes after REGUSER and is the final parameter of the query.
        parameter.Value = pULSC_TSN;
        parameters.Add(parameter);
        #endregion

        // The three fixed parameters stay ahead of these, so P_RESULT remains at index 1 and
        // P_RESULT_MSG at index 2.
        oReturn.Parameters.AddRange(parameters);

        oReturn.ExecuteNonQueryProc();

        // A non-zero code returns the procedure's message (empty if DBNull) and zero returns the
        // fixed success text; the cast throws InvalidCastException if the code is NULL.
        if ((decimal)oReturn.Parameters[1].Value != 0)
          pResultMsg = oReturn.Parameters[2].Value.ToString();
        else
          pResultMsg = "Registro inserido com sucesso na base de dados";

        // Returns true only when the code is exactly 0.
        return (decimal)oReturn.Parameters[1].Value == 0;
      }
      catch (Exception ex)
      {
        // Exceptions go back to the caller unchanged in type.
        throw ex;
      }
    }
    #endregion
  }
}
