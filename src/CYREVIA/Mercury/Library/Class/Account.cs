/*
 * Loads a provider's recharge account balances from RECHARGEPROVIDERACCOUNTMT and exposes them
 * read-only, alongside a value struct for single account entries. The Provider constructor binds
 * the provider id into QUERYACCOUNT, fetches one row, hands it to ReflectRow and then copies the
 * three balance columns out of Row into private fields. Because the balances are copied decimals,
 * later changes to Row do not alter the properties. AccountItem builds its entry type from a
 * one-character code.
 */
using System;
using System.Data;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.DataBase;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    #region Account
    /// <summary>
    /// Conta do Provedor
    /// </summary>
    [Serializable]
    public sealed class Account : CYREVIA.Mercury.Library.Base.Object 
    {
        private decimal _PRV_ID;
        private decimal _RPAM_SALDO;
        private decimal _RPAM_DEBIT;
        private decimal _RPAM_CREDIT;

        #region Construtores

        public Account( Provider pProvider )
        {
            // The >>PRV_ID marker in QUERYACCOUNT is filled by the field named PRV_ID added on the
            // next line.
            SelectCommand lSC = new SelectCommand( QUERYACCOUNT );
            lSC.Fields.Add("PRV_ID",	pProvider.PRV_ID	, ItemType.Decimal                   );
            
 
            DataRow lDataRow = lSC.ReturnDataRow( DataBase.Instance.CreateDatabase() );
 
            ReflectRow( lDataRow );

            // The provider id comes from the argument, not the row, because QUERYACCOUNT selects
            // only the three balance columns.
            _PRV_ID		= pProvider.PRV_ID;
            // Convert.ToDecimal turns a database null into 0 but throws on DBNull, so a null
            // balance column stops construction here.
            _RPAM_SALDO	= Convert.ToDecimal( Row["RPAM_SALDO"	] );
            _RPAM_DEBIT	= Convert.ToDecimal( Row["RPAM_DEBIT"	] );
            _RPAM_CREDIT= Convert.ToDecimal( Row["RPAM_CREDIT"	] );

        }

        [Obsolete("Construtor nao implementado")]
        public Account( Card pCard )
        {
            // Every call with a Card fails at run time. pCard.ToString() is evaluated before the
            // throw, so a null card raises NullReferenceException instead of this message.
            throw new Exception("Construtor nao implementado " + pCard.ToString());
        }
        #endregion

        #region Propriedades

        public decimal RPAM_SALDO
        {
            get
            {
                return _RPAM_SALDO;
            }
        }

        public decimal RPAM_DEBIT
        {
            get
            {
                return _RPAM_DEBIT;
            }
        }

        public decimal RPAM_CREDIT
        {
            get
            {
                return _RPAM_CREDIT;
            }
        }

        /// <summary>
        /// This is the only settable member. Changing it does not reload the balances, which keep
        /// the values read for the original provider.
        /// </summary>
        public decimal PRV_ID
        {
            get
            {
                return _PRV_ID;
            }
            set
            {
                _PRV_ID = value;
            }
        }

        #endregion

        [Obsolete("Metodo Vazio")]
        public void Add( Provider provider , AccountItem item , string reguser )
        {

        }

        #region QUERIES
        /// <summary>
        /// Consulta a conta de um cliente
        /// </summary>
        public static string QUERYACCOUNT = "SELECT RPAM_SALDO, RPAM_DEBIT, RPAM_CREDIT FROM RECHARGEPROVIDERACCOUNTMT WHERE PRV_ID= >>PRV_ID ";

        #endregion
    }

    #endregion

    #region AccountItem
    /// <summary>
    /// Estrutura para manipular registros de conta
    /// </summary>
    public struct AccountItem
    {
        private decimal _ID;
        private float _Value;
        private AccountItemType _Type;
        private DateTime _Date;
        internal AccountItem( decimal pID , float pValue , string pType , DateTime pDate )
        {
            _ID = pID;
            _Value = pValue;
            // Convert.ToChar needs a string of exactly one character and throws
            // ArgumentNullException on null and FormatException on any other length. The
            // character's code becomes the enum value, so "D" gives 68.
            _Type = (AccountItemType) Convert.ToChar( pType );
            _Date = pDate;

        }
        public decimal ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }

        public float Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
            }
        }

        public AccountItemType Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }

        public DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                _Date = value;
            }
        }
    }
    #endregion
}
