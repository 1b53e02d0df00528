using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using System.Resources;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Data;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Hands out values from the SEQUENCES table, one per call.
    /// </summary>
    public class DataBaseSequenceInstance
    {
        public DataBaseSequenceInstance()
        {

        }

        /// <summary>
        /// Indica o próximo valor para uma sequencia
        /// </summary>
        /// <param name="pConnInfo">Informações de conexão com o banco de dados</param>
        /// <param name="pIDFieldValue">Nome da sequência. O valor será buscado na tabela SEQUENCES, coluna SEQ_VALUE, pelo SEQ_NAME</param>
        /// <returns>o valor disonivel</returns>
        public decimal GetNext(ConnectionInfo pConnInfo, string pIDFieldValue)
        {
            DataBase lDatabase = null;
            try
            {
                lDatabase = Instance.CreateDatabase(pConnInfo);
                return GetNext(lDatabase, pIDFieldValue);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                lDatabase = null;
            }

        }

        /// <summary>
        /// Indica o próximo valor para uma sequencia
        /// </summary>
        /// <param name="pDatabase">Interface de conexão com o banco de dados</param>
        /// <param name="pIDFieldValue">Nome da sequência. O valor será buscado na tabela SEQUENCES, coluna SEQ_VALUE, pelo SEQ_NAME</param>
        /// <returns>o valor disonivel</returns>
        [Obsolete("Deve ser utilizada a sobrecarga que recebe a string de conexão")]
        internal decimal GetNext(DataBase pDatabase, string pIDFieldValue)
        {
            Transaction lTransaction = null;
            SqlQuery lSqlQuery;
            SelectCommand lBaseSqlQuery;
            String lSSQL;
            decimal lNextSequenceNumber = 0;

            try
            {
                OperationResult lOperationResult = new OperationResult(SequenceTd.TableName, SequenceTd.TableName);

                // The increment and the read run in one transaction, so the value read is the one
                // this caller wrote. The update's row lock stops a concurrent caller from getting
                // the same number before commit.
                lTransaction = new Transaction(pDatabase);

                // SQL Server takes "@" as its parameter prefix; every other database type here
                // gets ":".
                string lStrParameter = pDatabase.DataBaseType == DataBaseType.SqlServer ? "@" : ":";

                lSSQL = @"
                            UPDATE
                                SEQUENCES
                            SET
                                SEQ_VALUE = SEQ_VALUE + 1
                            WHERE
                                SEQ_NAME = " + lStrParameter + "SEQ_NAME";
                lSqlQuery = new SqlQuery(lTransaction, lSSQL);
                IDataParameter lParam = pDatabase.CreateParameter();
                lParam.ParameterName = "SEQ_NAME";
                // A null name becomes an empty string, so the update matches no row and the
                // missing sequence is reported below.
                lParam.Value = (object)pIDFieldValue ?? string.Empty;
                lParam.DbType = DbType.String;
                lSqlQuery.Parameters.Add(lParam);
                // The affected row count is not checked; a missing sequence is caught by the
                // select instead.
                lSqlQuery.ExecuteNonQuery();

                lSSQL = SequenceQd.qSequencesBySeqName;
                // ">>" marks a parameter and is replaced with the database's prefix when the
                // command runs. The select returns the incremented value: if SEQ_VALUE was 41
                // before the call, it returns 42.
                lSSQL += string.Format("WHERE {0} = >>{0}", SequenceTd._SEQ_NAME.Name);

                // Realiza a consulta e valida
                lBaseSqlQuery = new SelectCommand(lSSQL);
                lBaseSqlQuery.Fields.Add(SequenceTd._SEQ_NAME.Name, pIDFieldValue, ItemType.String);
                object lVal = lBaseSqlQuery.ReturnScalar(lTransaction);

                // A missing row or a null SEQ_VALUE throws, and the catch then rolls back the
                // increment.
                if (lVal == null || lVal == DBNull.Value) {
                    throw new Exception("Sequence "+pIDFieldValue+" não existe.");
                }else
                    lNextSequenceNumber = Convert.ToDecimal(lVal);
                
                // Commits only after the value has been read. Any earlier failure rolls back, so
                // no number is used up.
                lTransaction.Commit();
            }
            catch (Exception ex)
            {
                // The null check covers a failure in the Transaction constructor.
                if (lTransaction != null) lTransaction.Rollback();
                throw ex;
            }
            finally
            {
            }

            return lNextSequenceNumber;

        }

        /// <summary>
        /// Faz o parse do comando sql e colocar os parametros (foram adicionados através do CreateParameter do SqlCommand).
        /// </summary>
        /// <param name="pSqlQuery">Query onde os parâmetros foram adicionados.</param>
        /// <param name="Fields">Campos que serão passados para a query.</param>
        internal void FillParameters(SqlQuery pSqlQuery, List<DBItem> Fields)
        {
            // ":" is the default prefix, and only SQL Server switches to "@". With null Fields the
            // query is left unchanged, including any ">>" markers.
            string lStrParameter = ":";

            if (Fields != null)
            {
                if (pSqlQuery.DataBase.DataBaseType == DataBaseType.SqlServer)
                    lStrParameter = "@";

                // Every ">>" in the text is replaced, including any inside string literals.
                pSqlQuery.Query = pSqlQuery.Query.Replace(">>", lStrParameter);

                foreach (DBItem item in Fields)
                {
                    IDataParameter param = pSqlQuery.DataBase.CreateParameter();
                    param.ParameterName = item.fieldname;
                    param.Value = item.value;
                    param.DbType = FormatType(item.type);
                    pSqlQuery.Parameters.Add(param);
                }
            }
        }

        /// <summary>
        /// Formata o type para o correspondente do DBType
        /// </summary>
        /// <param name="itemType">Item Type com o tipo do parâmetro.</param>
        /// <returns>retorna o tipo em DbType.</returns>
        private DbType FormatType(ItemType itemType)
        {
            // ItemType values not listed below map to String.
            DbType type = DbType.String;

            switch (itemType)
            {
                case ItemType.Decimal:
                    type = DbType.Decimal;
                    break;
                case ItemType.String:
                    type = DbType.String;
                    break;
                case ItemType.Date:
                    type = DbType.DateTime;
                    break;
                case ItemType.Blob:
                    type = DbType.Binary;
                    break;
            }

            return type;
        }

    }
}
