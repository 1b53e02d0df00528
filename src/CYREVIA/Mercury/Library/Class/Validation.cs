using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Check digits of the Brazilian document numbers (CPF, CNPJ) the Library validates.
    /// </summary>
    public static class Validation
    {
        /// <summary>
        /// CPF check digits: the DataObjects validation (dots and hyphen ignored, 11 digits).
        /// </summary>
        public static bool CPF(string pCpf)
        {
            return CYREVIA.Mercury.DataObjects.Validation.ValidateCPF(pCpf);
        }

        /// <summary>
        /// CNPJ check digits (modulo 11, weights 2 to 9 from the right). Dots, slash and hyphen are
        /// ignored; anything but 14 digits is invalid.
        /// </summary>
        public static bool CNPJ(string pCnpj)
        {
            if (pCnpj == null)
                return false;

            string xCnpj = pCnpj.Trim().Replace(".", "").Replace("/", "").Replace("-", "");
            if (xCnpj.Length != 14)
                return false;
            foreach (char xChar in xCnpj)
            {
                if (xChar < '0' || xChar > '9')
                    return false;
            }

            return CNPJDigit(xCnpj.Substring(0, 12)) == xCnpj[12] - '0'
                && CNPJDigit(xCnpj.Substring(0, 13)) == xCnpj[13] - '0';
        }

        private static int CNPJDigit(string pNumber)
        {
            int xSoma = 0;
            int xPeso = 2;
            for (int i = pNumber.Length - 1; i >= 0; i--)
            {
                xSoma += (pNumber[i] - '0') * xPeso;
                xPeso = (xPeso == 9) ? 2 : xPeso + 1;
            }
            int xResto = xSoma % 11;
            return (xResto < 2) ? 0 : 11 - xResto;
        }
    }
}
