/*
 * Registers a bank billet online by dispatching on the numeric bank code to a bank-specific
 * handler. Each handler first builds a request object from the BilletToRegister and then sends it,
 * returning success plus a reject code. Bank codes 237, 341, 130 and 33 are handled; any other
 * code returns false with TGATE00001. Every stage is written to TangateLog, keyed by bank code,
 * assignor document number and billet number, including the serialized input and the built
 * request. Exceptions from any branch become TGATE00999, and the finally block logs the end of the
 * routine on every exit from the try.
 */
using System;
using System.Web.Script.Serialization;
using CYREVIA.TranGate.Util;
using CYREVIA.Mercury.TranGate;


namespace CYREVIA.TranGate.Payment.BankBillet
{
    /// <summary>
    /// Keeps no state of its own; a new handler object is created for each call, so nothing
    /// survives between registrations.
    /// </summary>
    public class BankBillet
    {
        #region Métodos Registrar

        /// <summary>
        /// Returns true only when the chosen bank handler reports success. pRejectCode always
        /// receives a value: from the handler, TGATE00001 for an unknown bank, or TGATE00999 when
        /// anything throws inside the try.
        /// </summary>
        public bool Register(BilletToRegister pBilletToRegister, out string pRejectCode, out string pRegisterLog)
        {
            // Only the bank code 341 path writes a register log, so it is cleared here to satisfy
            // the out parameter on every other path.
            pRegisterLog = string.Empty; 

            // These two log calls run before the try, so a null pBilletToRegister or a logging
            // failure here reaches the caller as an exception rather than as TGATE00999, and the
            // closing log in finally is not written.
            TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Início da rotina de registro");
            TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, new JavaScriptSerializer().Serialize(pBilletToRegister));

            try
            {
                // Converting through ToString and int.Parse accepts any BankCode whose text is an
                // integer, so text such as "0341" parses to 341, while non-numeric text throws
                // into the catch below.
                switch (int.Parse(pBilletToRegister.BankCode.ToString()))
                {
                    // BRADESCO 237
                    case 237:
                        BankBilletBradesco _BradescoBillet = new BankBilletBradesco();

                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Geração de objeto para registro");
                        BankBilletBradescoRequest _BradescoReq = _BradescoBillet.BradescoBilletData(pBilletToRegister);
                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Fim da geração de objeto para registro");
                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, new JavaScriptSerializer().Serialize(_BradescoReq));

                        // The handler's own result and reject code are returned directly; the
                        // register log stays empty for this bank.
                        return _BradescoBillet.Register(_BradescoReq, pBilletToRegister, out pRejectCode);

                    // ITAU 341
                    case 341:
                        BankBilletItau _ItauBillet = new BankBilletItau();

                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Geração de objeto para registro");
                        // This builder can fail without throwing: it returns null and puts its
                        // reason into pRejectCode, which the check below then passes back
                        // unchanged.
                        BankBilletItauRequest _ItauReq = _ItauBillet.ItauBilletData(pBilletToRegister, out pRejectCode);
                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Fim da geração de objeto para registro");

                        if (_ItauReq == null)
                        {
                            TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Objeto para registro vazio");
                            return false;
                        }

                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, new JavaScriptSerializer().Serialize(_ItauReq));


                        // Only this handler takes pRegisterLog, which carries the error messages
                        // collected from a rejected request.
                        return _ItauBillet.Register(_ItauReq, pBilletToRegister, out pRejectCode, out pRegisterLog);

                    // CARUANA 130
                    case 130:
                        BankBilletCaruana _CaruanaBillet = new BankBilletCaruana();

                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Geração de objeto para registro");
                        BankBilletCaruanaRequest _CaruanaReq = _CaruanaBillet.CaruanaBilletData(pBilletToRegister);
                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Fim da geração de objeto para registro");
                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, new JavaScriptSerializer().Serialize(_CaruanaReq));

                        return _CaruanaBillet.Register(_CaruanaReq, pBilletToRegister, out pRejectCode);

                    // SANTANDER 33
                    case 33:
                        BankBilletSantander _SantanderBillet = new BankBilletSantander();
                        BankBilletSantanderRequest _SantanderReq;

                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Geração de objeto para registro");
                        _SantanderReq = _SantanderBillet.BilletDataSantander(pBilletToRegister);
                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Fim da geração de objeto para registro");
                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, new JavaScriptSerializer().Serialize(_SantanderReq));

                        return _SantanderBillet.Register(_SantanderReq, pBilletToRegister, out pRejectCode);

                    // OUTRO BANCO??? AVISE-NOS
                    default:
                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "O banco " + pBilletToRegister.BankCode.ToString() + " não é suportado para registro online");
                        // TGATE00001 is the code for a bank with no online registration handler.
                        pRejectCode = "TGATE00001";
                        return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including parse errors on the bank code or on settings read by a
                // handler, replaces whatever reject code a handler had already set.
                pRejectCode = "TGATE00999";
                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Exception durante o registro");
                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, ex.ToString());
                return false;
            }
            finally
            {
                // Runs after the return statements inside the switch as well, so the end marker is
                // logged on success, rejection and exception alike.
                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Fim da rotina de registro");
            }
        }

        
        #endregion
    }
}
