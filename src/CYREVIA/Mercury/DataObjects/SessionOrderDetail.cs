/*
 * Holds one order detail as a pair: a type from OrderDetailType.Type and a decimal value. Both are
 * set through the constructor and can be changed afterward through public properties.
 */
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public class SessionOrderDetail
    {
        private CYREVIA.Mercury.DataObjects.OrderDetailType.Type _OrderDetailType;

        public CYREVIA.Mercury.DataObjects.OrderDetailType.Type OrderDetailType
        {
            get => _OrderDetailType;
            set => _OrderDetailType = value;
        }

        private decimal _OrderDtValue;

        public decimal OrderDtValue
        {
            get { return _OrderDtValue; }
            set { _OrderDtValue = value; }
        }

        private SessionRechargeOrderMt lSessionRechargeOrderMt = new SessionRechargeOrderMt();

        /// <summary>
        /// Arguments are stored exactly as given, with no range or null checks.
        /// </summary>
        public SessionOrderDetail(OrderDetailType.Type pOrderDetailType, decimal pOrderDtValue)
        {
            this.OrderDetailType = pOrderDetailType;
            OrderDtValue = pOrderDtValue;
        }
    }
}
