using System;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Classe ValidatordisplaysmtCollection
    /// </summary>
    /// <TableName>VALIDATORDISPLAYSMT</TableName>
    /// <PrimaryKey Seq="1">VDM_CODE</PrimaryKey>
    /// <AutoIncrementPrimeKey>N</AutoIncrementPrimeKey>
    [Serializable()]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class ValidatordisplaysmtCollection : CollectionBase
    {

        #region "Constructors/Destructors/Clones"

        /// <summary>
        /// Cria uma nova instância da classe ValidatordisplaysmtCollection
        /// </summary>
        public ValidatordisplaysmtCollection()
            : base()
        {
        }

        /// <summary>
        /// Cria uma nova instância da classe ValidatordisplaysmtCollection
        /// </summary>
        public ValidatordisplaysmtCollection(Int32 Page, int NumberofRegs, string Filter)
            : base(typeof(ValidatorDisplaysmt), NumberofRegs, Page,
                        @"SELECT cast(VDM_CODE as decimal)VDM_CODE,
       VDM_DESC,
       cast(VDM_LEDSETTINGS as decimal)VDM_LEDSETTINGS,
       cast(VDM_OPTIONS as decimal)VDM_OPTIONS,
       VDM_STATUS,
       VDM_REGDATE,
       VDM_REGUSER,
       cast(0 as decimal)PISCAVERMELHO,
       cast(0 as decimal)PISCAAMARELO,
       cast(0  as decimal)PISCAVERDE,
       cast(0 as decimal) BEEPCURTO ,
       cast(0 as decimal) VERMELHO ,
       cast(0 as decimal) AMARELO ,
       cast(0 as decimal) VERDE ,
       cast(0 as decimal) BEEPLONGO ,
       cast(0 as decimal) SETLEDS ,
       cast(0 as decimal) ORLEDS 
       FROM VALIDATORDISPLAYSMT " + Filter)
        { }

        /// <summary>
        /// Cria uma nova instância da classe ValidatordisplaysmtCollection
        /// </summary>
        public ValidatordisplaysmtCollection(bool All)
            : base(typeof(ValidatorDisplaysmt), @"SELECT cast(VDM_CODE as decimal)VDM_CODE,
       VDM_DESC,
       cast(VDM_LEDSETTINGS as decimal)VDM_LEDSETTINGS,
       cast(VDM_OPTIONS as decimal)VDM_OPTIONS,
       VDM_STATUS,
       VDM_REGDATE,
       VDM_REGUSER,
       cast(0 as decimal)PISCAVERMELHO,
       cast(0 as decimal)PISCAAMARELO,
       cast(0  as decimal)PISCAVERDE,
       cast(0 as decimal) BEEPCURTO ,
       cast(0 as decimal) VERMELHO ,
       cast(0 as decimal) AMARELO ,
       cast(0 as decimal) VERDE ,
       cast(0 as decimal) BEEPLONGO ,
       cast(0 as decimal) SETLEDS ,
       cast(0 as decimal) ORLEDS 
       FROM VALIDATORDISPLAYSMT " + (All ? " " : "WHERE VDM_STATUS = 'A'") + " ORDER BY VDM_DESC")
        { }

        #endregion "Constructors/Destructors"

    }
}
