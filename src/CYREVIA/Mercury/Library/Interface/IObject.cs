namespace CYREVIA.Mercury.Library.Interface
{
    /// <summary>
    /// Common type of the business objects (Base.Object) held by the collections and returned by
    /// Base.Object.List.
    /// </summary>
    public interface IObject
    {
    }
}
