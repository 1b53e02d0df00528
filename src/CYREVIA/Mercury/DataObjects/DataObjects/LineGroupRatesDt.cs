/*
 * Lists, pages and saves line group rate detail rows. The list methods build a WHERE clause from
 * the filter collection: integer fields match exactly, date fields match on the day, and all other
 * fields do an upper-cased substring LIKE, with values bound through ">>name" placeholders. Save
 * decides between insert, update and inactivation from the keys present in the values and from
 * their status. It either joins a caller's transaction or owns one, committing or rolling it back
 * based on the result.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    [Serializable]
    public static class LineGroupRatesDT
    {
        /// <summary>
        /// Metodo para listar todas as Taxas de uma Tarifa
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters)
        {
            OperationResult mObjOperationResult = new OperationResult();
            FieldList mFields = new FieldList();
            SelectCommand mSqlCmd;
            string mQuery;

            try
            {
                // " WHERE 1 = 1 " lets every filter append " AND ..." without tracking whether it
                // is the first condition.
                mQuery = LineGroupRatesDTQd.qList + " WHERE 1 = 1 ";

                foreach (DataField mField in pFilters.Keys)
                {
                    if (mField.DBType == DataFieldType.Integer)
                    {
                        // Integer filters become an exact equality on a bound parameter of the
                        // same name.
                        mQuery += " AND " + mField.Name + " = " + ">>" + mField.Name;
                        mFields.Add(mField.Name, pFilters[mField]);
                        continue;
                    }

                    if (mField.DBType == DataFieldType.DateTime)
                    {
                        // TRUNC on both sides compares only the date, so 10:30 and 18:00 on the
                        // same day match.
                        mQuery += " AND trunc(" + mField.Name + ") = " + " Trunc( >>" + mField.Name + " ) ";
                        mFields.Add(mField.Name, pFilters[mField]);
                        continue;
                    }

                    // Any other type does a substring match; the value is upper-cased but the
                    // column is not, so filter "ab" becomes "%AB%" and matches only upper-case
                    // stored text such as "XABY".
                    mQuery += " AND " + mField.Name + " LIKE '%' || >>" + mField.Name + " || '%'";
                    mFields.Add(mField.Name, pFilters[mField].DBToString().ToUpper());
                }

                mSqlCmd = new SelectCommand(mQuery);
                // The bound values are added after the text is built, under the same names used in
                // the placeholders.
                mSqlCmd.Fields.AddRange(mFields);

                // The select runs on a new database from the connection info, without a
                // transaction.
                mObjOperationResult.ReturnObject = mSqlCmd.ReturnData(Instance.CreateDatabase(pConnInfo));
            }

            catch (Exception ex)
            {
                mObjOperationResult.OperationException = new SerializableException(ex);
            }

            return mObjOperationResult;
        }

        /// <summary>
        /// Metodo para listar no Grid de Tarifa/Linha
        /// </summary>
        public static OperationResult ListGridLine(ConnectionInfo pConnInfo, DataFieldCollection pFilters)
        {
            OperationResult mObjOperationResult = new OperationResult();
            FieldList mFields = new FieldList();
            SelectCommand mSqlCmd;
            string mQuery;

            try
            {
                // The filter rules are the same as in List, applied to the grid query.
                mQuery = LineGroupRatesDTQd.qListGridLine + " WHERE 1 = 1 ";

                foreach (DataField mField in pFilters.Keys)
                {
                    if (mField.DBType == DataFieldType.Integer)
                    {
                        mQuery += " AND " + mField.Name + " = " + ">>" + mField.Name;
                        mFields.Add(mField.Name, pFilters[mField]);
                        continue;
                    }

                    if (mField.DBType == DataFieldType.DateTime)
                    {
                        mQuery += " AND trunc(" + mField.Name + ") = " + " Trunc( >>" + mField.Name + " ) ";
                        mFields.Add(mField.Name, pFilters[mField]);
                        continue;
                    }

                    mQuery += " AND " + mField.Name + " LIKE '%' || >>" + mField.Name + " || '%'";
                    mFields.Add(mField.Name, pFilters[mField].DBToString().ToUpper());
                }

                mSqlCmd = new SelectCommand(mQuery);
                mSqlCmd.Fields.AddRange(mFields);

                mObjOperationResult.ReturnObject = mSqlCmd.ReturnData(Instance.CreateDatabase(pConnInfo));
            }

            catch (Exception ex)
            {
                mObjOperationResult.OperationException = new SerializableException(ex);
            }

            return mObjOperationResult;
        }
        /// <summary>
        /// Metodo para carregar uma Combo de Linhas
        /// </summary>
        public static OperationResult ListLoadComboLines(ConnectionInfo pConnInfo, decimal pTP_ID)
        {
            OperationResult mObjOperationResult = new OperationResult();
            FieldList mFields = new FieldList();
            SelectCommand mSqlCmd;
            string mQuery;

            try
            {
                mQuery = LineGroupRatesDTQd.qListLoadComboLines;
                mSqlCmd = new SelectCommand(mQuery);

                // Only the TP_ID value is supplied as a parameter for the combo query.
                mFields.Add(LineGroupRatesDTTd._TP_ID.Name, pTP_ID);

                mSqlCmd.Fields.AddRange(mFields);

                mObjOperationResult.ReturnObject = mSqlCmd.ReturnData(Instance.CreateDatabase(pConnInfo));
            }

            catch (Exception ex)
            {
                mObjOperationResult.OperationException = new SerializableException(ex);
            }

            return mObjOperationResult;
        }

        /// <summary>
        /// A paged overload that applies the same filter rules as List and passes pPage and
        /// pRowCount to ReturnData.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters, int pPage, int pRowCount)
        {
            OperationResult mObjOperationResult = new OperationResult();
            FieldList mFields = new FieldList();
            SelectCommand mSqlCmd;
            string mQuery;

            try
            {
                mQuery = LineGroupRatesDTQd.qList + " WHERE 1 = 1 ";

                foreach (DataField mField in pFilters.Keys)
                {
                    if (mField.DBType == DataFieldType.Integer)
                    {
                        mQuery += " AND " + mField.Name + " = " + ">>" + mField.Name;
                        mFields.Add(mField.Name, pFilters[mField]);
                        continue;
                    }

                    if (mField.DBType == DataFieldType.DateTime)
                    {
                        mQuery += " AND trunc(" + mField.Name + ") = " + " Trunc( >>" + mField.Name + " ) ";
                        mFields.Add(mField.Name, pFilters[mField]);
                        continue;
                    }

                    mQuery += " AND " + mField.Name + " LIKE '%' || >>" + mField.Name + " || '%'";
                    mFields.Add(mField.Name, pFilters[mField].DBToString().ToUpper());
                }


                mSqlCmd = new SelectCommand(mQuery);
                mSqlCmd.Fields.AddRange(mFields);

                mObjOperationResult.ReturnObject = mSqlCmd.ReturnData(Instance.CreateDatabase(pConnInfo), pPage, pRowCount);
            }

            catch (Exception ex)
            {
                mObjOperationResult.OperationException = new SerializableException(ex);
            }

            return mObjOperationResult;
        }

        /// <summary>
        /// Metodo para Persistir
        /// </summary>
        public static OperationResult Save(ConnectionInfo pConn, DataFieldCollection pValues)
        {
            // Passing null makes the overload below open, commit and roll back its own
            // transaction.
            return Save(null, pConn, pValues);
        }

        public static OperationResult Save(Transaction pTrans, ConnectionInfo pConn, DataFieldCollection pValues)
        {
            OperationResult mObjOperationResult = new OperationResult();
            Transaction mTransaction;

            if (pTrans == null)
                mTransaction = new Transaction(Instance.CreateDatabase(pConn));
            else
                mTransaction = pTrans;

            try
            {
                // Without LGRM_ID nothing is written; the result stays new, and an owned
                // transaction is then committed with no changes.
                if (pValues.ContainsKey(LineGroupRatesDTTd._LGRM_ID))
                {
                    // When no status is given it defaults to Active, and this changes the caller's
                    // collection, which the status check below relies on.
                    if (!pValues.ContainsKey(LineGroupRatesDTTd._LGRD_STATUS))
                        pValues.Add(LineGroupRatesDTTd._LGRD_STATUS, RegStatus.Active.ToString());

                    if (pValues.ContainsKey(LineGroupRatesDTTd._LGRD_ID))
                    {
                        // An Active status updates the full row; any other status inactivates it
                        // using only LGRM_ID and LGRD_ID, so other changed fields are not written
                        // in that case.
                        if (pValues[LineGroupRatesDTTd._LGRD_STATUS].ToString() == RegStatus.Active.ToString())
                        {
                            // Each Do call receives a new database built from pConn together with
                            // the shared transaction.
                            mObjOperationResult = LineGroupRatesDTDo.Update(Instance.CreateDatabase(pConn), mTransaction, pValues);
                        }
                        else
                        {
                            DataFieldCollection valueInactive = new DataFieldCollection();
                            valueInactive.Add(LineGroupRatesDTTd._LGRM_ID, pValues[LineGroupRatesDTTd._LGRM_ID]);
                            valueInactive.Add(LineGroupRatesDTTd._LGRD_ID, pValues[LineGroupRatesDTTd._LGRD_ID]);

                           mObjOperationResult = LineGroupRatesDTDo.Inactive(Instance.CreateDatabase(pConn), mTransaction, valueInactive);
                        }
                    }
                    else
                    {
                        // With no LGRD_ID the row is new, and its id comes from the table's
                        // sequence.
                        decimal mId = DataBaseSequence.GetNextValue(pConn, LineGroupRatesDTTd.SequenceName);
                        // The generated id is added to pValues, so after Save the caller's
                        // collection holds the new key.
                        pValues.Add(LineGroupRatesDTTd._LGRD_ID, mId);
                        mObjOperationResult = LineGroupRatesDTDo.Insert(Instance.CreateDatabase(pConn), mTransaction, pValues);
                    }
                }

                // The else binds to the inner if: an owned transaction is committed when the
                // result is valid and rolled back otherwise, while a caller's transaction is left
                // untouched.
                if (pTrans == null)
                    if (mObjOperationResult.IsValid)
                        mTransaction.Commit();
                    else
                        mTransaction.Rollback();
            }

            catch (Exception ex)
            {
                // On an exception only an owned transaction is rolled back, and the exception is
                // stored rather than rethrown.
                if (pTrans == null)
                    mTransaction.Rollback();

                mObjOperationResult.OperationException = new SerializableException(ex);
            }


            return mObjOperationResult;
        }
    }
}
