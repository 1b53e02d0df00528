using System;
using System.Collections.Generic;

using CYREVIA.Mercury.DataObjects;

/// <summary>
/// Helpers the pages call as Extensions.X or global::Extensions.X (the global-namespace helper class; DataObjects
/// keeps its own global copy internal): database value conversions, handed on to CYREVIA.Mercury.DataObjects.Extensions,
/// and the messages of an OperationResult as the pages show them.
/// </summary>
public static class Extensions
{
    public static decimal DBToDecimal(object pObject)
    {
        return CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(pObject);
    }

    public static DateTime DBToDateTime(object pObject)
    {
        return CYREVIA.Mercury.DataObjects.Extensions.DBToDateTime(pObject);
    }

    public static string DBToString(object pObject)
    {
        return CYREVIA.Mercury.DataObjects.Extensions.DBToString(pObject);
    }

    /// <summary>
    /// Error messages of the result and its children: the error texts, parameterised errors filled in, the
    /// message keys of invalid fields and the exception's message.
    /// </summary>
    /// <summary>
    /// The values one after the other, pSeparator between two of them.
    /// </summary>
    public static string Join(this IEnumerable<string> pValues, char pSeparator)
    {
        return string.Join(pSeparator.ToString(), pValues);
    }

    public static string[] GetErrorMessages(this OperationResult pOperationResult)
    {
        List<string> lMessages = new List<string>();
        AddErrorMessages(pOperationResult, lMessages);
        return lMessages.ToArray();
    }

    /// <summary>
    /// Operation (success) messages of the result and its children, parameterised ones filled in.
    /// </summary>
    public static string[] GetOperationMessages(this OperationResult pOperationResult)
    {
        List<string> lMessages = new List<string>();
        AddOperationMessages(pOperationResult, lMessages);
        return lMessages.ToArray();
    }

    private static void AddErrorMessages(OperationResult pOperationResult, List<string> pMessages)
    {
        if (pOperationResult.ErrorMessages != null)
            pMessages.AddRange(pOperationResult.ErrorMessages);
        if (pOperationResult.ErrorMessagesWithParam != null)
            foreach (KeyValuePair<string, string[]> lMessage in pOperationResult.ErrorMessagesWithParam)
                pMessages.Add(string.Format(lMessage.Key, lMessage.Value));
        if (pOperationResult.InvalidFields != null)
            foreach (InvalidDataField lField in pOperationResult.InvalidFields)
                pMessages.Add(lField.MessageKey);
        if (pOperationResult.OperationException != null)
            pMessages.Add(pOperationResult.OperationException.Message);
        if (pOperationResult.ChildOperationResults != null)
            foreach (OperationResult lChild in pOperationResult.ChildOperationResults)
                AddErrorMessages(lChild, pMessages);
    }

    private static void AddOperationMessages(OperationResult pOperationResult, List<string> pMessages)
    {
        if (pOperationResult.OperationMessages != null)
            pMessages.AddRange(pOperationResult.OperationMessages);
        if (pOperationResult.OperationMessagesWithParam != null)
            foreach (KeyValuePair<string, string[]> lMessage in pOperationResult.OperationMessagesWithParam)
                pMessages.Add(string.Format(lMessage.Key, lMessage.Value));
        if (pOperationResult.ChildOperationResults != null)
            foreach (OperationResult lChild in pOperationResult.ChildOperationResults)
                AddOperationMessages(lChild, pMessages);
    }
}
