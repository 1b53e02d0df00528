/*
 * Maps a row of the TRANSPORTTYPES table, an id and a description, to an object. It is either
 * loaded by key through the inherited ReflectRow or built from values through Build, which also
 * fills the inherited Row. Add allocates the next TT_ID from Max.NextValue and then inserts;
 * Update rewrites only the description of the row with the current TT_ID. Failures in both are
 * rethrown as CYREVIAException with the cause as InnerException.
 */
using System;
using System.Data;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Summary description for TransportTypes.
    /// </summary>
    [Serializable]
    [ClassDetails("Tipos de Transportes")]
    public sealed class TransportTypes : CYREVIA.Mercury.Library.Base.Object
    {
        #region TABLES and QUERY'S

        #region TRANSPORTTYPES

        /// <summary>
        /// The &gt;&gt;TT_ID placeholder is bound by the Fields entry named TT_ID in the key
        /// constructor.
        /// </summary>
        private const string QUERYSELECTTRANSPORTTYPES =
            @"SELECT TT_ID,TT_DESC FROM TRANSPORTTYPES WHERE TT_ID = >>TT_ID";

        private decimal _TT_ID;
        private string _TT_DESC;

        #endregion TRANSPORTTYPES

        #endregion TABLES and QUERY'S

        #region Constructor
        /// <summary>
        /// Leaves TT_ID at 0 and TT_DESC null, ready for the properties to be set before Add.
        /// </summary>
        public TransportTypes()
        {
        }

        // Constructor por chave primaria
        public TransportTypes(decimal pTt_id)
        {
            // Reads the single type row with this id and lets ReflectRow copy its columns into the
            // properties.
            SelectCommand queryObject = new SelectCommand(QUERYSELECTTRANSPORTTYPES);
            queryObject.Fields.Add("TT_ID", pTt_id, ItemType.Decimal);
            DataRow rRow = queryObject.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(rRow);
        }

        // Contrutor completo
        public TransportTypes(decimal pTt_id, string pTt_desc)
        {
            // Goes through Build so that the fields and Row are set together.
            Build(pTt_id, pTt_desc);
        }
        #endregion Constructor

        #region Properties
        [Hidden(false, true, true)]
		[Required]
		[PropertyDetails("Código", VarType.Decimal, 5)]
		[PrimaryKey(true)]
        public decimal TT_ID
        {
            get { return _TT_ID; }
            set { _TT_ID = value;}
        }

        [PropertyDetails("Descrição", VarType.String, 25)]
        [Required]
        public string TT_DESC
        {
            get { return _TT_DESC; }
            set { _TT_DESC = value;}
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Constructor que recebe os campos da tabela
        /// </summary>
        /// <param name="pTt_id"></param>
        /// <param name="pTt_desc"></param>

        public void Build(decimal pTt_id, string pTt_desc)
        {
            // Set through the properties first; BuildRow then gets the same two values in
            // parameter order.
            TT_ID = pTt_id;
            TT_DESC = pTt_desc;
            BuildRow(Row, new object[]{pTt_id, pTt_desc});
        }

        public void Add()
        {
            try
            {
                // The key is replaced by the allocated value before the insert, so the caller can
                // read TT_ID afterwards.
                TT_ID = DataBase.Max.NextValue("TRANSPORTTYPES", "TT_ID");

                InsertCommand queryObject = new InsertCommand("TRANSPORTTYPES");
                queryObject.Fields.Add("TT_ID", TT_ID, ItemType.Decimal);
                queryObject.Fields.Add("TT_DESC", TT_DESC);
                queryObject.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception eError)
            {
                throw new CYREVIAException("Erro ao inserir um Tipo de Transportes", eError);
            }
        }

        public void Update()
        {
            try
            {
                // TT_ID appears only in Conditions, so the key is never rewritten; only TT_DESC
                // changes.
                UpdateCommand queryObject = new UpdateCommand("TRANSPORTTYPES");
                queryObject.Fields.Add("TT_DESC", TT_DESC);
                queryObject.Condition = "WHERE TT_ID = <<TT_ID";
                queryObject.Conditions.Add("TT_ID", TT_ID, ItemType.Decimal);
                queryObject.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception eError)
            {
                throw new CYREVIAException("Erro ao atualizar um Tipo de Transportes", eError);
            }
        }
        #endregion Methods
    }
}
