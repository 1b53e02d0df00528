/*
 * Entry points for user groups: read, list, list security objects, update, insert and save
 * permissions. Every public method follows one sequence. It creates an OperationResult, runs
 * Validate on the field collection, calls the matching UserGroupDo method only if the result is
 * still valid, and records any exception on the result. When validation fails, the caller gets
 * back the result holding the validation state and no database call is made.
 */
using System;

using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    /// <summary>
    /// Class that represents the UserGroup object 
    /// </summary>
    [Serializable]
    public static class UserGroup
    {
        /// <summary>
        /// Get object information from database
        /// </summary>
        /// <param name="pConnInfo">Connection Information</param>
        /// <param name="pValues">Select Fields values</param>
        /// <returns>Object information</returns>
        public static OperationResult Get(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult myResult = null;
            try
            {
                myResult = new OperationResult();
                // Validate writes into myResult, so the IsValid check right after reads its
                // outcome.
                Validate(pValues, myResult);
                if (myResult.IsValid)
                {
                    // On success the validated result is replaced by the data layer's, so the
                    // object returned is UserGroupDo's and not the one Validate filled.
                    myResult = DataObjectsDo.UserGroupDo.Get(pConnInfo, pValues);
                }
            }
            catch (Exception exc)
            {
                myResult.OperationException = new SerializableException(exc);
            }
            return myResult;
        }

        /// <summary>
        /// List objects that satisfy the filter criteria
        /// </summary>
        /// <param name="pConnInfo">Connection Information</param>
        /// <param name="pValues">Filter Fields values</param>
        /// <returns>List of objects</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPageSize, int pRowCount, out int pTotalCount)
        {
            OperationResult myResult = null;
            // pCount holds the total apart from the out parameter, so pTotalCount is set once at
            // the end on every path. It stays 0 when validation fails or the data call throws.
            int pCount = 0;

            try
            {
                myResult = new OperationResult();
                Validate(pValues, myResult);

                if (myResult.IsValid)
                {
                    myResult = DataObjectsDo.UserGroupDo.List(pConnInfo, pValues, pPageSize, pRowCount, out pTotalCount);
                    pCount = pTotalCount;
                }
            }
            catch (Exception exc)
            {
                myResult.OperationException = new SerializableException(exc);
            }
            // Example: a valid filter whose call reports 42 gives pTotalCount 42, while invalid
            // input gives 0 because the data call never ran.
            pTotalCount = pCount;
            return myResult;
        }

        /// <summary>
        /// Same validate-then-forward sequence, returning UserGroupDo's security object list.
        /// </summary>
        public static OperationResult ListSecurytObjects(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult myResult = null;
            try
            {
                myResult = new OperationResult();
                Validate(pValues, myResult);
                if (myResult.IsValid)
                {
                    myResult = DataObjectsDo.UserGroupDo.ListSecurytObjects(pConnInfo, pValues);
                }
            }
            catch (Exception exc)
            {
                myResult.OperationException = new SerializableException(exc);
            }
            return myResult;
        }


        /// <summary>
        /// Update function
        /// </summary>
        /// <param name="pConnInfo">Connection Information</param>
        /// <param name="pValues">Update Fields values</param>
        /// <returns>OperationResult object</returns>
        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult myResult = null;
            try
            {
                myResult = new OperationResult();
                Validate(pValues, myResult);
                if (myResult.IsValid)
                {
                    // Update and Insert open no transaction here; the data layer receives only the
                    // connection info.
                    myResult = DataObjectsDo.UserGroupDo.Update(pConnInfo, pValues);
                }
            }
            catch (Exception exc)
            {
                myResult.OperationException = new SerializableException(exc);
            }
            return myResult;
        }

        /// <summary>
        /// Insert function
        /// </summary>
        /// <param name="pConnInfo">Connection Information</param>
        /// <param name="pValues">Insert Fields values</param>
        /// <returns>OperationResult object</returns>
        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult myResult = null;
            try
            {
                myResult = new OperationResult();
                Validate(pValues, myResult);
                if (myResult.IsValid)
                {
                    myResult = DataObjectsDo.UserGroupDo.Insert(pConnInfo, pValues);
                }
            }
            catch (Exception exc)
            {
                myResult.OperationException = new SerializableException(exc);
            }
            return myResult;
        }

        /// <summary>
        /// This function do generic fields validations
        /// </summary>
        /// <param name="pValues">Update fields</param>
        /// <param name="pResult">Operation result</param>
        private static void Validate(DataFieldCollection pValues, OperationResult pResult)
        {
          // Only type conversion is checked, so this class makes no field required.
          GenericDataObject.ValidateConversion(pValues, pResult);
        }


        /// <summary>
        /// Validated and forwarded like Update. No transaction is opened here, so any grouping of
        /// the permission writes is up to UserGroupDo.SavePermissions.
        /// </summary>
        public static OperationResult SavePermissions(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult myResult = null;
            try
            {
                myResult = new OperationResult();
                Validate(pValues, myResult);
                if (myResult.IsValid)
                {
                    myResult = DataObjectsDo.UserGroupDo.SavePermissions(pConnInfo, pValues);
                }
            }
            catch (Exception exc)
            {
                myResult.OperationException = new SerializableException(exc);
            }
            return myResult;
        }
    }
}
