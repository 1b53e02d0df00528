using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Schedule day records of a TPS; inserts and updates run in one transaction and are refused
    /// when another record clashes on the existence query.
    /// </summary>
    public class TpsScheduleHoursDays
    {
        #region Properties

        private decimal tshdId;
        public decimal Tshd_id
        {
            get { return tshdId; }
            set { tshdId = value; }
        }
        private string tshdStatus;
        public string Tshd_status
        {
            get { return tshdStatus; }
            set { tshdStatus = value; }
        }

        #endregion

        #region Validations

        /// <summary>
        /// Verifica se os valores passados são compatíveis com o insert
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pResult"></param>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // Faz a validação dos dados
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                // Valida se os campos obrigatórios serão enviados no insert
                GenericDataObject.ValidateRequired(TpsScheduleHoursDaysTd._TSHD_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TpsScheduleHoursDaysTd._TPS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TpsScheduleHoursDaysTd._TSHD_DATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TpsScheduleHoursDaysTd._SHOG_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TpsScheduleHoursDaysTd._TSHD_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TpsScheduleHoursDaysTd._TSHD_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TpsScheduleHoursDaysTd._TSHD_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// Verifica se os valores passados são compatíveis com o update
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pResult"></param>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            // Faz a validação dos dados
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                // Valida se os campos tshd_id, usuario e data estão sendo passados e estão ok.
                GenericDataObject.ValidateRequired(TpsScheduleHoursDaysTd._TSHD_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TpsScheduleHoursDaysTd._TSHD_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TpsScheduleHoursDaysTd._TSHD_REGUSER, pValues, pResult);
            }
        }

        #endregion

        #region Data Validation & Operations

        /// <summary>
        /// Lê do Database o id e o status do registro já existente
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pConnInfo"></param>
        /// <returns></returns>
        public static TpsScheduleHoursDays ReturnRegisterExists(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            DataTable vDataTable;
            TpsScheduleHoursDays vClass = new TpsScheduleHoursDays();
            try
            {
                Framework.DataBase.DataBase vDatabase = Instance.CreateDatabase(pConnInfo);
                // The transaction opened here is never committed or rolled back by this method.
                Framework.DataBase.Transaction vTransaction = new Framework.DataBase.Transaction(vDatabase);
                vDataTable = Select.TableFrom(TpsScheduleHoursDaysQd.qValidateTpsScheduleHoursDaysExist, pValues, vTransaction);
                if (vDataTable.Rows.Count > 0)
                {
                    // Only the first matching row is read; further matches are ignored.
                    vClass.Tshd_id = Convert.ToDecimal(vDataTable.Rows[0]["TSHD_ID"].ToString());
                    vClass.Tshd_status = vDataTable.Rows[0]["TSHD_STATUS"].ToString();
                }
            }
            catch
            {
                return null;
            }
            return vClass;
        }

        /// <summary>
        /// Valida o databse para saber se o item que deseja inserir já existe.
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pTransaction"></param>
        private static OperationResult ValidateRegisterExists(DataFieldCollection pValues, Transaction pTransaction)
        {
            DataTable vDataTable;
            OperationResult result = new OperationResult();

            try
            {

                vDataTable = Select.TableFrom(TpsScheduleHoursDaysQd.qValidateTpsScheduleHoursDaysExist, pValues, pTransaction);
                foreach (DataRow vRow in vDataTable.Rows)
                {
                    if(pValues.ContainsKey(TpsScheduleHoursDaysTd._TSHD_ID))
                    {
                        if (pValues[TpsScheduleHoursDaysTd._TSHD_ID].DBToDecimal() != vRow[TpsScheduleHoursDaysTd._TSHD_ID.Name].DBToDecimal()) result.AddErrorMessage("RegisterAlreadyExists"); 
                    }
                    else
                    {
                        result.AddErrorMessage("RegisterAlreadyExists");
                    }
                }
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }
            return result;
        }

        #endregion

        #region Commands

        /// <summary>
        /// Método que lista a agenda de TPS.
        /// </summary>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            Framework.DataBase.DataBase vDataBase;
            SelectCommand vSelectCommand;
            FieldList vList = new FieldList();
            string vQuery;
            // Cria a operação que será retornada ao método que chama a classe
            OperationResult result = new OperationResult();

            try
            {
                // Cria a conexão, determina a query e cria o comando de seleção
                vDataBase = Instance.CreateDatabase(pConnInfo);

                vQuery = TpsScheduleHoursDaysQd.qTpsScheduleHoursDaysListWithHoursGroup;

                // TPS_ID is read with the indexer, so pValues must contain it or the lookup throws
                // and the error lands in OperationException.
                vList.Add(TpsScheduleHoursDaysTd._TPS_ID.Name, pValues[TpsScheduleHoursDaysTd._TPS_ID]);
                    // Faz a pesquisa básica agrupando todos os dias em que o TPS participará
                vSelectCommand = new SelectCommand(vQuery);
                vSelectCommand.Fields.AddRange(vList);
                // pPage and pRowCount are handed to ReturnData for paging.
                result.ReturnObject = vSelectCommand.ReturnData(vDataBase, pPage, pRowCount);

            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }
            return result;
        }

        /// <summary>
        /// Método que salva um registro de agenda de TPS.
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pConnInfo"></param>
        /// <returns></returns>
        public static OperationResult SaveRegister(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            Framework.DataBase.DataBase vDataBase;
            Transaction vTransaction = null;

            // Cria a operação que será retornada ao método que chama a classe
            OperationResult result = new OperationResult();

            try
            {
                //Cria a transação
                vDataBase = Instance.CreateDatabase(pConnInfo);
                vTransaction = new Transaction(vDataBase);

                // Verifica se o código está sendo passado, caso esteja é update caso contrário é insert
                if (pValues.ContainsKey(TpsScheduleHoursDaysTd._TSHD_ID)) result = Update(pValues, vTransaction, pConnInfo);
                else result = Insert(pValues, vTransaction, pConnInfo);

                if (result.IsValid) vTransaction.Commit();
                else vTransaction.Rollback();
            }
            catch (Exception e)
            {
                if (vTransaction != null) vTransaction.Rollback();
                result.OperationException = new SerializableException(e);
            }
            return result;
        }

        /// <summary>
        /// Método que adiciona um novo registro de tps no banco de dados
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pTransaction"></param>
        /// <returns></returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            decimal vValue;
            OperationResult result = new OperationResult();
            try
            {
                // Cria o próximo id..
                vValue = 1M; vValue += DataBaseSequence.GetNext(pConnInfo, TpsScheduleHoursDaysTd._TSHD_ID.Name);
                // pValues is changed in place; calling Insert again with the same collection would
                // add TSHD_ID twice.
                pValues.Add(TpsScheduleHoursDaysTd._TSHD_ID, vValue);

                ValidateInsert(pValues, result); // Faz a validação

                // The existence check replaces result, so it only runs after ValidateInsert
                // passed.
                if (result.IsValid) result = ValidateRegisterExists(pValues, pTransaction); // Valida se já existe algo nesta data para este tps.

                if (result.IsValid)
                {
                    // Insere o novo registro no database e monta o retorno final
                    result.ChildOperationResults.Add(TpsScheduleHoursDaysDo.Insert(Instance.CreateDatabase(pConnInfo), pTransaction, pValues));
                    // Returns the generated id; committing is left to the caller that owns
                    // pTransaction.
                    result.ReturnObject = vValue;
                }
                if (result.IsValid) result.AddOperationMessage("InsertSucessfuly");
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }
            return result;
        }

        /// <summary>
        /// Método que atualiza um novo registro de tps no banco de dados
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pTransaction"></param>
        /// <returns></returns>
        public static OperationResult Update(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            OperationResult result = new OperationResult();
            try
            {
                ValidateUpdate(pValues, result); // Faz a validação
                if (result.IsValid) result = ValidateRegisterExists(pValues, pTransaction); // Valida se já existe algo nesta data para este tps.

                if (result.IsValid)
                {// Atualiza o registro.
                    result.ChildOperationResults.Add(TpsScheduleHoursDaysDo.Update(Instance.CreateDatabase(pConnInfo), pTransaction, pValues));
                    // Checked again because the child result from the update can invalidate the
                    // whole result.
                    if (result.IsValid)
                    {
                        // The returned id is taken from the last child result, which is the update
                        // just added.
                        result.ReturnObject = Convert.ToDecimal(result.ChildOperationResults[result.ChildOperationResults.Count - 1].ReturnObject);
                        result.AddOperationMessage("UpdateSucessfuly");
                    }
                }
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }
            return result;
        }

        #endregion

        #region Metodos de Excluir
        /// <summary>
        /// Exclui os registro especificado pelo id do item
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pConnInfo"></param>
        /// <returns></returns>
        public static OperationResult Delete(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            Framework.DataBase.DataBase vDataBase;
            Transaction vTransaction = null;
            // Cria a operação que será retornada ao método que chama a classe
            OperationResult result = null;
            try
            {
                // Cria a operação que será retornada ao método que chama a classe
                result = new OperationResult();

                // Cria a conexão
                vDataBase = Instance.CreateDatabase(pConnInfo);

                // Cria a transação para trabalhar com o commit
                vTransaction = new Transaction(vDataBase);

                // Deleting is a soft delete: the record is updated to inactive status rather than
                // removed. pValues is changed in place and must not already hold TSHD_STATUS.
                pValues.Add(TpsScheduleHoursDaysTd._TSHD_STATUS, RegStatus.Inactive);
                result.ChildOperationResults.Add(TpsScheduleHoursDaysDo.Update(vDataBase, vTransaction, pValues));
                
                if (result.IsValid)
                {
                    result.ReturnObject = Convert.ToDecimal((result.ChildOperationResults[result.ChildOperationResults.Count - 1].ReturnObject));

                    vTransaction.Commit();
                    result.AddOperationMessage("DeleteSucessfuly");
                    
                }
                else
                {
                    vTransaction.Rollback();
                }
            }
            catch (Exception e)
            {
                
                // result is created first inside the try, so it is never null when the exception
                // is recorded.
                if (vTransaction != null)
                    vTransaction.Rollback();

                // Determina a exceção caso ela tenha ocorrido
                result.OperationException = new SerializableException(e);
            }
            return result;
        }
        #endregion
    }
}
