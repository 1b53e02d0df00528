using System;
using System.Collections.Generic;
using System.Xml.Schema;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Lists security objects filtered by any fields passed in pValues.
    /// </summary>
    public static class SecurityObjects
    {
        /// <summary>
        /// Lista alguns tipos de id´s de permisões
        /// </summary>
        /// <param name="pConnInfo"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult result = new OperationResult();
            try
            {
                // Obtem a conexão e cria a query que será manipulada
                Framework.DataBase.DataBase vDataBase = Instance.CreateDatabase(pConnInfo);
                // The base query must allow appending " AND ..." conditions, since every filter is
                // concatenated straight after it.
                SqlQuery vQuery = new SqlQuery(vDataBase, SecurityObjectsQd.qReturnObjectWithoutFilter);

                // Faz a validação dos dados
                GenericDataObject.ValidateConversion(pValues, result);

                if (result.IsValid)
                {// Validação OK!!

                    // Adiciona os parâmetros
                    foreach (DataField vField in pValues.Keys)
                    {
                        // Int and decimal fields filter by equality; every other type becomes a
                        // contains match, e.g. "abc" is sent as "%abc%". An empty pValues returns
                        // all rows.
                        if ((vField.DBType == DataFieldType.Int) || (vField.DBType == DataFieldType.DecimalValue))
                        {// Determina a inclusão do campo de pesquisa exato
                            // Only the field name is concatenated into the SQL; values always go
                            // in as ">>" parameters.
                            vQuery.Query += " AND " + SecurityObjectsTd.TableName + "." + vField.Name + "=" + ">>" + vField.Name;
                            vQuery.AddParameter(vField.Name, pValues[vField]);
                        }
                        else
                        {// Determina a inclusão do campo de pesquisa como contendo
                            vQuery.Query += " AND " + SecurityObjectsTd.TableName + "." + vField.Name + " LIKE " + ">>" + vField.Name;
                            vQuery.AddParameter(vField.Name, "%" + pValues[vField].DBToString() + "%");
                        }
                    }
                    // ORDER BY must stay last, after all filter conditions are appended.
                    vQuery.Query += " ORDER BY ";
                    vQuery.Query += SecurityObjectsTd._SO_OBJECTID.Name + " ASC";

                    // Obtem a tabela
                    result.ReturnObject = vQuery.ExecuteDataTable();
                }
            }//Try
            catch (Exception e)
            {
                //Determina a exceção caso ela tenha ocorrido
                result.OperationException = new SerializableException(e);
            }
            return result;
        }
    }
}
