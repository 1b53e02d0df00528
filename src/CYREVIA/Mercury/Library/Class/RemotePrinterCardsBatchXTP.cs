/*
 * Maps one row of REMOTEPRINTERCARDS_BATCHXTP, pairing an RPCB_ID with a TP_ID under its own key
 * RPCBTP_ID. Link values come from the constructor, Build or the properties. Add asks
 * Max.NextValue for the next key, keeps it on the object and inserts the three columns. One Add
 * overload opens its own database object; the other works within a caller-supplied transaction.
 * Errors surface as an exception with the message "Erro ao atualizar" that wraps the original.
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
	/// Descrição para RemotePrinterCardsBatchXTP
	/// </summary>
	[Serializable]
	[ClassDetails("Descrição para RemotePrinterCardsBatchXTP ")]
	public sealed class RemotePrinterCardsBatchXTP : Base.Object
	{
		#region "Private Members"
		private decimal _RPCBTP_ID;
		private decimal _RPCB_ID;
		private decimal _TP_ID;

		#endregion  

		#region Constructor

		public RemotePrinterCardsBatchXTP()
		{

		}

		public RemotePrinterCardsBatchXTP(decimal pRPCBTP_ID, decimal pRPCB_ID, decimal pTP_ID)
		{
			this.Build(pRPCBTP_ID, pRPCB_ID, pTP_ID); 
		}

		/// <summary>
		/// Assigns the fields directly. The key given here does not survive Add, which generates a
		/// new one.
		/// </summary>
		public void Build (decimal pRPCBTP_ID, decimal pRPCB_ID, decimal pTP_ID)
		{
			_RPCBTP_ID = pRPCBTP_ID;
			_RPCB_ID = pRPCB_ID;
			_TP_ID = pTP_ID;
		}

		#endregion 

		#region Commands

		public void Add()
		{
			try 
			{
				InsertCommand cmdInsert = new InsertCommand("REMOTEPRINTERCARDS_BATCHXTP");
				
				// The generated key is saved on the object first, so RPCBTP_ID reflects the
				// inserted row once Add completes.
				this.RPCBTP_ID = DataBase.Max.NextValue("REMOTEPRINTERCARDS_BATCHXTP", "RPCBTP_ID");
				cmdInsert.Fields.Add("RPCBTP_ID", this.RPCBTP_ID);
				cmdInsert.Fields.Add("RPCB_ID", this.RPCB_ID);
				cmdInsert.Fields.Add("TP_ID", this.TP_ID);
				
				cmdInsert.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (System.Exception ex)
			{
                throw new System.Exception("Erro ao atualizar", ex);
			}
		}
		

		public void Add(Transaction pTran)
		{
			try 
			{
				InsertCommand cmdInsert = new InsertCommand("REMOTEPRINTERCARDS_BATCHXTP");
				
				// The key lookup and the insert share pTran, so the caller decides whether both
				// are committed or rolled back.
				this.RPCBTP_ID = DataBase.Max.NextValue("REMOTEPRINTERCARDS_BATCHXTP", "RPCBTP_ID", pTran);
				cmdInsert.Fields.Add("RPCBTP_ID", this.RPCBTP_ID);
				cmdInsert.Fields.Add("RPCB_ID", this.RPCB_ID);
				cmdInsert.Fields.Add("TP_ID", this.TP_ID);
				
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
		/// Add replaces this key with the generated value before inserting.
		/// </summary>
		[PrimaryKey, ReadOnly, PropertyDetails("RPCBTP_ID", VarType.Decimal, -1), Hidden(false, false, true)]
		public decimal RPCBTP_ID
		{
			set
			{                  
				_RPCBTP_ID = value; 
			}
			get 
			{
				return _RPCBTP_ID;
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
		

		[PropertyDetails("TP_ID", VarType.Decimal, -1)]
		public decimal TP_ID
		{
			set
			{                  
				_TP_ID = value; 
			}
			get 
			{
				return _TP_ID;
			}
		}
		


		#endregion 
	}
}
