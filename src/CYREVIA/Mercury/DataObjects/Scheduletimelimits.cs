using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Read-only access to the schedule time limit values.
    /// </summary>
    public class ScheduleTimeLimits
    {
        /// <summary>
        /// Método de Seleção dos valores de horário
        /// </summary>
        /// <param name="pConnInfo"></param>
        /// <returns></returns>
        public static OperationResult List(ConnectionInfo pConnInfo)
        {
            OperationResult result = new OperationResult();
            try
            {
                //Cria o objeto DataBase e objeto SqlQuery
                Framework.DataBase.DataBase vDataBase = Instance.CreateDatabase(pConnInfo);
                // Errors are returned in OperationException, so a null ReturnObject means the
                // query failed.
                SqlQuery sqlCommand = new SqlQuery(vDataBase, ScheduleTimeLimitsQd.qList);

                //Retorna uma tabela
                result.ReturnObject = sqlCommand.ExecuteDataTable();
            }
            catch (Exception e)
            {
                // Adiciona o erro a exceção
                result.OperationException = new SerializableException(e);
            }
            return result;
        }
    }
}
