using System;

namespace CYREVIA.Mercury.CEP
{
    /// <summary>
    /// Modelagem de informações de endereço.
    /// </summary>
    public sealed class Address
    {
        /// <summary>
        /// Public fields with no validation; every field is set from database text and can be
        /// empty.
        /// </summary>
        public String CEP;
        public String UF;
        public String ENDERECO;
        public String INFORMACAO_COMPLEMENTAR;
        public String BAIRRO;
        public String CIDADE;
    }
}
