/*
 * Carries Start_Order's outcome: status text, untyped order number and configured shop id.
 */
namespace CYREVIA.TranGate.Paygate.Model
{
    public class PaygateResult
    {
        public string status { get; set; }
        public object ordernumber { get; set; }
        public int shopid { get; set; }
    }
}
