/*
 * Maps one row of CARDLEVELPRICES to an object and manages its two link tables, one to card
 * designs and one to hot list reasons. A record is loaded by id through the one-argument
 * constructor, filled by Build, or set up through its properties. Add then takes a new id from
 * Max.NextValue and inserts, while Update rewrites the non-key columns by CLP_ID. Each link set is
 * edited through an Add method that applies a whole CrossReferenceCollection in one transaction.
 * Each also has two list methods: one for all active candidates and one for those already bound to
 * a given id.
 */
using System;
using System.Data;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.DataBase;
using ItemType = CYREVIA.Framework.DataBase.ItemType;
using Object = CYREVIA.Mercury.Library.Base.Object;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Summary description for CardLevelPrices.
	/// </summary>
	[Serializable()]
	[ClassDetails("Preços de Cartões", new string[]{"CardLevelPricesValidity"})]
	[Attributes.CrossReference("Lista Negra", "AddHotListReasonXCardLevelPrices", "GetHotListReasonXCardLevelPrices", "GetBoundHotListReasonXCardLevelPrices")]
	[Attributes.CrossReference("Desenhos no Cartão", "AddCardLevelPricesxCardDesign", "GetCardLevelPricesxCardDesign", "GetBoundCardLevelPricesxCardDesign")]
	public sealed class CardLevelPrices : CYREVIA.Mercury.Library.Base.Object
	{
		#region Consts
		
		// Read once per kept design link; the DESC sort puts the highest CLPCD_SEQNBR of the
		// price/design pair first, and that is the value AddCardLevelPricesxCardDesign reads back.
		const string QUERYSCALARCLPCD_SEQNBR = @"select CLPCD_SEQNBR from cardlevelpricesxcarddesign where CLP_ID = >>CLP_ID AND CD_ID = >>CD_ID order by CLP_ID,CD_ID,CLPCD_SEQNBR DESC";
		
		// Clears every hot list reason link of one price record; it runs only for the first kept
		// item of a call.
		const string DELETEQUERYHOTLISTREASONXCARDLPRICES = @"DELETE FROM Hotlistreasonxcardlprices WHERE CLP_ID = >>CLP_ID";

		// Same highest-first read as for design links, here for one price/reason pair.
		const string SELECTSCALARHLRCLP_SEQNBR = @"SELECT HLRCLP_SEQNBR FROM HOTLISTREASONXCARDLPRICES WHERE CLP_ID = >>CLP_ID AND HLR_ID = >>HLR_ID ORDER BY CLP_ID,HLR_ID,HLRCLP_SEQNBR DESC";
		
		const string QUERYCARDLEVELPRICES = @"SELECT CLP_ID,CLP_DESC,CLP_STATUS,CLP_REGDATE,CLP_REGUSER FROM CARDLEVELPRICES WHERE CLP_ID = >>CLP_ID";

		// Whole-set delete, run before the first kept item, while the single-pair delete below
		// serves items flagged DELETE.
		const string DELETEQUERYCARDLEVELPRICESXCARDDESIGN = @"DELETE FROM CardLevelPricesxCardDesign WHERE CLP_ID = >>CLP_ID";

		const string DELETEITEMCARDLEVELPRICESXCARDDESIGN = @"DELETE FROM CardLevelPricesxCardDesign WHERE CLP_ID = >>CLP_ID AND CD_ID = >>CD_ID";

		const string DELETEITEMHOTLISTREASONXCARDLPRICES = @"DELETE FROM Hotlistreasonxcardlprices WHERE CLP_ID = >>CLP_ID AND HLR_ID = >>HLR_ID";
		
		#endregion
		#region Private Variables

		decimal _CLP_ID;
		string _CLP_DESC;
		string _CLP_STATUS;
		DateTime _CLP_REGDATE;
		string _CLP_REGUSER;
		#endregion
		// Loads an existing record: the >>CLP_ID placeholder is filled from the field added next,
		// one row is read from the database given by DataBase.Instance.CreateDatabase(), and that
		// row is passed to ReflectRow.
		public CardLevelPrices(decimal pClp_id)
		{
			SelectCommand objCom = new SelectCommand(QUERYCARDLEVELPRICES);
			objCom.Fields.Add("CLP_ID",pClp_id,ItemType.Integer);
			DataRow row = objCom.ReturnDataRow(DataBase.Instance.CreateDatabase());
			ReflectRow(row);
		}
	
		public CardLevelPrices(decimal pClp_id,string pClp_desc,string pClp_status,DateTime pClp_regdate,string pClp_reguser)
		{
			//Chama a procedure de build
			Build(pClp_id,pClp_desc,pClp_status,pClp_regdate,pClp_reguser);
		}

		// Leaves every field at its default, for callers that set the properties themselves before
		// Add.
		public CardLevelPrices()
		{
		}

		#region Methods

		// Sets the five properties and then passes the same values to BuildRow for the base Row.
		// The array follows the column order of QUERYCARDLEVELPRICES, so the two lists must change
		// together.
		public void Build(decimal pClp_id,string pClp_desc,string pClp_status,DateTime pClp_regdate,string pClp_reguser)
		{
			//passa os valores para as variaveis globais
			this.CLP_ID = pClp_id;
			this.CLP_DESC = pClp_desc;
			this.CLP_STATUS = pClp_status;
			this.CLP_REGDATE = pClp_regdate;
			this.CLP_REGUSER = pClp_reguser;
			//passa os valores para a row
			BuildRow(this.Row,new object[]{pClp_id,pClp_desc,pClp_status,pClp_regdate,pClp_reguser});
		}
	
		public void Add()
		{
			// Any CLP_ID set earlier is replaced by Max.NextValue, so after Add the property holds
			// the new key. Any failure, including the id lookup, is rethrown as a plain Exception
			// with the message Erro ao inserir, not the CYREVIAException that Update throws, so
			// callers must handle both.
			try
			{
				//Pega o proximo número sequencial
				this.CLP_ID = Mercury.Library.DataBase.Max.NextValue("CARDLEVELPRICES","CLP_ID");
				//Monta InsertCommand 
				InsertCommand com = new InsertCommand("CARDLEVELPRICES");
				//Passa os campos como parametro
				com.Fields.Add("CLP_ID",this.CLP_ID,ItemType.Integer);
				com.Fields.Add("CLP_DESC",this.CLP_DESC,ItemType.Character);
				com.Fields.Add("CLP_STATUS",this.CLP_STATUS,ItemType.Character);
				com.Fields.Add("CLP_REGDATE",this.CLP_REGDATE,ItemType.Date);
				com.Fields.Add("CLP_REGUSER",this.CLP_REGUSER,ItemType.Character);
				//Executar esse comando
				com.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
			}
			catch(Exception ex)
			{
				throw new Exception("Erro ao inserir",ex);
			}
		}
		
		public void Update()
		{
			try
			{
				//Monta UpdateCommand 
				UpdateCommand com = new UpdateCommand("CARDLEVELPRICES");
				//Passa os campos como parametro
				com.Fields.Add("CLP_DESC",this.CLP_DESC,ItemType.Character);
				com.Fields.Add("CLP_STATUS",this.CLP_STATUS,ItemType.Character);
				com.Fields.Add("CLP_REGDATE",this.CLP_REGDATE,ItemType.Date);
				com.Fields.Add("CLP_REGUSER",this.CLP_REGUSER,ItemType.Character);
				// CLP_ID is only a condition, never a set field, so Update cannot change the key;
				// the <<CLP_ID token below names the value added here.
				com.Conditions.Add("CLP_ID",this.CLP_ID,ItemType.Integer);
				com.Condition = "WHERE CLP_ID = <<CLP_ID";
				//Executar esse comando
				com.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
				
			}
			catch(Exception ex)
			{
				throw new CYREVIA.Framework.Exceptions.CYREVIAException("Erro ao atualizar",ex);
			}
			
		}

		// Applies a CrossReferenceCollection to the design links in one pass. Each item's ID is
		// the CD_ID and its MASTERID the CLP_ID. Items flagged DELETE remove their single pair;
		// the others are inserted with a new sequence number and the item's register date and
		// user. The class-level CrossReference attribute names this method and both list methods
		// as strings, so renaming any of them means updating that attribute.
		public void AddCardLevelPricesxCardDesign( CrossReferenceCollection pColl)
		{
			// Every statement below runs on this one transaction, so a failure on any item also
			// undoes the deletes and inserts already made for earlier items.
			Transaction trans = new Transaction(Mercury.Library.DataBase.Instance.CreateDatabase()); 

			try
			{
				int tcont = 0;
				decimal CLPCD_ID, CLP_ID;
				DateTime CLPCD_REGDATE;
				string CLPCD_REGUSER;
				bool CLPCD_DELETE;

				SqlQuery objsqlCom;
				SqlQuery objsqlComProx;
				decimal CLPCD_seqnbr;
				InsertCommand objCom;

				foreach (CrossReference card in pColl)
				{
					CLPCD_ID = card.ID;
					CLP_ID = card.MASTERID;
					CLPCD_REGDATE = card.REGDATE;
					CLPCD_REGUSER = card.REGUSER;
					CLPCD_DELETE = card.DELETE;

					if (CLPCD_DELETE == false)
					{
						// The first item not flagged DELETE removes every existing design link for
						// its MASTERID, so the kept items replace the whole set. Items flagged
						// DELETE that come before it are removed one by one, and if every item is
						// flagged, no bulk delete happens.
						if (tcont == 0)
						{
							objsqlCom = new SqlQuery(trans, DELETEQUERYCARDLEVELPRICESXCARDDESIGN);
							objsqlCom.AddParameter("CLP_ID" , CLP_ID);
							objsqlCom.ExecuteNonQuery();
						}
						//pega seqnbr
						
						objsqlComProx = new SqlQuery(trans, QUERYSCALARCLPCD_SEQNBR);
						objsqlComProx.AddParameter("CLP_ID" , CLP_ID);
						objsqlComProx.AddParameter("CD_ID" , CLPCD_ID);
						CLPCD_seqnbr = Convert.ToDecimal(objsqlComProx.ExecuteScalar());

						// A read of 0 gives sequence 1; otherwise the number is one more than the
						// highest. For example, when the same CD_ID appears twice among the kept
						// items, the second read returns 1 and that row is stored with 2.
						if (CLPCD_seqnbr == 0)
						{
							CLPCD_seqnbr = 1;
						} 
						else
						{
							CLPCD_seqnbr++;
						}

						// insert
						objCom = new InsertCommand("CardLevelPricesxCardDesign");
						objCom.Fields.Add("CLP_ID" , CLP_ID , ItemType.Integer);
						objCom.Fields.Add("CD_ID" , CLPCD_ID , ItemType.Integer);
						// New links are always stored with status A, whatever the item carries.
						objCom.Fields.Add("CLPCD_STATUS" , "A", ItemType.Character);
						objCom.Fields.Add("CLPCD_SEQNBR" , CLPCD_seqnbr , ItemType.Integer);
						objCom.Fields.Add("CLPCD_REGDATE" , CLPCD_REGDATE , ItemType.Date);
						objCom.Fields.Add("CLPCD_REGUSER" , CLPCD_REGUSER , ItemType.Character);
						objCom.Execute(trans);
						
						// Counts inserted items only; its one role is to limit the bulk delete to
						// the first kept item.
						tcont = tcont + 1;
					}
					else
					{
						//delete
						objsqlCom = new SqlQuery(trans, DELETEITEMCARDLEVELPRICESXCARDDESIGN);
						objsqlCom.AddParameter("CLP_ID" , CLP_ID);
						objsqlCom.AddParameter("CD_ID" , CLPCD_ID);
						objsqlCom.ExecuteNonQuery();
					}
				}
				// An empty collection reaches here with no statement run and simply commits.
				trans.Commit();
			}
			catch (Exception e)
			{
				// The rollback runs before the rethrow, so none of this call's changes persist
				// when the caller sees the error.
				trans.Rollback();
				throw e;
			}
		}

		public IObject[] GetCardLevelPricesxCardDesign()
		{
			// Candidate list: every card design with CD_STATUS = 'A', sorted by description.
			return Object.List(typeof(CrossReferenceList),"SELECT CD_ID,CD_DESC FROM CARDDESIGN WHERE CD_STATUS = 'A' ORDER BY CD_DESC");
		}

		public IObject[] GetBoundCardLevelPricesxCardDesign(decimal pCLP_ID)
		{
			// The id is written into the SQL text as decimal text, so 12 gives WHERE CLD.CLP_ID =
			// 12. Designs linked to that price record come back whatever their status.
			return Object.List(typeof(CrossReferenceList),"SELECT CLD.CD_ID,CD_DESC FROM CARDDESIGN CD JOIN CARDLEVELPRICESXCARDDESIGN CLD ON CD.CD_ID = CLD.CD_ID WHERE CLD.CLP_ID = "+pCLP_ID+" ORDER BY CD_DESC ");
		}
		
		// Same algorithm as AddCardLevelPricesxCardDesign, applied to HOTLISTREASONXCARDLPRICES
		// with HLR_ID in place of CD_ID. The first kept item clears the set for its MASTERID,
		// sequence numbers follow the same 0-to-1 rule, and the whole collection commits or rolls
		// back together.
		public void AddHotListReasonXCardLevelPrices( CrossReferenceCollection coll)
		{
			Transaction trans = new Transaction(Mercury.Library.DataBase.Instance.CreateDatabase()); 
			try
			{
				int tcont = 0;
				decimal HLR_ID, CLP_ID;
				DateTime HLRCLP_REGDATE;
				string HLRCLP_REGUSER;
				bool HLRCLP_DELETE;
				SqlQuery objsqlCom;
				SqlQuery objsqlComProx;
				decimal HLRCLP_SEQNBR;
				InsertCommand objCom;

				foreach (CrossReference card in coll)
				{
					HLR_ID = card.ID;
					CLP_ID = card.MASTERID;
					HLRCLP_REGDATE = card.REGDATE;
					HLRCLP_REGUSER = card.REGUSER;
					HLRCLP_DELETE = card.DELETE;

					if (HLRCLP_DELETE == false)
					{
						if (tcont == 0)
						{
							objsqlCom = new SqlQuery(trans, DELETEQUERYHOTLISTREASONXCARDLPRICES);
							objsqlCom.AddParameter("CLP_ID" , CLP_ID);
							objsqlCom.ExecuteNonQuery();
						}

						//pega seqnbr
						objsqlComProx = new SqlQuery(trans, SELECTSCALARHLRCLP_SEQNBR);
						objsqlComProx.AddParameter("CLP_ID" , CLP_ID);
						objsqlComProx.AddParameter("HLR_ID" , HLR_ID);
						
						HLRCLP_SEQNBR = Convert.ToDecimal(objsqlComProx.ExecuteScalar());
						if (HLRCLP_SEQNBR == 0)
						{
							HLRCLP_SEQNBR = 1;
						} 
						else
						{
							HLRCLP_SEQNBR++;
						}

						objCom = new InsertCommand("Hotlistreasonxcardlprices");
						objCom.Fields.Add("CLP_ID" , CLP_ID , ItemType.Integer);
						objCom.Fields.Add("HLR_ID" , HLR_ID , ItemType.Integer);
						objCom.Fields.Add("HLRCLP_STATUS", "A", ItemType.Character);
						objCom.Fields.Add("HLRCLP_SEQNBR" , HLRCLP_SEQNBR , ItemType.Integer);
						objCom.Fields.Add("HLRCLP_REGDATE" , HLRCLP_REGDATE , ItemType.Date);
						objCom.Fields.Add("HLRCLP_REGUSER" , HLRCLP_REGUSER , ItemType.Character);
						objCom.Execute(trans);
										
						
						tcont = tcont + 1;
					} 
					else
					{
						//excluir
						objsqlCom = new SqlQuery(trans, DELETEITEMHOTLISTREASONXCARDLPRICES);
						objsqlCom.AddParameter("CLP_ID" , CLP_ID);
						objsqlCom.AddParameter("HLR_ID" , HLR_ID);
						objsqlCom.ExecuteNonQuery();

					}
				}
				trans.Commit();
			}
			catch (Exception e)
			{
				trans.Rollback();
				throw e;
			}
		}

		public IObject[] GetHotListReasonXCardLevelPrices()
		{
			// Candidate list: active hot list reasons, sorted by description.
			return Object.List(typeof(CrossReferenceList),"SELECT HLR_ID,HLR_DESC FROM HOTLISTREASON WHERE HLR_STATUS = 'A' ORDER BY HLR_DESC");
		}

		public IObject[] GetBoundHotListReasonXCardLevelPrices(decimal pCLP_ID)
		{
			// Bound list for one price record, with the id placed directly into the SQL text as in
			// GetBoundCardLevelPricesxCardDesign.
			return Object.List(typeof(CrossReferenceList),"SELECT HLRCP.HLR_ID,HLR_DESC FROM Hotlistreasonxcardlprices HLRCP JOIN HOTLISTREASON HLR ON HLRCP.HLR_ID = HLR.HLR_ID WHERE HLRCP.CLP_ID = "+pCLP_ID+" ORDER BY HLR_DESC ");
		}
		

		#endregion
		#region Attributes
		// Key filled by Add from Max.NextValue and used by Update as its only WHERE condition.
		[PrimaryKey()]
		[PropertyDetails("Id",VarType.Decimal,-1)]
		[ReadOnly()]
		[Hidden(false,false,true)]
		public decimal CLP_ID
		{
			get{return _CLP_ID;}
            set{_CLP_ID = value;}
		}

		[PropertyDetails("Descrição",VarType.String,30)]
		[Required()]
		[UniLine()]
		public string CLP_DESC
		{
			get{return _CLP_DESC;}
            set{_CLP_DESC = value;}
		}

		// The attribute names BaseStatusCollection with its DESC and CODE members for the combo
		// box; the stored value is one character.
		[Required()]
		[PropertyDetails("Status",VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE")]
		public string CLP_STATUS
		{
			get{return _CLP_STATUS;}
            set{_CLP_STATUS = value;}
		}

		[PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]
		[Required()]
		[System.ComponentModel.DefaultValue("REGDATE")]
		[Hidden(false,true,true)]
		public DateTime CLP_REGDATE
		{
			get{return _CLP_REGDATE;}
            set{_CLP_REGDATE = value;}
		}

		// Declared here with length 15, while CardLevelPricesValidity declares 20 for its own
		// register user.
		[Required()]
		[PropertyDetails("Usuário Registro", VarType.String, 15)]
		[System.ComponentModel.DefaultValue("REGUSER")]
		[Hidden(false,true,true)]
		public string CLP_REGUSER
		{
			get{return _CLP_REGUSER;}
            set{_CLP_REGUSER = value;}
		}
		#endregion

		
	}
}
