using System;
using System.Net;
using System.Net.Mail;
using System.Text.RegularExpressions;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Framework.Mail
{
    /// <summary>
    /// All overloads of SendMail funnel into Send. Recipient strings use ';' as the separator.
    /// </summary>
    public static class Message
    {
        /// <summary>
        /// Metodo para enviar uma mensagem via EMAIL.
        /// </summary>
        /// <param name="pStrFrom">E-Mail do Remetente.</param>
        /// <param name="pStrTo">E-Mail do(s) Destinatario(s). Separado por ';'.</param>
        /// <param name="pStrCC">E-Mail do Copia Para. Separado por ';'.</param>
        /// <param name="pStrBCC">E-Mail do Copia Cega.</param>
        /// <param name="pStrSubject">Assunto da Mensagem.</param>
        /// <param name="pStrBody">Corpo da Mensagem.</param>
        /// <param name="pStrSmtpServer">Servidor STMP correspondente ao E-Mail do Remetente.</param>
        /// <param name="pIsHTML">Corpo da Mensagem está no Formato HTML?</param>
        /// <param name="pSmtp_UserName">Usuário do STMP.</param>
        /// <param name="pSmtp_PassWord">Senha do STMP.</param>
        /// <param name="pSmtp_EnableSsl">Habilita o Secure Sockets Layer (SSL), garante a segurança da comunicação.</param>
        public static void SendMail(string pStrFrom, string pStrTo, string pStrCC, string pStrBCC, string pStrSubject, string pStrBody, string pStrSmtpServer,
            bool pIsHTML, string pSmtp_UserName, string pSmtp_PassWord, string pSmtp_EnableSsl)
        {
            Send(pStrFrom, pStrTo, pStrCC, pStrBCC, pStrSubject, pStrBody, pStrSmtpServer, pIsHTML, pSmtp_UserName, pSmtp_PassWord, pSmtp_EnableSsl, null, 0);
        }

        /// <summary>
        /// Metodo para enviar uma mensagem via EMAIL.
        /// </summary>
        /// <param name="pStrFrom">E-Mail do Remetente.</param>
        /// <param name="pStrTo">E-Mail do(s) Destinatario(s). Separado por ';'.</param>
        /// <param name="pStrCC">E-Mail do Copia Para. Separado por ';'.</param>
        /// <param name="pStrBCC">E-Mail do Copia Cega.</param>
        /// <param name="pStrSubject">Assunto da Mensagem.</param>
        /// <param name="pStrBody">Corpo da Mensagem.</param>
        /// <param name="pStrSmtpServer">Servidor STMP correspondente ao E-Mail do Remetente.</param>
        /// <param name="pIsHTML">Corpo da Mensagem está no Formato HTML?</param>
        /// <param name="pSmtp_UserName">Usuário do STMP.</param>
        /// <param name="pSmtp_PassWord">Senha do STMP.</param>
        /// <param name="pSmtp_EnableSsl">Habilita o Secure Sockets Layer (SSL), garante a segurança da comunicação.</param>
        /// <param name="pAttachmentPath">Caminho dos Anexos.</param>
        public static void SendMail(string pStrFrom, string pStrTo, string pStrCC, string pStrBCC, string pStrSubject, string pStrBody, string pStrSmtpServer,
            bool pIsHTML, string pSmtp_UserName, string pSmtp_PassWord, string pSmtp_EnableSsl, string pAttachmentPath)
        {
            Send(pStrFrom, pStrTo, pStrCC, pStrBCC, pStrSubject, pStrBody, pStrSmtpServer, pIsHTML, pSmtp_UserName, pSmtp_PassWord, pSmtp_EnableSsl, pAttachmentPath, 0);
        }


        /// <summary>
        /// Metodo para enviar uma mensagem via EMAIL.
        /// </summary>
        /// <param name="pStrFrom">E-Mail do Remetente.</param>
        /// <param name="pStrTo">E-Mail do(s) Destinatario(s). Separado por ';'.</param>
        /// <param name="pStrCC">E-Mail do Copia Para. Separado por ';'.</param>
        /// <param name="pStrBCC">E-Mail do Copia Cega.</param>
        /// <param name="pStrSubject">Assunto da Mensagem.</param>
        /// <param name="pStrBody">Corpo da Mensagem.</param>
        /// <param name="pStrSmtpServer">Servidor STMP correspondente ao E-Mail do Remetente.</param>
        /// <param name="pIsHTML">Corpo da Mensagem está no Formato HTML?</param>
        /// <param name="pSmtp_UserName">Usuário do STMP.</param>
        /// <param name="pSmtp_PassWord">Senha do STMP.</param>
        /// <param name="pSmtp_EnableSsl">Habilita o Secure Sockets Layer (SSL), garante a segurança da comunicação.</param>
        /// <param name="pAttachmentPath">Caminho dos Anexos.</param>
        /// <param name="pSMTP_PORT">Porta SMTP</param>
        public static void SendMail(string pStrFrom, string pStrTo, string pStrCC, string pStrBCC, string pStrSubject, string pStrBody, string pStrSmtpServer,
            bool pIsHTML, string pSmtp_UserName, string pSmtp_PassWord, string pSmtp_EnableSsl, string pAttachmentPath, int pSMTP_PORT)
        {
            Send(pStrFrom, pStrTo, pStrCC, pStrBCC, pStrSubject, pStrBody, pStrSmtpServer, pIsHTML, pSmtp_UserName, pSmtp_PassWord, pSmtp_EnableSsl, pAttachmentPath, pSMTP_PORT);
        }


        /// <summary>
        /// Metodo para Validar o e-mail
        /// </summary>
        /// <param name="eMail">Email a ser validado.</param>
        /// <returns>Retorna se o Email é válido ou não.</returns>
        public static bool ValidateMail(string eMail)
        {
            try
            {
                var strRegex = @"^[a-zA-Z][\w\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$";
                var re = new Regex(strRegex);
                var retorno = re.Match(eMail);
                return retorno.Success;
            }
            catch (Exception ex)
            {
                // A null eMail makes Match throw ArgumentNullException, which reaches the caller
                // wrapped here instead of returning false.
                throw new Exception("Erro ao Efetuar ValidarEmail", ex);
            }
        }


        private static void Send(string pStrFrom, string pStrTo, string pStrCC, string pStrBCC, string pStrSubject, string pStrBody, string pStrSmtpServer,
            bool pIsHTML, string pSmtp_UserName, string pSmtp_PassWord, string pSmtp_EnableSsl, string pAttachmentPath, int pSMTP_Port)
        {
            try
            {
                using (MailMessage olMail = new MailMessage())
                {

                // The attachment holds the file open until the message is disposed at the end of
                // the using block.
                if (!(pAttachmentPath == null || string.IsNullOrEmpty(pAttachmentPath)))
                {
                    System.Net.Mail.Attachment attachment = new System.Net.Mail.Attachment(pAttachmentPath);
                    olMail.Attachments.Add(attachment);
                }

                olMail.From = new MailAddress(pStrFrom);

                // Empty pieces from "a@x;;b@y" or a trailing ';' are skipped, but pieces with
                // spaces are not trimmed or skipped, so "a@x; b@y" passes " b@y" to MailAddress. A
                // null pStrTo or pStrCC throws here; callers must pass an empty string when there
                // are no copies.
                var strArryTo = pStrTo.Split(';');
                foreach (string item in strArryTo)
                {
                    if (!string.IsNullOrEmpty(item))
                        olMail.To.Add(new MailAddress(item));
                }

                var strArryCC = pStrCC.Split(';');
                foreach (string item in strArryCC)
                {
                    if (!string.IsNullOrEmpty(item))
                        olMail.CC.Add(new MailAddress(item));
                }
                // Unlike To and CC, blind copy takes a single address and is not split on ';'.
                if (!string.IsNullOrEmpty(pStrBCC))
                    olMail.Bcc.Add(new MailAddress(pStrBCC));

                olMail.Subject = pStrSubject;
                olMail.IsBodyHtml = pIsHTML;

                string useImageMail = SystemParameters.USEIMAGEMAIL;
                // Only the exact text "1" turns on the picture; any other value, including null or
                // " 1", sends the plain body. In picture mode the body goes only into the HTML
                // view and pIsHTML does not change how the body is rendered.
                if (string.Equals(useImageMail, "1"))
                {
                    // Retorna um AlternateView com a Imagem correspondente
                    AlternateView myView = Body_AlternateView(pStrBody);
                    olMail.AlternateViews.Add(myView);
                }
                else
                    olMail.Body = pStrBody;

                // Sets the process-wide protocol for every later ServicePoint connection, not only
                // this client, so other outgoing TLS in the application is limited to TLS 1.2
                // after the first send.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                using (SmtpClient olSmtpClient = new SmtpClient())
                {

                olSmtpClient.Host = pStrSmtpServer;
                // Convert.ToBoolean accepts only "True" or "False" in any case, with null meaning
                // false; "1" or "sim" throws FormatException, which ends up wrapped as a send
                // error.
                olSmtpClient.EnableSsl = Convert.ToBoolean(pSmtp_EnableSsl);
                // Zero or a negative number keeps the SmtpClient default port, which is why the
                // shorter overloads pass 0.
                if (pSMTP_Port > 0)
                    olSmtpClient.Port = pSMTP_Port;

                // An empty user name sends with the process's Windows credentials; the password is
                // ignored in that case.
                if ((pSmtp_UserName == null || pSmtp_UserName.Length == 0))
                    olSmtpClient.Credentials = CredentialCache.DefaultNetworkCredentials;
                else
                    olSmtpClient.Credentials = new NetworkCredential(pSmtp_UserName, pSmtp_PassWord);

                olSmtpClient.Send(olMail);
                }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including bad addresses and SMTP errors, is rethrown as a plain
                // Exception; callers must read InnerException for the cause.
                throw new Exception("Erro ao Efetuar SendMail", ex);
            }

        }

        /// <summary>
        /// Retorna um "corpo" de Email configurado com Imagem
        /// e texto do Corpo do email (entrada de Parametro)
        /// </summary>
        /// <param name="pStrBody">Corpo do E-Mail</param>
        /// <returns></returns>
        private static AlternateView Body_AlternateView(string pStrBody)
        {
            // configura a imagem no Email
            string path = SystemParameters.PATHIMAGEMAIL;
            // The file at PATHIMAGEMAIL is read as PNG whatever its real type; a missing file
            // throws here, before any recipient is added.
            LinkedResource LinkedImage = new LinkedResource(path, "image/png");
            //Associa a imagem a um Content Id. Esse id será utilizado na tag <img src = 'cid:ContentId'> dentro do HTMLBody
            LinkedImage.ContentId = "ImageId";
            // pStrBody is placed into the HTML as it is, with no encoding, so in picture mode
            // plain-text line breaks collapse and any markup in it is interpreted.
            var strHTML_BODY = @"  
            <table>  
                <tr>  
                    <td> " + pStrBody + @"  
                    </td>  
                </tr>  
                <tr>  
                    <td>  
                      <img src=cid:ImageId  id='img' alt='' width='500px' height='800px'/>   
                    </td>  
                </tr></table>  
            ";
            //Cria uma View com o HTML dentro
            var view = AlternateView.CreateAlternateViewFromString(strHTML_BODY, null, "text/html");
            view.LinkedResources.Add(LinkedImage);
            return view;

        }

    }
}
