/*
 * Maps one row of REMOTEPRINTERCARDS_BATCHXPRV, which joins an RPCB_ID with a PRV_ID under the key
 * RPCBPRV_ID. The constructor, Build or the setters supply the two link values. Add then fetches
 * the next key through Max.NextValue, writes it back to the object and inserts the row. The
 * parameterless Add creates its own database object, while the overload runs on a transaction the
 * caller owns. Both rethrow failures as an exception with the message "Erro ao atualizar" and the
 * cause as the inner exception.
 */
using System;

using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Globalization;

using CYREVIA.Framework.Math;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Descrição para RemotePrinterCardsBatchXPRV
	/// </summary>
	[Serializable]
	[ClassDetails("Descrição para RemotePrinterCardsBatchXPRV ")]
	public sealed class RemotePrinterCardsBatchXPRV : CYREVIA.Mercury.Library.Base.Object
	{
		#region "Private Members"
		private decimal _RPCBPRV_ID;
		private decimal _RPCB_ID;
		private decimal _PRV_ID;

		#endregion  

		#region Constructor

		public RemotePrinterCardsBatchXPRV()
		{

		}

		public RemotePrinterCardsBatchXPRV(decimal pRPCBPRV_ID, decimal pRPCB_ID, decimal pPRV_ID)
		{
			this.Build(pRPCBPRV_ID, pRPCB_ID, pPRV_ID); 
		}

		/// <summary>
		/// Sets the fields without going through the properties. The RPCBPRV_ID given here is
		/// overwritten by a later Add.
		/// </summary>
		public void Build (decimal pRPCBPRV_ID, decimal pRPCB_ID, decimal pPRV_ID)
		{
			_RPCBPRV_ID = pRPCBPRV_ID;
			_RPCB_ID = pRPCB_ID;
			_PRV_ID = pPRV_ID;
		}

		#endregion 

		#region Commands

		public void Add()
		{
			try 
			{
				InsertCommand cmdInsert = new InsertCommand("REMOTEPRINTERCARDS_BATCHXPRV");
				
				// The key is assigned to the object before it is added to the insert. Once Add
				// succeeds, RPCBPRV_ID carries the stored row's key.
				this.RPCBPRV_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("REMOTEPRINTERCARDS_BATCHXPRV", "RPCBPRV_ID");
				cmdInsert.Fields.Add("RPCBPRV_ID", this.RPCBPRV_ID);
				cmdInsert.Fields.Add("RPCB_ID", this.RPCB_ID);
				cmdInsert.Fields.Add("PRV_ID", this.PRV_ID);
				
				cmdInsert.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			}
			catch (System.Exception ex)
			{
                throw new System.Exception("Erro ao atualizar", ex);
			}
		}
		

		public void Add(CYREVIA.Framework.DataBase.Transaction pTran)
		{
			try 
			{
				InsertCommand cmdInsert = new InsertCommand("REMOTEPRINTERCARDS_BATCHXPRV");
				
				// Passing pTran to both the key lookup and Execute keeps them in the caller's
				// transaction, so a rollback discards the row as well.
				this.RPCBPRV_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("REMOTEPRINTERCARDS_BATCHXPRV", "RPCBPRV_ID", pTran);
				cmdInsert.Fields.Add("RPCBPRV_ID", this.RPCBPRV_ID);
				cmdInsert.Fields.Add("RPCB_ID", this.RPCB_ID);
				cmdInsert.Fields.Add("PRV_ID", this.PRV_ID);
				
				cmdInsert.Execute(pTran);
			}
			catch (System.Exception ex)
			{
                throw new System.Exception("Erro ao atualizar", ex);
			}
		}

		#endregion

		#region "Properties"

		/// <summary>
		/// Add overwrites this value with the generated key, so callers need not set it before
		/// inserting.
		/// </summary>
		[PrimaryKey, ReadOnly, PropertyDetails("RPCBPRV_ID", VarType.Decimal, -1), Hidden(false, false, true)]
		public decimal RPCBPRV_ID
		{
			set
			{                  
				_RPCBPRV_ID = value; 
			}
			get 
			{
				return _RPCBPRV_ID;
			}
		}
		

		[PropertyDetails("RPCB_ID", VarType.Decimal, -1)]
		public decimal RPCB_ID
		{
			set
			{                  
				_RPCB_ID = value; 
			}
			get 
			{
				return _RPCB_ID;
			}
		}
		

		[PropertyDetails("PRV_ID", VarType.Decimal, -1)]
		public decimal PRV_ID
		{
			set
			{                  
				_PRV_ID = value; 
			}
			get 
			{
				return _PRV_ID;
			}
		}
		


		#endregion 
	}
}
