/*
 * Exposes the one-letter record status codes, "A" for active and "I" for inactive, as read-only
 * properties.
 */
namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Register valid status 
    /// </summary>
    public static class RegStatus
    {
        private const string lRegStatusActive = "A";
        private const string lRegStatusInactive = "I";

        public static string Active { get { return RegStatus.lRegStatusActive;  } }
        public static string Inactive { get { return RegStatus.lRegStatusInactive; } }

    }
}
