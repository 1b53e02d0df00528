/*
 * Holds one row of CARDTYPES, including sector quantity, block size, blocks per sector and a tag
 * type, and moves it to and from the database. The id constructor selects the row by CTY_ID and
 * passes it to ReflectRow. The nine-value constructor goes through Build, which turns DBNull
 * numbers into 0 and fills the inherited Row, and two short constructors set a few backing fields
 * directly. The static List returns the id and description of rows with status 'A'. Add takes a
 * new CTY_ID and inserts; Update rewrites the row with the matching CTY_ID.
 */
using System;
using System.Data;
using System.ComponentModel;

using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Interface;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe Tipo de Cartão
    /// </summary>
    [Serializable]
    [ClassDetails("Tipo de Cartão", new string[] { "ApplicationXCardType" })]
  
    public sealed class CardType : CYREVIA.Mercury.Library.Base.Object
    {
        #region Atributos
        private decimal _CTY_ID;
        private string _CTY_DESC;
        private decimal _CTY_SECTORQTY;
        private decimal _CTY_BLOCKSIZE;
        private decimal _CTY_BLOCKSPERSECTOR;
        private string _CTY_STATUS;
        private DateTime _CTY_REGDATE;
        private string _CTY_REGUSER;
        // CTY_TAGTYPE is read by the select and set by Build, but neither Add nor Update writes
        // it.
        private decimal _CTY_TAGTYPE;
        #endregion

        #region Propriedades
        // CTY_ID is the key: Add overwrites it and Update matches on it.
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [Hidden(false, true, true)]
        [Attributes.ReadOnly()]
        [Required()]
        [PrimaryKey()]
        public decimal CTY_ID
        {
            set { _CTY_ID = value; }
            get { return _CTY_ID; }
        }

        [PropertyDetails("Descrição", VarType.String, 15)]
        [Required()]
        public string CTY_DESC
        {
            set { _CTY_DESC = value; }
            get { return _CTY_DESC;}
        }

        [PropertyDetails("Quantidade de Setores", VarType.Decimal, -1)]
        public decimal CTY_SECTORQTY
        {
            set { _CTY_SECTORQTY = value; }
            get { return _CTY_SECTORQTY; }
        }

        [PropertyDetails("Tamanho Bloco", VarType.Decimal, -1)]
        public decimal CTY_BLOCKSIZE
        {
            set { _CTY_BLOCKSIZE = value; }
            get { return _CTY_BLOCKSIZE; }
        }

        [PropertyDetails("Qtds de blocos Setor", VarType.Decimal, -1)]
        public decimal CTY_BLOCKSPERSECTOR
        {
            set { _CTY_BLOCKSPERSECTOR = value; }
            get { return _CTY_BLOCKSPERSECTOR; }
        }

        // Status is limited to one character, and List filters on the value 'A'.
        [PropertyDetails("Status", VarType.String, 1 , InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        [Required()]
        public string CTY_STATUS 
        {
            set { _CTY_STATUS = value; }
            get { return _CTY_STATUS; }
        }

        [Hidden(false, true, true)]
        [PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]
        [DefaultValue("REGDATE")]
        public DateTime CTY_REGDATE
        {
            set { _CTY_REGDATE = value; }
            get { return _CTY_REGDATE; }
        }

        [PropertyDetails("Usuário Registro", VarType.String, 20)]
        [Hidden(false, true, true)]
        [DefaultValue("REGUSER")]
        public string CTY_REGUSER
        {
            set { _CTY_REGUSER = value; }
            get { return _CTY_REGUSER; }
        }

        [PropertyDetails("Tipo TAG", VarType.Decimal, -1)]
        [Hidden(true,true,true),HiddenDataGrid(true)]
        public decimal CTY_TAGTYPE
        {
            get { return _CTY_TAGTYPE; }
            set { _CTY_TAGTYPE = value; }
        }

        #endregion

        #region QUERY
        // >>CTY_ID is paired by name with the CTY_ID field added in the id constructor. The nine
        // selected columns are in the same order as Build's parameters.
        private const string QUERYCARDTYPE = "SELECT CTY_ID,CTY_DESC,CTY_SECTORQTY,CTY_BLOCKSIZE,CTY_BLOCKSPERSECTOR,CTY_STATUS,CTY_REGDATE,CTY_REGUSER,CTY_TAGTYPE FROM CARDTYPES WHERE CTY_ID = >>CTY_ID";
        #endregion

        #region Métodos de Inicialização
        // Runs the select once for the given id and passes the resulting DataRow to the inherited
        // ReflectRow.
        public CardType(decimal pCty_id)
        {
            SelectCommand oSelectCommand = new SelectCommand(QUERYCARDTYPE);

            oSelectCommand.Fields.Add("CTY_ID", pCty_id, ItemType.Number);

            DataRow oDataRow = oSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(oDataRow);
        }

        public CardType(decimal pCty_id, string pCty_desc, object pCty_sectorqty, object pCty_blocksize, object pCty_blockspersector, string pCty_status, DateTime pCty_regdate, string pCty_reguser, object pCty_tagtype)
        {
            Build(pCty_id, pCty_desc, pCty_sectorqty, pCty_blocksize, pCty_blockspersector, pCty_status, pCty_regdate, pCty_reguser, pCty_tagtype);
        }

		// Writes the backing fields directly and sets only id, sector count, block size, blocks
		// per sector and description. The description comes last here but second in Build.
		public CardType(decimal pID, decimal pSectors, decimal pBlockSize, decimal pBlocksPerSector, string pDescription)
		{
            _CTY_ID = pID;
            _CTY_SECTORQTY = pSectors;
            _CTY_BLOCKSIZE = pBlockSize;
            _CTY_BLOCKSPERSECTOR = pBlocksPerSector;
			_CTY_DESC = pDescription;
		}
        // Matches the two columns List selects, CTY_ID then CTY_DESC; all other values keep their
        // defaults.
        public CardType(decimal pCTY_ID, string pCTY_DESC)
        {
            _CTY_ID = pCTY_ID;
            _CTY_DESC = pCTY_DESC;
        }
        public CardType()
        {
        }
        #endregion

        // Only id and description are selected, so the other properties of the listed objects are
        // not filled from this query.
        public static IObject[] List()
        {
            return List(typeof(CardType), new object[] { @"SELECT CTY_ID, CTY_DESC FROM CARDTYPES WHERE CTY_STATUS = 'A'" });
        }

        #region Métodos
        // The four numeric arguments typed as object may be DBNull and then become 0 on the
        // property, while Row receives the raw arguments. For example, a sector quantity of DBNull
        // gives CTY_SECTORQTY 0 but keeps DBNull in Row, and a boxed 16 gives 16 in both.
        // Convert.ToDecimal throws for values it cannot convert, such as a non-numeric string.
        public void Build(decimal pCty_id, string pCty_desc, object pCty_sectorqty, object pCty_blocksize, object pCty_blockspersector, string pCty_status, DateTime pCty_regdate, string pCty_reguser, object pCty_tagtype)
        {
            CTY_ID = pCty_id;
            CTY_DESC = pCty_desc;
            CTY_SECTORQTY = (pCty_sectorqty == DBNull.Value ? new decimal(0) : Convert.ToDecimal(pCty_sectorqty));
            CTY_BLOCKSIZE = (pCty_blocksize == DBNull.Value ? new decimal(0) : Convert.ToDecimal(pCty_blocksize));
            CTY_BLOCKSPERSECTOR = (pCty_blockspersector == DBNull.Value ? new decimal(0) : Convert.ToDecimal(pCty_blockspersector));
            CTY_STATUS = pCty_status;
            CTY_REGDATE = pCty_regdate;
            CTY_REGUSER = pCty_reguser;
            CTY_TAGTYPE = (pCty_tagtype == DBNull.Value ? new decimal(0) : Convert.ToDecimal(pCty_tagtype));

            BuildRow(Row, new object[] { pCty_id, pCty_desc, pCty_sectorqty, pCty_blocksize, pCty_blockspersector, pCty_status, pCty_regdate, pCty_reguser, pCty_tagtype });
        }

        public void Add()
        {
            try
            {
                // Any id set beforehand is replaced by the value from Max.NextValue for
                // CARDTYPES.CTY_ID, and it stays on the object after the insert. Failures are
                // rethrown as a plain Exception.
                CTY_ID = Max.NextValue("CARDTYPES", "CTY_ID");
                InsertCommand oInsertCommand = new InsertCommand("CARDTYPES");

                oInsertCommand.Fields.Add("CTY_ID", CTY_ID, ItemType.Number);
                oInsertCommand.Fields.Add("CTY_DESC", CTY_DESC, ItemType.String);
                oInsertCommand.Fields.Add("CTY_SECTORQTY", CTY_SECTORQTY, ItemType.Number);
                oInsertCommand.Fields.Add("CTY_BLOCKSIZE", CTY_BLOCKSIZE, ItemType.Number);
                oInsertCommand.Fields.Add("CTY_BLOCKSPERSECTOR", CTY_BLOCKSPERSECTOR, ItemType.Number);
                oInsertCommand.Fields.Add("CTY_STATUS", CTY_STATUS, ItemType.String);
                oInsertCommand.Fields.Add("CTY_REGDATE", CTY_REGDATE, ItemType.Date);
                oInsertCommand.Fields.Add("CTY_REGUSER", CTY_REGUSER, ItemType.String);

                oInsertCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception oErro)
            {
                throw new System.Exception("Erro ao inserir", oErro);
            }
        }

        public void Update()
        {
            try
            {
                // Writes description, sector and block values, status and registration date to the
                // row chosen by the CTY_ID condition. CTY_ID is also added as a field with its own
                // value, so the key is set to the value it already has.
                UpdateCommand oUpdateCommand = new UpdateCommand("CARDTYPES");

                oUpdateCommand.Fields.Add("CTY_DESC", CTY_DESC, ItemType.String);
                oUpdateCommand.Fields.Add("CTY_SECTORQTY", CTY_SECTORQTY, ItemType.Number);
                oUpdateCommand.Fields.Add("CTY_BLOCKSIZE", CTY_BLOCKSIZE, ItemType.Number);
                oUpdateCommand.Fields.Add("CTY_BLOCKSPERSECTOR", CTY_BLOCKSPERSECTOR, ItemType.Number);
                oUpdateCommand.Fields.Add("CTY_STATUS", CTY_STATUS, ItemType.String);
                oUpdateCommand.Fields.Add("CTY_REGDATE", CTY_REGDATE, ItemType.Date);

                oUpdateCommand.Fields.Add("CTY_ID", CTY_ID, ItemType.Number);

                // The <<CTY_ID marker pairs by name with the Conditions entry added next, so both
                // names must stay the same.
                oUpdateCommand.Condition = "WHERE CTY_ID = <<CTY_ID";

                oUpdateCommand.Conditions.Add("CTY_ID", CTY_ID, ItemType.Number);

                oUpdateCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception oErro)
            {
                throw new System.Exception("Erro ao atualizar", oErro);
            }
        }


		#endregion
    }
}
