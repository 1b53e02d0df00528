/*
 * Holds a simplified card order item whose value is chosen at construction from one of two
 * settings, depending on whether it is a second card. The properties are plain read-write wrappers
 * over private fields. COD_VALUE can therefore be overwritten after construction, and it does not
 * follow later changes to SECOND_CARD.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe que representa um item simplificado do Pedido de Cartão
    /// </summary>
    [Serializable]
    public sealed class CardOrderItemLite
    {
        #region Fields

        private decimal _RI_ID;
        private string _USR_NAME;
        private decimal _COD_VALUE;
        private bool _SECOND_CARD;

        #endregion

        #region Properties

        public string USR_NAME
        {
            get
            {
                return _USR_NAME;
            }
            set
            {
                _USR_NAME = value;
            }
        }

        public decimal RI_ID
        {
            get
            {
                return _RI_ID;
            }
            set
            {
                _RI_ID = value;
            }
        }

        public decimal COD_VALUE
        {
            get
            {
                return _COD_VALUE;
            }
            set
            {
                _COD_VALUE = value;
            }
        }

        public bool SECOND_CARD
        {
            get
            {
                return _SECOND_CARD;
            }
            set
            {
                _SECOND_CARD = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Construtor de CardOrderItemLite com o valor do cartão conforme seja primeira ou segunda via
        /// </summary>
        public CardOrderItemLite(decimal pRI_ID, string pUserName, bool pSecondCard)
        {
            RI_ID = pRI_ID;
            USR_NAME = pUserName;
            // The setting is divided by 100, so a setting of 1500 gives a COD_VALUE of 15.00.
            // ADMCARDVALUE applies to a first card and VTPOSSECONDCARD to a second card. A setting
            // that cannot be converted to a decimal makes Convert.ToDecimal throw out of the
            // constructor.
            if (!pSecondCard)
                COD_VALUE = Convert.ToDecimal(Settings.ReturnSPValue("ADMCARDVALUE")) / 100; 
            else
                COD_VALUE = Convert.ToDecimal(Settings.ReturnSPValue("VTPOSSECONDCARD")) / 100;
            SECOND_CARD = pSecondCard;
        }

        #endregion
    }

}
