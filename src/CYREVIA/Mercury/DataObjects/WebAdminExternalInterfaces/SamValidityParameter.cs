/*
 * Validates and saves SamValidityParameter records through SamValidityParameterDo in a
 * transaction, and reads them back as lists or as a single row by id. Save runs a three-stage
 * validation that ends with a numeric rule linking the validity and warning day counts. It opens
 * the transaction only if every stage passes. It then reports an insert or an update according to
 * whether _SVP_ID was supplied.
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
	public static class SamValidityParameter
	{
		#region Private

		/// <summary>
		/// Each stage runs only while pResult is still valid, so the numeric rule is evaluated only
		/// after the conversion and required checks have passed.
		/// </summary>
		private static void ValidateSave(DataFieldCollection pValues, OperationResult pResult)
		{

			// Verifica a conversão dos campos
			GenericDataObject.ValidateConversion(pValues, pResult);

			if (pResult.IsValid)
			{
				// Verifica campos obrigatórios
				GenericDataObject.ValidateRequired(TableDefinitions.SamValidityParameterTd._SVP_STARTDATE, pValues, pResult);
				GenericDataObject.ValidateRequired(TableDefinitions.SamValidityParameterTd._SVP_QTYDAYSVALIDITY, pValues, pResult);
				GenericDataObject.ValidateRequired(TableDefinitions.SamValidityParameterTd._SVP_QTYDAYSWARNING, pValues, pResult);
				GenericDataObject.ValidateRequired(TableDefinitions.SamValidityParameterTd._SVP_STATUS, pValues, pResult);
				GenericDataObject.ValidateRequired(TableDefinitions.SamValidityParameterTd._SVP_REGDATE, pValues, pResult);
				GenericDataObject.ValidateRequired(TableDefinitions.SamValidityParameterTd._SVP_REGUSER, pValues, pResult);

			}

			if (pResult.IsValid)
			{
				// Verifica o valor destes campos
				decimal vQtyDaysValidity = Extensions.DBToDecimal(pValues[TableDefinitions.SamValidityParameterTd._SVP_QTYDAYSVALIDITY]);
				decimal vQtyDaysWarning = Extensions.DBToDecimal(pValues[TableDefinitions.SamValidityParameterTd._SVP_QTYDAYSWARNING]);
				// Both counts must be positive, and the warning count must be strictly smaller
				// than the validity count. For example, validity 30 with warning 7 passes, and
				// validity 30 with warning 30 flags the warning field. Validity 0 with warning 0
				// flags validity once and warning twice, so one field can be reported more than
				// once.
				if (vQtyDaysValidity <= 0) pResult.InvalidField(TableDefinitions.SamValidityParameterTd._SVP_QTYDAYSVALIDITY.Name, "Invalid", 0);
				if (vQtyDaysWarning <= 0) pResult.InvalidField(TableDefinitions.SamValidityParameterTd._SVP_QTYDAYSWARNING.Name, "Invalid", 0);
				if (vQtyDaysWarning >= vQtyDaysValidity) pResult.InvalidField(TableDefinitions.SamValidityParameterTd._SVP_QTYDAYSWARNING.Name, "Invalid", 0);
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
					vDiTrans = new Transaction(Instance.CreateDatabase(pConnInfo));
					// Attached as a child before IsValid decides between commit and rollback.
					vResult.ChildOperationResults.Add(SamValidityParameterDo.Save(pValues, vDiTrans));
					if (vResult.IsValid)
					{
						vDiTrans.Commit();
						// If _SVP_ID is a key in pValues, the message is UPDATE_SUCCESSFULLY;
						// otherwise it is INSERT_SUCCESSFULLY.
						if (pValues.ContainsKey(TableDefinitions.SamValidityParameterTd._SVP_ID)) vResult.AddOperationMessage("UPDATE_SUCCESSFULLY");
						else vResult.AddOperationMessage("INSERT_SUCCESSFULLY");
					}
					else vDiTrans.Rollback();
				}
			}
			catch (Exception ex)
			{
				// Null when the exception came from validation, so rollback only touches a
				// transaction that was opened.
				if (vDiTrans != null) vDiTrans.Rollback();
				vResult.OperationException = new SerializableException(ex);
			}

			return vResult;
		}

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
		{
			return SamValidityParameterDo.List(pConnInfo, pFilterValues);
        }
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return SamValidityParameterDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
        }
        public static OperationResult GetRow(ConnectionInfo pConnInfo, decimal pSVP_ID)
		{
			OperationResult vResult = new OperationResult();
			DataRow vDrResult = null;

			try
			{
				DataFieldCollection vDiList = new DataFieldCollection();
				vDiList.Add(TableDefinitions.SamValidityParameterTd._SVP_ID, pSVP_ID);

				vResult = SamValidityParameterDo.List(pConnInfo, vDiList);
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

			// Replaced by the first matching row or by null, including when the list failed;
			// IsValid tells the two cases apart.
			vResult.ReturnObject = vDrResult;
			return vResult;
		}
		#endregion
	}
}
