/*
 * Three action kinds with explicit values 1, 2 and 3; 0 names none.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public enum TpsActionTypes
    {
        ValidatedPreRegister = 1,
        ReceiveCard = 2,
        UserResetting = 3
    }
}
