/*
 * Provides static and instance database lookups for cards, each keyed by issuer, design and serial
 * number. CardHistory runs two queries: it lists a card's user assignments, then copies one
 * provider description onto every returned row. CardCode formats the three key fields into a
 * printable code that ends with a computed check value. GetExpiredApplications and GetCardData
 * bind the same three keys as named parameters. They wrap the result, or any caught exception, in
 * an OperationResult instead of throwing.
 */
namespace CYREVIA.Mercury.Library.Class
{
	using System;
	using System.Data;

	using CYREVIA.Framework.DataBase;
	using CYREVIA.Framework.Math;

	using CYREVIA.Mercury.DataObjects;

	using Library.Base;
	using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
	using Module11 = CYREVIA.Mercury.DataObjects.Module11;

	public partial class Card : Base.Object
	{
		#region Methods
		/// <summary>
		/// Retrieves the card historic.
		/// </summary>
		/// <param name="Filter"></param>
		/// <param name="documento"></param>
		/// <returns></returns>
		public static DataTable CardHistory(string Filter, string documento)
		{
			// Filter is placed after "where 1=1", so it must begin with a connector such as "and",
			// or be empty. documento is placed straight after the join condition.
			string _query = string.Format("select cu.iss_id,cu.cd_id,cu.crd_snr,cu.usr_id,cu.ci_id,cu.crdusr_prnstatus,cu.crdusr_dateprint,cu.crdusr_receiverdate,usr_name,cu.crdusr_status from cardsxusers cu join users u \r\n" +
			"on u.usr_id = cu.usr_id {1}\r\n" +
			"where 1=1 {0}", Filter, documento);
			DataTable dt =new DataTable();
            DataTable dt2 = new DataTable();
            SelectCommand sc = new SelectCommand(_query);
			dt = sc.ReturnData(Library.DataBase.Instance.CreateDatabase());                      
            // The column is added even when no rows come back, so callers can always expect
            // PRV_DESC to exist.
            dt.Columns.Add("PRV_DESC");
            if (dt.Rows.Count > 0)
            {


                // Only the first row's USR_ID is used. Both branches fetch the provider of that
                // user's lowest ri_id: Oracle through a ROWNUM subquery, other databases through
                // TOP 1.
                if (Library.DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
                {
                   
                        _query = string.Format("select PRV_desc from (select PRV_desc from rechargeinfo ri join providers prv on prv.prv_id = ri.prv_id WHERE ri.USR_ID = >>USR_ID order by ri_id asc) WHERE Rownum = 1");
                    sc = new SelectCommand(_query);
                    sc.Fields.Add("USR_ID", dt.Rows[0]["USR_ID"]);
                    dt2 = sc.ReturnData(Library.DataBase.Instance.CreateDatabase());
                }
                else
                {
                    _query = string.Format("select top 1 PRV_desc from rechargeinfo ri join providers prv on prv.prv_id = ri.prv_id WHERE ri.USR_ID = >>USR_ID order by ri_id asc");
                    sc = new SelectCommand(_query);
                    sc.Fields.Add("USR_ID", dt.Rows[0]["USR_ID"]);
                    dt2 = sc.ReturnData(Library.DataBase.Instance.CreateDatabase());
                }

                // The single provider description is written to every row, including rows that
                // belong to other users. If the user has no recharge info, PRV_DESC stays empty.
                if (dt2.Rows.Count != 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        dt.Rows[i]["PRV_DESC"] = dt2.Rows[0]["PRV_DESC"];
                    }
                }
            }



            return dt;
		}

		public static OperationResult CardCode(DataFieldCollection lFieldCard)
		{
			OperationResult operationResult = new OperationResult();
			// For example, ISS_ID 1, CD_ID 2 and CRD_SNR 345 give "01.02.00000345-" followed by
			// the result of Module11.Execute on "9470102" plus "00000345".
			string lResult = string.Format(
				"{0:00}.{1:00}.{2:00000000}-{3}",
				lFieldCard[TableDefinitions.CardTd._ISS_ID],
				lFieldCard[TableDefinitions.CardTd._CD_ID],
				lFieldCard[TableDefinitions.CardTd._CRD_SNR],
				Module11.Execute(string.Format("947{0:00}{1:00}{2:00000000}",
				lFieldCard[TableDefinitions.CardTd._ISS_ID],
				lFieldCard[TableDefinitions.CardTd._CD_ID],
				lFieldCard[TableDefinitions.CardTd._CRD_SNR])));

			operationResult.ReturnObject = lResult;
			return operationResult;
		}

		/// <summary>
		/// These static fields are shared by every Card instance in the process. TPS_ID starts at
		/// -1 and gTran starts as null.
		/// </summary>
		public static bool isSecondCard = false;
		public enum SelectType
		{
			CardInfo,
			CardInfo_UserName
		}
		public static decimal TPS_ID = -1;
		public static Transaction gTran = null;

		/// <summary>
		/// Checks for expired applications
		/// </summary>
		/// <param name="pISS_ID"></param>
		/// <param name="pCD_ID"></param>
		/// <param name="pCRD_SNR"></param>
		/// <returns></returns>
		public OperationResult GetExpiredApplications(decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR)
		{
			OperationResult lOperationResult = new OperationResult();

			// The query opens its own database connection rather than joining a caller's
			// transaction. On failure, ReturnObject stays unset and only OperationException is
			// filled.
			try
			{
				SelectCommand lSelectCommand = new SelectCommand(QUERY_GetExpiredApplications);
				lSelectCommand.Fields.Add(TableDefinitions.CardTd._ISS_ID.Name, pISS_ID);
				lSelectCommand.Fields.Add(TableDefinitions.CardTd._CD_ID.Name, pCD_ID);
				lSelectCommand.Fields.Add(TableDefinitions.CardTd._CRD_SNR.Name, pCRD_SNR);

				lOperationResult.ReturnObject = lSelectCommand.ReturnData(Library.DataBase.Instance.CreateDatabase());
			}
			catch (Exception lException)
			{
				lOperationResult.OperationException = new SerializableException(lException);
			}
			return lOperationResult;
		}

		#region GetCardData

		/// <summary>
		///	Lê o produto que pode ser atendido de acordo com o cartão específico .
		/// </summary>
		public OperationResult GetCardData(Transaction pTransaction)
		{
			OperationResult lOperationResult = new OperationResult();

			try
			{
				// The keys come from this instance's design, issuer and CRD_SNR, so design and
				// issuer must already be set. The row is read inside the caller's transaction.
				SelectCommand lSelectCommand = new SelectCommand(gQueryCardDate);
				lSelectCommand.Fields.Add(TableDefinitions.CardTd._CD_ID.Name, design.CD_ID);
				lSelectCommand.Fields.Add(TableDefinitions.CardTd._ISS_ID.Name, issuer.ISS_ID);
				lSelectCommand.Fields.Add(TableDefinitions.CardTd._CRD_SNR.Name, CRD_SNR);

				lOperationResult.ReturnObject = lSelectCommand.ReturnDataRow(pTransaction);
			}
			catch (Exception lEx)
			{
				lOperationResult.OperationException = new SerializableException(lEx);
			}
			return lOperationResult;
		}

		#endregion GetCardData
		#endregion Methods
	}
}
