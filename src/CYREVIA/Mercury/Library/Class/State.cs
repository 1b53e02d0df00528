/*
 * Maps rows of the STATES table, each a code and a description, and can load one state by code,
 * insert, update and check whether a code exists. The code is upper-cased before the lookups in
 * the constructor, Exists and ValidateState. Add calls Exists first and refuses to insert a
 * duplicate code, and Update changes only the description of the row with the current code.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;


namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Classe POJO para estados.
	/// </summary>
	[Serializable,ClassDetails("Estados")]
	public sealed class State : Mercury.Library.Base.Object
	{
		#region Members
		
			/// <summary>
			/// Public combo query sorted by description; the private query below has no ORDER BY.
			/// </summary>
			public const string CONST_PopulateCombo = "SELECT ST_CODE, ST_DESC FROM STATES ORDER BY ST_DESC";
			public enum SelectType{
				PopulateCombo
			}
private const string QUERY_PopulateCombo = "SELECT ST_CODE, ST_DESC FROM STATES";

private const string QUERYSELECTSTATE = "SELECT ST_CODE,ST_DESC FROM STATES WHERE ST_CODE = >>ST_CODE";
const string QUERYSELECTSTATE1 = "SELECT COUNT(1) FROM STATES WHERE ST_CODE = >>ST_CODE";
string _ST_CODE;
string _ST_DESC;
#endregion	


		#region Constructors
		
		/// <summary>
		/// Loads a state by code; when no row matches, ReflectRow is skipped and the properties
		/// keep their defaults. A null code throws from ToUpper.
		/// </summary>
		public State(string pSt_code) 
		{               
			SelectCommand SQLCmd = new SelectCommand(QUERYSELECTSTATE);
			SQLCmd.Fields.Add("ST_CODE",pSt_code.ToUpper());
			System.Data.DataRow dr = SQLCmd.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			if (dr != null)
				this.ReflectRow(dr);
		}
		public State(string pSt_code,string pSt_desc) 
		{               
			 
			 
			this.Build(pSt_code,pSt_desc);
		}
		public State() 
		{
		}
		#endregion


		#region Methods
		/// <summary>
		/// Sets both properties and fills the base Row in the order code, then description.
		/// </summary>
		public void Build(string pSt_code,string pSt_desc)
		{
			
			ST_CODE = pSt_code;
			ST_DESC = pSt_desc;
			
			this.BuildRow(this.Row,new object[]{pSt_code, pSt_desc});
		
		}
		
		public void Add() 
		{
			bool abortProccess=false;
			// Checks for a duplicate before inserting, testing the code upper-cased, so "sp" and
			// "SP" count as the same code.
			abortProccess=Exists(ST_CODE);
			 
			if (abortProccess==false)
			{
				try
				{
					InsertCommand SQLCmd = new InsertCommand("STATES");
					SQLCmd.Fields.Add("ST_CODE",this.ST_CODE);
					SQLCmd.Fields.Add("ST_DESC",this.ST_DESC);	
					SQLCmd.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

				}
				catch(Exception ex) 
				{
					throw new Exception("Erro ao inserir um estado", ex);
				}
			}
			else
			{
				// Thrown outside the try block, so this message is not wrapped in the insert
				// error.
				throw new Exception("O estado digitado já existe.");
			}
		}
		 
		public void Update()
		{
			 
					
			try //Efetua o Update na tabela
			{
					
				UpdateCommand SQLCmd = new UpdateCommand("STATES");
				SQLCmd.Fields.Add("ST_DESC",this.ST_DESC);
				SQLCmd.Condition = "WHERE ST_CODE = <<ST_CODE";
				SQLCmd.Conditions.Add("ST_CODE",this.ST_CODE);
				SQLCmd.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			}
			catch(Exception ex) 
			{
				throw new Exception("Erro ao atualizar um estado", ex);
			}
					 
		}

		/// <summary>
		/// Counts the rows with the upper-cased code and returns true for any nonzero count; a null
		/// scalar converts to 0 and gives false.
		/// </summary>
		public static bool Exists(string pST_CODE)
		{
			decimal returno = 0;
			
			SelectCommand SQLCmd = new SelectCommand(QUERYSELECTSTATE1);
			SQLCmd.Fields.Add("ST_CODE",pST_CODE.ToUpper());
			returno = Convert.ToDecimal(SQLCmd.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));
			
			return returno != 0;	
		}
		#endregion
		#region Properties
		[PropertyDetails("Unidade Federal",VarType.String,2),CustomValidator("ValidateState"),PrimaryKey(),Required()]
		public string ST_CODE
		{
			get{ return _ST_CODE; }
			set{ _ST_CODE = value; }
		}
		[PropertyDetails("Descrição",VarType.String,50),Required()]
		public string ST_DESC
		{
			get{ return _ST_DESC; }
			set{ _ST_DESC = value; }
		}
			// Methods for Validate ST_CODE
		public string ValidateState(int pType)
		{ 
			
			object rit = null;
			
			
			// With pType 1 this queries the count and returns "ESTADO_CADASTRADO" when the code is
			// already stored, and an empty string when it is not.
			if(pType==1)
			{
				SelectCommand SQLCmd = new SelectCommand(QUERYSELECTSTATE1);
				SQLCmd.Fields.Add("ST_CODE",this.ST_CODE.ToUpper());
				rit = SQLCmd.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
				if(rit.ToString() != "0" )
				{  
					return "ESTADO_CADASTRADO";
				}
			}
			else
			{
				if(rit != null && rit.ToString() != "0")
				{
					return "ESTADO_CADASTRADO";
				}
			}
			return "";
		}



		#endregion

		 
	}
}
