/*
 * Maps a DISCOUNTTYPES row, holding just a key and a description, to an object. The key
 * constructor passes the select result directly to ReflectRow. Build takes the description as
 * object, so a database null can be passed in and turned into an empty string. Add draws the next
 * DT_ID from Max.NextValue before inserting both columns, and Update rewrites only DT_DESC for the
 * matching key.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{

	/// <summary>
	/// Tipos de Descontos
	/// </summary>
	[Serializable]
	[ClassDetails("Tipos de Descontos")]

	public sealed class DiscountTypes: Base.Object
	{
		#region Constants | Constantes

        private const string QUERYDISCOUNTTYPES = "SELECT DT_ID,DT_DESC FROM DISCOUNTTYPES WHERE DT_ID = >>DT_ID";

		#endregion

		#region Attributes | Atributos
		
		private Decimal _DT_ID;
		private string _DT_DESC;
		
		#endregion

		#region Construtores | Constructors

        public DiscountTypes(Decimal pDt_id)
            : base()
		{
            SelectCommand _Select = new SelectCommand(DiscountTypes.QUERYDISCOUNTTYPES);
            _Select.Fields.Add("DT_ID", pDt_id, ItemType.Numeric);
            // The row goes to ReflectRow unchecked, so an unmatched DT_ID reaches it as whatever
            // ReturnDataRow returns.
            ReflectRow(_Select.ReturnDataRow(Library.DataBase.Instance.CreateDatabase()));
		}

        public DiscountTypes(Decimal pDt_id, object pDt_desc)
        {
            Build(pDt_id, pDt_desc);
        }

		public DiscountTypes() : base()
		{}

		#endregion
		
		#region Métodos | Methods
        public void Build(Decimal pDt_id, object pDt_desc)
        {
            DT_ID = pDt_id;
            // DBNull.Value becomes an empty string and anything else becomes its ToString()
            // result, so 12 gives "12". A plain null reference is not DBNull.Value and throws
            // NullReferenceException here.
            DT_DESC = pDt_desc == System.DBNull.Value ? "" : pDt_desc.ToString();

            // BuildRow gets the raw pDt_desc, not the converted string, so a DBNull input reaches
            // it unchanged while DT_DESC holds an empty string.
            BuildRow(Row, pDt_id, pDt_desc);
        }

		public void Add()
        {
            try
            {
                // The generated key replaces any earlier DT_ID and stays on the object for a later
                // Update.
                DT_ID = Library.DataBase.Max.NextValue("DISCOUNTTYPES", "DT_ID");

                InsertCommand _Insert = new InsertCommand("DISCOUNTTYPES");
                _Insert.Fields.Add("DT_ID", DT_ID, ItemType.Numeric);
                _Insert.Fields.Add("DT_DESC", DT_DESC);

                _Insert.Execute(Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new CYREVIAException("Erro ao inserir um Tipo de Desconto", ex);
            }
        }

        public void Update()
        {
            try
            {
                UpdateCommand _Update = new UpdateCommand("DISCOUNTTYPES");
                _Update.Fields.Add("DT_DESC", DT_DESC);
                // The row is selected by the <<DT_ID marker and its matching Conditions entry, and
                // only DT_DESC is rewritten.
                _Update.Condition = " WHERE DT_ID = <<DT_ID";
                _Update.Conditions.Add("DT_ID", DT_ID, ItemType.Numeric);
                _Update.Execute(Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Update wraps errors in a plain Exception, while Add uses CYREVIAException.
                throw new Exception("Erro ao atualizar um Tipo de Desconto", ex);
            }
        }

		#endregion
		
		#region Propriedades | Properties
		
		[PropertyDetails("Id", VarType.Decimal, -1)]  
		[PrimaryKey()]
        [Hidden(true, true, true)]
		[ReadOnly()]
		public Decimal DT_ID {
			get { return this._DT_ID; }
			set { this._DT_ID = value; }
		}
		
		[PropertyDetails("Descrição", VarType.String, 20)]
		public string DT_DESC {
			get { return this._DT_DESC; }
			set { this._DT_DESC = value; }
		}
		
		#endregion			
	}
}
