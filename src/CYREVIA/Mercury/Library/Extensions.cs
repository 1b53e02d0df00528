/*
 * Static helpers for scaling money values by a factor read from settings and for spelling a number
 * of up to three digits in upper-case Portuguese words. The three finance methods share one
 * pattern: null or DBNull gives 0, otherwise the value is converted and multiplied or divided by
 * FINANCENUMBERFACTOR from the VTWEB settings. With a non-zero factor, ToFinance and FromFinance
 * undo each other. NumberInFull splits a three-digit string into hundreds, tens and units and
 * joins the words with E.
 */
using System;
using System.Text;
using System.Data.OracleClient;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library {
    public static class Extensions {
        /// <summary>
        /// Converter financeiro: Multiplica qualquer número pelo fator financeiro(100)
        /// </summary>
        /// <param name="pValue">valor a ser converido</param>
        /// <returns>valor convertido em decimal</returns>
        public static decimal ToFinance(object pValue) {

            // Null and DBNull return 0 before the setting is read, so empty columns never reach
            // the conversion.
            if (pValue == null || pValue == DBNull.Value)
                return 0;

            decimal returnValue;

            try {
                returnValue = Convert.ToDecimal(pValue);
                // The factor is read on each call. If it holds 100, 12.34 becomes 1234.
                decimal financeNumberFactor = Convert.ToDecimal(Settings.ReturnSPValue("FINANCENUMBERFACTOR", "VTWEB"));
                returnValue *= financeNumberFactor;
            } catch {
                // Conversion errors from the value or the setting reach the caller unchanged.
                throw;
            }

            return returnValue;
        }

        /// <summary>
        /// Converter financeiro: Multiplica qualquer número pelo fator financeiro(100)
        /// </summary>
        /// <param name="pValue">valor a ser converido</param>
        /// <returns>valor convertido em decimal</returns>
        public static float ToFinanceSingle(object pValue) {

            if (pValue == null || pValue == DBNull.Value)
                return 0;

            float returnValue;

            try {
                // Same steps as ToFinance but in single precision, so large or long fractional
                // values can lose digits.
                returnValue = Convert.ToSingle(pValue);
                float financeNumberFactor = Convert.ToSingle(Settings.ReturnSPValue("FINANCENUMBERFACTOR", "VTWEB"));
                returnValue *= financeNumberFactor;
            } catch {
                throw;
            }

            return returnValue;
        }

        /// <summary>
        /// Converter financeiro: Divide qualquer número pelo fator financeiro(100)
        /// </summary>
        /// <param name="pValue">valor a ser converido</param>
        /// <returns>valor convertido em decimal</returns>
        public static decimal FromFinance(object pValue) {

            // Null and DBNull return 0 here too, matching ToFinance.
            if (pValue == null || pValue == DBNull.Value)
                return 0;

            decimal returnValue;

            try {
                returnValue = Convert.ToDecimal(pValue);
                decimal financeNumberFactor = Convert.ToDecimal(Settings.ReturnSPValue("FINANCENUMBERFACTOR", "VTWEB"));
                // Reverses ToFinance: with a factor of 100, 1234 becomes 12.34. A factor of 0
                // makes the decimal division throw.
                returnValue /= financeNumberFactor;
            } catch {
                throw;
            }

            return returnValue;
        }

        public static string NumberInFull(int pNumber)
        {

            // Zero and negative numbers give an empty string.
            if (pNumber <= 0)
                return string.Empty;

            StringBuilder numberInFull = new StringBuilder();

            // Número com parte decimal
            // (função foi construida para suportar até 3 casas decimais)
            if (pNumber > 0 & pNumber < 1)
            {
                pNumber = pNumber * 100;
            }

            // The format pads to three digits, so 7 becomes 007. Values above 999 produce more
            // digits, and only the first three are read: 1234 is spelled as 123.
            string formattedNumber = pNumber.ToString("000");

            int firstChar = Convert.ToInt32(formattedNumber.Substring(0, 1));
            int secondChar = Convert.ToInt32(formattedNumber.Substring(1, 1));
            int thirdChar = Convert.ToInt32(formattedNumber.Substring(2, 1));

            // Exactly 100 is CEM; any other number in the hundred range is CENTO followed by the
            // rest, as in CENTO E UM.
            if (firstChar == 1) numberInFull.Append((secondChar + thirdChar == 0 ? "CEM" : "CENTO"));
            else if (firstChar == 2) numberInFull.Append("DUZENTOS");
            else if (firstChar == 3) numberInFull.Append("TREZENTOS");
            else if (firstChar == 4) numberInFull.Append("QUATROCENTOS");
            else if (firstChar == 5) numberInFull.Append("QUINHENTOS");
            else if (firstChar == 6) numberInFull.Append("SEISCENTOS");
            else if (firstChar == 7) numberInFull.Append("SETECENTOS");
            else if (firstChar == 8) numberInFull.Append("OITOCENTOS");
            else if (firstChar == 9) numberInFull.Append("NOVECENTOS");

            // A tens digit of 1 picks one word for 10 to 19 from the units digit. E is prefixed
            // only when a hundreds word was written, so 115 gives CENTO E QUINZE.
            if (secondChar == 1)
            {
                if (thirdChar == 0) numberInFull.Append((firstChar > 0 ? " E " : string.Empty) + "DEZ");
                else if (thirdChar == 1) numberInFull.Append((firstChar > 0 ? " E " : string.Empty) + "ONZE");
                else if (thirdChar == 2) numberInFull.Append((firstChar > 0 ? " E " : string.Empty) + "DOZE");
                else if (thirdChar == 3) numberInFull.Append((firstChar > 0 ? " E " : string.Empty) + "TREZE");
                else if (thirdChar == 4) numberInFull.Append((firstChar > 0 ? " E " : string.Empty) + "QUATORZE");
                else if (thirdChar == 5) numberInFull.Append((firstChar > 0 ? " E " : string.Empty) + "QUINZE");
                else if (thirdChar == 6) numberInFull.Append((firstChar > 0 ? " E " : string.Empty) + "DEZESSEIS");
                else if (thirdChar == 7) numberInFull.Append((firstChar > 0 ? " E " : string.Empty) + "DEZESSETE");
                else if (thirdChar == 8) numberInFull.Append((firstChar > 0 ? " E " : string.Empty) + "DEZOITO");
                else if (thirdChar == 9) numberInFull.Append((firstChar > 0 ? " E " : string.Empty) + "DEZENOVE");
            }
            else if (secondChar == 2) numberInFull.Append((firstChar > 0 ? " E " : string.Empty) + "VINTE");
            else if (secondChar == 3) numberInFull.Append((firstChar > 0 ? " E " : string.Empty) + "TRINTA");
            else if (secondChar == 4) numberInFull.Append((firstChar > 0 ? " E " : string.Empty) + "QUARENTA");
            else if (secondChar == 5) numberInFull.Append((firstChar > 0 ? " E " : string.Empty) + "CINQUENTA");
            else if (secondChar == 6) numberInFull.Append((firstChar > 0 ? " E " : string.Empty) + "SESSENTA");
            else if (secondChar == 7) numberInFull.Append((firstChar > 0 ? " E " : string.Empty) + "SETENTA");
            else if (secondChar == 8) numberInFull.Append((firstChar > 0 ? " E " : string.Empty) + "OITENTA");
            else if (secondChar == 9) numberInFull.Append((firstChar > 0 ? " E " : string.Empty) + "NOVENTA");

            // Complemento
            if (formattedNumber.Substring(1, 1) != "1" && thirdChar != 0 && numberInFull.ToString() != string.Empty)
                numberInFull.Append(" E ");

            // Units are spelled only outside the teens, whose words already include them. 342
            // gives TREZENTOS E QUARENTA E DOIS, and 7 gives SETE with no leading E because
            // nothing precedes it.
            if (formattedNumber.Substring(1, 1) != "1")
            {
                if (thirdChar == 1) numberInFull.Append("UM");
                else if (thirdChar == 2) numberInFull.Append("DOIS");
                else if (thirdChar == 3) numberInFull.Append("TRÊS");
                else if (thirdChar == 4) numberInFull.Append("QUATRO");
                else if (thirdChar == 5) numberInFull.Append("CINCO");
                else if (thirdChar == 6) numberInFull.Append("SEIS");
                else if (thirdChar == 7) numberInFull.Append("SETE");
                else if (thirdChar == 8) numberInFull.Append("OITO");
                else if (thirdChar == 9) numberInFull.Append("NOVE");
            }


            // Numbers whose digits are all zero after padding never reach here, because values of
            // 0 or less already returned empty.
            return numberInFull.ToString();
        }
    }
}
