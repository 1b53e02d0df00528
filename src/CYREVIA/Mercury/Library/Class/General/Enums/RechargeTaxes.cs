/*
 * Numbers nine tax and discount value kinds from 1 to 9; none is 0, so the default names none.
 */
namespace CYREVIA.Mercury.Library.Class.General.Enums
{
    public enum RechargeTaxes
    {
        ISSVALUE = 1,
        COFINSVALUE = 2,
        PISVALUE = 3,
        INSSVALUE = 4,
        CSLLVALUE = 5,
        IRVALUE = 6,
        RETISSVALUE = 7,
        ALQISSVALUE = 8,
        DISCOUNTINCVALUE = 9
    }
}
