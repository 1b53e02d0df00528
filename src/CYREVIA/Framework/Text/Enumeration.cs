using System;
using System.ComponentModel;
using System.Reflection;

namespace CYREVIA.Framework.Text
{
    /// <summary>
    /// Texts of enum values shown by the pages (status columns, drop-down items).
    /// </summary>
    public static class Enumeration
    {
        /// <summary>
        /// The Description attribute text of the enum value, or the value's name (its number when no member matches).
        /// </summary>
        public static string GetDescription(Enum pValue)
        {
            FieldInfo field = pValue.GetType().GetField(pValue.ToString());
            if (field == null)
                return pValue.ToString();
            DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return (attributes.Length > 0) ? attributes[0].Description : pValue.ToString();
        }
    }
}
