using System;

namespace CYREVIA.Mercury.DataObjects.EOD
{
    public static class BinaryFieldValidation
    {
        /// <summary>
        /// Verifica se campo é vário com formato dinâmico
        /// </summary>
        /// <param name="pField">Campo a verificar</param>
        /// <returns>true se o campo contém '#'</returns>
        public static bool IsDynamicField(string pField)
        {
            var lbRetorno = false;

            try
            {
                if (pField.Contains("#"))
                    lbRetorno = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lbRetorno;
        }
    }
}
