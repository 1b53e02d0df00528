namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// Query Dictionary - ExternalUser
    /// 
    /// Mantém centralizado todas as queries da tabela ExternalUser
    /// 
    /// </summary>
    public static class ExternalUserQd
    {

        #region Carrega informações de registro pelo ID
        /// <summary>
        /// Retorna um registro dada um ID de usuário
        /// </summary>
        public static string qLoadExternalUser
        {
            get
            {
                return @" SELECT * FROM ExternalUser  WHERE EUSR_ID = {0} ";
            }
        }
        #endregion

        #region Autenticacao
        public static string qExternalUserLogin
        {
            get {
                return @"
                             SELECT  
								  ExternalUser.EUSR_ID
								, ExternalUser.EUSR_LOGIN
								, ExternalUser.EUSR_PASSWORD
								, ExternalUserxTransportProvider.TP_ID
			                 FROM 
								ExternalUser LEFT JOIN ExternalUserxTransportProvider 
									ON	ExternalUser.EUSR_ID = ExternalUserxTransportProvider.EUSR_ID
							WHERE 
									EUSR_LOGIN		= >>EUSR_LOGIN
								AND EUSR_PASSWORD	= >>EUSR_PASSWORD
								AND EUSR_STATUS		= 'A'";
            }
        }
        #endregion

        #region # Contagem de ExternalUser #
        /// <summary>
        /// Retorna a quantidade de registros que existem na tabela
        /// ExternalUser
        /// </summary>
        public static string qExternalUserCount
        {
            get
            {
                return @" SELECT COUNT(*) FROM ExternalUser"; 
            }
        }
        #endregion

    }

}
