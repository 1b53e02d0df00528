namespace CYREVIA.MessageBroker.MercuryStructs.SamBoxEthernetStructs
{
    /// <summary>
    /// One debit outcome from the secure-module box: the card serial and the cryptogram as hex
    /// text, and the purse before and after the debit.
    /// </summary>
    public class DebitResultItem
    {
        public string csn { get; set; }
        public string cryptogram { get; set; }
        public PreviousPurse previousPurse { get; set; }
        public CurrentPurse currentPurse { get; set; }
    }
}
