using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Next values for keys: named counters of the SEQUENCES table (GetNext), database sequences
    /// (GetNextValue), named counters of the SEQUENCESCONTROL table (GetNextSequencesControl) and
    /// the highest value of a column, optionally within the rows matching some fields
    /// (GetMaxValueField, and GetNext with a table and a field).
    /// </summary>
    public static class DataBaseSequence
    {
        private const string QUERYMAX = "SELECT MAX({0}) FROM {1} WHERE 1=1 ";

        private static readonly DataBaseSequenceInstance gInstance = new DataBaseSequenceInstance();

        #region SEQUENCES

        public static decimal GetNext(ConnectionInfo pConnInfo, string pSequenceName)
        {
            return gInstance.GetNext(pConnInfo, pSequenceName);
        }

        public static decimal GetNext(DataBase pDataBase, string pSequenceName)
        {
#pragma warning disable 618
            return gInstance.GetNext(pDataBase, pSequenceName);
#pragma warning restore 618
        }

        #endregion

        #region Database sequences

        public static decimal GetNextValue(ConnectionInfo pConnInfo, string pSequenceName)
        {
            return GetNextValue(Instance.CreateDatabase(pConnInfo), pSequenceName);
        }

        /// <summary>
        /// NEXTVAL of the database sequence of that name.
        /// </summary>
        public static decimal GetNextValue(DataBase pDataBase, string pSequenceName)
        {
            SqlQuery lSqlQuery = new SqlQuery(pDataBase, "SELECT " + pSequenceName + ".NEXTVAL FROM DUAL");
            return Convert.ToDecimal(lSqlQuery.ExecuteScalar());
        }

        #endregion

        #region SEQUENCESCONTROL

        /// <summary>
        /// Advances the SEQUENCESCONTROL counter of that name and returns its new value.
        /// </summary>
        public static decimal GetNextSequencesControl(ConnectionInfo pConnInfo, string pControlName)
        {
            Transaction lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            try
            {
                decimal lValue = NextControlValue(lTransaction, pControlName, null, null, null);
                lTransaction.Commit();
                return lValue;
            }
            catch (Exception)
            {
                lTransaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Advances the counter; a counter not yet there is created from the highest value of
        /// pField in pTable (within the rows matching pFields) when a table is given.
        /// </summary>
        private static decimal NextControlValue(Transaction pTransaction, string pControlName, string pTable, string pField, List<DBItem> pFields)
        {
            SqlQuery lSqlQuery = new SqlQuery(pTransaction, "UPDATE " + SequenceControlTd.TableName + " SET " + SequenceControlTd._CONTROLVALUE.Name + " = " + SequenceControlTd._CONTROLVALUE.Name + " + 1 WHERE " + SequenceControlTd._CONTROLNAME.Name + " = >>" + SequenceControlTd._CONTROLNAME.Name);
            lSqlQuery.AddParameter(SequenceControlTd._CONTROLNAME.Name, pControlName);
            int lRows = lSqlQuery.ExecuteNonQuery();

            if (lRows == 0)
            {
                if (pTable == null)
                    throw new Exception("Sequence " + pControlName + " não existe.");

                decimal lStart = GetMaxValueField(pTable, pField, pTransaction, pFields) + 1;
                lSqlQuery = new SqlQuery(pTransaction, "INSERT INTO " + SequenceControlTd.TableName + " (" + SequenceControlTd._CONTROLNAME.Name + ", " + SequenceControlTd._CONTROLVALUE.Name + ") VALUES (>>" + SequenceControlTd._CONTROLNAME.Name + ", >>" + SequenceControlTd._CONTROLVALUE.Name + ")");
                lSqlQuery.AddParameter(SequenceControlTd._CONTROLNAME.Name, pControlName);
                lSqlQuery.AddParameter(SequenceControlTd._CONTROLVALUE.Name, lStart);
                lSqlQuery.ExecuteNonQuery();
                return lStart;
            }

            lSqlQuery = new SqlQuery(pTransaction, "SELECT " + SequenceControlTd._CONTROLVALUE.Name + " FROM " + SequenceControlTd.TableName + " WHERE " + SequenceControlTd._CONTROLNAME.Name + " = >>" + SequenceControlTd._CONTROLNAME.Name);
            lSqlQuery.AddParameter(SequenceControlTd._CONTROLNAME.Name, pControlName);
            return Convert.ToDecimal(lSqlQuery.ExecuteScalar());
        }

        #endregion

        #region Highest value of a column

        /// <summary>
        /// Highest value of pField in pTable plus one, within the rows matching pFields.
        /// </summary>
        public static decimal GetNext(string pTable, string pField, ConnectionInfo pConnInfo, List<DBItem> pFields)
        {
            return GetNext(pTable, pField, Instance.CreateDatabase(pConnInfo), pFields);
        }

        public static decimal GetNext(string pTable, string pField, DataBase pDataBase, List<DBItem> pFields)
        {
            return GetMaxValueField(pTable, pField, pDataBase, pFields) + 1;
        }

        /// <summary>
        /// Next value of the SEQUENCESCONTROL counter named by pPrefix and the values of pFields;
        /// a new counter starts after the highest value of pField in the matching rows of pTable.
        /// </summary>
        public static decimal GetNext(string pTable, string pField, ConnectionInfo pConnInfo, List<DBItem> pFields, string pPrefix)
        {
            string lControlName = pPrefix;
            if (pFields != null)
            {
                foreach (DBItem lItem in pFields)
                    lControlName += "_" + Convert.ToString(lItem.value);
            }

            Transaction lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            try
            {
                decimal lValue = NextControlValue(lTransaction, lControlName, pTable, pField, pFields);
                lTransaction.Commit();
                return lValue;
            }
            catch (Exception)
            {
                lTransaction.Rollback();
                throw;
            }
        }

        public static decimal GetMaxValueField(string pTable, string pField, DataBase pDataBase)
        {
            return GetMaxValueField(pTable, pField, pDataBase, null);
        }

        public static decimal GetMaxValueField(string pTable, string pField, Transaction pTransaction)
        {
            return GetMaxValueField(pTable, pField, pTransaction, null);
        }

        /// <summary>
        /// Highest value of pField in pTable within the rows matching pFields; 0 when none.
        /// </summary>
        public static decimal GetMaxValueField(string pTable, string pField, DataBase pDataBase, List<DBItem> pFields)
        {
            return ReturnMax(new SqlQuery(pDataBase, MaxQuery(pTable, pField, pFields)), pFields);
        }

        public static decimal GetMaxValueField(string pTable, string pField, Transaction pTransaction, List<DBItem> pFields)
        {
            return ReturnMax(new SqlQuery(pTransaction, MaxQuery(pTable, pField, pFields)), pFields);
        }

        private static string MaxQuery(string pTable, string pField, List<DBItem> pFields)
        {
            string lQuery = string.Format(QUERYMAX, pField, pTable);
            if (pFields != null)
            {
                foreach (DBItem lItem in pFields)
                    lQuery += " AND " + lItem.fieldname + " = >>" + lItem.fieldname;
            }
            return lQuery;
        }

        private static decimal ReturnMax(SqlQuery pSqlQuery, List<DBItem> pFields)
        {
            gInstance.FillParameters(pSqlQuery, pFields);
            object lValue = pSqlQuery.ExecuteScalar();
            if (lValue == null || lValue == DBNull.Value)
                return 0;
            return Convert.ToDecimal(lValue);
        }

        #endregion
    }
}
