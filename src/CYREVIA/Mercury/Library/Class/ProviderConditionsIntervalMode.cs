/*
 * Describes an interval mode of a provider condition and reads modes from the database. List turns
 * every row of PROVIDERCONDITIONSINTERVALMODE into objects of this class and wraps any failure in
 * a new exception. GetDataCombo instead pairs each mode with the active provider conditions of the
 * same interval type. It returns the raw query result inside an OperationResult and stores errors
 * there rather than throwing them. Neither method changes shared state; each opens its own
 * database through DataBase.Instance.
 */
using System;
using System.ComponentModel;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe que implementa as operações de ProviderConditionsIntervalMode
    /// </summary>
    public sealed class ProviderConditionsIntervalMode : CYREVIA.Mercury.Library.Base.Object
    {
        #region Enum
        public enum Types
        {
            /// <summary>Acesso a versão client sem taxas [Cartão sem taxas]</summary>
            [Description("Acesso a versão client sem taxas")]
            AccessClientWithoutTax = 1,
        }

        #endregion Enum

        #region Attributes

        public decimal _PCIM_ID;
        /// <summary>
        /// The constructor does not set this field, so it stays 0 unless a caller assigns PCIT_ID.
        /// </summary>
        public decimal _PCIT_ID;
        public string _PCIM_DESCRIPTION;

        #endregion Attributes

        #region Properties

        /// <summary>
        /// Identificador do Intervalo Mode
        /// </summary>
        public decimal PCIM_ID { get { return _PCIM_ID; } set { _PCIM_ID = value; } }

        /// <summary>
        /// Identificador do Intervalo Type
        /// </summary>
        public decimal PCIT_ID { get { return _PCIT_ID; } set { _PCIT_ID = value; } }

        /// <summary>
        /// Descrição
        /// </summary>
        public string PCIM_DESCRIPTION { get { return _PCIM_DESCRIPTION; } set { _PCIM_DESCRIPTION = value; } }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Construtor de ProviderConditionsIntervalMode
        /// </summary>
        public ProviderConditionsIntervalMode(decimal pPCIM_ID, string pPCIM_DESCRIPTION)
        {
            // Only the key and description are set here; PCIT_ID keeps its default of 0.
            this.PCIM_ID = pPCIM_ID;
            this.PCIM_DESCRIPTION = pPCIM_DESCRIPTION;
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Método que retorna a lista todos os tipos de Intervalos ProviderConditionsIntervalMode.
        /// </summary>
        public static IObject[] List()
        {
            try
            {
                // The query has no WHERE and no ORDER BY, so it reads every mode in whatever order
                // the database returns.
                return Base.Object.List(typeof(ProviderConditionsIntervalMode), "SELECT PCIM_ID, PCIM_DESCRIPTION FROM PROVIDERCONDITIONSINTERVALMODE");
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception, so its details and stack
                // trace remain available to the caller.
                throw new Exception("Erro ao retornar a lista de tipo de modalidade de provider", ex);
            }
        }

        /// <summary>
        /// Método que retorna os dados referente ao combox PCIM 
        /// </summary>
        public static OperationResult GetDataCombo()
        {
            OperationResult lOperationResult = null;

            try
            {
                lOperationResult = new OperationResult();
                // A mode is joined to conditions only through the shared PCIT_ID, so it appears
                // once for each active condition of its type. For example, a type with 2 modes and
                // 3 active conditions gives 6 rows, and a mode whose type has no active condition
                // gives none.
                SelectCommand lSelectCommand = new SelectCommand(@"SELECT PCIM.PCIM_ID, 
                                                                           PCIM.PCIM_DESCRIPTION,
                                                                           PC.PC_ID
                                                                      FROM PROVIDERCONDITIONSINTERVALMODE PCIM
                                                                     INNER JOIN PROVIDERCONDITIONSINTERVALTYPE PCIT
                                                                        ON PCIM.PCIT_ID = PCIT.PCIT_ID
                                                                     INNER JOIN PROVIDERCONDITIONS PC
                                                                        ON PC.PCIT_ID = PCIT.PCIT_ID
                                                                     WHERE PC.PC_STATUS = 'A'");
                // ReturnObject receives whatever ReturnData produces for the whole result set, and
                // callers cast it themselves.
                lOperationResult.ReturnObject = lSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());
            }
            catch (System.Exception ex)
            {
                // The exception is stored rather than thrown, so callers must check the result for
                // an error before reading ReturnObject.
                lOperationResult.OperationException = new SerializableException(ex);
            }
            return lOperationResult;

        }

        #endregion
    }
}
