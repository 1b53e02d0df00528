/*
 * Reads or writes a named public property or field through reflection. When the object itself has
 * no member of that name, the search goes depth first into nested object-typed members.
 * GetPropertyValue and SetPropertyValue use the same search order: direct member, then nested
 * fields, then nested properties. A per-thread list records the chain of objects being visited;
 * field and plain property steps skip objects already on that chain, so cyclic graphs do not
 * recurse forever. Each call pushes its object on entry and pops it in finally, which leaves the
 * list empty after an outermost call returns or throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace CYREVIA.MessageBroker.CoreCommon
{
    public static class GenericControls
    {
        /// <summary>
        /// ThreadStatic gives each thread its own chain. The list is created lazily because a
        /// ThreadStatic initializer would run on only one thread.
        /// </summary>
        [ThreadStatic]
        private static List<object> TCHGetPath;

        private static bool IsOnGetPath(object pObject)
        {
            if (TCHGetPath == null) return false;
            foreach (object TCHItem in TCHGetPath)
                if (ReferenceEquals(TCHItem, pObject)) return true;
            return false;
        }

        /// <summary>
        /// A property wins over a field with the same name. The method returns null when nothing
        /// matches, and also when the matched member holds null; in that case a nested search at
        /// the parent level goes on to the next member.
        /// </summary>
        public static object GetPropertyValue<T>(ref T pObject, string pName)
        {
            object TCHValue = null;
            if (TCHGetPath == null) TCHGetPath = new List<object>();
            TCHGetPath.Add(pObject);
            PropertyInfo TCHPropValue = null;
            FieldInfo TCHFieldValue = null;
            List<PropertyInfo> TCHPropertyList = new List<PropertyInfo>();
            List<FieldInfo> TCHFieldList = new List<FieldInfo>();

            try
            {
                TCHPropertyList.AddRange(pObject.GetType().GetProperties());
                TCHPropValue = TCHPropertyList.Find(p => p.Name == pName);
                TCHFieldList.AddRange(pObject.GetType().GetFields());
                TCHFieldValue = TCHFieldList.Find(f => f.Name == pName);

                if (TCHPropValue == null && TCHFieldValue == null)
                {
                    //procura no field
                    foreach (FieldInfo TCHFI in TCHFieldList)
                    {
                        // Only members whose type code is Object and that are not arrays are
                        // searched into, so strings, primitives, enums and DateTime values are
                        // never entered.
                        if (Type.GetTypeCode(TCHFI.FieldType) == TypeCode.Object && !TCHFI.FieldType.IsArray)
                        {
                            object TCHFieldValues = TCHFI.GetValue(pObject);
                            if (TCHFieldValues != null && !IsOnGetPath(TCHFieldValues))
                            {
                                TCHValue = GetPropertyValue(ref TCHFieldValues, pName);
                                if (TCHValue != null)
                                    break;
                            }
                        }
                    }

                    foreach (PropertyInfo TCHPI in TCHPropertyList)
                    {
                        if (TCHValue != null) break;

                        if (Type.GetTypeCode(TCHPI.PropertyType) == TypeCode.Object && !TCHPI.PropertyType.IsArray)
                        {
                            object TCHObject = null;
                            IList TCHList = null;
                            // When pObject is itself a generic collection from
                            // System.Collections.Generic that implements IList, the method
                            // searches each element instead of reading the property. That element
                            // walk repeats for each object-typed property of the list type until a
                            // match is found.
                            if (pObject.GetType().Namespace == typeof(List<>).Namespace)
                                TCHList = pObject as IList;

                            if (TCHList != null)
                            {
                                for (int i = 0; i < TCHList.Count; i++)
                                {
                                    TCHObject = TCHList[i];
                                    TCHValue = GetPropertyValue(ref TCHObject, pName);
                                    if (TCHValue != null)
                                        break;
                                }
                            }
                            else
                            {
                                // Indexed properties need arguments, so they are skipped.
                                TCHObject = TCHPI.GetIndexParameters().Length == 0 ? TCHPI.GetValue(pObject, null) : null;
                                if (TCHObject != null && !IsOnGetPath(TCHObject))
                                    TCHValue = GetPropertyValue(ref TCHObject, pName);
                            }

                            if (TCHValue != null) break;
                        }
                    }
                }
                else
                {
                    if (TCHPropValue != null)
                        TCHValue = TCHPropValue.GetValue(pObject, null);
                    else
                        TCHValue = TCHFieldValue.GetValue(pObject);
                }
            }
            catch (Exception ex)
            {
                TCHValue = null;
                // Every nesting level wraps the failure again, so an error deep in the graph
                // arrives with one message layer per level.
                throw new Exception($"Error Get PropertyFOrFieldValue: {ex.Message} - {ex.StackTrace} ");
            }
            finally
            {
                TCHPropertyList = null;
                TCHFieldList = null;
                // The pop runs even on exceptions, keeping the chain balanced for the next call on
                // this thread.
                TCHGetPath.RemoveAt(TCHGetPath.Count - 1);
            }

            return TCHValue;
        }

        /// <summary>
        /// Returns true once a matching member has been written. pValue must be assignable to that
        /// member's type, or SetValue throws and the error is wrapped like the read path.
        /// </summary>
        public static bool SetPropertyValue<T>(ref T pObject, string pName, object pValue)
        {
            bool TCHIsValueUpdated = false;
            if (TCHGetPath == null) TCHGetPath = new List<object>();
            TCHGetPath.Add(pObject);
            PropertyInfo TCHPropValue = null;
            FieldInfo TCHFieldValue = null;
            List<PropertyInfo> TCHPropertyList = new List<PropertyInfo>();
            List<FieldInfo> TCHFieldList = new List<FieldInfo>();

            try
            {
                TCHPropertyList.AddRange(pObject.GetType().GetProperties());
                TCHPropValue = TCHPropertyList.Find(p => p.Name == pName);
                TCHFieldList.AddRange(pObject.GetType().GetFields());
                TCHFieldValue = TCHFieldList.Find(f => f.Name == pName);
                if (TCHPropValue == null && TCHFieldValue == null)
                {
                    //procura no field
                    foreach (FieldInfo TCHFI in TCHFieldList)
                    {
                        if (Type.GetTypeCode(TCHFI.FieldType) == TypeCode.Object && !TCHFI.FieldType.IsArray)
                        {
                            object TCHFieldValues = TCHFI.GetValue(pObject);
                            if (TCHFieldValues != null && !IsOnGetPath(TCHFieldValues))
                            {
                                TCHIsValueUpdated = SetPropertyValue(ref TCHFieldValues, pName, pValue);
                                if (TCHIsValueUpdated)
                                    break;
                            }
                        }
                    }

                    foreach (PropertyInfo TCHPI in TCHPropertyList)
                    {
                        if (TCHIsValueUpdated) break;

                        if (Type.GetTypeCode(TCHPI.PropertyType) == TypeCode.Object && !TCHPI.PropertyType.IsArray)
                        {
                            object TCHObject = null;
                            IList TCHList = null;
                            if (pObject.GetType().Namespace == typeof(List<>).Namespace)
                                TCHList = pObject as IList;

                            if (TCHList != null)
                            {
                                for (int i = 0; i < TCHList.Count; i++)
                                {
                                    TCHObject = TCHList[i];
                                    TCHIsValueUpdated = SetPropertyValue(ref TCHObject, pName, pValue);
                                    if (TCHIsValueUpdated)
                                        break;
                                }
                            }
                            else
                            {
                                TCHObject = TCHPI.GetIndexParameters().Length == 0 ? TCHPI.GetValue(pObject, null) : null;
                                if (TCHObject != null && !IsOnGetPath(TCHObject))
                                    TCHIsValueUpdated = SetPropertyValue(ref TCHObject, pName, pValue);
                            }

                            if (TCHIsValueUpdated) break;
                        }
                    }
                }
                else
                {
                    if (TCHPropValue != null)
                        TCHPropValue.SetValue(pObject, pValue, null);
                    else
                        TCHFieldValue.SetValue(pObject, pValue);

                    // Setting this flag stops every enclosing loop through their break checks, so
                    // only the first match found is written.
                    TCHIsValueUpdated = true;
                }
            }
            catch (Exception ex)
            {
                TCHIsValueUpdated = false;
                throw new Exception($"Error Get PropertyFOrFieldValue: {ex.Message} - {ex.StackTrace} ");
            }
            finally
            {
                TCHPropertyList = null;
                TCHFieldList = null;
                TCHGetPath.RemoveAt(TCHGetPath.Count - 1);
            }

            return TCHIsValueUpdated;
        }
    }
}
