using System;
using System.ComponentModel;
using System.Collections.Generic;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe que implementa as operações de ProviderConditions
    /// </summary>
    public sealed class ProviderConditions : Base.Object
    {
        #region Enum
        /// <summary>
        /// Its value is stored as 1 and is matched against condition ids elsewhere. The same member
        /// also appears in ProviderConditionsIntervalMode.Types.
        /// </summary>
        public enum Types
        {
            /// <summary>Acesso a versão client sem taxas [Cartão sem taxas]</summary>
            [Description("Acesso a versão client sem taxas")]
            AccessClientWithoutTax = 1
        }

        #endregion Enum

        #region Constants

        /// <summary>
        /// Only active conditions, those with PC_STATUS 'A', are included.
        /// </summary>
        public const string CONST_ProvidersConditions = @"SELECT PC_ID,
                                                                 PC_DESCRIPTION,
                                                                 PC_PRIORITY
                                                            FROM PROVIDERCONDITIONS
                                                           WHERE PC_STATUS = 'A'";

        /// <summary>
        /// Returns the active links between a provider and conditions, one PC_ID per row.
        /// </summary>
        public const string CONST_PC_ID_BY_PRV_ID = @"SELECT PC_ID                                                              
                                                        FROM PROVIDERSXCONDITIONS
                                                       WHERE PRV_ID = >>PRV_ID
                                                         AND PRVC_STATUS = 'A'";
        #endregion Constants

        #region Attributes

        /// <summary>
        /// Each property reads and writes these public fields, so setting either one changes both.
        /// </summary>
        public decimal _PC_ID;
        public string _PC_DESCRIPTION;
        public decimal _PCIT_ID;
        public decimal _PCPM_ID;
        public decimal _PC_PRIORITY;
        /// <summary>
        /// The field name is spelled this way on purpose here, while its property is PC_UPDATEABLE.
        /// </summary>
        public decimal _PC_UPDATEALBE;
        public string _PC_STATUS;
        public DateTime _PC_REGDATE;
        public string _PC_REGUSER;

        #endregion Attributes

        #region Properties

        /// <summary>
        /// Código identificador de Provider Conditions
        /// </summary>
        public decimal PC_ID { get { return _PC_ID; } set { _PC_ID = value; } }

        /// <summary>
        /// Descrição
        /// </summary>
        public string PC_DESCRIPTION { get { return _PC_DESCRIPTION; } set { _PC_DESCRIPTION = value; } }

        /// <summary>
        /// Código do tipo de intervalo
        /// </summary>
        public decimal PCIT_ID { get { return _PCIT_ID; } set { _PCIT_ID = value; } }

        /// <summary>
        /// Código PCPM
        /// </summary>
        public decimal PCPM_ID { get { return _PCPM_ID; } set { _PCPM_ID = value; } }

        /// <summary>
        /// Prioridade
        /// </summary>
        public decimal PC_PRIORITY { get { return _PC_PRIORITY; } set { _PC_PRIORITY = value; } }

        /// <summary>
        /// Indica se a condição pode ser alterada
        /// </summary>
        public decimal PC_UPDATEABLE { get { return _PC_UPDATEALBE; } set { _PC_UPDATEALBE = value; } }

        /// <summary>
        /// Status do registro
        /// </summary>
        public string PC_STATUS { get { return _PC_STATUS; } set { _PC_STATUS = value; } }

        /// <summary>
        /// Data do registro
        /// </summary>
        public DateTime PC_REGDATE { get { return _PC_REGDATE; } set { _PC_REGDATE = value; } }

        /// <summary>
        /// Operador desse registro 
        /// </summary>
        public string PC_REGUSER { get { return _PC_REGUSER; } set { _PC_REGUSER = value; } }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Construtor de ProviderConditions
        /// </summary>
        public ProviderConditions(decimal pPC_ID, string pPC_DESCRIPTION)
        {
            // Only the id and description are set, which matches the two columns selected by the
            // List methods below.
            this.PC_ID = pPC_ID;
            this.PC_DESCRIPTION = pPC_DESCRIPTION;
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Método que retorna a lista todos os status de provider conditions.
        /// PC_UPDATEABLE = 1
        /// </summary>
        public static IObject[] List()
        {
            try
            {
                // Base.Object.List builds objects from the selected columns, so the SELECT must
                // return exactly what the (PC_ID, PC_DESCRIPTION) constructor expects.
                return Base.Object.List(typeof(ProviderConditions), "SELECT PC_ID, PC_DESCRIPTION FROM PROVIDERCONDITIONS WHERE PC_STATUS = 'A' AND PC_UPDATEABLE = 1 ORDER BY PC_PRIORITY");
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao retornar a lista de modalidade de provider", ex);
            }
        }

        /// <summary>
        /// Método que retorna a lista todos os grupos de PROVIDER CONDITIONS associados ao software
        /// WebCorporate para serem exibidos em tela de manutenção de corpo clínico na guia Conditions.
        /// </summary>
        public static IObject[] ListProviderConditionCorporate()
        {
            try
            {
                // Only active conditions tied to the WEBCORPORATE software are returned. There is
                // no PC_UPDATEABLE filter here.
                return Base.Object.List(typeof(ProviderConditions),
                        @"SELECT  PROVIDERCONDITIONS.PC_ID
                                 ,PROVIDERCONDITIONS.PC_DESCRIPTION 
                          FROM  PROVIDERCONDITIONS 
                          INNER JOIN SOFTWARES 
                             ON SOFTWARES.SF_ID = PROVIDERCONDITIONS.SF_ID 
                            AND SOFTWARES.SF_COD = 'WEBCORPORATE'
                          WHERE PROVIDERCONDITIONS.PC_STATUS = 'A' 
                          ORDER BY PROVIDERCONDITIONS.PC_PRIORITY");
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao retornar a lista de grupo de providerconditions associadas ao software WebCorporate", ex);
            }
        }

        /// <summary>
        /// Método que retorna a lista de providerconditions que não estão associados ao produto webcorporate.
        /// </summary>
        public static IObject[] ListProviderCondition()
        {
            try
            {
                // Returns the complement of the corporate list. The OR SF_ID IS NULL clause is
                // needed because NOT IN never matches a NULL SF_ID, so conditions with no software
                // would otherwise be dropped.
                return Base.Object.List(typeof(ProviderConditions),
                       @"SELECT PC_ID,
                                PC_DESCRIPTION
                            FROM PROVIDERCONDITIONS 
                           WHERE (SF_ID NOT IN(SELECT SF_ID 
                                                 FROM SOFTWARES 
                                                WHERE SF_COD = 'WEBCORPORATE')
                              OR SF_ID IS NULL) 
                             AND PC_STATUS = 'A' 
                           ORDER BY PC_PRIORITY");
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao retornar a lista de grupo de providerconditions não associadas ao software WebCorporate", ex);
            }
        }
        #endregion
    }
}
