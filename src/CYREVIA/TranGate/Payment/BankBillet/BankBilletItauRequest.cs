/*
 * Holds the request body as plain settable properties with no logic. Scalar fields sit on
 * BankBilletItauRequest. Each group (beneficiario, pagador, moeda, juros, multa,
 * recebimento_divergente) is its own class held in a property of the same name, and grupo_desconto
 * is a list. Under the property-name mapping, each group becomes a nested JSON object and the list
 * becomes an array.
 */
using System.Collections.Generic;

namespace CYREVIA.TranGate.Payment.BankBillet
{
    /// <summary>
    /// Body posted to the Itaú online registration; property names are the JSON field names.
    /// </summary>
    public class BankBilletItauRequest
    {
        public int tipo_ambiente { get; set; }
        public int tipo_registro { get; set; }
        public int tipo_cobranca { get; set; }
        public string tipo_produto { get; set; }
        public string subproduto { get; set; }
        /// <summary>
        /// The property type and the property share a name, and the property name is the JSON key.
        /// </summary>
        public beneficiario beneficiario { get; set; }
        public string titulo_aceite { get; set; }
        public pagador pagador { get; set; }
        public string tipo_carteira_titulo { get; set; }
        public moeda moeda { get; set; }
        public string nosso_numero { get; set; }
        public string digito_verificador_nosso_numero { get; set; }
        public string data_vencimento { get; set; }
        /// <summary>
        /// Amounts such as valor_cobrado are strings, so they are written as JSON strings, not
        /// numbers.
        /// </summary>
        public string valor_cobrado { get; set; }
        public string especie { get; set; }
        public string data_emissao { get; set; }
        public int tipo_pagamento { get; set; }
        /// <summary>
        /// Unlike the amounts, this flag and the tipo_* integers are typed, so they serialize as a
        /// JSON boolean and numbers.
        /// </summary>
        public bool indicador_pagamento_parcial { get; set; }
        public juros juros { get; set; }
        public multa multa { get; set; }
        /// <summary>
        /// A list, so several discount entries can be sent. A null list is left to the serializer
        /// to write.
        /// </summary>
        public List<grupo_desconto> grupo_desconto { get; set; }
        public recebimento_divergente recebimento_divergente { get; set; }
    }

    public class beneficiario
    {
        public string cpf_cnpj_beneficiario { get; set; }
        public string agencia_beneficiario { get; set; }
        public string conta_beneficiario { get; set; }
        public string digito_verificador_conta_beneficiario { get; set; }
    }

    public class pagador
    {
        public string cpf_cnpj_pagador { get; set; }
        public string nome_pagador { get; set; }
        public string logradouro_pagador { get; set; }
        public string bairro_pagador { get; set; }
        public string cidade_pagador { get; set; }
        public string uf_pagador { get; set; }
        public string cep_pagador { get; set; }
    }

    public class moeda
    {
        public string codigo_moeda_cnab { get; set; }
    }

    /// <summary>
    /// juros and multa each carry a type code with both a fixed value and a percentage field.
    /// </summary>
    public class juros
    {
        public int tipo_juros { get; set; }
        public string valor_juros { get; set; }
        public string percentual_juros { get; set; }
    }

    public class multa
    {
        public int tipo_multa { get; set; }
        public string valor_multa { get; set; }
        public string percentual_multa { get; set; }
    }

    public class grupo_desconto
    {
        public string tipo_desconto { get; set; }
    }

    public class recebimento_divergente
    {
        public string tipo_autorizacao_recebimento { get; set; }
    }
}
