/*
 * Languages available; each name selects its FieldsTrans XML file.
 */
namespace CYREVIA.Mercury.Globalization
{
    public enum GlobalizationType
    {
        Portuguese = 1,
        English = 2,
        Spanish = 3
    }
}
