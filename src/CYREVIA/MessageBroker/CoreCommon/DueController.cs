/*
 * Tells whether more than the given number of milliseconds has passed since the last Snooze.
 * LastSnooze starts at DateTime.MinValue, so IsDue is true until Snooze is first called.
 */
using System;

namespace CYREVIA.MessageBroker.CoreCommon
{
    public sealed class DueController
    {
        private DateTime LastSnooze { get; set; }
        private int Miliseconds { get; set; }

        public DueController(int pMiliseconds)
        {
            Miliseconds = pMiliseconds;
        }

        public bool IsDue => LastSnooze.AddMilliseconds(Miliseconds) < DateTime.Now;

        public void Snooze()
        {
            LastSnooze = DateTime.Now;
        }
    }
}
