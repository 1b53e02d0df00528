/*
 * Saves SamXTransportProviders changes through SamXTransportProvidersDo in a single transaction,
 * with no validation of its own, and lists records with or without paging.
 */
using System;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
	public static class SamXTransportProviders
	{
		#region Public

		public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues)
		{
			Transaction vDiTrans = null;
			OperationResult vResult = new OperationResult();

			try
			{
				// Opens the transaction at once, since there is no validation step. The data
				// object's result is attached as a child before IsValid decides between commit and
				// rollback.
				vDiTrans = new Transaction(Instance.CreateDatabase(pConnInfo));
				vResult.ChildOperationResults.Add(SamXTransportProvidersDo.Save(pValues, vDiTrans));
				if (vResult.IsValid)
				{
					vDiTrans.Commit();
					// Either a move list or a remove list in the input makes the message
					// UPDATE_SUCCESSFULLY; with neither, it is INSERT_SUCCESSFULLY.
					if (pValues.ContainsKey(TableDefinitions.SamXTransportProvidersTd._FL_MOVELIST) || pValues.ContainsKey(TableDefinitions.SamXTransportProvidersTd._FL_REMOVELIST)) vResult.AddOperationMessage("UPDATE_SUCCESSFULLY");
					else vResult.AddOperationMessage("INSERT_SUCCESSFULLY");
				}
				else vDiTrans.Rollback();
			}
			catch (Exception ex)
			{
				if (vDiTrans != null) vDiTrans.Rollback();
				vResult.OperationException = new SerializableException(ex);
			}

			return vResult;
		}

		#endregion

		public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
		{
			return SamXTransportProvidersDo.List(pConnInfo, pFilterValues);
		}
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return SamXTransportProvidersDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
        }
    }

}
