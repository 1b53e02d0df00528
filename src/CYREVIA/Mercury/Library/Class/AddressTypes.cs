using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.Exceptions;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Retorna os dados dos Tipos de Endereço
    /// </summary>
    [Serializable()]
    [ClassDetails("Tipos de Endereços")]
    public sealed class AddressTypes : CYREVIA.Mercury.Library.Base.Object 
    {

        #region QUERYS

        /// <summary>
        /// Public copy of the combo query that callers can read; it holds the same text as the
        /// private field below, so a change to one should be made to both.
        /// </summary>
        public static string CONST_PopulateCombo = "SELECT AT_ID, AT_SHORTDESC FROM ADDRESSTYPES";
        private static string QUERY_PopulateCombo = "SELECT AT_ID, AT_SHORTDESC FROM ADDRESSTYPES";

        /// <summary>
        /// Consulta o tipo de endereço com base no ID
        /// </summary>
        private static string QUERYADDRESSTYPES = "SELECT AT_ID,AT_SHORTDESC,AT_LONGDESC FROM ADDRESSTYPES WHERE AT_ID = >>AT_ID ";

        /// <summary>
        /// Consulta AddressTypes Busca por Descrição antes de adicionar
        /// </summary> 
        private static string QUERYADD = "Select * from ADDRESSTYPES where AT_SHORTDESC = >>AT_SHORTDESC";
        /// <summary>
        /// Consulta AddressTypes Busca por Descrição antes de atualizar
        /// </summary> 
        private static string QUERYUP = "Select * from ADDRESSTYPES where AT_SHORTDESC = >>AT_SHORTDESC AND AT_ID <> >>AT_ID";

        #endregion
        /// <summary>
        /// Define os "tipos de consulta" possiveis nesta classe
        /// </summary>
        public enum SelectType
        {
            /// <summary>
            /// Consulta pre-definida para popular um combobox(ID, DESCRIÇÃO)
            /// </summary>
            PopulateCombo,
        }

        #region ID
        private decimal _AT_ID;
        /// <summary>
        /// Chave primaria
        /// </summary>
        [ReadOnly]
        [PrimaryKey]
        [Hidden(false, false, true)]
        [PropertyDetails( "Id" , VarType.Decimal, 0)]
        [Required]
        public decimal AT_ID
        {
            get
            {
                return _AT_ID;
            }
            set
            {
                _AT_ID = value;
            }
        }
        private string _AT_SHORTDESC;
        /// <summary>
        /// Descrição Curta do Tipo 
        /// </summary>
        [PropertyDetails( "Descrição Curta" , VarType.String, 10 )]
        [Required]
        public string AT_SHORTDESC
        {
            get
            {
                return _AT_SHORTDESC;
            }
            set
            {
                _AT_SHORTDESC = value;
            }
        }
        private string _AT_LONGDESC;
        /// <summary>
        /// Descrição do tipo de endereço
        /// </summary>
        [PropertyDetails( "Descrição"   , VarType.String, 30)]
        [Required]
        public string AT_LONGDESC
        {
            get
            {
                return _AT_LONGDESC;
            }
            set
            {
                _AT_LONGDESC = value;
            }
        }
        #endregion

        #region CONSTRUTORES
        /// <summary>
        /// buildin 
        /// </summary>
        /// <param name="pAT_ID"></param>
        /// <param name="pAT_SHORTDESC"></param>
        /// <param name="pAT_LONGDESC"></param>
        public AddressTypes( decimal pAT_ID , string pAT_SHORTDESC , string pAT_LONGDESC)
        {
            Build( pAT_ID ,
                   pAT_SHORTDESC ,
                   pAT_LONGDESC );
        }
        /// <summary>
        /// Fields are set first and then mirrored into Row in the same order, so the object array
        /// must follow the AT_ID, AT_SHORTDESC, AT_LONGDESC column order.
        /// </summary>
        public void Build( decimal pAT_ID , string pAT_SHORTDESC , string pAT_LONGDESC )
        {
            this.AT_ID = pAT_ID;
            this.AT_SHORTDESC = pAT_SHORTDESC;
            this.AT_LONGDESC = pAT_LONGDESC;
            this.BuildRow( Row , new object[]{ pAT_ID , pAT_SHORTDESC , pAT_LONGDESC } );
        }
        /// <summary>
        /// Populado por query
        /// </summary>
        /// <param name="pAT_ID"></param>
        public AddressTypes( decimal pAT_ID )
        {
            // Loads one address type by its key; Rows[0] throws when no row has that AT_ID.
            SelectCommand lSC = new SelectCommand( QUERYADDRESSTYPES );
            lSC.Fields.Add("AT_ID",pAT_ID, ItemType.Decimal);

            DataRow dr;
            dr = lSC.ReturnData( DataBase.Instance.CreateDatabase() ).Rows[0];

            ReflectRow( dr );

        }
        public AddressTypes() 
        {
        }
        #endregion

        #region METODOS
        /// <summary>
        /// Adicionar novo Tipo de endereço
        /// </summary>
        public void Add()
        {
            // An insert is refused when any row already has the same short description, so the
            // short description stays unique across Add calls.
            SelectCommand llSC = new SelectCommand(QUERYADD);
            llSC.Fields.Add("AT_SHORTDESC", this.AT_SHORTDESC, ItemType.String);
            DataTable ldtValida = llSC.ReturnData(DataBase.Instance.CreateDatabase());
            if (ldtValida.Rows.Count == 0)
            {
                try
                {
                    // The key is taken as the next value after the current maximum just before the
                    // insert; two Add calls that run at the same moment can get the same value.
                    AT_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("ADDRESSTYPES", "AT_ID");
                    InsertCommand lIC = new InsertCommand("ADDRESSTYPES");
                    lIC.Fields.Add("AT_ID", this.AT_ID, ItemType.Decimal);
                    lIC.Fields.Add("AT_SHORTDESC", this.AT_SHORTDESC, ItemType.String);
                    lIC.Fields.Add("AT_LONGDESC", this.AT_LONGDESC, ItemType.String);
                    lIC.Execute(DataBase.Instance.CreateDatabase());
                }
                catch (Exception e)
                {
                    // Errors from key generation or the insert are wrapped here, but the duplicate
                    // check above runs outside this try.
                    throw new CYREVIAException("Erro ao inserir um tipo de endereço", e);
                }
            }
            else
            {
                throw new CYREVIAException("A descrição deste endereço já existe");
            }
        }
        /// <summary>
        /// Atualiza um Tipo de endereço
        /// </summary>
        public void Update()
        {
            // The duplicate test counts rows with the same short description but a different
            // AT_ID, so the record's own row is not treated as a conflict.
            SelectCommand llSC = new SelectCommand( QUERYUP );
            llSC.Fields.Add("AT_SHORTDESC", this.AT_SHORTDESC, ItemType.String);
            llSC.Fields.Add("AT_ID", this.AT_ID, ItemType.Decimal);
            DataTable ldtValida = llSC.ReturnData(DataBase.Instance.CreateDatabase());

            if(ldtValida.Rows.Count == 0 )
            {
                try
                {
                    UpdateCommand lUC = new UpdateCommand("ADDRESSTYPES");
                    lUC.Fields.Add("AT_SHORTDESC", this.AT_SHORTDESC, ItemType.String);
                    lUC.Fields.Add("AT_LONGDESC", this.AT_LONGDESC, ItemType.String);
                    // The condition marker is <<AT_ID, not the >> marker used in selects, and it
                    // takes its value from Conditions rather than from Fields.
                    lUC.Condition = "WHERE AT_ID= <<AT_ID";
                    lUC.Conditions.Add( "AT_ID" , this.AT_ID );
                    lUC.Execute(DataBase.Instance.CreateDatabase());
                }
                catch (Exception e)
                {
                    throw new CYREVIAException("Erro ao atualizar um tipo de endereço", e);
                }
            }
            else
            {
                throw new CYREVIAException("A descrição deste endereço já existe");
            }
        }
        #endregion

    }
}
