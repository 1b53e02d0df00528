/*
 * Validates and saves device supplier records in a database transaction through DeviceSupplierDo,
 * and reads them back without one. Save checks required fields first and opens a transaction only
 * when they pass. It then commits or rolls back according to the result. List passes filters
 * straight to the data object, and GetRow narrows that list to one code and keeps the first
 * matching row.
 */
using System;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
	public static class DeviceSupplier
	{
		#region Private

		/// <summary>
		/// All five checks run unconditionally, with no conversion check before them, so every
		/// missing field is recorded in pResult in one pass.
		/// </summary>
		private static void ValidateSave(DataFieldCollection pValues, OperationResult pResult)
		{
			// Verifica campos obrigatórios
			GenericDataObject.ValidateRequired(TableDefinitions.DeviceSupplierTd._DSU_CODE, pValues, pResult);
			GenericDataObject.ValidateRequired(TableDefinitions.DeviceSupplierTd._DSU_NAME, pValues, pResult);
			GenericDataObject.ValidateRequired(TableDefinitions.DeviceSupplierTd._DSU_STATUS, pValues, pResult);
			GenericDataObject.ValidateRequired(TableDefinitions.DeviceSupplierTd._DSU_REGDATE, pValues, pResult);
			GenericDataObject.ValidateRequired(TableDefinitions.DeviceSupplierTd._DSU_REGUSER, pValues, pResult);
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
					// Opened only after validation passes, so invalid input never reaches the
					// database.
					vDiTrans = new Transaction(Instance.CreateDatabase(pConnInfo));
					vResult.ChildOperationResults.Add(DeviceSupplierDo.Save(pValues, vDiTrans));
					if (vResult.IsValid)
					{
						vDiTrans.Commit();
						vResult.AddOperationMessage("SAVE_SUCCESSFULLY");
					}
					else vDiTrans.Rollback();
				}
			}
			catch (Exception ex)
			{
				// vDiTrans is still null when the exception came from validation, so rollback is
				// attempted only on a transaction that was actually opened.
				if (vDiTrans != null) vDiTrans.Rollback();
				vResult.OperationException = new SerializableException(ex);
			}
			return vResult;
		}

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
		{
			return DeviceSupplierDo.List(pConnInfo, pFilterValues);
        }
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return DeviceSupplierDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
        }

        public static OperationResult GetRow(ConnectionInfo pConnInfo, decimal pDSU_CODE)
		{
			OperationResult vResult = new OperationResult();
			DataRow vDrResult = null;

			try
			{
				DataFieldCollection vDiList = new DataFieldCollection();
				vDiList.Add(TableDefinitions.DeviceSupplierTd._DSU_CODE, pDSU_CODE);

				vResult = DeviceSupplierDo.List(pConnInfo, vDiList);
				if (vResult.IsValid)
				{
					DataTable vDtResult = (DataTable)vResult.ReturnObject;
					if (vDtResult.Rows.Count > 0) vDrResult = vDtResult.Rows[0];
				}
			}
			catch (Exception ex)
			{
				vResult.OperationException = new SerializableException(ex);
			}

			// Set whatever happened, so callers get a DataRow or null, never the DataTable that
			// List returned.
			vResult.ReturnObject = vDrResult;
			return vResult;
		}
		#endregion
	}
}
