using System;
using System.Runtime.InteropServices;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Attributes
{
    /// <summary>
    /// Describes how a property is labelled, typed, sized and edited on generated forms. ToString
    /// returns the label, so code that prints the attribute gets the on-screen caption.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class PropertyDetails : System.Attribute
    {
        #region string

        /// <summary>
        /// This value is set only by the constructor that takes pPKS, and it stays false otherwise.
        /// </summary>
        private bool _Pks;
        private VarType _Type = VarType.String;
        private InterfaceType _IType = InterfaceType.TextBox;
        /// <summary>
        /// A length of 0 means the constructor that was used never set one. Fields in this program
        /// pass -1 when a length does not apply.
        /// </summary>
        private int _Length = 0;
        private int _AppendNumber = 0;
        private String _Description = String.Empty;
        private String _Collection = String.Empty;
        private String _ComboField = String.Empty;
        private String _ComboValue = String.Empty;
        /// <summary>
        /// The default value stays empty unless the five-argument constructor is used.
        /// </summary>
        private String _DefaultValue = String.Empty;
        private String _SelectValue = String.Empty;
        private bool _InsertSelectValue = false;
        private bool _Append = false;

        #endregion

        #region constructors

        /// <summary>
        /// Used for checkbox fields, where pDefaultValue is the initial state as text, such as "0".
        /// </summary>
        public PropertyDetails(String pDescription, VarType pType, int pLength, InterfaceType pIType, String pDefaultValue)
        {
            ///<summary>
            /// Constructor
            ///<para>Construtor</para>
            ///</summary>
            ///<parameter>
            /// Description
            ///<para>Descrição</para>
            ///</parameter>
            ///<parameter>
            /// Type
            ///<para>Tipo</para>
            ///</parameter>
            ///<parameter>
            /// Length
            ///<para>Tamanho</para>
            ///</parameter>
            ///<parameter> 
            /// Interface tyyp
            ///<para>Tipo de Interface</para>
            ///</parameter>
            ///<parameter> 
            /// Default Value
            ///<para>Valor Padrão</para>
            ///</parameter>

            _Description = pDescription;
            _Type = pType;
            _Length = pLength;
            _IType = pIType;
            _DefaultValue = pDefaultValue;
        }
        
        public PropertyDetails(String pDescription, VarType pType, int pLength, InterfaceType pIType)
        {
            ///<summary>
            /// Constructor
            ///<para>Construtor</para>
            ///</summary>
            ///<parameter>
            /// Description
            ///<para>Descrição</para>
            ///</parameter>
            ///<parameter>
            /// Type
            ///<para>Tipo</para>
            ///</parameter>
            ///<parameter>
            /// Length
            ///<para>Tamanho</para>
            ///</parameter>
            ///<parameter> 
            /// Interface tyyp
            ///<para>Tipo de Interface</para>
            ///</parameter>

            _Description = pDescription;
            _Type = pType;
            _Length = pLength;
            _IType = pIType;
        
        }
        
        /// <summary>
        /// Used for combo boxes. pCollection is a full type name given as a string, so renaming
        /// that type will not produce a compile error here.
        /// </summary>
        public PropertyDetails(String pDescription, VarType pType, int pLength, InterfaceType pIType, String pCollection, String pComboField, String pComboValue)
        {
            ///<summary>
            /// Constructor
            ///<para>Construtor</para>
            ///</summary>
            ///<parameter>
            /// Description
            ///<para>Descrição</para>
            ///</parameter>
            ///<parameter>
            /// Type
            ///<para>Tipo</para>
            ///</parameter>
            ///<parameter>
            /// Length
            ///<para>Tamanho</para>
            ///</parameter>
            ///<parameter> 
            /// Interface tyyp
            ///<para>Tipo de Interface</para>
            ///</parameter>
            ///<parameter> 
            /// Collection
            ///<para>Coleção</para>
            ///</parameter>
            ///<parameter> 
            /// Combo field
            ///<para>Campo combo</para>
            ///</parameter>
            ///<parameter> 
            /// Combo value
            ///<para>Valor combo</para>
            ///</parameter>

            _Description = pDescription;
            _Type = pType;
            _Length = pLength;
            _IType = pIType;
            _Collection = pCollection;
            _ComboField = pComboField;
            _ComboValue = pComboValue;
        }
        
        public PropertyDetails(String pDescription, VarType pType, int pLength, InterfaceType pIType, String pCollection, String pComboField, String pComboValue, bool pInsertSelectValue, String pSelectValue)
        {
            ///<summary>
            /// Constructor
            ///<para>Construtor</para>
            ///</summary>
            ///<parameter>
            /// Description
            ///<para>Descrição</para>
            ///</parameter>
            ///<parameter>
            /// Type
            ///<para>Tipo</para>
            ///</parameter>
            ///<parameter>
            /// Length
            ///<para>Tamanho</para>
            ///</parameter>
            ///<parameter> 
            /// Interface tyyp
            ///<para>Tipo de Interface</para>
            ///</parameter>
            ///<parameter> 
            /// Collection
            ///<para>Coleção</para>
            ///</parameter>
            ///<parameter> 
            /// Combo field
            ///<para>Campo combo</para>
            ///</parameter>
            ///<parameter> 
            /// Combo value
            ///<para>Valor combo</para>
            ///</parameter>
            ///<parameter>
            /// Insert select value
            ///<para>Inserir valor selecionado</para>
            ///</parameter>
            ///<parameter>
            /// Select value
            ///<para>Selecionar valor</para>
            ///</parameter>

			_Description = pDescription;
			_Type = pType;
			_Length = pLength;
			_IType = pIType;
			_Collection = pCollection;
			_ComboField = pComboField;
			_ComboValue = pComboValue;
			_InsertSelectValue = pInsertSelectValue;
			_SelectValue = pSelectValue;
        }

        public PropertyDetails(String pDescription, VarType pType, int pLength, InterfaceType pIType, String pCollection, String pComboField, String pComboValue, bool pPKS)
        {
            ///<summary>
            /// Constructor
            ///<para>Construtor</para>
            ///</summary>
            ///<parameter>
            /// Description
            ///<para>Descrição</para>
            ///</parameter>
            ///<parameter>
            /// Type
            ///<para>Tipo</para>
            ///</parameter>
            ///<parameter>
            /// Length
            ///<para>Tamanho</para>
            ///</parameter>
            ///<parameter> 
            /// Interface tyyp
            ///<para>Tipo de Interface</para>
            ///</parameter>
            ///<parameter> 
            /// Collection
            ///<para>Coleção</para>
            ///</parameter>
            ///<parameter> 
            /// Combo field
            ///<para>Campo combo</para>
            ///</parameter>
            ///<parameter> 
            /// Combo value
            ///<para>Valor combo</para>
            ///</parameter>
            ///<parameter> 
            /// Combo value
            ///<para>PKS</para>
            ///</parameter>

            _Description = pDescription;
			_Type = pType;
			_Length = pLength;
			_IType = pIType;
			_Collection = pCollection;
			_ComboField = pComboField;
			_ComboValue = pComboValue;
			_Pks = pPKS;

        }

        public PropertyDetails(String pDescription, VarType pType, int pLength, InterfaceType pIType, String pCollection, String pComboField, String pComboValue, bool pInsertSelectValue, String pSelectValue, bool pAppend, int pAppendnumber)
        {
            ///<summary>
            /// Constructor
            ///<para>Construtor</para>
            ///</summary>
            ///<parameter>
            /// Description
            ///<para>Descrição</para>
            ///</parameter>
            ///<parameter>
            /// Type
            ///<para>Tipo</para>
            ///</parameter>
            ///<parameter>
            /// Length
            ///<para>Tamanho</para>
            ///</parameter>
            ///<parameter> 
            /// Interface tyyp
            ///<para>Tipo de Interface</para>
            ///</parameter>
            ///<parameter> 
            /// Collection
            ///<para>Coleção</para>
            ///</parameter>
            ///<parameter> 
            /// Combo field
            ///<para>Campo combo</para>
            ///</parameter>
            ///<parameter> 
            /// Combo value
            ///<para>Valor combo</para>
            ///</parameter>
            ///<parameter>
            /// Insert select value
            ///<para>Inserir valor selecionado</para>
            ///</parameter>
            ///<parameter>
            /// Select value
            ///<para>Selecionar valor</para>
            ///</parameter>
            ///<parameter>
            /// Append
            ///<para>Anexar</para>
            ///</parameter>
            ///<parameter>
            /// Append number
            ///<para>Anexar número</para>
            ///</parameter>

            _Description = pDescription;
			_Type = pType;
			_Length = pLength;
			_IType = pIType;
			_Collection = pCollection;
			_ComboField = pComboField;
			_ComboValue = pComboValue;
			_InsertSelectValue = pInsertSelectValue;
			_SelectValue = pSelectValue;
			_Append = pAppend;
			_AppendNumber = pAppendnumber;

        }
        
        /// <summary>
        /// Label and type only; the length stays 0 (not set).
        /// </summary>
        public PropertyDetails(String pDescription, VarType pType)
        {
            _Description = pDescription;
            _Type = pType;
        }

        /// <summary>
        /// Combo box whose collection is given as a type; it is kept as the type's full name, as
        /// the string form of this constructor takes it.
        /// </summary>
        public PropertyDetails(String pDescription, VarType pType, int pLength, InterfaceType pIType, Type pCollection, String pComboField, String pComboValue)
            : this(pDescription, pType, pLength, pIType, pCollection.FullName, pComboField, pComboValue)
        {
        }

        public PropertyDetails(String pDescription, VarType pType, int pLength)
        {
            ///<summary>
            /// Constructor
            ///<para>Construtor</para>
            ///</summary>
            ///<parameter>
            /// Description
            ///<para>Descrição</para>
            ///</parameter>
            ///<parameter>
            /// Type
            ///<para>Tipo</para>
            ///</parameter>
            ///<parameter>
            /// Length
            ///<para>Tamanho</para>
            ///</parameter>

            _Description = pDescription;
			_Type = pType;
			_Length = pLength;

        }
        

        #endregion

        #region Named arguments

        /// <summary>
        /// Named form of the combo collection: the full type name, as pCollection.
        /// </summary>
        public String UseCollection
        {
            get { return _Collection; }
            set { _Collection = value; }
        }

        /// <summary>
        /// Named form of the combo's display field, as pComboField.
        /// </summary>
        public String DisplayMember
        {
            get { return _ComboField; }
            set { _ComboField = value; }
        }

        /// <summary>
        /// Named form of the combo's value field, as pComboValue.
        /// </summary>
        public String ValueMember
        {
            get { return _ComboValue; }
            set { _ComboValue = value; }
        }

        /// <summary>
        /// Named form of the interface type, as pIType.
        /// </summary>
        public InterfaceType Interface
        {
            get { return _IType; }
            set { _IType = value; }
        }

        #endregion

        #region Functions
        /// <summary>
        /// This hides object.GetType. A call made through a PropertyDetails reference returns
        /// VarType, while a call made through object still returns the runtime Type.
        /// </summary>
        public VarType GetType()
        {
            ///<summary>
            /// Gets the value type.
            ///<para>Retorna o tipo do valor</para>
            ///</summary>
          	return _Type;
        }
        public InterfaceType GetInterfaceType()
        {
            ///<summary>
            /// Gets <see cref="InterfaceType"/> of the field
            ///<para>Retorna o <see cref="InterfaceType"/> do campo</para>
            ///</summary>
            return _IType;
        }
        public int	Length()
        {
            ///<summary>
            /// Gets the length of the field
            ///<para>Retorna o tamanho do campo</para>
            ///</summary>
            return _Length;
        }
        public int GetAppendNumberValue()
        {
            ///<summary>
            /// Gets the append number
            ///<para>Retorna o append number</para>
            ///</summary>
            return _AppendNumber;
        }
        public string GetSelectValue()
        {
            ///<summary>
            /// Gets the select value
            ///<para>Retorna o valor da seleção</para>
            ///</summary>
            return _SelectValue;
        }
        public string GetNameOfCollection()
        {
            ///<summary>
            /// Gets the Name of Collection
            ///<para>Retorna o nome da coleção</para>
            ///</summary>
            return _Collection;
        }
        public string GetComboField()
        {
            ///<summary>
            /// Get the combo field
            ///<para>Retorna o campo combo</para>
            ///</summary>
            return _ComboField;
        }
        public string GetComboValue()
        {
            ///<summary>
            /// Get the combo value
            ///<para>Retorna o valor do combo</para>
            ///</summary>
            return _ComboValue;
        }
        public string GetDefaultValue()
        {
            ///<summary>
            /// Gets the default value
            ///<para>Retorna o valor padrão.</para>
            ///</summary>
            return _DefaultValue;
        }
        
        public bool GetInsertSelectValue()
        {
            ///<summary>
            /// Gets the Select value
            ///<para>Retorna o valor de seleção</para>
            ///</summary>
            return _InsertSelectValue;
        }
        
        public bool GetAppendValue()
        {
            ///<summary>
            /// Gets the append value
            ///<para>Retorna o valor de anexo</para>
            ///</summary>
            return _Append;
        }

        /// <summary>
        /// The flag is returned boxed as object, so callers have to unbox it to bool.
        /// </summary>
        public object GetPksValue()
        {
            ///<summary>
            /// Gets the PKS value
            ///<para>Retorna o valor pks</para>
            ///</summary>
            return _Pks;
        }

        public override String ToString()
        {
            // Returns the label exactly as it was given, including any tab characters embedded in
            // the description.
            return _Description;
        }
        #endregion
    }
}
