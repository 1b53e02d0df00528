/*
 * Packed purse record: one TPurseMan followed inline by exactly two TPurseTrans records when
 * marshaled.
 */
namespace CYREVIA.MessageBroker.SAMCommon
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct TPurseData
    {
        public TPurseMan PurseMan;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=2)]
        public TPurseTrans[] PurseTrans;
    }
}
