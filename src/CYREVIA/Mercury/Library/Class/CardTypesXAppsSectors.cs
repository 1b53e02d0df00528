/*
 * Loads, builds, inserts and updates one record of the CARDTYPESXAPPSSECTORS table. A record is
 * picked by five columns: ISS_ID, APP_ID, CTY_ID, CTYAPPSEC_SECTOR and CTYAPPSEC_SEQNBR. An
 * instance is filled either by the key constructor, which selects the record and hands the
 * returned row to ReflectRow, or by Build, which sets the properties and also copies the raw
 * values into the inherited Row. Add inserts the record, then writes the lowest and highest
 * sectors with their backup sectors, and the record count for the same issuer, application and
 * card type, into the matching CARDTYPESXAPPLICATIONS rows. Update rewrites only the non-key
 * columns of the record picked by the five keys.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.Exceptions;
namespace CYREVIA.Mercury.Library.Class
{
     /// <summary>
     /// Description : Classe de regras de negocio CardTypesXAppsSectors
     /// </summary>
     /// 
     [Serializable]
     [ClassDetails("Tipo de Cartão por Setor de Aplicação")]
     [SystemParameters_Sys_Values("REC_CARD", 0)]
     public sealed class CardTypesXAppsSectors : CYREVIA.Mercury.Library.Base.Object
     {
          #region Query

          /// <summary>
          /// Reads one full record by its five key columns; each &gt;&gt;NAME marker takes the
          /// value of the field added under that same name, so the names added in the key
          /// constructor must match these markers exactly.
          /// </summary>
          private const string QUERYCARDTYPESXAPPSSECTORS = @"SELECT ISS_ID,APP_ID,CTY_ID,CTYAPPSEC_SECTOR,CTYAPPSEC_SEQNBR,CTYAPPSEC_SECBU,CTYAPPSEC_STATUS,CTYAPPSEC_REGDATE,CTYAPPSEC_REGUSER FROM CARDTYPESXAPPSSECTORS WHERE ISS_ID = >>ISS_ID AND APP_ID = >>APP_ID AND CTY_ID = >>CTY_ID AND CTYAPPSEC_SECTOR = >>CTYAPPSEC_SECTOR AND CTYAPPSEC_SEQNBR = >>CTYAPPSEC_SEQNBR";
          /// <summary>
          /// Lists sector and backup sector for every record of one issuer, application and card
          /// type, lowest sector first, which Add uses for the minimum sector.
          /// </summary>
          private const string QUERYSQUERY = "SELECT CTYAPPSEC_SECTOR,CTYAPPSEC_SECBU FROM CARDTYPESXAPPSSECTORS WHERE CTY_ID = >>CTY_ID AND APP_ID= >>APP_ID AND ISS_ID = >>ISS_ID ORDER BY CTYAPPSEC_SECTOR ASC";
          /// <summary>
          /// Same list as QUERYSQUERY but with the highest sector first, which Add uses for the
          /// maximum sector.
          /// </summary>
          private const string QUERYSQUERDESC = "SELECT CTYAPPSEC_SECTOR,CTYAPPSEC_SECBU FROM CARDTYPESXAPPSSECTORS WHERE CTY_ID = >>CTY_ID AND APP_ID= >>APP_ID AND ISS_ID = >>ISS_ID ORDER BY CTYAPPSEC_SECTOR DESC";
          /// <summary>
          /// Counts the records of one issuer, application and card type under the alias NUMERO;
          /// Add reads it back as numero, which works because DataRow column lookup ignores case.
          /// </summary>
          private const string QUERYCONT = "SELECT COUNT(*) NUMERO FROM CARDTYPESXAPPSSECTORS WHERE CTY_ID = >>CTY_ID AND APP_ID= >>APP_ID AND ISS_ID = >>ISS_ID";
          #endregion
          #region Fields

          /// <summary>
          /// Backing fields of the five key columns; Update uses them only as WHERE values and
          /// never writes them.
          /// </summary>
          private decimal _ISS_ID;
          private decimal _APP_ID;
          private decimal _CTY_ID;
          private decimal _CTYAPPSEC_SECTOR;
          private decimal _CTYAPPSEC_SEQNBR;
          /// <summary>
          /// Holds 0 when Build received DBNull or null for the backup sector.
          /// </summary>
          private decimal _CTYAPPSEC_SECBU;
          private string _CTYAPPSEC_STATUS;
          private DateTime _CTYAPPSEC_REGDATE;
          private string _CTYAPPSEC_REGUSER;

          #endregion

          #region Constructors

          /// <summary>
          /// Selects the record matching all five keys and passes the DataRow that ReturnDataRow
          /// gives back to ReflectRow.
          /// </summary>
          public CardTypesXAppsSectors(decimal pIss_id, decimal pApp_id, decimal pCty_id, decimal pCtyappsec_sector, decimal pCtyappsec_seqnbr)
          {
               SelectCommand oSel = new SelectCommand(QUERYCARDTYPESXAPPSSECTORS);
               oSel.Fields.Add("ISS_ID", pIss_id, ItemType.Decimal);
               oSel.Fields.Add("APP_ID", pApp_id, ItemType.Decimal);
               oSel.Fields.Add("CTY_ID", pCty_id, ItemType.Decimal);
               oSel.Fields.Add("CTYAPPSEC_SECTOR", pCtyappsec_sector, ItemType.Decimal);
               oSel.Fields.Add("CTYAPPSEC_SEQNBR", pCtyappsec_seqnbr, ItemType.Decimal);
               ReflectRow(oSel.ReturnDataRow(DataBase.Instance.CreateDatabase()));
          }

          /// <summary>
          /// Leaves every field at its default (0, null, DateTime.MinValue), so callers set the
          /// properties or call Build before Add or Update.
          /// </summary>
          public CardTypesXAppsSectors()
          {
          }

          /// <summary>
          /// Delegates to Build, so constructing and refilling an instance go through the same
          /// property and Row assignments.
          /// </summary>
          public CardTypesXAppsSectors(decimal pIss_id, decimal pApp_id, decimal pCty_id, decimal pCtyappsec_sector, decimal pCtyappsec_seqnbr, object pCtyappsec_secbu, string pCtyappsec_status, DateTime pCtyappsec_regdate, string pCtyappsec_reguser)
          {
               Build(pIss_id, pApp_id, pCty_id, pCtyappsec_sector, pCtyappsec_seqnbr, pCtyappsec_secbu, pCtyappsec_status, pCtyappsec_regdate, pCtyappsec_reguser);
          }

          #endregion
          #region Custom Methods

          public void Build(decimal pIss_id, decimal pApp_id, decimal pCty_id, decimal pCtyappsec_sector, decimal pCtyappsec_seqnbr, object pCtyappsec_secbu, string pCtyappsec_status, DateTime pCtyappsec_regdate, string pCtyappsec_reguser)
          {
               ISS_ID = pIss_id;
               APP_ID = pApp_id;
               CTY_ID = pCty_id;
               CTYAPPSEC_SECTOR = pCtyappsec_sector;
               CTYAPPSEC_SEQNBR = pCtyappsec_seqnbr;
               // DBNull becomes 0, and null also becomes 0 because Convert.ToDecimal(object)
               // returns zero for null; 12 or "12" become 12m, while a non-numeric string throws
               // FormatException.
               CTYAPPSEC_SECBU = pCtyappsec_secbu == DBNull.Value ? 0 : Convert.ToDecimal(pCtyappsec_secbu);
               CTYAPPSEC_STATUS = pCtyappsec_status;
               CTYAPPSEC_REGDATE = pCtyappsec_regdate;
               CTYAPPSEC_REGUSER = pCtyappsec_reguser;
               // Row receives the raw backup-sector argument, not the converted property, so
               // DBNull stays DBNull in Row while CTYAPPSEC_SECBU reads 0; the array follows the
               // column order of QUERYCARDTYPESXAPPSSECTORS.
               BuildRow(Row, new object[] { pIss_id, pApp_id, pCty_id, pCtyappsec_sector, pCtyappsec_seqnbr, pCtyappsec_secbu, pCtyappsec_status, pCtyappsec_regdate, pCtyappsec_reguser });
          }

          /// <summary>
          /// The insert runs first, so the minimum, maximum and count queries already include the
          /// new record. Each command gets its own CreateDatabase call, and nothing in this method
          /// removes the inserted record if a later step throws.
          /// </summary>
          public void Add()
          {
               try
               {
                    //inserindo novo registro
                    InsertCommand dados = new InsertCommand("CARDTYPESXAPPSSECTORS");
                    dados.Fields.Add("ISS_ID", ISS_ID, ItemType.Decimal);
                    dados.Fields.Add("APP_ID", APP_ID, ItemType.Decimal);
                    dados.Fields.Add("CTY_ID", CTY_ID, ItemType.Decimal);
                    dados.Fields.Add("CTYAPPSEC_SECTOR", CTYAPPSEC_SECTOR, ItemType.Decimal);
                    dados.Fields.Add("CTYAPPSEC_SEQNBR", CTYAPPSEC_SEQNBR, ItemType.Decimal);
                    dados.Fields.Add("CTYAPPSEC_SECBU", CTYAPPSEC_SECBU, ItemType.Decimal);
                    dados.Fields.Add("CTYAPPSEC_STATUS", CTYAPPSEC_STATUS, ItemType.String);
                    dados.Fields.Add("CTYAPPSEC_REGDATE", CTYAPPSEC_REGDATE, ItemType.Date);
                    dados.Fields.Add("CTYAPPSEC_REGUSER", CTYAPPSEC_REGUSER, ItemType.String);
                    dados.Execute(DataBase.Instance.CreateDatabase());
                    //obtendo o sector de valores
                    SelectCommand valores = new SelectCommand(QUERYSQUERY);
                    valores.Fields.Add("CTY_ID", CTY_ID, ItemType.Decimal);
                    valores.Fields.Add("APP_ID", APP_ID, ItemType.Decimal);
                    valores.Fields.Add("ISS_ID", ISS_ID, ItemType.Decimal);
                    // With ascending order the lowest sector comes first; its backup sector comes
                    // from that same row. For rows (sector 3, backup 9) and (sector 5, backup 2)
                    // the minimum pair is therefore 3 and 9, not the smallest backup sector.
                    System.Data.DataRow row = valores.ReturnDataRow(DataBase.Instance.CreateDatabase());
                    // ToString turns the decimals into text because the parent columns below are
                    // written as ItemType.String.
                    string setormin = row["CTYAPPSEC_SECTOR"].ToString();
                    string setseginranmin = row["CTYAPPSEC_SECBU"].ToString();
                    SelectCommand valores1 = new SelectCommand(QUERYSQUERDESC);
                    valores1.Fields.Add("CTY_ID", CTY_ID, ItemType.Decimal);
                    valores1.Fields.Add("APP_ID", APP_ID, ItemType.Decimal);
                    valores1.Fields.Add("ISS_ID", ISS_ID, ItemType.Decimal);
                    row = valores1.ReturnDataRow(DataBase.Instance.CreateDatabase());
                    row = valores1.ReturnDataRow(DataBase.Instance.CreateDatabase());
                    // Highest sector and the backup sector of that same row, paired the same way
                    // as the minimum.
                    string setormax = row["CTYAPPSEC_SECTOR"].ToString();
                    string setsegranmax = row["CTYAPPSEC_SECBU"].ToString();
                    SelectCommand valores2 = new SelectCommand(QUERYCONT);
                    valores2.Fields.Add("CTY_ID", CTY_ID, ItemType.Decimal);
                    valores2.Fields.Add("APP_ID", APP_ID, ItemType.Decimal);
                    valores2.Fields.Add("ISS_ID", ISS_ID, ItemType.Decimal);
                    row = valores2.ReturnDataRow(DataBase.Instance.CreateDatabase());
                    row = valores2.ReturnDataRow(DataBase.Instance.CreateDatabase());
                    // The count includes the record just inserted, so with two earlier records for
                    // this issuer, application and card type it is 3.
                    Int32 inumero = Convert.ToInt32(row["numero"]);
                    //atualizando os valores possiveis nas aplicacoes
                    UpdateCommand upd = new UpdateCommand("CARDTYPESXAPPLICATIONS");
                    upd.Conditions.Add("CTY_ID", CTY_ID, ItemType.Decimal);
                    upd.Conditions.Add("ISS_ID", ISS_ID, ItemType.Decimal);
                    upd.Conditions.Add("APP_ID", APP_ID, ItemType.Decimal);
                    upd.Condition = "WHERE CTY_ID = <<CTY_ID and ISS_ID = <<ISS_ID and APP_ID = <<APP_ID ";
                    upd.Fields.Add("CTYAPP_MASTERSECIDMIN", setormin, ItemType.String);
                    upd.Fields.Add("CTYAPP_MASTERSECIDMAX", setormax, ItemType.String);
                    upd.Fields.Add("CTYAPP_BUSECIDMIN", setseginranmin, ItemType.String);
                    upd.Fields.Add("CTYAPP_BUSECIDMAX", setsegranmax, ItemType.String);
                    upd.Fields.Add("CTYAPP_REPEATQTY", inumero, ItemType.Decimal);
                    upd.Execute(DataBase.Instance.CreateDatabase());
               }
               catch (Exception Err)
               {
                    // A failure in the insert, the reads or the parent update is rethrown as
                    // CYREVIAException with the original kept as the inner exception, so only the
                    // inner exception shows which step failed.
                    throw new CYREVIAException("Erro ao inserir", Err);
               }
          }

          /// <summary>
          /// The keys serve only as conditions, so changing a key property before calling Update
          /// targets a different record rather than renaming this one. The CARDTYPESXAPPLICATIONS
          /// summary is not recomputed here, even though CTYAPPSEC_SECBU feeds its backup-sector
          /// columns in Add.
          /// </summary>
          public void Update()
          {
               try
               {
                    UpdateCommand dados = new UpdateCommand("CARDTYPESXAPPSSECTORS");
                    dados.Fields.Add("CTYAPPSEC_SECBU", CTYAPPSEC_SECBU, ItemType.Decimal);
                    dados.Fields.Add("CTYAPPSEC_STATUS ", CTYAPPSEC_STATUS, ItemType.String);
                    dados.Fields.Add("CTYAPPSEC_REGDATE", CTYAPPSEC_REGDATE, ItemType.Date);
                    dados.Fields.Add("CTYAPPSEC_REGUSER", CTYAPPSEC_REGUSER, ItemType.String);
                    dados.Conditions.Add("ISS_ID", ISS_ID, ItemType.Decimal);
                    dados.Conditions.Add("APP_ID", APP_ID, ItemType.Decimal);
                    dados.Conditions.Add("CTY_ID", CTY_ID, ItemType.Decimal);
                    dados.Conditions.Add("CTYAPPSEC_SECTOR", CTYAPPSEC_SECTOR, ItemType.Decimal);
                    dados.Conditions.Add("CTYAPPSEC_SEQNBR", CTYAPPSEC_SEQNBR, ItemType.Decimal);
                    dados.Condition = "WHERE ISS_ID = <<ISS_ID and APP_ID = <<APP_ID and CTY_ID = <<CTY_ID and CTYAPPSEC_SECTOR = <<CTYAPPSEC_SECTOR and CTYAPPSEC_SEQNBR = <<CTYAPPSEC_SEQNBR ";
                    dados.Execute(DataBase.Instance.CreateDatabase());
               }
               catch (Exception Err)
               {
                    // Wrapped the same way as in Add, with the original exception kept as the
                    // inner exception.
                    throw new CYREVIAException("Erro ao Atualizar", Err);
               }
          }
          #endregion
          #region Properties

          /// <summary>
          /// Issuer part of the five-column key; it must be set before Add or Update because both
          /// send it as a key value.
          /// </summary>
          [PropertyDetails("Id", VarType.Decimal, -1)]
          [PrimaryKey]
          [Hidden(false, false, true)]
          [ReadOnly]
          public decimal ISS_ID
          {
               get { return _ISS_ID; }
               set { _ISS_ID = value; }
          }

          /// <summary>
          /// Application part of the key; Add and Update use it as a key value, and the parent
          /// update in Add filters on it as well.
          /// </summary>
          [PrimaryKey]
          [ReadOnly]
          [PropertyDetails("Applicação", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ApplicationCollection", "APP_DESCSHORT", "APP_ID")]
          [Hidden(false, false, true)]
          [System.ComponentModel.DefaultValue("PARENT")]
          public decimal APP_ID
          {
               get { return _APP_ID; }
               set { _APP_ID = value; }
          }

          [PrimaryKey]
          [PropertyDetails("Tipo de Cartao", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.CardTypeCollection", "CTY_DESC", "CTY_ID")]
          public decimal CTY_ID
          {
               get { return _CTY_ID; }
               set { _CTY_ID = value; }
          }

          /// <summary>
          /// Sector and sequence number complete the key, so one issuer, application and card type
          /// can hold several records for the same sector, told apart by CTYAPPSEC_SEQNBR.
          /// </summary>
          [PrimaryKey]
          [PropertyDetails("Setor", VarType.Decimal, -1)]
          public decimal CTYAPPSEC_SECTOR
          {
               get { return _CTYAPPSEC_SECTOR; }
               set { _CTYAPPSEC_SECTOR = value; }
          }

          [PrimaryKey]
          [PropertyDetails("Sequencial", VarType.Decimal, -1)]
          public decimal CTYAPPSEC_SEQNBR
          {
               get { return _CTYAPPSEC_SEQNBR; }
               set { _CTYAPPSEC_SEQNBR = value; }
          }

          /// <summary>
          /// Add reads this column from the rows with the lowest and highest sectors to fill the
          /// parent's backup-sector minimum and maximum.
          /// </summary>
          [PropertyDetails("Setor de Backup", VarType.Decimal, -1)]
          public decimal CTYAPPSEC_SECBU
          {
               get { return _CTYAPPSEC_SECBU; }
               set { _CTYAPPSEC_SECBU = value; }
          }


          /// <summary>
          /// Sent as a string in both Add and Update; it is not part of the key.
          /// </summary>
          [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
          public string CTYAPPSEC_STATUS
          {
               get { return _CTYAPPSEC_STATUS; }
               set { _CTYAPPSEC_STATUS = value; }
          }

          /// <summary>
          /// Written as ItemType.Date by both Add and Update; the parameterless constructor leaves
          /// it at DateTime.MinValue until it is set.
          /// </summary>
          [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
          [System.ComponentModel.DefaultValue("REGDATE")]
          [Hidden(false, true, true)]
          public DateTime CTYAPPSEC_REGDATE
          {
               get { return _CTYAPPSEC_REGDATE; }
               set { _CTYAPPSEC_REGDATE = value; }
          }

          /// <summary>
          /// Sent as a string together with CTYAPPSEC_REGDATE on every Add and Update call.
          /// </summary>
          [Hidden(false, true, true)]
          [PropertyDetails("Usuário", VarType.String, 20)]
          [System.ComponentModel.DefaultValue("REGUSER")]
          public string CTYAPPSEC_REGUSER
          {
               get { return _CTYAPPSEC_REGUSER; }
               set { _CTYAPPSEC_REGUSER = value; }
          }

          #endregion
     }
}
