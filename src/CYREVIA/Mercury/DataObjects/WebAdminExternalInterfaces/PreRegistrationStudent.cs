using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using System.Data;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Static business facade for student pre-registration: each save runs in its own transaction,
    /// and each read delegates to the data-object layer and wraps the outcome in an OperationResult
    /// instead of throwing.
    /// </summary>
    [Serializable()]
    public static class PreRegistrationStudent
    {
        /// <summary>
        /// Valida cada campo con sus respecyivas restricciones y reglas de negocrio.
        /// </summary>
        /// <param name="pValues">fields to Save</param>
        static void ValidateSave(DataFieldCollection pValues, OperationResult pResult)
        {
            /*Validate fields types*/
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
            }
            /*Validate fields constraints*/
            if (pResult.IsValid)
            {
            }
        }
        #region Metodos Publicos
        /// <summary>
        /// Actualiza o inserta segun pValues
        /// </summary>
        /// <param name="pConnInfo">Conexion a Base de Datos</param>
        /// <param name="pValues">Valores a crear/actualizar</param>
        /// <returns>OperationResult</returns>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            CYREVIA.Framework.DataBase.Transaction t = null;
            OperationResult resultado = new OperationResult();
            try
            {
                // Validation runs before the transaction is created, so invalid input never opens
                // a database connection or leaves a transaction to roll back.
                ValidateSave(pValues, resultado);
                if (resultado.IsValid)
                {
                    t = new Transaction(pConnInfo.CreateDatabase());
                    // The child result is attached before IsValid is read, so a failure reported
                    // by the data object makes the parent invalid and drives the rollback below.
                    resultado.ChildOperationResults.Add(PreRegistrationStudentDo.Save(pValues, t));
                    if (resultado.IsValid)
                    {
                        t.Commit();
                        // The message is chosen by whether a user id was supplied: with the key
                        // present the save counts as an update, without it as an insert.
                        if (pValues.ContainsKey(UserTd._USR_ID))
                        { resultado.AddOperationMessage("UPDATE_SUCCESSFULLY"); }
                        else
                        { resultado.AddOperationMessage("INSERT_SUCCESSFULLY"); }
                    }
                    else
                    {
                        t.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                // t is still null when validation or CreateDatabase throws, so the rollback only
                // runs for a transaction that was actually opened.
                if (t != null) t.Rollback();
                // The exception is stored on the result rather than rethrown, so callers must
                // check the result to see the failure.
                resultado.OperationException = new SerializableException(ex);
            }
            return resultado;
        }

        /// <summary>
        /// Obtiene un listado de campos segun filtro
        /// </summary>
        /// <param name="pFilterValues">Filtro por el cual se listara el conjunto de campos</param>
        /// <returns>Una tabla con los rows de los campos segun filtro</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return PreRegistrationStudentDo.List(pConnInfo, pFilterValues);
        }
        /// <summary>
        /// Obtiene un listado de campos segun filtro
        /// </summary>
        /// <param name="pFilterValues">Filtro por el cual se listara el conjunto de campos</param>
        /// <returns>Una tabla con los rows de los campos segun filtro</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return PreRegistrationStudentDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
        }
        /// <summary>
        /// Obtiene una row con los  valores del campo,  segun el filtro aplicado a PRSTU_REGISTRATIONID
        /// </summary>
        /// <param name="pConnInfo">Conexion a Base de Datos</param>
        /// <param name="pREGISTRATIONID">Identificador el campo</param>
        /// <returns>OperationResult</returns>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, string pREGISTRATIONID)
        {
            // On an exception the result holds the exception and ReturnObject is null; with no
            // matching row ReturnObject is also null, so callers cannot tell "not found" from
            // "failed" by ReturnObject alone.
            OperationResult resultado = new OperationResult();
            DataFieldCollection filterValues;
            DataRow result = null;
            try
            {
                filterValues = new DataFieldCollection();
                filterValues.Add(PreRegistrationStudentTd._PRSTU_REGISTRATIONID, pREGISTRATIONID);
                resultado = PreRegistrationStudentDo.List(pConnInfo, filterValues);
                if (resultado.IsValid)
                {
                    DataTable data = (DataTable)resultado.ReturnObject;
                    // Only the first matching row is returned; further matches are ignored.
                    if (data.Rows.Count > 0) result = data.Rows[0];
                }
            }
            catch (Exception ex)
            {
                resultado.OperationException = new SerializableException(ex);
            }
            // ReturnObject is replaced by the single row (or null), so callers get a DataRow here
            // rather than the DataTable the list returns.
            resultado.ReturnObject = result;
            return resultado;
        }

        /// <summary>
        /// Actualiza o inserta segun pValues. PENDING DOCUMENTS
        /// </summary>
        /// <param name="pConnInfo">Conexion a Base de Datos</param>
        /// <param name="pValues">Valores a crear/actualizar</param>
        /// <returns>OperationResult</returns>
        public static OperationResult SavePendingDocs(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            CYREVIA.Framework.DataBase.Transaction t = null;
            OperationResult resultado = new OperationResult();
            try
            {
                ValidateSave(pValues, resultado);
                if (resultado.IsValid)
                {
                    t = new Transaction(pConnInfo.CreateDatabase());
                    resultado.ChildOperationResults.Add(PreRegistrationStudentDo.SavePendingDocs(pValues, t));
                    if (resultado.IsValid)
                    {
                        t.Commit();
                        // Same update/insert rule as Save, keyed on the pending-document id
                        // instead of the user id.
                        if (pValues.ContainsKey(UsersXPendingDocsTd._USRPD_ID))
                        { resultado.AddOperationMessage("UPDATE_SUCCESSFULLY"); }
                        else
                        { resultado.AddOperationMessage("INSERT_SUCCESSFULLY"); }
                    }
                    else
                    {
                        t.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                if (t != null) t.Rollback();
                resultado.OperationException = new SerializableException(ex);
            }
            return resultado;
        }

        /// <summary>
        /// Obtiene un listado de campos segun filtro
        /// </summary>
        /// <param name="pFilterValues">Filtro por el cual se listara el conjunto de campos</param>
        /// <returns>Una tabla con los rows de los campos segun filtro</returns>
        public static OperationResult ListPendingDocs(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return PreRegistrationStudentDo.ListPendingDocs(pConnInfo, pFilterValues);
        }

        /// <summary>
        /// Obtiene un listado de campos segun filtro
        /// </summary>
        /// <param name="pFilterValues">Filtro por el cual se listara el conjunto de campos</param>
        /// <returns>Una tabla con los rows de los campos segun filtro</returns>
        public static OperationResult ListHistory(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return PreRegistrationStudentDo.ListHistory(pConnInfo, pFilterValues);
        }

        /// <summary>
        /// Obtiene un listado de campos segun filtro
        /// </summary>
        /// <param name="pFilterValues">Filtro por el cual se listara el conjunto de campos</param>
        /// <returns>Una tabla con los rows de los campos segun filtro</returns>
        public static OperationResult ListPendingDocs(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return PreRegistrationStudentDo.ListPendingDocs(pConnInfo, pFilterValues, pPage, pRowCount);
        }

        /// <summary>
        /// Obtiene una row con los  valores del campo,  segun el filtro aplicado a USRPD_ID
        /// </summary>
        /// <param name="pConnInfo">Conexion a Base de Datos</param>
        /// <param name="pUSRPD_ID">Identificador el campo</param>
        /// <returns>OperationResult</returns>
        public static OperationResult GetRowPendingDocs(ConnectionInfo pConnInfo, decimal pUSRPD_ID)
        {
            OperationResult resultado = new OperationResult();
            DataFieldCollection filterValues;
            DataRow result = null;
            try
            {
                filterValues = new DataFieldCollection();
                filterValues.Add(UsersXPendingDocsTd._USRPD_ID, pUSRPD_ID);
                resultado = PreRegistrationStudentDo.ListPendingDocs(pConnInfo, filterValues);
                if (resultado.IsValid)
                {
                    DataTable data = (DataTable)resultado.ReturnObject;
                    if (data.Rows.Count > 0) result = data.Rows[0];
                }
            }
            catch (Exception ex)
            {
                resultado.OperationException = new SerializableException(ex);
            }
            resultado.ReturnObject = result;
            return resultado;
        }

        /// <summary>
        /// Actualiza o inserta segun pValues
        /// </summary>
        /// <param name="pConnInfo">Conexion a Base de Datos</param>
        /// <param name="pValues">Valores a crear/actualizar</param>
        /// <returns>OperationResult</returns>
        public static OperationResult SaveUserPhoto(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            CYREVIA.Framework.DataBase.Transaction t = null;
            OperationResult resultado = new OperationResult();
            try
            {
                ValidateSave(pValues, resultado);
                if (resultado.IsValid)
                {
                    t = new Transaction(pConnInfo.CreateDatabase());
                    // Photos are saved through UserPhotoDo, not PreRegistrationStudentDo, but
                    // share the same validate, commit and rollback sequence.
                    resultado.ChildOperationResults.Add(UserPhotoDo.Save(pValues, t));
                    if (resultado.IsValid)
                    {
                        t.Commit();
                        // Both branches report INSERT_SUCCESSFULLY, so the presence of a user id
                        // does not change the message here.
                        if (pValues.ContainsKey(UserTd._USR_ID))
                        { resultado.AddOperationMessage("INSERT_SUCCESSFULLY"); }
                        else
                        { resultado.AddOperationMessage("INSERT_SUCCESSFULLY"); }
                    }
                    else
                    {
                        t.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                if (t != null) t.Rollback();
                resultado.OperationException = new SerializableException(ex);
            }
            return resultado;
        }

        /// <summary>
        /// Obtiene un listado de campos segun filtro
        /// </summary>
        /// <param name="pFilterValues">Filtro por el cual se listara el conjunto de campos</param>
        /// <returns>Una tabla con los rows de los campos segun filtro</returns>
        public static OperationResult ListUserPhoto(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return UserPhotoDo.List(pConnInfo, pFilterValues);
        }

        /// <summary>
        /// Obtiene un listado de campos segun filtro
        /// </summary>
        /// <param name="pFilterValues">Filtro por el cual se listara el conjunto de campos</param>
        /// <returns>Una tabla con los rows de los campos segun filtro</returns>
        public static OperationResult ListUserPhoto(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return UserPhotoDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
        }

        /// <summary>
        /// Obtiene una row con los  valores del campo,  segun el filtro aplicado a USR_ID
        /// </summary>
        /// <param name="pConnInfo">Conexion a Base de Datos</param>
        /// <param name="pUSRPD_ID">Identificador el campo</param>
        /// <returns>OperationResult</returns>
        public static OperationResult GetRowUserPhoto(ConnectionInfo pConnInfo, decimal pUSRPD_ID)
        {
            OperationResult resultado = new OperationResult();
            DataFieldCollection filterValues;
            DataRow result = null;
            try
            {
                filterValues = new DataFieldCollection();
                // Although the parameter is named pUSRPD_ID, its value is used as the user id
                // filter.
                filterValues.Add(UserTd._USR_ID, pUSRPD_ID);
                resultado = UserPhotoDo.List(pConnInfo, filterValues);
                if (resultado.IsValid)
                {
                    DataTable data = (DataTable)resultado.ReturnObject;
                    if (data.Rows.Count > 0) result = data.Rows[0];
                }
            }
            catch (Exception ex)
            {
                resultado.OperationException = new SerializableException(ex);
            }
            resultado.ReturnObject = result;
            return resultado;
        }

        /// <summary>
        /// Valida si el estudiante tiene bloqueo para adquirir tarjeta gratis segun su fecha de matriculacion
        /// </summary>
        /// <param name="pConnInfo">Conexion a Base de Datos</param>
        /// <param name="pREGISTRATIONID">Identificador el campo</param>
        /// <returns>OperationResult</returns>
        public static OperationResult VerifyFreeCard(ConnectionInfo pConnInfo, int pREGISTRATIONID)
        {
            OperationResult resultado = new OperationResult();
            DataFieldCollection filterValues;
            try
            {
                filterValues = new DataFieldCollection();
                // The integer argument is used as the PRSTU_ID filter, not as
                // PRSTU_REGISTRATIONID, even though the parameter is named pREGISTRATIONID.
                filterValues.Add(PreRegistrationStudentTd._PRSTU_ID, pREGISTRATIONID);
                // The data object's result, including its ReturnObject, is passed back unchanged.
                resultado = PreRegistrationStudentDo.VerifyFreeCard(pConnInfo, filterValues);             
            }
            catch (Exception ex)
            {
                resultado.OperationException = new SerializableException(ex);
            }
            return resultado;
        }
        #endregion
    }
}
