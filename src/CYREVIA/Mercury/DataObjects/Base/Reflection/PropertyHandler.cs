/*
 * Copies property values from one object to another by reflection. The four-argument overload
 * pairs source and target properties by name, so the two objects can be of different types. The
 * three-argument overload reads and writes through the same PropertyInfo, so both objects must
 * carry those properties. Either overload returns without copying when a property array is null.
 */
using System;
using System.Reflection;

namespace CYREVIA.Mercury.DataObjects.Base.Reflection
{
    public class PropertyHandler
    {
        /// <summary>
        /// SetValue de Properties
        /// </summary>
        /// <param name="fromFields"></param>
        /// <param name="toFields"></param> 
        /// <param name="fromRecord"></param>
        /// <param name="toRecord"></param>
        public static void SetProperties(PropertyInfo[] fromFields, PropertyInfo[] toFields, object fromRecord, object toRecord)
        {
            PropertyInfo lFieldFrom = null;
            PropertyInfo lFieldTo = null;

            try
            {
                if (fromFields == null)
                {
                    return;
                }

                if (toFields == null)
                {
                    return;
                }

                // For each source property the inner loop scans the targets and copies only to the
                // first one whose name matches exactly, case included. Source properties with no
                // match are skipped. Example: from {Id, Name} to {Name, Age} copies only Name.
                for (int i = 0; i < fromFields.Length; i++)
                {
                    lFieldFrom = fromFields[i];

                    for (int j = 0; j < toFields.Length; j++)
                    {
                        lFieldTo = toFields[j];

                        if (lFieldFrom.Name != lFieldTo.Name)
                        {
                            continue;
                        }
                        // The null index arguments mean only non-indexed properties work. If the
                        // target is read-only or its type does not fit the value, SetValue throws
                        // and the exception reaches the caller.
                        lFieldTo.SetValue(toRecord, lFieldFrom.GetValue(fromRecord, null), null);

                        break;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void SetProperties(PropertyInfo[] fromFields, object fromRecord, object toRecord)
        {
            PropertyInfo lFieldFrom = null;
            
            try
            {
                if (fromFields == null)
                {
                    return;
                }

                for (int i = 0; i < fromFields.Length; i++)
                {
                    lFieldFrom = fromFields[i];
                    // toRecord must be of the property's declaring type or a type derived from it,
                    // or SetValue throws.
                    lFieldFrom.SetValue(toRecord, lFieldFrom.GetValue(fromRecord, null), null);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
