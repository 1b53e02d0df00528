/*
 * Reads city lists without a transaction and returns each table in the result's ReturnObject.
 * GetCities returns the whole list, GetCitiesByState binds the filter values as parameters, and
 * GetCitiesByStateAndId writes the filter names and values straight into the SQL text through
 * String.Format. Both filtered methods append an ascending ORDER BY on the city description.
 * Exceptions are stored in OperationException.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    /// <summary>
    /// Classe de movimentação de cidades
    /// </summary>
    public static class Cities
    {
        /// <summary>
        /// Método synchronic para retornar a lista de Cidades
        /// </summary>
        public static OperationResult GetCities(ConnectionInfo pConnectionInfo)
        {
            OperationResult mObjOperationResult = new OperationResult();
            DataTable mDtbReturn;
            SqlQuery mDbCmd;
            try
            {
                // The query runs directly on a database built from the connection info, with no
                // transaction to commit.
                DataBase mDB = Instance.CreateDatabase(pConnectionInfo);

                mDbCmd = new SqlQuery(mDB, CitiesQd.qReturnCities);
                mDtbReturn = mDbCmd.ExecuteDataTable();

                mObjOperationResult.ReturnObject = mDtbReturn;
            }
            catch (Exception ex)
            {
                mObjOperationResult.OperationException = new SerializableException(ex);
            }
            return mObjOperationResult;
        }

        public static OperationResult GetCitiesByState(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            OperationResult mObjOperationResult = new OperationResult();
            DataBase mDB;
            SqlQuery mDbCmd;
            try
            {
                mDB = Instance.CreateDatabase(pConnInfo);
                mDbCmd = new SqlQuery(mDB, CitiesQd.qReturnCitiesByState);
                // Every entry of pValues is bound, so its names must match the placeholders in
                // qReturnCitiesByState.
                mDbCmd.AddParameter(pValues);
                // ORDER BY is appended after the template text, so the template must end where an
                // ORDER BY clause can follow.
                mDbCmd.Query += " ORDER BY " + CitiesTd._CIT_DESC.Name + " ASC"; 
                mObjOperationResult.ReturnObject = mDbCmd.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                mObjOperationResult.OperationException = new SerializableException(ex);
            }
            return mObjOperationResult;
        }
        public static OperationResult GetCitiesByStateAndId(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            OperationResult mObjOperationResult = new OperationResult();
            DataBase mDB;
            SqlQuery mDbCmd;
            string mSql = CitiesQd.qReturnCitiesByStateAndIds;
            System.Collections.Generic.List<string> mLstStringReplace = new System.Collections.Generic.List<string>();

            try
            {

                // Each key adds two format arguments, its name at an even index and its value at
                // the next odd index. For example, fields A then B give {0}=A's name, {1}=A's
                // value, {2}=B's name and {3}=B's value, in the order Keys enumerates them.
                foreach (DataField mDtf in pValues.Keys)
                {
                    mLstStringReplace.Add(mDtf.Name);
                    // The value goes into the SQL text instead of being bound, so it is
                    // upper-cased and its single quotes are doubled; for example, "O'Neil" becomes
                    // "O''NEIL".
                    mLstStringReplace.Add(pValues[mDtf].DBToString().ToUpper().Replace("'", "''"));
                }

                // String.Format throws a FormatException when the template refers to an index past
                // the array, and that exception lands in the catch.
                mSql = String.Format(mSql, mLstStringReplace.ToArray());

                mDB = Instance.CreateDatabase(pConnInfo);
                mDbCmd = new SqlQuery(mDB, mSql);
                mDbCmd.Query += " ORDER BY " + CitiesTd._CIT_DESC.Name + " ASC";
                mObjOperationResult.ReturnObject = mDbCmd.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                mObjOperationResult.OperationException = new SerializableException(ex);
            }
            return mObjOperationResult;
        }
    }
}
