/*
 * Serves validator displays to the display editor. GetJSONData reads one master row and then its
 * text rows, and maps them into a ValidatorDisplayJSON. SaveRegister runs inside the transaction
 * that TableQuery.Execute passes to its lambda: it saves the master, deletes every text of that
 * code and inserts the posted texts again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Static facade over ValidatorDisplaysMTDo and ValidatorDisplaysDTDo: validator displays and their texts.
    /// </summary>
    public static class ValidatorDisplaysMT
    {
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return ValidatorDisplaysMTDo.List(pConnInfo, pFilterValues);
        }

        /// <summary>
        /// The display pVDM_CODE with its texts as a ValidatorDisplayJSON (ReturnObject), null when there
        /// is no such display. The texts are keyed by their position in the list.
        /// </summary>
        public static OperationResult GetJSONData(ConnectionInfo pConnInfo, decimal pVDM_CODE)
        {
            OperationResult vResult = ValidatorDisplaysMTDo.List(pConnInfo, Convert.ToInt32(pVDM_CODE));
            if (!vResult.IsValid) return vResult;
            DataTable vMaster = vResult.ReturnObject as DataTable;
            // Cleared before the empty check, so a missing display comes back as a valid result
            // whose ReturnObject is null.
            vResult.ReturnObject = null;
            if (vMaster == null || vMaster.Rows.Count == 0) return vResult;

            DataRow vRow = vMaster.Rows[0];
            ValidatorDisplayJSON vJson = new ValidatorDisplayJSON();
            vJson.Id = vRow[ValidatorDisplaysMTTd._VDM_CODE.Name].ToString();
            vJson.Desc = vRow[ValidatorDisplaysMTTd._VDM_DESC.Name].ToString();
            vJson.Image = vRow[ValidatorDisplaysMTTd._IMGMT_ID.Name].ToString();
            vJson.Config = vRow[ValidatorDisplaysMTTd._VLS_ID.Name].ToString();

            DataFieldCollection vFilter = new DataFieldCollection();
            vFilter.Add(ValidatorDisplaysDTTd._VDM_CODE, pVDM_CODE);
            OperationResult vDetails = ValidatorDisplaysDTDo.List(pConnInfo, vFilter);
            // A failed text query returns its own result, so the master fields already read are
            // dropped.
            if (!vDetails.IsValid) return vDetails;
            DataTable vTexts = vDetails.ReturnObject as DataTable;
            if (vTexts != null)
            {
                foreach (DataRow vText in vTexts.Rows)
                {
                    ValidatorDisplayDtJSON vDt = new ValidatorDisplayDtJSON();
                    vDt.FontId = vText[ValidatorDisplaysDTTd._VFT_ID.Name].ToString();
                    vDt.FontSize = vText[ValidatorDisplaysDTTd._VDD_FONTSIZE.Name].ToString();
                    vDt.Color = vText[ValidatorDisplaysDTTd._VDD_COLOR.Name].ToString();
                    vDt.Text = vText[ValidatorDisplaysDTTd._VDD_TEXT.Name].ToString();
                    // MarginLeft is filled from VDD_COLUMN, not from a margin column.
                    vDt.MarginLeft = vText[ValidatorDisplaysDTTd._VDD_COLUMN.Name].ToString();
                    vDt.MarginTop = vText[ValidatorDisplaysDTTd._VDD_MARGINTOP.Name].ToString();
                    vDt.MarginBotton = vText[ValidatorDisplaysDTTd._VDD_MARGINBOTTOM.Name].ToString();
                    // The key is the count before adding, so the rows get "0", "1", "2"… in the
                    // order the text query returns them.
                    vJson.Details.Add(vJson.Details.Count.ToString(), vDt);
                }
            }
            vResult.ReturnObject = vJson;
            return vResult;
        }

        /// <summary>
        /// Updates the display when VDM_CODE is given (inserts it otherwise), then replaces its texts by
        /// pDetails, in one transaction. ReturnObject is the display's code.
        /// </summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pMaster, List<DataFieldCollection> pDetails)
        {
            // A VDM_CODE that is present but 0 or less still counts as an insert; for example
            // VDM_CODE 0 inserts a new display.
            bool vUpdate = pMaster.ContainsKey(ValidatorDisplaysMTTd._VDM_CODE) && pMaster[ValidatorDisplaysMTTd._VDM_CODE].DBToDecimal() > 0;
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vResult = vUpdate ? ValidatorDisplaysMTDo.Update(t, pMaster) : ValidatorDisplaysMTDo.Insert(pMaster, t);
                if (!vResult.IsValid) return vResult;
                // On insert, the new code is taken from the insert's ReturnObject; on update it is
                // the code that was posted.
                decimal vCode = vUpdate ? pMaster[ValidatorDisplaysMTTd._VDM_CODE].DBToDecimal() : vResult.ReturnObject.DBToDecimal();
                vResult.ReturnObject = vCode;
                // Texts are replaced as a whole rather than matched one by one, so a text left out
                // of pDetails is gone after the save.
                vResult.ChildOperationResults.Add(ValidatorDisplaysDTDo.Delete(t, vCode));
                foreach (DataFieldCollection vDetail in pDetails)
                {
                    // IsValid is read after each child result is added, so the loop stops
                    // inserting after the first failure.
                    if (!vResult.IsValid) break;
                    // Writes the code into the caller's own collections, so each entry of pDetails
                    // also holds VDM_CODE after the call.
                    vDetail[ValidatorDisplaysDTTd._VDM_CODE] = vCode;
                    vResult.ChildOperationResults.Add(ValidatorDisplaysDTDo.Insert(vDetail, t));
                }
                return vResult;
            }, vUpdate ? "UPDATE_SUCCESSFULLY" : "INSERT_SUCCESSFULLY");
        }
    }
}
