/*
 * Maps one row of TIMETABLEDEFAULTPERIODS, with its id, description and BINID, to an object. The
 * constructors load a row either by id or by BINID and hand it to ReflectRow; alternatively, Build
 * fills the object from values and mirrors them into Row. Add takes the next TTBDP_ID and inserts
 * all three columns, and Update writes description and BINID back keyed on the id.
 */
using System;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.DataBase;
using System.Web.Configuration;
using ItemType = CYREVIA.Framework.DataBase.ItemType;
namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>  
    /// Descrição: Define Timetabledefaultperiods . 
    /// </summary>
    /// <remarks>
	/// CYREVIA Framework Mercury Technical Layer
    /// </remarks>
	[
		Serializable(),
		ClassDetails("Descrição para Timetabledefaultperiods ")
	]
	public sealed class TimeTableDefaultPeriods : CYREVIA.Mercury.Library.Base.Object
	{
        #region Constantes
		private const string QUERYSELECTTIMETABLEDEFAULTPERIODS = "SELECT TTBDP_ID "+
				", TTBDP_DESC "+
				", TTBDP_BINID "+
				"FROM TIMETABLEDEFAULTPERIODS "+
				"WHERE TTBDP_ID = >>TTBDP_ID" ;

		/// <summary>
		/// Selects the same columns as the id query but matches on TTBDP_BINID; this class does not
		/// decide which row ReturnDataRow gives if several share a BINID.
		/// </summary>
		private const string QUERYSELECTTIMETABLEDEFAULTPERIODS1 = "SELECT TTBDP_ID "+
				", TTBDP_DESC "+
				", TTBDP_BINID "+
				"FROM TIMETABLEDEFAULTPERIODS "+
				"WHERE TTBDP_BINID = >>TTBDP_BINID" ;

		#endregion
		#region Propriedades do Campo

		/// <summary>
		/// Backing fields: TTBDP_ID is the key, and TTBDP_BINID is a second value the object can
		/// also be looked up by.
		/// </summary>
		private decimal _TTBDP_ID;
		private string _TTBDP_DESC;
		private decimal _TTBDP_BINID;

		#endregion
		#region Construtores
		/// <summary>  
		///   TimeTableDefaultPeriods    
		/// </summary>
		public TimeTableDefaultPeriods (decimal pTtbdp_id)
		{
			SelectCommand lselect = new SelectCommand(QUERYSELECTTIMETABLEDEFAULTPERIODS);
			lselect.Fields.Add("TTBDP_ID", pTtbdp_id, ItemType.Decimal);
			System.Data.DataRow ldr = lselect.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			ReflectRow(ldr);
		}

		/// <summary>
		/// pBybinvalue is never read; it only gives this overload a signature different from the id
		/// constructor, since both would otherwise take a single decimal.
		/// </summary>
		public TimeTableDefaultPeriods (decimal pTtbdp_binid, bool pBybinvalue)
		{
			SelectCommand lselect = new SelectCommand(QUERYSELECTTIMETABLEDEFAULTPERIODS1);
			lselect.Fields.Add("TTBDP_BINID", pTtbdp_binid, ItemType.Decimal);
			System.Data.DataRow ldr = lselect.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			ReflectRow(ldr);
		 }

        /// <summary>  
		///   TimeTableDefaultPeriods    
		/// </summary> 
        public TimeTableDefaultPeriods(decimal pTtbdp_id, string pTtbdp_desc, decimal pTtbdp_binid)
		{
            // Follows the same path as calling Build on an existing instance.
            Build(pTtbdp_id, pTtbdp_desc, pTtbdp_binid);
        }
		#endregion
		#region Métodos

		/// <summary>   
		///   Popula os dados do Objeto.
        /// </summary>
		public void Build( decimal pTtbdp_id, string pTtbdp_desc, decimal pTtbdp_binid)
		{
                  // Values are set in the column order of the select queries, and BuildRow gets
                  // them in that same order so Row matches.
                  TTBDP_ID = pTtbdp_id;
                  TTBDP_DESC = pTtbdp_desc;
                  TTBDP_BINID = pTtbdp_binid;
            BuildRow(Row, new object[] { pTtbdp_id, pTtbdp_desc, pTtbdp_binid});
		}

		/// <summary> 
        ///   Salva a entidade Timetabledefaultperiods.
		/// </summary> 
        public void Add()
        {
			try
			{
				// The id comes from Max.NextValue and stays on the object after Add, even when the
				// insert then fails.
				TTBDP_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("TIMETABLEDEFAULTPERIODS", "TTBDP_ID");

				InsertCommand lInsert = new InsertCommand("TIMETABLEDEFAULTPERIODS");
				lInsert.Fields.Add("TTBDP_ID", TTBDP_ID, ItemType.Decimal);
				lInsert.Fields.Add("TTBDP_DESC", TTBDP_DESC);
				lInsert.Fields.Add("TTBDP_BINID", TTBDP_BINID, ItemType.Decimal);

                lInsert.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			}
			catch (Exception e)
			{
				// This wraps the error in a plain Exception, while Update throws CYREVIAException,
				// so callers that catch only CYREVIAException will not catch failures from Add.
				throw new Exception("Erro ao atualizar", e);
			}
		}

		  /// <summary> 
        ///   Atualiza a entidade Timetabledefaultperiods.
		/// </summary> 
        public void Update()
        {
            try
            {
                UpdateCommand lUpdate = new UpdateCommand("TIMETABLEDEFAULTPERIODS");
                // TTBDP_ID serves only as the condition, so Update never changes the key; called
                // before Add or a load, it targets whatever id the object holds, which is the
                // type's default.
                lUpdate.Fields.Add("TTBDP_DESC", TTBDP_DESC);
                lUpdate.Fields.Add("TTBDP_BINID", TTBDP_BINID, ItemType.Decimal);
                 lUpdate.Condition = "WHERE TTBDP_ID = <<TTBDP_ID";
                lUpdate.Conditions.Add("TTBDP_ID", TTBDP_ID, ItemType.Decimal);

                lUpdate.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception e)
            {
                throw new CYREVIA.Framework.Exceptions.CYREVIAException("Erro ao atualizar", e);
            }
        }


		#endregion
		#region Campos 

		/// <summary>
		/// Marked ReadOnly and primary key; within this class only Add, Build and a load by the
		/// constructors set it.
		/// </summary>
		[
		ReadOnly, 
		PropertyDetails("Id", VarType.Decimal, -1), 
		PrimaryKey, 
		Hidden(false, false, true)
		]
		public decimal TTBDP_ID
		{
			get {return _TTBDP_ID;}
			set {_TTBDP_ID = value;}
		}
		[ 
			PropertyDetails("Descrição", VarType.String, 20) 
			]
		public string TTBDP_DESC
		{
			get {return _TTBDP_DESC;}
			set {_TTBDP_DESC = value;}
		}
		[ 
			PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1) 
			]
		public decimal TTBDP_BINID
		{
			get {return _TTBDP_BINID;}
			set {_TTBDP_BINID = value;}
		}
		#endregion
	}
}
