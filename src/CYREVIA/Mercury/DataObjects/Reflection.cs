using System;
using System.Reflection;
using System.Web;
using System.Windows.Forms;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Calls a public static method on a type found by name at runtime.
    /// </summary>
    public static class Reflection
    {
        public static OperationResult InvokeStringMethod(string assemblyName, string namespaceName, string typeName, string methodName, params object[] pParams)
        {
            OperationResult lReturn = new OperationResult();
            try
            {
                // The data-object assemblies the callers name are built into this one, so a type the
                // named assembly does not give is taken from here; one found nowhere, or outside the data
                // objects, is null, the call then throws, and the catch turns that into an error result.
                Type lType = Type.GetType(namespaceName + "." + typeName + "," + assemblyName)
                             ?? typeof(Reflection).Assembly.GetType(namespaceName + "." + typeName);
                // The names come from a page's query string: only the data objects are called.
                if (lType != null && !lType.FullName.StartsWith(typeof(Reflection).Namespace + "."))
                    lType = null;
                // The method must return an OperationResult, or the cast fails. Exceptions thrown
                // inside the method reach the catch wrapped in TargetInvocationException.
                lReturn = (OperationResult)lType.InvokeMember(methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, null, pParams);
            }
            catch (Exception err)
            {
                // Errors never escape this method. They come back with the message prefixed
                // "ERROR|".
                lReturn.OperationException = new SerializableException(new Exception("ERROR|" + err.Message));
            }
            return lReturn;
        }
    }
}
