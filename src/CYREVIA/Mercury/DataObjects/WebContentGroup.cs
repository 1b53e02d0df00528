/*
 * Lists web content groups to fill a combo box: runs qListGroupCombo with the given values as
 * parameters, sorts by WCG_ID ascending, and returns the DataTable inside an OperationResult.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	/// <summary>
	/// Fornece métodos para manipulação dos Grupos de Conteúdo Web
	/// </summary>
	public static class WebContentGroup
	{
		#region Public Methods

        /// <summary>
        /// Preenche combo
        /// </summary>
        public static OperationResult List(DataFieldCollection lGroupValues, ConnectionInfo pConnInfo)
		{
			DataBase lDataBase;
			SqlQuery lSqlQuery;

			OperationResult lOperationResult = new OperationResult();

			try
			{
				lDataBase = Instance.CreateDatabase(pConnInfo);
                lSqlQuery = new SqlQuery(lDataBase, WebContentGroupQd.qListGroupCombo);
                lSqlQuery.AddParameter(lGroupValues);
                // The ORDER BY is appended to the query text after the parameters are added, so
                // the base query must end where an ORDER BY clause can follow; the sort key comes
                // from WebContentTd._WCG_ID.
                lSqlQuery.Query = lSqlQuery.Query + " ORDER BY " + WebContentTd._WCG_ID.Name + " ASC";
				lOperationResult.ReturnObject = lSqlQuery.ExecuteDataTable();

			}
			catch (Exception ex)
			{
				lOperationResult.OperationException = new SerializableException(ex);
			}

			return lOperationResult;
		}

		#endregion

	}
}
