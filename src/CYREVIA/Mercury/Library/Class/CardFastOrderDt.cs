namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Pairs a card's recharge info with a value for a fast card order line. Both fields are stored
    /// as given, without validation.
    /// </summary>
    public class CardFastOrderDt
    {

        public RechargeInfo rechargeinfo;
        public decimal COD_VALUE;

        /// <summary>
        /// Contrutor da classe que recebe as seguintes variáveis
        /// </summary>
        /// <param name="pRechargeinfo_param">classe do cartão</param>
        /// <param name="pCod_value">codigo de emissão do cartão</param>
        public CardFastOrderDt( RechargeInfo pRechargeinfo_param, decimal pCod_value )
        {
            rechargeinfo = pRechargeinfo_param;
            COD_VALUE = pCod_value;
        }

    }
}
