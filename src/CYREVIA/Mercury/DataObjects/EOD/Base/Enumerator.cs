/*
 * Maps enum members to and from the text of their Description attribute. A member with no
 * Description falls back to its name, and unmatched text falls back to itself, so the two methods
 * round-trip for members whose descriptions are distinct.
 */
using System;

using System.ComponentModel;
using CYREVIA.Framework.DataBase;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Data.Common;
using System.Reflection;


namespace CYREVIA.Mercury.DataObjects.EOD.Base
{
    public static class Enumerator
    {
        public static string GetEnumDescription(Enum value)
        {
            // The value must be a single named member, because its ToString must match a field
            // name or GetField finds no field.
            FieldInfo fi = value.GetType().GetField(value.ToString());

            DescriptionAttribute[] attributes =
            (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            return (attributes.Length > 0) ? attributes[0].Description : value.ToString();

        } // GetEnumDescription()

        /// <summary>
        /// Retorna o nome para uma descrição de um campo de um enum
        /// </summary>
        /// <param Name="value"></param>
        /// <returns></returns>
        public static string GetEnumName(Type value, string description)
        {
            FieldInfo[] fields = value.GetFields();

            foreach (FieldInfo fi in fields)
            {
                DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attributes.Length > 0)
                {
                    // The comparison is exact and case-sensitive. Only the first Description on
                    // each field is checked, and the first field that matches wins.
                    if (attributes[0].Description == description)
                    {
                        return fi.Name;
                    }
                }
            }

            return description;

        } // GetEnumName()

    }

}
