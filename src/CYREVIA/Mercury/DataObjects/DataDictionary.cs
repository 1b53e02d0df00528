/*
 * Groups coded lookup values as enums nested inside static holder classes, so each one is written
 * as AddressesTypes.Type.Comercial and so on. The order status enum stands on its own and stores
 * single-character codes.
 */
using System;
using CYREVIA.Framework;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class AddressesTypes
    {
        public enum Type
        {
            Residencial = 1,
            Comercial = 2,
            Particular = 3,
            Entrega = 4,
        }
    }

    public static class TelephonesTypes
    {
        public enum Type
        {
            Residencial = 1,
            Comercial = 2,
            Celular = 3,
            Fax = 4,
        }
    }

    public static class DocumentTypes
    {
        public enum Type
        {
            RG = 1,
            CPF = 6,
            CNPJ = 8,
            MecRegister = 77
        }
    }

    [Flags]
    public enum OrderStatusType
    {
        /// <summary>
        /// Each status value is the numeric code of its character, so New is 'N', or 78. The
        /// Description attribute holds the Portuguese label shown for that status.
        /// </summary>
        [System.ComponentModel.Description("Processo Abortado")]
        Creating = 'C',
        [System.ComponentModel.Description("Novo")]
        New = 'N',
        [System.ComponentModel.Description("Liberado")]
        Released = 'R',
        [System.ComponentModel.Description("Excluído")]
        Deleted = 'D',
        [System.ComponentModel.Description("Pago")]
        Pay = 'P',
        [System.ComponentModel.Description("Pago e Liberado")]
        PayRelease = 'Q',
        [System.ComponentModel.Description("Inconsistente")]
        Inconsistent = 'I'

    }
}
