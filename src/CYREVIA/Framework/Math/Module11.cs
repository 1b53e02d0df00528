/*
 * Computes a mod-11 check digit by weighting each character from the rightmost, with weights
 * cycling 2 to 9.
 */
using System;

namespace CYREVIA.Framework.Math
{
    public static class Module11
    {
        public static int Execute(string pNumber)
        {
            try
            {
                int intSum = 0;
                int intPeso = 2;
                int intResto = 0;

                if (pNumber != null)
                {
                    for (int intX = pNumber.Length - 1; intX >= 0; intX--)
                    {
                        // Subtracting 48 turns the characters '0' to '9' into 0 to 9.
                        intSum += (pNumber[intX] - 48) * intPeso;
                        intPeso++;
                        if (intPeso > 9) intPeso = 2;
                    }

                    // For "123": 3*2 + 2*3 + 1*4 = 16, and 16 % 11 = 5, so the digit is 6.
                    intResto = (11 - ((intSum) % 11));
                    // Sum remainders of 0 and 1 would give 11 and 10, so both map to 1.
                    if (intResto > 9) intResto = 1;
                }

                return intResto;
            }
            catch (Exception exc)
            {
                throw new Exception("Erro ao Efetuar Module11", exc);
            }
        }
    }
}
