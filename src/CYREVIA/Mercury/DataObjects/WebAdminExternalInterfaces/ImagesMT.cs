using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Static facade over ImagesMTDo: the images (master rows) shown by validators and devices.
    /// </summary>
    public static class ImagesMT
    {
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return ImagesMTDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
        }

        /// <summary>
        /// The image types (IMGT_ID, IMGT_DESC).
        /// </summary>
        public static OperationResult ListImageTypes(ConnectionInfo pConnInfo)
        {
            return TableQuery.List(pConnInfo, "SELECT IMGT_ID, IMGT_DESC FROM IMAGESTYPES WHERE 1 = 1 ORDER BY IMGT_DESC", null, null, 0, 0);
        }

        /// <summary>
        /// The active images a validator display can have as background.
        /// </summary>
        public static OperationResult ListValidatorBackgroundImages(ConnectionInfo pConnInfo)
        {
            DataFieldCollection vFilter = new DataFieldCollection();
            vFilter.Add(ImagesMTTd._IMGMT_STATUS, RegStatus.Active);
            return ImagesMTDo.List(pConnInfo, vFilter);
        }

        /// <summary>
        /// The row of the image pIMGMT_ID (ReturnObject), null when there is none.
        /// </summary>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, decimal pIMGMT_ID)
        {
            OperationResult vResult = ImagesMTDo.List(pConnInfo, Convert.ToInt32(pIMGMT_ID));
            if (vResult.IsValid)
            {
                DataTable vTable = vResult.ReturnObject as DataTable;
                vResult.ReturnObject = (vTable != null && vTable.Rows.Count > 0) ? vTable.Rows[0] : null;
            }
            return vResult;
        }

        /// <summary>
        /// The fields ImagesMTDo.Insert reads, checked on every save but the list's status button
        /// (FL_UPDONLYSTATUS 1), which sends only the key, the status and the audit fields.
        /// </summary>
        private static void ValidateSave(DataFieldCollection pValues, OperationResult pResult)
        {
            // Verifica campos obrigatórios
            GenericDataObject.ValidateRequired(ImagesMTTd._IMGT_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(ImagesMTTd._IMGMT_DESC, pValues, pResult);
            GenericDataObject.ValidateRequired(ImagesMTTd._IMGMT_CHANGETIME, pValues, pResult);
            GenericDataObject.ValidateRequired(ImagesMTTd._IMGMT_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(ImagesMTTd._IMGMT_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(ImagesMTTd._IMGMT_REGUSER, pValues, pResult);
        }

        /// <summary>
        /// Updates the image when IMGMT_ID is given (greater than 0), inserts it otherwise; ReturnObject is
        /// what the procedure returns.
        /// </summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult vResult = new OperationResult();
            if (!pValues.ContainsKey(ImagesMTTd._FL_UPDONLYSTATUS) || pValues[ImagesMTTd._FL_UPDONLYSTATUS].DBToDecimal() != 1)
                ValidateSave(pValues, vResult);
            if (!vResult.IsValid) return vResult;
            if (pValues.ContainsKey(ImagesMTTd._IMGMT_ID) && pValues[ImagesMTTd._IMGMT_ID].DBToDecimal() > 0)
                return TableQuery.Execute(pConnInfo, t => ImagesMTDo.Update(t, pValues), "UPDATE_SUCCESSFULLY");
            return TableQuery.Execute(pConnInfo, t => ImagesMTDo.Insert(pValues, t), "INSERT_SUCCESSFULLY");
        }
    }
}
