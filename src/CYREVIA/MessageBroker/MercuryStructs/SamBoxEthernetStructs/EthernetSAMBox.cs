/*
 * Plain data holders with public get/set properties and no behaviour: a debit result wrapping a
 * list of items, and an info record that nests a previous and a current purse of identical shape
 * alongside its own integer and string fields.
 */
using System.Collections.Generic;

namespace CYREVIA.MessageBroker.MercuryStructs.SamBoxEthernetStructs
{
    public class DebitResult
    {
        /// <summary>
        /// No initialiser, so this stays null until a caller assigns a list.
        /// </summary>
        public List<DebitResultItem> debits { get; set; }
    }

    public class PreviousPurse
    {
        public int balance { get; set; }
        public int ctc { get; set; }
        public int ltc { get; set; }
        public int tt { get; set; }
    }

    /// <summary>
    /// Same four fields as PreviousPurse but a distinct type, so one cannot be assigned to the
    /// other without copying each field.
    /// </summary>
    public class CurrentPurse
    {
        public int balance { get; set; }
        public int ctc { get; set; }
        public int ltc { get; set; }
        public int tt { get; set; }
    }


    public class SAMListInfo
    {
        public string csn { get; set; }
        public int issuer { get; set; }
        public int df { get; set; }
        public int snr { get; set; }
        public int type { get; set; }
        public string versionRelease { get; set; }
        public int serie { get; set; }
        public PreviousPurse previousPurse { get; set; }
        public CurrentPurse currentPurse { get; set; }
        public int samGroup { get; set; }
        public int newSamGroup { get; set; }
        public int transactionCount { get; set; }
    }
}
