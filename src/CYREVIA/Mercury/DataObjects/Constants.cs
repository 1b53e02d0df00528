
namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Numeric constants used when binding stored-procedure parameters (initial value of an
    /// output result and the sizes of output message buffers).
    /// </summary>
    public static class Constants
    {
        public const int C_INT_ZERO = 0;
        public const int C_INT_DOS_CIENTOS = 200;
        public const int C_INT_MIL = 1000;
    }
}
