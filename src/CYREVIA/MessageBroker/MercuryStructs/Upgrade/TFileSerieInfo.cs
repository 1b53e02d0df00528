using System.Runtime.InteropServices;

namespace CYREVIA.MessageBroker.MercuryStructs.Upgrade
{
    /// <summary>
    /// One purse series entry; Serie is stored byte-swapped on the SAM.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TSerieInfo
    {
        public ushort Serie;
    }

    /// <summary>
    /// The SAM's series file: the series of the value purse, then the one of the trip purse.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TFileSerieInfo
    {
        public TSerieInfo ValueSerieInfo;
        public TSerieInfo TripSerieInfo;

        public static int GetSize()
        {
            return Marshal.SizeOf(typeof(TFileSerieInfo));
        }
    }
}
