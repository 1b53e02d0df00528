/*
 * Validates and saves one firmware version record, and reads records through
 * DeviceFirmwareVersionDo. Save runs ValidateSave first and opens a transaction only if validation
 * passed. The data layer's result is added as a child, so a failure there turns the whole result
 * invalid and leads to a rollback. Save and GetRow catch exceptions and store them in
 * OperationException instead of throwing. GetRow reuses the unpaged List with a DFV_ID filter and
 * returns the first row or null.
 */
using System;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Static facade over DeviceFirmwareVersionDo.
    /// </summary>
    [Serializable]
	public static class DeviceFirmwareVersion
	{
		#region Private

		/// <summary>
		/// Checks run in stages, and each stage runs only if the earlier ones left the result
		/// valid, so a bad value isn't reported again as missing or out of range.
		/// </summary>
		private static void ValidateSave(DataFieldCollection pValues, OperationResult pResult)
		{

			// Verifica a conversão dos campos
			GenericDataObject.ValidateConversion(pValues, pResult);

			// A firmware version requires a device type, a supplier, a start date, a status and
			// registration data.
			if (pResult.IsValid)
			{
				// Verifica campos obrigatórios
				GenericDataObject.ValidateRequired(TableDefinitions.DeviceFirmwareVersionTd._DVT_ID, pValues, pResult);
				GenericDataObject.ValidateRequired(TableDefinitions.DeviceFirmwareVersionTd._DSU_CODE, pValues, pResult);
                // The version field itself is also required, and the range check below relies on
                // it being present.
                GenericDataObject.ValidateRequired(TableDefinitions.DeviceFirmwareVersionTd._DFV_VERSION, pValues, pResult);
				GenericDataObject.ValidateRequired(TableDefinitions.DeviceFirmwareVersionTd._DFV_DATESTART, pValues, pResult);
				GenericDataObject.ValidateRequired(TableDefinitions.DeviceFirmwareVersionTd._DFV_STATUS, pValues, pResult);
				GenericDataObject.ValidateRequired(TableDefinitions.DeviceFirmwareVersionTd._DFV_REGDATE, pValues, pResult);
				GenericDataObject.ValidateRequired(TableDefinitions.DeviceFirmwareVersionTd._DFV_REGUSER, pValues, pResult);

			}

			if (pResult.IsValid)
			{
				// Verifica o valor destes campos
				decimal vFirmVersion = Extensions.DBToDecimal(pValues[TableDefinitions.DeviceFirmwareVersionTd._DFV_VERSION]);
                // The version must be a number greater than 0, so 0 and negative values are
                // rejected.
                if (vFirmVersion <= 0) pResult.InvalidField(TableDefinitions.DeviceFirmwareVersionTd._DFV_VERSION.Name, "Invalid", 0);
			}
        }

		#endregion

		#region Public

		public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues)
		{
			Transaction vDiTrans = null;
			OperationResult vResult = new OperationResult();

			try
			{
				ValidateSave(pValues, vResult);
				if (vResult.IsValid)
				{
					// The connection and transaction are created only after validation succeeds,
					// so invalid input never opens one.
					vDiTrans = new Transaction(Instance.CreateDatabase(pConnInfo));
					vResult.ChildOperationResults.Add(DeviceFirmwareVersionDo.Save(pValues, vDiTrans));
					if (vResult.IsValid)
					{
						vDiTrans.Commit();
						// The message depends on whether DFV_ID was sent: present means update,
						// absent means insert.
						if (pValues.ContainsKey(TableDefinitions.DeviceFirmwareVersionTd._DFV_ID)) vResult.AddOperationMessage("UPDATE_SUCCESSFULLY");
						else vResult.AddOperationMessage("INSERT_SUCCESSFULLY");
					}
					else vDiTrans.Rollback();
				}
			}
			catch (Exception ex)
			{
				// vDiTrans is still null if the exception came from validation or from creating
				// the transaction, and then there is nothing to roll back.
				if (vDiTrans != null) vDiTrans.Rollback();
				vResult.OperationException = new SerializableException(ex);
			}
			return vResult;
		}

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
		{
			return DeviceFirmwareVersionDo.List(pConnInfo, pFilterValues);
        }
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return DeviceFirmwareVersionDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
        }
        public static OperationResult GetRow(ConnectionInfo pConnInfo, decimal pDFV_ID)
		{
			OperationResult vResult = new OperationResult();
			DataRow vDrResult = null;

			try
			{
				DataFieldCollection vDiList = new DataFieldCollection();
				vDiList.Add(TableDefinitions.DeviceFirmwareVersionTd._DFV_ID, pDFV_ID);

				// The result from List replaces the fresh one, so its validity and messages reach
				// the caller.
				vResult = DeviceFirmwareVersionDo.List(pConnInfo, vDiList);
				if (vResult.IsValid)
				{
					DataTable vDtResult = (DataTable)vResult.ReturnObject;
					// An id with no match leaves vDrResult null, and no error is added here.
					if (vDtResult.Rows.Count > 0) vDrResult = vDtResult.Rows[0];
				}
			}
			catch (Exception ex)
			{
				vResult.OperationException = new SerializableException(ex);
			}

			// This is set outside the try, so even after an exception the caller gets a DataRow or
			// null rather than the DataTable.
			vResult.ReturnObject = vDrResult;
			return vResult;
		}
		#endregion
	}
}
