/*
 * An empty class with only a parameterless constructor and no members.
 */
using CYREVIA.Mercury.DataObjects;

public class HttpResponseBase
{
    public HttpResponseBase()
    { }
}
