/*
 * Carries one recharge order line as plain properties and does no database access of its own. The
 * constructors fill growing subsets of the fields. Any field a constructor leaves out keeps its
 * default: decimals are 0, floats are 0, strings and the list are null, CRDUSR_STATUS is null and
 * SAVETRIPANDVALUE is false. No constructor sets APP_ID, ISS_ID or CardxUserType, so these are
 * filled only through their setters.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    public sealed class OrderItemLite
    {
        private decimal _RI_ID;
        private decimal _PRV_ID;
        /// <summary>
        /// ROD_AMOUNT and ORDER_VALUE are float while the other amounts are decimal, so moving a
        /// value between them needs an explicit cast in either direction.
        /// </summary>
        private float _ROD_AMOUNT;
        private string _CARD_CODE;
        private string _USR_NAME;
        /// <summary>
        /// Nullable, so a missing card-user status stays distinct from every StatusType value. Only
        /// the constructor that takes pCrdUsr_Status sets it.
        /// </summary>
        private StatusType? _CRDUSR_STATUS;
        private decimal _NUMBEROFCARDS;
        private decimal _ISS_ID;
        private decimal _APP_ID;
        private decimal _USR_ID;
        private decimal _RDT_ID;
        private decimal _CARD_BALANCE;
        private float _ORDER_VALUE;
        private decimal _ROD_TRIPQTTY;
        private decimal _ROD_TRIPVALUE;
        /// <summary>
        /// True only after the eleven-argument constructor or an explicit set. Every other
        /// constructor leaves it false, even when ROD_TRIPQTTY or ROD_TRIPVALUE is assigned later.
        /// </summary>
        private bool _SAVETRIPANDVALUE;


        /// <summary>
        /// Backs the CardxUserType property and stays null until assigned.
        /// </summary>
        List<CardxUserType> dw;

        public OrderItemLite()
        {
        }

        /// <summary>
        /// Six-argument form: USR_ID, NUMBEROFCARDS, the balance and the trip fields all remain 0.
        /// </summary>
        public OrderItemLite(decimal pRI_ID, decimal pPRV_ID, float pROD_AMOUNT, string pCARD_CODE, string pUSR_NAME, decimal pRDT_ID)
        {
            this.RI_ID = pRI_ID;
            this.CARD_CODE = pCARD_CODE;
            this.PRV_ID = pPRV_ID;
            this.ROD_AMOUNT = pROD_AMOUNT;
            this.USR_NAME = pUSR_NAME;
            this.RDT_ID = pRDT_ID;            
        }

        public OrderItemLite(decimal pRI_ID, decimal pPRV_ID, float pROD_AMOUNT, string pCARD_CODE, string pUSR_NAME, decimal pUsrid, decimal pRDT_ID)
        {
            this.RI_ID = pRI_ID;
            this.CARD_CODE = pCARD_CODE;
            this.PRV_ID = pPRV_ID;
            this.ROD_AMOUNT = pROD_AMOUNT;
            this.USR_NAME = pUSR_NAME;
            this.RDT_ID = pRDT_ID;
            this.USR_ID = pUsrid;
        }
        /// <summary>
        /// Adds the card balance and the order value to the seven-argument form. Trip fields stay 0
        /// and SAVETRIPANDVALUE stays false.
        /// </summary>
        public OrderItemLite(decimal pRI_ID, decimal pPRV_ID, float pROD_AMOUNT, string pCARD_CODE, string pUSR_NAME, decimal pUsrid, decimal pRDT_ID, decimal pCARD_BALANCE, float pORDER_VALUE)
        {
            this.RI_ID = pRI_ID;
            this.CARD_CODE = pCARD_CODE;
            this.PRV_ID = pPRV_ID;
            this.ROD_AMOUNT = pROD_AMOUNT;
            this.USR_NAME = pUSR_NAME;
            this.RDT_ID = pRDT_ID;
            this.USR_ID = pUsrid;
            this.CARD_BALANCE = pCARD_BALANCE;
            this.ORDER_VALUE = pORDER_VALUE;
        }

        /// <summary>
        /// The only constructor that marks trip quantity and trip value for saving.
        /// </summary>
        public OrderItemLite(decimal pRI_ID, decimal pPRV_ID, float pROD_AMOUNT, string pCARD_CODE, string pUSR_NAME, decimal pUsrid, decimal pRDT_ID, decimal pCARD_BALANCE, float pORDER_VALUE, decimal pROD_TRIPQTTY,decimal pROD_TRIPVALUE)
        {
            this.RI_ID = pRI_ID;
            this.CARD_CODE = pCARD_CODE;
            this.PRV_ID = pPRV_ID;
            this.ROD_AMOUNT = pROD_AMOUNT;
            this.USR_NAME = pUSR_NAME;
            this.RDT_ID = pRDT_ID;
            this.USR_ID = pUsrid;
            this.CARD_BALANCE = pCARD_BALANCE;
            this.ORDER_VALUE = pORDER_VALUE;
            this.ROD_TRIPQTTY = pROD_TRIPQTTY;
            this.ROD_TRIPVALUE = pROD_TRIPVALUE;
            this.SAVETRIPANDVALUE = true;

        }

        /// <summary>
        /// Differs from the seven-argument form by placing a card count ahead of the user id. With
        /// several decimals in a row, positional arguments must follow exactly this order.
        /// </summary>
        public OrderItemLite(decimal pRI_ID, decimal pPRV_ID, float pROD_AMOUNT, string pCARD_CODE, string pUSR_NAME, decimal pNumberofcards, decimal pUsrid, decimal pRDT_ID)
        {
            this.RI_ID = pRI_ID;
            this.CARD_CODE = pCARD_CODE;
            this.PRV_ID = pPRV_ID;
            this.ROD_AMOUNT = pROD_AMOUNT;
            this.USR_NAME = pUSR_NAME;
            this.NUMBEROFCARDS = pNumberofcards;
            this.USR_ID = pUsrid;
            this.RDT_ID = pRDT_ID;
        }

        /// <summary>
        /// Same as the eight-argument form plus the card-user status; passing null leaves the
        /// status unset.
        /// </summary>
        public OrderItemLite(decimal pRI_ID, decimal pPRV_ID, float pROD_AMOUNT, string pCARD_CODE, string pUSR_NAME, decimal pNumberofcards, decimal pUsrid, decimal pRDT_ID, StatusType? pCrdUsr_Status)
        {
            this.RI_ID = pRI_ID;
            this.CARD_CODE = pCARD_CODE;
            this.PRV_ID = pPRV_ID;
            this.ROD_AMOUNT = pROD_AMOUNT;
            this.USR_NAME = pUSR_NAME;
            this.NUMBEROFCARDS = pNumberofcards;
            this.USR_ID = pUsrid;
            this.RDT_ID = pRDT_ID;
            this.CRDUSR_STATUS = pCrdUsr_Status;
        }

        /// <summary>
        /// Returns the stored list itself, so changes made through the getter affect this instance.
        /// </summary>
        public List<CardxUserType> CardxUserType{
            get { return dw; }
            set { dw = value; }
        }
        public decimal USR_ID
        {
            get { return _USR_ID; }
            set { _USR_ID = value; }
        }
        public decimal NUMBEROFCARDS
        {
            get { return _NUMBEROFCARDS; }
            set { _NUMBEROFCARDS = value; }
        }
        public decimal ROD_TRIPQTTY
        {
            get { return _ROD_TRIPQTTY; }
            set { _ROD_TRIPQTTY = value; }
        }
        public bool SAVETRIPANDVALUE
        {
            get { return _SAVETRIPANDVALUE; }
            set { _SAVETRIPANDVALUE = value; }
        }
        public decimal ROD_TRIPVALUE
        {
            get { return _ROD_TRIPVALUE; }
            set { _ROD_TRIPVALUE = value; }
        }
        public decimal APP_ID
        {
            get { return _APP_ID; }
            set { _APP_ID = value; }
        }
        public decimal ISS_ID
        {
            get { return _ISS_ID; }
            set { _ISS_ID = value; }
        }

        public string CARD_CODE
        {
            get { return _CARD_CODE; }
            set { _CARD_CODE = value; }
        }
        public StatusType? CRDUSR_STATUS
        {
            get { return _CRDUSR_STATUS; }
            set { _CRDUSR_STATUS = value; }
        }
        public string USR_NAME
        {
            get { return _USR_NAME; }
            set { _USR_NAME = value; }
        }
        public decimal RI_ID
        {
            get { return _RI_ID; }
            set { _RI_ID = value; }
        }
        public decimal PRV_ID
        {
            get { return _PRV_ID; }
            set { _PRV_ID = value; }
        }
        public float ROD_AMOUNT
        {
            get { return _ROD_AMOUNT; }
            set { _ROD_AMOUNT = value; }
        }
        public decimal RDT_ID
        {
            get { return _RDT_ID; }
            set { _RDT_ID = value; }
        }        
        public decimal CARD_BALANCE
        {
            get { return _CARD_BALANCE; }
            set { _CARD_BALANCE = value; }
        }
        public float ORDER_VALUE
        {
            get { return _ORDER_VALUE; }
            set { _ORDER_VALUE = value; }
        }
    }
}
