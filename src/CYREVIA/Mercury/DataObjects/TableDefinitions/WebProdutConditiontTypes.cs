/*
 * Names condition kinds numbered from 1. PreRegister is set to 1 and each later member takes the
 * previous value plus one, so ShowBilletFileStatus is 34.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public enum WebProdutConditiontTypes
    {
        /// <summary>
        /// Inserting or removing a member anywhere above the end shifts every later value;
        /// UserResetting, for example, is now 26, while TpsActionTypes.UserResetting is 3. Adding
        /// new members after the last one keeps the existing numbers.
        /// </summary>
        PreRegister = 1,
        CadastralAlteration,
        TermAdhesion,
        SecurityImage,
        Request2Saw,
        Request1Saw,
        EmissionCardDepends1Recharge,
        RechargeThird,
        ApprovePurchase,
        AutomaticRelease,
        SchedulePreRegister,
        ScheduleReceiveCard,
        NotAllowWriteAddres,
        ConfirmationRegisterEmail,
        EmailInformationSchedule,
        Emission1SawInitialRechargeDepends,
        EmailFinishingPurchase,
        VerifyQuoteRechargeOrder,
        TermAdhesion_AlredyCreatedCard,
        SecurityImage_AlredyCreatedCard,
        ValidityDateStudentToRecharge,
        CanCancelOrderIfExistsBillet,
        AllowRechargeOtherProduct,
        AllowRechargeOtherDesigns,
        RequestSecurityKeyToCancelCard,
        UserResetting,
        PrintRequirementPreRegister,
        PrintRequirementRegister,
        PrintResettingRequirement,
        PrintAdhesionContractTerm,
        ValidateRG,
        ValidateCPFExistsPreRegister,
        CancelBilletTax,
        ShowBilletFileStatus,
    }
}
