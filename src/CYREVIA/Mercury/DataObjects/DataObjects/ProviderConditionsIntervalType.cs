using System.Collections.Generic;
using System;
using System.Xml.Serialization;


namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    /// <summary>
    /// Class to manage ProviderConditionsIntervalType
    /// </summary>
    [Serializable]
    public static class ProviderConditionsIntervalType
    {
        #region "Consts"

        /// <summary>
        /// Labed for Provider conditions interval types
        /// </summary>
        public enum IntervalType
        {
            /// <summary>
            /// Interval type from Card numbers
            /// </summary>
            CardNumbers = 1,
            /// <summary>
            /// Interval type from Value of the order
            /// </summary>
            ValueOfOrder = 2,
        }

        #endregion

        #region "Save"

        /// <summary>
        /// Validate data to save Provider conditions interval type
        /// </summary>
        /// <param name="pValues">Values to save</param>
        /// <param name="pResult">Operation Result</param>
        private static void ValidateSave(DataFieldCollection pValues, OperationResult pResult)
        {
            try
            {
                GenericDataObject.ValidateConversion(pValues, pResult);
                // Required checks only run after the values convert, so a conversion failure is
                // reported alone without extra required-field messages.
                if (pResult.IsValid)
                {
                    // Each required check adds to the same result, so every missing field is
                    // reported in one pass rather than stopping at the first.
                    GenericDataObject.ValidateRequired(DataObjectsTd.ProviderConditionsIntervalTypeTd._PCIT_ID, pValues, pResult);
                    GenericDataObject.ValidateRequired(DataObjectsTd.ProviderConditionsIntervalTypeTd._PCIT_DESCRIPTION, pValues, pResult);
                    GenericDataObject.ValidateRequired(DataObjectsTd.ProviderConditionsIntervalTypeTd._PCIT_FORMAT, pValues, pResult);
                    GenericDataObject.ValidateRequired(DataObjectsTd.ProviderConditionsIntervalTypeTd._PCIT_LABEL, pValues, pResult);
                }
            }
            catch (Exception ex)
            {
                // Failures are returned inside the result instead of being thrown, so callers must
                // inspect OperationException.
                pResult.OperationException = new SerializableException(ex);
            }
        }

        /// <summary>
        /// Method to save Provider conditions interval type
        /// </summary>
        /// <param name="pConnInfo">Connection information</param>
        /// <param name="pValues">Values to save</param>
        /// <returns>Operation Result</returns>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult vResultado = new OperationResult();
            CYREVIA.Framework.DataBase.Transaction vTransaction = null;
            try
            {
                // A new OperationResult is checked before any work, so the transaction is only
                // opened while the result is still valid.
                if (vResultado.IsValid)
                {
                    // All writes of this save share one transaction, so either every change is
                    // committed or none is.
                    vTransaction = new CYREVIA.Framework.DataBase.Transaction(Instance.CreateDatabase(pConnInfo));
                    
                    vResultado.ChildOperationResults.Add(CYREVIA.Mercury.DataObjects.DataObjectsDo.ProviderConditionsIntervalTypeDo.Save(pValues, vTransaction));
                    // Validity here reflects the child result just added, so a failed Do save is
                    // rolled back instead of committed.
                    if (vResultado.IsValid)
                    {
                        vTransaction.Commit();
                        vResultado.AddOperationMessage("SaveSuccessfully");
                        // The Do save result is the last child added, so its ReturnObject is read
                        // as the saved key; Convert.ToDecimal throws on a non-numeric value, which
                        // the catch turns into a rollback.
                        vResultado.ReturnObject = Convert.ToDecimal(vResultado.ChildOperationResults[vResultado.ChildOperationResults.Count - 1].ReturnObject);
                    }
                    else
                    {
                        vTransaction.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                // The transaction is null when the failure happens before or inside its
                // construction, so there is nothing to roll back then.
                if (vTransaction != null) vTransaction.Rollback();
                vResultado.OperationException = new SerializableException(ex);
            }
            return vResultado;
        }
        #endregion

        #region "List"

        /// <summary>
        /// Method to obtain a dataset with Provider conditions interval type
        /// </summary>
        /// <param name="pConnInfo">Connection information</param>
        /// <param name="pFilterValues">Conditions to obtain Provider conditions interval type</param>
        /// <param name="pPage">Page number, used to paginate</param>
        /// <param name="pRowCount">Row count number, used to paginate</param>
        /// <returns>Operation Results</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            OperationResult vResultado = new OperationResult();
            try
            {
                // The Do result replaces the empty result, so only an exception thrown by the call
                // itself is recorded here.
                vResultado = CYREVIA.Mercury.DataObjects.DataObjectsDo.ProviderConditionsIntervalTypeDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                // If the Do call throws, the caller gets an empty result carrying only the
                // exception.
                vResultado.OperationException = new SerializableException(ex);
            }
            return vResultado;
        }

        /// <summary>
        /// Method to obtain a dataset with Provider conditions interval type
        /// </summary>
        /// <param name="pConnInfo">Connection information</param>
        /// <param name="pFilterValues">Conditions to obtain Provider conditions interval type</param>
        /// <returns>Operation Results</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            OperationResult vResultado = new OperationResult();
            try
            {
                // This overload passes no page or row count, so the Do layer decides what an
                // unpaged list returns.
                vResultado = CYREVIA.Mercury.DataObjects.DataObjectsDo.ProviderConditionsIntervalTypeDo.List(pConnInfo, pFilterValues);
            }
            catch (Exception ex)
            {
                vResultado.OperationException = new SerializableException(ex);
            }
            return vResultado;
        }

        #endregion

    }

    /// <summary>
    /// Class to manage provider conditions with their interval type
    /// </summary>
    [Serializable]
    [XmlRoot("providerconditions")]
    public class ProviderConditionsJSON
    {
        /// <summary>
        /// The identifiers are held as strings, so XML carries them as text and any numeric
        /// conversion is left to the reader.
        /// </summary>
        private string _pcId;
        /// <summary>
        /// Identifier 
        /// </summary>
        [XmlElement("pc_id")]
        public string _PC_ID
        {
            get { return _pcId; }
            set { this._pcId = value; }
        }

        private string _pcitLabel;
        /// <summary>
        /// Description for Conditions interval type
        /// </summary>
        [XmlElement("pcit_label")]
        public string _PCIT_LABEL
        {
            get { return _pcitLabel; }
            set { this._pcitLabel = value; }
        }

        private string _pcitId;
        /// <summary>
        /// Identifier of the conditions interval type
        /// </summary>
        [XmlElement("pcit_id")]
        public string _PCIT_ID
        {
            get { return _pcitId; }
            set { this._pcitId = value; }
        }

        private string _pcitFormat;
        /// <summary>
        /// Format for the Conditions interval type
        /// </summary>
        [XmlElement("pcit_format")]
        public string _PCIT_FORMAT
        {
            get { return _pcitFormat; }
            set { this._pcitFormat = value; }
        }
    }
}
