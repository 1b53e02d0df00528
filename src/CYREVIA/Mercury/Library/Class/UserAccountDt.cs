/*
 * Writes one movement row to USERACCOUNTDT inside the caller's transaction, taking the row key
 * from the USRAD_ID sequence and all other columns from the caller's field list. The enums hold
 * the codes callers store in those columns: type and status are single characters, and order type
 * is a number.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using System.ComponentModel;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    public sealed class UserAccountDt : CYREVIA.Mercury.Library.Base.Object
    {
        public enum UserAccountDtType
        {
            [Description("Crédito")]
            Credit = 'C',
            [Description("Débito")]
            Debit = 'D',
        }

        public enum UserAccountDtStatus
        {
            [Description("Ativo")]
            Active = 'A',
            [Description("Inativo")]
            Inactive = 'I',
        }

        /// <summary>
        /// Unlike the two enums above, these are plain integers. UserAccountMt stores MasterOrder
        /// in USRAD_ORDERTYPE as the decimal 3.
        /// </summary>
        public enum UserAccountDtOrderType
        {
            [Description("Pedido de recarga")]
            RechargeOrder = 1,
            [Description("Pedido de cartão")]
            CardOrder = 2,
            [Description("Pedido master")]
            MasterOrder = 3,
        }


        #region Construtores de Classe
        public UserAccountDt()
        {

        }
        #endregion // Construtores de Classe

        #region Métodos Públicos

        /// <summary>
        /// Método responsável por inserir um novo registro na tabela USERACCOUNTDT
        /// </summary>
        /// <param name="pTransaction">Transação referente ao processo</param>
        /// <param name="pFieldValues">Campos referentes</param>
        public void Insert(Transaction pTransaction, FieldList pFieldValues)
        {
            try
            {
                // The key is drawn before the insert and added after the caller's fields, so the
                // id always comes from this sequence rather than from pFieldValues.
                decimal UserAccountDt_ID = CYREVIA.Mercury.Library.DataBase.Sequence.NextValue("USRAD_ID");
                CYREVIA.Framework.DataBase.InsertCommand cmdInserttUserAccountDt = new CYREVIA.Framework.DataBase.InsertCommand("USERACCOUNTDT");
                cmdInserttUserAccountDt.Fields.AddRange(pFieldValues);
                cmdInserttUserAccountDt.Fields.Add("USRAD_ID", UserAccountDt_ID, CYREVIA.Framework.DataBase.ItemType.Decimal);
                cmdInserttUserAccountDt.Execute(pTransaction);

            }
            catch (Exception ex)
            {
                // Any failure, including one while drawing the key, is wrapped with the table name
                // and keeps the original exception as the inner exception.
                throw new Exception("Erro ao inserir registro da tabela USERACCOUNTDT", ex);
            }

        }
        #endregion

    }
}
