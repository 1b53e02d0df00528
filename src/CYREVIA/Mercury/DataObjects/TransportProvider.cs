using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Lists transport operators, either only active ones or filtered by caller-supplied fields,
    /// with the results sorted by description.
    /// </summary>
    public static class TransportProvider
    {
        public static OperationResult ActiveList(ConnectionInfo pConnInfo)
        {
            DataBase database;
            SqlQuery sqlTransportProvider;
            DataFieldCollection conditions = new DataFieldCollection();
            OperationResult result = new OperationResult();

            try
            {
                database = Instance.CreateDatabase(pConnInfo);

                // montar um SqlQuery contendo o comando sql e o filtro de status ativo
                sqlTransportProvider = new SqlQuery(database, TransportProviderQd.qTransportProviderWithoutFilter);

                // Only operators with status "A" are returned.
                conditions.Add(TransportProvidersTd._TP_STATUS, "A");
                sqlTransportProvider.AddParameter(conditions);

                result.ReturnObject = sqlTransportProvider.ExecuteDataTable();
            }
            catch (Exception exc)
            {
                result.OperationException = new SerializableException(exc);
            }

            return result;
        }

        /// <summary>
        /// Appends one AND condition per supplied field to the base query: numeric fields must
        /// match exactly, all other fields use a case-folded substring match.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            DataBase m_DataBase;
            SqlQuery m_SqlTransportProvider;
            OperationResult m_Result = new OperationResult();

            try
            {
                m_DataBase = Instance.CreateDatabase(pConnInfo);

                // montar um SqlQuery contendo o comando sql e montando o filtro de acordo
                // com os parametros pasados como argumentos
                m_SqlTransportProvider = new SqlQuery(m_DataBase, TransportProviderQd.qTransportProviderWithoutFilter);

                // MERCURY-1076 - Verificacao abaixo deve ser feita, pois usou-se maior q (>) na recuperacao do 
                // parametro, e para este, a checagem nao e efetuada de tipo de dado, dando erro nessa recuperacao.
                GenericDataObject.ValidateConversion(pValues, m_Result);

                // Type validation must pass before any field is appended, because the values are
                // bound as parameters by type below.
                if (m_Result.IsValid)
                {
                    //cria a condicao where concatenando a query sql definida em TransportProviderQd
                    foreach (DataField field in pValues.Keys)
                    {
                        if (field.DBType == DataFieldType.Integer || field.DBType == DataFieldType.DecimalValue)
                        {
                            // The condition is written against the full table name;
                            // ListWithProvider uses the table alias because its query joins
                            // another entity.
                            m_SqlTransportProvider.Query = m_SqlTransportProvider.Query + " AND " + TransportProvidersTd.TableName + "." + field.Name + "=" + ">>" + field.Name;
                            m_SqlTransportProvider.AddParameter(field.Name, pValues[field]);
                        }
                        else
                        {
                            m_SqlTransportProvider.Query = m_SqlTransportProvider.Query + " AND " + TransportProvidersTd.TableName + "." + field.Name + " LIKE " + ">>" + field.Name;
                            // The value is upper-cased and wrapped in wildcards, for example "bus"
                            // becomes "%BUS%", so the comparison only ignores case if the stored
                            // column is upper case.
                            m_SqlTransportProvider.AddParameter(field.Name, "%" + Extensions.DBToString(pValues[field]).ToUpper() + "%");
                        }
                    }

                    // ORDER BY goes last, after every filter clause, so that the clauses remain
                    // part of the WHERE.
                    m_SqlTransportProvider.Query = m_SqlTransportProvider.Query + " ORDER BY " + TransportProvidersTd._TP_DESC.Name + " ASC";

                    //executa o query
                    m_Result.ReturnObject = m_SqlTransportProvider.ExecuteDataTable();
                }
            }
            catch (Exception exc)
            {
                m_Result.OperationException = new SerializableException(exc);
            }

            return m_Result;
        }

        // SE050-171 - Aqui fica a alteração de os reportes/web por Representante/Filial
        public static OperationResult ListWithProvider(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            DataBase m_DataBase;
            SqlQuery m_SqlTransportProvider;
            OperationResult m_Result = new OperationResult();

            try
            {
                m_DataBase = Instance.CreateDatabase(pConnInfo);

                // montar um SqlQuery contendo o comando sql e montando o filtro de acordo
                // com os parametros pasados como argumentos
                m_SqlTransportProvider = new SqlQuery(m_DataBase, TransportProviderQd.qTransportProviderWithProviderEntity);

                // MERCURY-1076 - Verificacao abaixo deve ser feita, pois usou-se maior q (>) na recuperacao do 
                // parametro, e para este, a checagem nao e efetuada de tipo de dado, dando erro nessa recuperacao.
                GenericDataObject.ValidateConversion(pValues, m_Result);

                if (m_Result.IsValid)
                {
                    //cria a condicao where concatenando a query sql definida em TransportProviderQd
                    foreach (DataField field in pValues.Keys)
                    {
                        if (field.DBType == DataFieldType.Integer || field.DBType == DataFieldType.DecimalValue)
                        {
                            // The alias qualifier keeps column names unambiguous against the
                            // joined table.
                            m_SqlTransportProvider.Query = m_SqlTransportProvider.Query + " AND " + TransportProvidersTd.TableAlias + "." + field.Name + "=" + ">>" + field.Name;
                            m_SqlTransportProvider.AddParameter(field.Name, pValues[field]);
                        }
                        else
                        {
                            m_SqlTransportProvider.Query = m_SqlTransportProvider.Query + " AND " + TransportProvidersTd.TableAlias + "." + field.Name + " LIKE " + ">>" + field.Name;
                            m_SqlTransportProvider.AddParameter(field.Name, "%" + Extensions.DBToString(pValues[field]).ToUpper() + "%");
                        }
                    }

                    m_SqlTransportProvider.Query = m_SqlTransportProvider.Query + " ORDER BY " + TransportProvidersTd._TP_DESC.Name + " ASC";

                    //executa o query
                    m_Result.ReturnObject = m_SqlTransportProvider.ExecuteDataTable();
                }
            }
            catch (Exception exc)
            {
                m_Result.OperationException = new SerializableException(exc);
            }

            return m_Result;
        }
    }
}
