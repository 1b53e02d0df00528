/*
 * Defines a serializable exception that adds nothing to Exception; each constructor passes its
 * message, inner exception or serialization data unchanged to the base.
 */
using System;

namespace CYREVIA.Mercury.Library
{
  [Serializable]
  public class LibraryException : Exception
  {
    public LibraryException()
      : base()
    {
    }

    public LibraryException(string pMessage)
      : base(pMessage)
    {
    }

    public LibraryException(string pMessage, Exception pInner)
      : base(pMessage, pInner)
    {
    }

    /// <summary>
    /// Serialization rebuilds a stored instance through this constructor; the class adds no fields,
    /// so only base data is restored.
    /// </summary>
    protected LibraryException(System.Runtime.Serialization.SerializationInfo pInfo, System.Runtime.Serialization.StreamingContext pContext)
      : base(pInfo, pContext)
    {
    }
  }
}
