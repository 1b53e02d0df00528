/*
 * Holds the single-letter register type codes for recharge order details and the numeric order
 * detail kinds, with no behaviour of their own.
 */
using System;
using CYREVIA.Framework;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class RechargeOrderDetail
    {
        public const string _RegisterTypeNew = "N";
        public const string _RegisterTypeTransfered = "T";
    }

    public static class OrderDetailType
    {
        public enum Type
        {
            PedidoRecarga = 1,
            PedidoCartao = 2,
            Crédito = 3,
        }
    }

}
