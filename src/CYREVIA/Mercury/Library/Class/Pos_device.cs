/*
 * Maps one row of the POS_DEVICE table onto a serializable object, with a static List that returns
 * the devices whose status is 'A'. An instance is loaded by device code, built from column values
 * through Build, or created empty and set by hand. Build accepts DBNull for its object parameters,
 * so it can take values straight from a data row. Add and Update write the current property values
 * back, with PD_CODE as the key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
	[ClassDetails("Descrição para Pos_device ")]
	public sealed class Pos_Device : Base.Object
	{
		#region Construtores
		/// <summary>
		/// Selects the same 14 columns, in the same order, as List and as the Build parameters. The
		/// value for the &gt;&gt; marker is bound under the name PD_CODE in the constructor below.
		/// </summary>
		private const string gConstructorQuery = "SELECT PD_CODE,PL_CODE,PK_CODE,PD_DESC,PD_STATUS,PD_REGDATE,PD_REGUSER,SD_ID,PD_PWD,ISS_ID,STP_ID,SAM_SNR,PD_LASTPSID,PDT_ID FROM POS_DEVICE WHERE PD_CODE = >>PD_CODE ";

		/// <summary>
		/// Runs the select for one device code against a freshly created database object and passes
		/// the resulting row to the inherited ReflectRow. Unlike the other classes' lookups, the
		/// code is added without an ItemType.
		/// </summary>
		public Pos_Device(decimal pPD_CODE)
		{
			SelectCommand comm = new SelectCommand(gConstructorQuery);
			comm.Fields.Add("PD_CODE", pPD_CODE);
			
			DataRow gRow = comm.ReturnDataRow(DataBase.Instance.CreateDatabase());

			ReflectRow(gRow);
		}
		
		/// <summary>
		/// Forwards to Build, so it shares Build's rules for DBNull and null arguments.
		/// </summary>
		public Pos_Device(decimal pPd_code, decimal pPl_code, decimal pPk_code, string pPd_desc, string pPd_status, DateTime pPd_regdate, string pPd_reguser, object pSd_id, object pPd_pwd, object pIss_id, object pStp_id, object pSam_snr, object pPd_lastpsid, object pPdt_id)
		{
			Build(pPd_code, pPl_code, pPk_code, pPd_desc, pPd_status, pPd_regdate, pPd_reguser, pSd_id, pPd_pwd, pIss_id, pStp_id, pSam_snr, pPd_lastpsid, pPdt_id);
		}

		public Pos_Device()
		{
		}
		#endregion

		#region Métodos Públicos
		/// <summary>
		/// Takes the nullable columns as object so DBNull.Value can be passed in. Those checks
		/// compare only against DBNull.Value: a C# null password reaches ToString and throws
		/// NullReferenceException, while a null numeric argument goes through Convert.ToDecimal and
		/// becomes 0.
		/// </summary>
		public void Build(decimal pPd_code, decimal pPl_code, decimal pPk_code, string pPd_desc, string pPd_status, DateTime pPd_regdate, string pPd_reguser, object pSd_id, object pPd_pwd, object pIss_id, object pStp_id, object pSam_snr, object pPd_lastpsid, object pPdt_id)
		{
			this.PD_CODE = pPd_code;
			this.PL_CODE = pPl_code;
			this.PK_CODE = pPk_code;
			this.PD_DESC = pPd_desc;
			this.PD_STATUS = pPd_status;
			this.PD_REGDATE = pPd_regdate;
			this.PD_REGUSER = pPd_reguser;
			// A DBNull SD_ID becomes 0. For example, pSd_id = DBNull.Value gives SD_ID = 0, and
			// pSd_id = 7 gives 7.
			this.SD_ID = pSd_id == DBNull.Value ? 0 : Convert.ToDecimal(pSd_id);
			// The five guarded assignments that follow skip the property on DBNull rather than
			// resetting it. On a new object it keeps its default (null or 0). On an object built
			// before, it keeps its previous value.
			if (pPd_pwd != DBNull.Value)
			this.PD_PWD = pPd_pwd.ToString();
			if (pIss_id != DBNull.Value)
			this.ISS_ID = Convert.ToDecimal(pIss_id);
			if (pStp_id != DBNull.Value)
			this.STP_ID = Convert.ToDecimal(pStp_id);
			if (pSam_snr != DBNull.Value)
			this.SAM_SNR = Convert.ToDecimal(pSam_snr);
			if (pPd_lastpsid != DBNull.Value)
			this.PD_LASTPSID = Convert.ToDecimal(pPd_lastpsid);
			// Like SD_ID, this is forced to 0 on DBNull instead of being skipped.
			this.PDT_ID = pPdt_id == DBNull.Value ? 0 : Convert.ToDecimal(pPdt_id);
			// BuildRow receives the raw arguments, DBNull values included, not the converted
			// properties.
			BuildRow(this.Row, pPd_code, pPl_code, pPk_code, pPd_desc, pPd_status, pPd_regdate, pPd_reguser, pSd_id, pPd_pwd, pIss_id, pStp_id, pSam_snr, pPd_lastpsid, pPdt_id);
		}

		/// <summary>
		/// Inserts all 14 columns, including the caller-set PD_CODE. A password that was skipped as
		/// DBNull in Build is still null here and is passed to Fields.Add as null.
		/// </summary>
		public void Add()
		{
			try
			{
				InsertCommand comm = new InsertCommand("POS_DEVICE");
				comm.Fields.Add("PD_CODE", this.PD_CODE);
				comm.Fields.Add("PL_CODE", this.PL_CODE);
				comm.Fields.Add("PK_CODE", this.PK_CODE);
				comm.Fields.Add("PD_DESC", this.PD_DESC);
				comm.Fields.Add("PD_STATUS", this.PD_STATUS);
				comm.Fields.Add("PD_REGDATE", this.PD_REGDATE);
				comm.Fields.Add("PD_REGUSER", this.PD_REGUSER);
				comm.Fields.Add("SD_ID", this.SD_ID);
				comm.Fields.Add("PD_PWD", this.PD_PWD);
				comm.Fields.Add("ISS_ID", this.ISS_ID);
				comm.Fields.Add("STP_ID", this.STP_ID);
				comm.Fields.Add("SAM_SNR", this.SAM_SNR);
				comm.Fields.Add("PD_LASTPSID", this.PD_LASTPSID);
				comm.Fields.Add("PDT_ID", this.PDT_ID);
				comm.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (Exception ex)
			{
				 // The original failure is kept as InnerException of a plain System.Exception.
				 throw new Exception("Erro ao atualizar", ex); // Inclua esta linha em todos os catch. Ela chama a exceção padrão
			}
		}

		/// <summary>
		/// Updates 13 columns and leaves PD_CODE out of the SET list, so the code only selects the
		/// row and is never changed.
		/// </summary>
		public void Update()
		{
			try
			{
				UpdateCommand comm = new UpdateCommand("POS_DEVICE");
				comm.Fields.Add("PL_CODE", this.PL_CODE);
				comm.Fields.Add("PK_CODE", this.PK_CODE);
				comm.Fields.Add("PD_DESC", this.PD_DESC);
				comm.Fields.Add("PD_STATUS", this.PD_STATUS);
				comm.Fields.Add("PD_REGDATE", this.PD_REGDATE);
				comm.Fields.Add("PD_REGUSER", this.PD_REGUSER);
				comm.Fields.Add("SD_ID", this.SD_ID);
				comm.Fields.Add("PD_PWD", this.PD_PWD);
				comm.Fields.Add("ISS_ID", this.ISS_ID);
				comm.Fields.Add("STP_ID", this.STP_ID);
				comm.Fields.Add("SAM_SNR", this.SAM_SNR);
				comm.Fields.Add("PD_LASTPSID", this.PD_LASTPSID);
				comm.Fields.Add("PDT_ID", this.PDT_ID);
				// The name after the << marker matches the condition added on the next line.
				comm.Condition= "PD_CODE = <<PD_CODE";
				comm.Conditions.Add("PD_CODE", this.PD_CODE);
				comm.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (Exception ex)
			{
				throw new Exception("Erro ao inserir", ex); // Inclua esta linha em todos os catch. Ela chama a exceção padrão
			}
		}
		#endregion

		#region Métodos Privados
		#endregion

		#region Métodos Abstratos
		#endregion

		#region Static
		/// <summary>
		/// Passes this type, the select and the active-only filter to the inherited List overload.
		/// It returns IObject items, which callers cast back to Pos_Device.
		/// </summary>
		public static IObject[] List()
		{
			const string Select = @"SELECT PD_CODE,PL_CODE,PK_CODE,PD_DESC,PD_STATUS,PD_REGDATE,PD_REGUSER,SD_ID,PD_PWD,ISS_ID,STP_ID,SAM_SNR,PD_LASTPSID,PDT_ID FROM POS_DEVICE ";
			// The filter starts with a space and the select ends with one, which keeps the two
			// apart if they are joined as text.
			const string Filter = @" WHERE PD_STATUS = 'A'";

			return List(typeof(Pos_Device), Select, Filter);
		}

		#endregion

		#region Propriedades
		[PropertyDetails("Id", VarType.Decimal)]
		[PrimaryKey]
		[Attributes.ReadOnly]
		[Hidden(false, false, true)]
		public decimal PD_CODE
		{
			get
			{
				return _PD_CODE;
			}
			set
			{
				_PD_CODE = value ;
			}
		}//decimal
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal PL_CODE
		{
			get
			{
				return _PL_CODE;
			}
			set
			{
				_PL_CODE = value ;
			}
		}//decimal
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal PK_CODE
		{
			get
			{
				return _PK_CODE;
			}
			set
			{
				_PK_CODE = value ;
			}
		}//decimal
		[PropertyDetails("Descrição", VarType.String, 50)]

		public string PD_DESC
		{
			get
			{
				return _PD_DESC;
			}
			set
			{
				_PD_DESC = value ;
			}
		}//string
		/// <summary>
		/// The status type is named by a string, so a rename of BaseStatusCollection is not caught
		/// at compile time.
		/// </summary>
		[PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]

		public string PD_STATUS
		{
			get
			{
				return _PD_STATUS;
			}
			set
			{
				_PD_STATUS = value ;
			}
		}//string
		[PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
		[DefaultValue("REGDATE")]
		[Hidden(false, true, true)]
		public DateTime PD_REGDATE
		{
			get
			{
				return _PD_REGDATE;
			}
			set
			{
				_PD_REGDATE = value ;
			}
		}//DateTime
		[PropertyDetails("Usuário", VarType.String, 20)]
		[DefaultValue("REGUSER")]
		[Hidden(false, true, true)]
		public string PD_REGUSER
		{
			get
			{
				return _PD_REGUSER;
			}
			set
			{
				_PD_REGUSER = value ;
			}
		}//string
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal SD_ID
		{
			get
			{
				return _SD_ID;
			}
			set
			{
				_SD_ID = value ;
			}
		}//decimal
		[PropertyDetails("DESCRICAODOCAMPO", VarType.String, 10)]

		public string PD_PWD
		{
			get
			{
				return _PD_PWD;
			}
			set
			{
				_PD_PWD = value ;
			}
		}//string
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal ISS_ID
		{
			get
			{
				return _ISS_ID;
			}
			set
			{
				_ISS_ID = value ;
			}
		}//decimal
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal STP_ID
		{
			get
			{
				return _STP_ID;
			}
			set
			{
				_STP_ID = value ;
			}
		}//decimal
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal SAM_SNR
		{
			get
			{
				return _SAM_SNR;
			}
			set
			{
				_SAM_SNR = value ;
			}
		}//decimal
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal PD_LASTPSID
		{
			get
			{
				return _PD_LASTPSID;
			}
			set
			{
				_PD_LASTPSID = value ;
			}
		}//decimal
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal PDT_ID
		{
			get
			{
				return _PDT_ID;
			}
			set
			{
				_PDT_ID = value ;
			}
		}//decimal
		#endregion

		#region Variáveis Privadas
		/// <summary>
		/// These are backing fields without checks. Build leaves five of them untouched on DBNull
		/// input, so their value can come from an earlier Build.
		/// </summary>
		private decimal _PD_CODE;
		private decimal _PL_CODE;
		private decimal _PK_CODE;
		private string _PD_DESC;
		private string _PD_STATUS;
		private DateTime _PD_REGDATE;
		private string _PD_REGUSER;
		private decimal _SD_ID;
		private string _PD_PWD;
		private decimal _ISS_ID;
		private decimal _STP_ID;
		private decimal _SAM_SNR;
		private decimal _PD_LASTPSID;
		private decimal _PDT_ID;
		#endregion
	}
}
