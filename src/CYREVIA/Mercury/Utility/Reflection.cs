using System;
using System.Reflection;

namespace CYREVIA.Mercury.Utility
{
    /// <summary>
    /// Calls a public static method that returns a string on a type named at run time (the user search control
    /// and the lookup page use it to read a description).
    /// </summary>
    public static class Reflection
    {
        public static string InvokeStringMethod(string pAssemblyName, string pNamespace, string pClass, string pMethod, params object[] pParams)
        {
            string lTypeName = pNamespace + "." + pClass;
            Type lType = Type.GetType(lTypeName + "," + pAssemblyName);
            // The data-object classes of several original assemblies are built into one here: a type the named
            // assembly does not give is looked up in the loaded assemblies.
            if (lType == null)
            {
                foreach (Assembly lAssembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    lType = lAssembly.GetType(lTypeName);
                    if (lType != null)
                        break;
                }
            }
            // The names come from the lookup page's query string: only the data objects are called.
            if (!lType.FullName.StartsWith("CYREVIA.Mercury.DataObjects."))
                throw new ArgumentException("Type not allowed: " + lTypeName);
            return (string)lType.InvokeMember(pMethod, BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, null, pParams);
        }
    }
}
