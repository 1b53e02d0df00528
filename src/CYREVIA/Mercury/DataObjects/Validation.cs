/*
 * Pure string checks that return true or false: a card-number layout test by regular expression,
 * the mod-11 check digits of a Brazilian CPF, and a weighted mod-11 check of a nine-character RG.
 * None of them touches the database or the framework types imported here. A null argument throws
 * in each method, from Regex.IsMatch, Trim or Replace.
 */
using System;
using System.Text.RegularExpressions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;



namespace CYREVIA.Mercury.DataObjects
{
    public static class Validation
    {
        /// <summary>
        /// Passes when either pattern matches anywhere in pCard, since neither pattern is anchored.
        /// The unescaped '.' matches any character, so both '12.34.56789012' and '12a34b56789012'
        /// match the first pattern. The second pattern adds '-' and one more digit.
        /// </summary>
        public static bool IsValidFormatCard(string pCard)
        {
            bool xIsValidCard = false;
            string xPatternVisa = @"[0-9][0-9].[0-9][0-9].[0-9][0-9][0-9][0-9][0-9][0-9][0-9][0-9]";
            string xPatternMaster = @"[0-9][0-9].[0-9][0-9].[0-9][0-9][0-9][0-9][0-9][0-9][0-9][0-9]-[0-9]";

            xIsValidCard = Regex.IsMatch(pCard, xPatternVisa, RegexOptions.Compiled);

            if (!xIsValidCard)
                xIsValidCard = Regex.IsMatch(pCard, xPatternMaster, RegexOptions.Compiled);

            return xIsValidCard;
        }

        /// <summary>
        /// Verifica se o CPF é valido.
        /// </summary>
        /// <param name="pCpf">CPF</param>
        /// <returns>True ou False</returns>
        public static bool ValidateCPF(string pCpf)
        {

            int[] xMultiplicador1 = new int[9] { 10, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] xMultiplicador2 = new int[10] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 };
            string xTempCpf;
            string xDigito;
            int xSoma;
            int xResto;

            // Only surrounding whitespace, dots and hyphens are stripped. Any other non-digit left
            // among the eleven characters makes int.Parse throw a FormatException, which is not
            // caught.
            pCpf = pCpf.Trim();
            pCpf = pCpf.Replace(".", "").Replace("-", "");

            if (pCpf.Length != 11)
                return false;

            // First check digit: the first nine digits are weighted 10 down to 2, summed and taken
            // mod 11; a remainder below 2 gives 0, otherwise the digit is 11 minus the remainder.
            // For 111.444.777-35 the sum is 162, 162 mod 11 is 8, so the digit is 3.
            xTempCpf = pCpf.Substring(0, 9);
            xSoma = 0;            

            for (int xCountInt = 0; xCountInt < 9; xCountInt++)
                xSoma += int.Parse(xTempCpf[xCountInt].ToString()) * xMultiplicador1[xCountInt];
            xResto = xSoma % 11;

            if (xResto < 2)
                xResto = 0;
            else
                xResto = 11 - xResto;

            xDigito = xResto.ToString();
            // The second check digit repeats this over ten digits, including the computed first
            // digit, with weights 11 down to 2. For the same example the sum is 204 and the
            // remainder 6, giving 5.
            xTempCpf = xTempCpf + xDigito;
            xSoma = 0;

            for (int xCountInt = 0; xCountInt < 10; xCountInt++)
                xSoma += int.Parse(xTempCpf[xCountInt].ToString()) * xMultiplicador2[xCountInt];

            xResto = xSoma % 11;

            if (xResto < 2)
                xResto = 0;
            else
                xResto = 11 - xResto;
            
            xDigito += xResto.ToString();

            // The length is already 11, so EndsWith compares exactly the last two characters with
            // the computed pair, "35" in the example.
            return pCpf.EndsWith(xDigito);
        }

        /// <summary>
        /// Accepts nine characters left after removing hyphens, dots and commas: eight digits plus
        /// a final digit or 'x'/'X', which counts as 10. Any other character makes Convert.ToInt32
        /// throw, which is caught below and returns false. Any other length returns false.
        /// </summary>
        public static bool ValidateRg(string rg)
        {

            rg = rg.Replace("-", "").Replace(".", "").Replace(",", "");
            if (rg.Length == 9)
            {

                int[] i = new int[9];

                try
                {

                    i[0] = Convert.ToInt32(rg.Substring(0, 1));
                    i[1] = Convert.ToInt32(rg.Substring(1, 1));
                    i[2] = Convert.ToInt32(rg.Substring(2, 1));
                    i[3] = Convert.ToInt32(rg.Substring(3, 1));
                    i[4] = Convert.ToInt32(rg.Substring(4, 1));
                    i[5] = Convert.ToInt32(rg.Substring(5, 1));
                    i[6] = Convert.ToInt32(rg.Substring(6, 1));
                    i[7] = Convert.ToInt32(rg.Substring(7, 1));

                    if (rg.Substring(8, 1).Equals("x") || rg.Substring(8, 1).Equals("X"))
                    {
                        i[8] = 10;
                    }
                    else
                    {
                        i[8] = Convert.ToInt32(rg.Substring(8, 1));
                    }

                }
                catch (Exception)
                {
                    return false;
                }

                // Weights 2 to 9 apply to the first eight digits and 100 to the last. Since 100
                // mod 11 is 1, the last digit simply adds itself modulo 11. Example: 12.345.678-2
                // gives 240 + 200 = 440 = 40 × 11, so it passes; ending in X would add 1000
                // instead.
                i[0] = i[0] * 2;
                i[1] = i[1] * 3;
                i[2] = i[2] * 4;
                i[3] = i[3] * 5;
                i[4] = i[4] * 6;
                i[5] = i[5] * 7;
                i[6] = i[6] * 8;
                i[7] = i[7] * 9;
                i[8] = i[8] * 100;

                var sum = i[0] + i[1] + i[2] + i[3] + i[4] + i[5] + i[6] + i[7] + i[8];

                if (sum % 11 == 0)
                {
                    return true;
                }

            }

            return false;

        }

    }
}
