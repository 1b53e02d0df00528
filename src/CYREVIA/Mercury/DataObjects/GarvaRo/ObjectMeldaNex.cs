using System;

namespace CYREVIA.Mercury.DataObjects.GarvaRo
{
    /// <summary>
    /// Classe de objeto GARVARO
    /// </summary>
    [Serializable]
    public class ObjectMeldaNex
    {
        #region Propriedades do objeto
        /// <summary>
        /// These private fields are what serialization stores, so renaming them changes the
        /// serialized form.
        /// </summary>
        private string _Id;
        private string _Desc;
        /// <summary>
        /// Propriedade que guarda o valor do Identificador
        /// </summary>
        public string gId { get { return _Id; } set { _Id = value; } }
        /// <summary>
        /// Propriedade que guarda o valor da Descricao
        /// </summary>
        public string gDesc { get { return _Desc; } set { _Desc = value; } }
        
        #endregion
        #region Contrutores
        /// <summary>
        /// Construtor de inicializo do objeto
        /// </summary>
        public ObjectMeldaNex()
        { }

        /// <summary>
        /// Construtor de inicializo do objeto com parmetros.
        /// </summary>
        /// <param name="pId">id</param>
        /// <param name="pDesc">descrio</param>
        public ObjectMeldaNex(string pId, string pDesc)
        {
            gId = pId;
            gDesc = pDesc;
        }
        #endregion
        #region Sobrescrita de mtodos
        /// <summary>
        /// Mtodo de comparao de objetos sobrescrito.
        /// </summary>
        /// <param name="obj">objeto a ser comparado</param>
        /// <returns>valor booleano informando se os objetos so iguais</returns>
        public override bool Equals(object obj)
        {
            // Only gId counts, with ordinal string comparison; gDesc is ignored and two null ids
            // are equal. A null argument or another type gives false.
            ObjectMeldaNex other = obj as ObjectMeldaNex;
            return (other != null && gId == other.gId);
        }
        #endregion
    }
}
