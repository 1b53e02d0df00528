/*
 * Looks up a card-image id for a user inside the caller's transaction, falling back to 1 when the
 * lookup yields nothing. The value, or any exception, is reported through an OperationResult.
 */
using CYREVIA.Framework.DataBase;
namespace CYREVIA.Mercury.DataObjects
{
	#region Class CardImageBr


	/// <summary>Business Rules for CardImageBr.</summary>
	public static class CardImageBr
	{
		public static OperationResult ReturnCiIdByUsrId(Transaction pTransaction, decimal pUsrId)
		{
			OperationResult oResult = new OperationResult();
			try
			{
				SelectCommand lSelectCommand = new SelectCommand(QueryDictionaries.CardImageQd.qNextCiIdByUsrId);
				lSelectCommand.Fields.Add(TableDefinitions.CardImageTd._USR_ID.Name, pUsrId, ItemType.Decimal);
				System.Data.DataTable lDtCreadImage = lSelectCommand.ReturnData(pTransaction);
				// A null table or a DBNull id gives 1. An empty table makes Rows[0] throw, and the
				// catch records that as the operation's exception instead of a value.
				if (lDtCreadImage == null || 
                    lDtCreadImage.Rows[0][TableDefinitions.CardImageTd._CI_ID.Name] == System.DBNull.Value)
					oResult.ReturnObject = 1;
				else
					oResult.ReturnObject = System.Convert.ToDecimal(lDtCreadImage.Rows[0][TableDefinitions.CardImageTd._CI_ID.Name].ToString());
			}
			catch(System.Exception err)
			{
				oResult.OperationException = new SerializableException(err);
			}
			return oResult;
		}
	}
	#endregion 
}
