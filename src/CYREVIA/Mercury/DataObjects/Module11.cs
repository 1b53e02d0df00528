/*
 * Computes a modulus-11 check digit for a string of decimal digits in three variants. Each weights
 * the digits from the rightmost leftward starting at 2, reduces the weighted sum modulo 11 and
 * maps the remainder to one digit. They differ in where the weights wrap back to 2 (after 9 or
 * after 7) and in how remainders 0 and 1 are mapped; a null input yields 0 in each.
 */
using System;

namespace CYREVIA.Mercury.DataObjects
{
    public static class Module11
    {
        /// <summary>
        /// Verifica Digito do Endereco de Leitura
        /// Recebe o endereco sem o digito 
        /// Ex: 13600020030118
        /// </summary>
        public static int Execute(string pNumber)
        {
            try
            {
                int soma = 0;
                int peso = 2;
                int digito = 0;

                if (pNumber != null)
                {
                    for (int i = pNumber.Length - 1; i >= 0; i--)
                    {
                        // Subtracting 48 turns '0' through '9' into 0 through 9; other characters
                        // are not rejected and add their code minus 48. For "123": 3×2 + 2×3 + 1×4
                        // = 16.
                        soma = soma + ((pNumber[i] - 48) * peso);
                        peso = peso + 1;

                        if (peso > 9)
                            peso = 2;
                    }

                    // 16 % 11 = 5 gives 6. Remainders 0 and 1 give 11 and 10, both mapped to 1,
                    // and an empty string (sum 0) also returns 1.
                    digito = 11 - (soma % 11);

                    if (digito > 9)
                        digito = 1;
                }

                return digito;

            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao Efetuar Module11", ex);
            }
        }

        /// <summary>
        /// Verifica Digito do Endereco de Leitura
        /// Recebe o endereco sem o digito 
        /// Ex: 13600020030118
        /// </summary>
        public static int Module11Base7(string pNumber)
        {
            try
            {
                int soma = 0;
                int peso = 2;
                int digito = 0;

                if (pNumber != null)
                {
                    for (int i = pNumber.Length - 1; i >= 0; i--)
                    {
                        soma = soma + ((pNumber[i] - 48) * peso);
                        peso = peso + 1;

                        // Weights wrap after 7 here, so for "1000000" the leading 1 gets weight 2
                        // (sum 2, digit 9), where Execute gives it weight 8 (sum 8, digit 3).
                        if (peso > 7)
                            peso = 2;
                    }

                    // Remainder 1 returns 10 (callers write it as "P"); remainder 0 gives the digit 0.
                    digito = 11 - (soma % 11);
                    if (digito == 11)
                        digito = 0;
                }

                return digito;

            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao Efetuar Module11", ex);
            }
        }

        /// <summary>
        /// Verifica Digito do Endereco de Leitura
        /// Recebe o endereco sem o digito 
        /// Ex: 13600020030118
        /// </summary>
        public static int Module11Base9(string pNumber)
        {
            try
            {
                int soma = 0;
                int peso = 2;
                int digito = 0;
                int resto = 0;

                if (pNumber != null)
                {
                    for (int i = pNumber.Length - 1; i >= 0; i--)
                    {
                        soma = soma + ((pNumber[i] - 48) * peso);
                        peso = peso + 1;

                        if (peso > 9)
                            peso = 2;
                    }

                    // These steps yield the remainder of soma divided by 11; for 16: 16/11 = 1,
                    // 1×11 = 11, |11 − 16| = 5.
                    resto = soma / 11;
                    resto = resto * 11;
                    resto = Math.Abs(resto - soma);
                    digito = resto;

                    // Unlike Execute, remainders 0 and 1 give 0; 10 gives 1 and any other
                    // remainder gives 11 minus it, so 5 returns 6.
                    switch (digito)
                    {
                        case 0:
                            digito = 0;
                            break;

                        case 1:
                            digito = 0;
                            break;

                        case 10:
                            digito = 1;
                            break;

                        default:
                            digito = Math.Abs(digito - 11);
                            break;
                    }

                }

                return digito;

            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao Efetuar Module11", ex);
            }
        }
    }
}
