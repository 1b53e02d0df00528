/*
 * Maps one row of REMOTEPRINTERCARDS_BATCHXLA, which links an RPCB_ID to an LA_ID under its own
 * key RPCBLA_ID. Callers set the link values through the constructor, Build or the properties,
 * then call Add. Add takes the next key from Max.NextValue, stores it on the object and inserts
 * all three columns. One overload runs on a database created for that call; the other runs inside
 * the caller's transaction. Any failure is rethrown with the message "Erro ao atualizar" and the
 * original kept as the inner exception.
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
	/// Descrição para RemotePrinterCardsBatchXLA
	/// </summary>
	[Serializable]
	[ClassDetails("Descrição para RemotePrinterCardsBatchXLA ")]
	public sealed class RemotePrinterCardsBatchXLA : Base.Object
	{
		#region "Private Members"
		private decimal _RPCBLA_ID;
		private decimal _RPCB_ID;
		private decimal _LA_ID;

		#endregion  

		#region Constructor

		public RemotePrinterCardsBatchXLA()
		{

		}

		public RemotePrinterCardsBatchXLA(decimal pRPCBLA_ID, decimal pRPCB_ID, decimal pLA_ID)
		{
			this.Build(pRPCBLA_ID, pRPCB_ID, pLA_ID); 
		}

		/// <summary>
		/// Writes the backing fields directly. Any key passed here is replaced when Add runs.
		/// </summary>
		public void Build (decimal pRPCBLA_ID, decimal pRPCB_ID, decimal pLA_ID)
		{
			_RPCBLA_ID = pRPCBLA_ID;
			_RPCB_ID = pRPCB_ID;
			_LA_ID = pLA_ID;
		}

		#endregion 

		#region Commands

		public void Add()
		{
			try 
			{
				InsertCommand cmdInsert = new InsertCommand("REMOTEPRINTERCARDS_BATCHXLA");
				
				// The key is computed at insert time and stored on the object before the insert.
				// After Add returns, RPCBLA_ID holds the new row's key even if the object was
				// built with another value.
				this.RPCBLA_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("REMOTEPRINTERCARDS_BATCHXLA", "RPCBLA_ID");
				cmdInsert.Fields.Add("RPCBLA_ID", this.RPCBLA_ID);
				cmdInsert.Fields.Add("RPCB_ID", this.RPCB_ID);
				cmdInsert.Fields.Add("LA_ID", this.LA_ID);
				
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
				InsertCommand cmdInsert = new InsertCommand("REMOTEPRINTERCARDS_BATCHXLA");
				
				// The key lookup and the insert both use pTran, so they commit or roll back
				// together with the caller's other work.
				this.RPCBLA_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("REMOTEPRINTERCARDS_BATCHXLA", "RPCBLA_ID", pTran);
				cmdInsert.Fields.Add("RPCBLA_ID", this.RPCBLA_ID);
				cmdInsert.Fields.Add("RPCB_ID", this.RPCB_ID);
				cmdInsert.Fields.Add("LA_ID", this.LA_ID);
				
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
		/// Add fills this key, so a value set by callers is not what gets inserted.
		/// </summary>
		[PrimaryKey, ReadOnly, PropertyDetails("RPCBLA_ID", VarType.Decimal, -1), Hidden(false, false, true)]
		public decimal RPCBLA_ID
		{
			set
			{                  
				_RPCBLA_ID = value; 
			}
			get 
			{
				return _RPCBLA_ID;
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
		

		[PropertyDetails("LA_ID", VarType.Decimal, -1)]
		public decimal LA_ID
		{
			set
			{                  
				_LA_ID = value; 
			}
			get 
			{
				return _LA_ID;
			}
		}
		


		#endregion 
	}
}
