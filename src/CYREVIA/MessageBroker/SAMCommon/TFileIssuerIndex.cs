/*
 * Serializable wrapper around an array of TIssuerIndex entries whose length it does not fix.
 */
namespace CYREVIA.MessageBroker.SAMCommon
{
    using System;

    [Serializable]
    public struct TFileIssuerIndex
    {
        public TIssuerIndex[] IdxISS;
    }
}
