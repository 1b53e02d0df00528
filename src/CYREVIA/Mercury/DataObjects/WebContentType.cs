/*
 * Lists web content types to fill a combo box: runs qListTypeCombo with the given values as
 * parameters, sorts by WCT_ID ascending, and returns the DataTable inside an OperationResult.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	/// <summary>
    /// Fornece métodos para manipulação dos Tipos de Conteúdo Web
	/// </summary>
	public static class WebContentType
	{
		#region Public Methods
        /// <summary>
        /// Preenche combo.
        /// </summary>
        public static OperationResult List(DataFieldCollection pTypeValues, ConnectionInfo pConnInfo)
        {
            DataBase lDataBase;
            SqlQuery lSqlQuery;

            OperationResult lOperationResult = new OperationResult();

            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lSqlQuery = new SqlQuery(lDataBase, WebContentTypeQd.qListTypeCombo);
                lSqlQuery.AddParameter(pTypeValues);
                // The ORDER BY is appended to the raw query text, so qListTypeCombo must end where
                // an ORDER BY clause can follow.
                lSqlQuery.Query = lSqlQuery.Query + " ORDER BY " + WebContentTypeTd._WCT_ID.Name + " ASC";
                lOperationResult.ReturnObject = lSqlQuery.ExecuteDataTable();

            }
            catch (Exception ex)
            {
                // Any failure, including one while creating the database, is stored in
                // OperationException, and ReturnObject is left unset.
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;

        }
        #endregion

    }
}
