/*
 * Reads and writes rows of the SYSTEMPARAMETERS table. Each row is keyed by a type (VTWEB, VTCORP
 * or the literal WEBPORTAL) and a code. Most members are read-only properties that ask
 * Settings.ReturnSPValue for one code under one type, swallow any exception it throws, and return
 * a fixed fallback instead. Some keep the first non-empty answer in a private static field that
 * every caller in the process shares and that nothing in this class resets. The rest query again
 * on every read. GetSystemParametersReader and GetDistinctsTypes return whole DataTables, while
 * Add and Update write rows through the command classes and wrap any failure in CYREVIAException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Resources;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Net.NetworkInformation;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Utility;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.Math;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Uma  simples classe para controle de parametros do sistema.
    /// </summary>
    /// <remarks>
    /// Permite adicionar, alterar e/ou remover valores na tabela
    /// de parametros do sistemas que ficam persistentes entre
    /// execuces
    /// </remarks>
    public static class SystemParameters
    {
        #region Constants

        /// <summary>
        /// Flag para se saber se o parametro est habilitado no banco.
        /// </summary>
        public const string SP_BITVALUE_ENABLED = "1";

        /// <summary>
        /// Tipo de parmetros que o VTWeb usa.
        /// </summary>
        public const string SP_TYPE__VTWeb = "VTWEB";

        /// <summary>
        /// Each constant is an SP_CODE string whose value equals its name. A code alone does not
        /// identify a row: the caller also chooses the SP_TYPE, and the same code can exist under
        /// several types, as ENABLEONLINEREG and GENERATEPDFBILLET do further down.
        /// </summary>
        public const string CARDUSERSTOCARDORDER = "CARDUSERSTOCARDORDER";
        public const string USEPAYCARDORDER = "USEPAYCARDORDER";
        public const string PMCODERETURNBANK = "PMCODERETURNBANK"; //Se no for nulo no banco e tiver algum valor, deve ser considerado este valor na CRRU
        public const string PDCODERETURNBANK = "PDCODERETURNBANK";

        /// <summary>
        /// A code-only constant. Which type it is read under is decided by whatever passes it to a
        /// lookup.
        /// </summary>
        public const string CARDUSERSCREATECARD = "CARDUSERSCREATECARD";

        public const string QTDSENDMAIL = "QTDSENDMAIL"; //PARAMETRO Q INDICA A QUANTIDADE DE MAIL Q SERAO ENVIADOS
        public const string TIMESENDMAIL = "TIMESENDMAIL"; //TIME Q IRA ESPERAR ENTRE UM E OUTRO ENVIO

        public const string MESSAGEFILENAME = "MESSAGEFILENAME"; //Nome do arquivo com o conteudo do email, contido dentro de Schedules | Mensagens
        public const string MESSAGEFILEPATH = "MESSAGEFILEPATH"; //Caminho físico de onde deve procurar pelo arquivo com o conteúdo do email ( Caminho físico: C:\Conteudo\Schedules\Mensagens )

        #region VT CORP

        /// <summary>
        /// Tipo de parmetros que o VTCorp usa.
        /// </summary>
        public const string SP_TYPE__VT_CORP = "VTCORP";

        /// <summary>
        /// Grouping these under the VT CORP region does not bind them to SP_TYPE__VT_CORP. The type
        /// is still supplied separately wherever these codes are looked up.
        /// </summary>
        public const string CEDINS1CARDORDER = "CEDINS1CARDORDER";
        public const string CEDINS2CARDORDER = "CEDINS2CARDORDER";

        public const string CEDINS1RECHARGEORDER = "CEDINS1RECHARGEORDER";
        public const string CEDINS2RECHARGEORDER = "CEDINS2RECHARGEORDER";

        #endregion VT CORP

        //Parametro que informa quais as Instituições/Bancos que podem validar os estornos ( Deve ser facilitado o parametro para ser único e poder ser genérico para outras Instituições )
        public const string TRANSPPROVSTORECORP = "TRANSPPROVSTORECORP";

        //Parametro que informa os tipos de e-mails a serem adicionados para os usurios corporate.
        public const string EMAILTYPESCORPORATE = "EMAILTYPESCORPORATE";

        //Parametro que informa os tipos de telefones a serem adicionados para os usurios
        public const string TELEPHONETYPESCORP = "TELEPHONETYPESCORP";

        //Parametro que indica se os pedidos oriundos dos boletos os devem ser parcelados ( Utilizado no VTCorp no momento )
        public const string BILLETPARC = "BILLETPARC";

        //Parametro que informa as informacoes adicionais que devem ser informadas no boleto, separados por ;
        public const string BILLETADDITIONALINFOCORP = "BILLETADDITIONALINFO";

        /// <summary>
        /// These are bare code strings with no fallback attached. Any default for a missing row has
        /// to come from the code that reads them.
        /// </summary>
        public const string EMAILFROM = "EMAILFROM";
        public const string EMAILTO = "EMAILTO";

        #endregion Constants

        /// <summary>
        /// This field is the cache for FORMATCARDWITHUSERID and starts empty, so the first read
        /// goes to the table. Because the catch stores "0", one failed first lookup fixes "0" for
        /// the rest of the process: the field is then non-empty and the guard never asks again.
        /// </summary>
        private static string _formatCardWithUserID =  string.Empty;
        /// <summary>
        /// Reads code FORMATCARDWITHUSERID under VTWEB once and then reuses it. Example: the row
        /// holds "1", so the first read queries and stores "1", and later reads return "1" without
        /// touching the database, even after Update changes the row.
        /// </summary>
        public static string FORMATCARDWITHUSERID
        {
            get
            {
                try
                {
                    // IsNullOrEmpty means a null or "" answer is not kept. Each read queries again
                    // until a non-empty value comes back, so an empty row costs one lookup per
                    // access.
                    if (string.IsNullOrEmpty(_formatCardWithUserID))
                        _formatCardWithUserID = Settings.ReturnSPValue("FORMATCARDWITHUSERID", SP_TYPE__VTWeb);
                }
                catch
                {
                    _formatCardWithUserID = "0";
                }
                return _formatCardWithUserID;
            }
        }

        //CLIENTE QUE CONTROLA O METODO DE OCULTAO DOS CAMPOS NA PORTAL E, NO PA
        private static string _hideFieldsToForeign = null;
        /// <summary>
        /// Habilita / Desabilita o ocultho nos campos nAmbiente Portal e PA.
        /// </summary>
        public static string HIDEFIELDSTOFOREIGN
        {
            // The field starts as null rather than string.Empty, but IsNullOrEmpty treats both the
            // same. The behaviour therefore matches the other caches: a non-empty answer is kept,
            // and a failure stores "0", which then also sticks.
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_hideFieldsToForeign))
                        _hideFieldsToForeign = Settings.ReturnSPValue("HIDEFIELDSTOFOREIGN", SP_TYPE__VTWeb);
                }
                catch
                {
                    _hideFieldsToForeign = "0";
                }
                return _hideFieldsToForeign;
            }
        }

        /// <summary>
        /// This cache also starts null. Any non-empty answer, including "0", stops further lookups.
        /// </summary>
        private static string _importOrderMaxLength = null;
        /// <summary>
        /// This is the only cached property that also guards what it returns. The field may stay
        /// null or empty when the lookup gives nothing, yet callers still receive "0". Example: the
        /// lookup returns "", so the field stays "", the property returns "0", and the next read
        /// queries again.
        /// </summary>
        public static string IMPORTORDERMAXLENGTH
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_importOrderMaxLength))
                        _importOrderMaxLength = Settings.ReturnSPValue("IMPORTORDERMAXLENGTH", SP_TYPE__VTWeb);
                }
                catch
                {
                    _importOrderMaxLength = "0";
                }
                // The field is left as it is here, so an empty answer is not cached as "0". Only
                // the returned copy is replaced.
                return string.IsNullOrEmpty(_importOrderMaxLength) ? "0" : _importOrderMaxLength;
            }
        }

        /// <summary>
        /// Zero doubles as the not-yet-loaded marker. A stored age of 0, or any answer that becomes
        /// 0, is therefore never cached and is re-read on every access.
        /// </summary>
        private static byte _providerMinAge = 0;
        /// <summary>
        /// Idade mínima do fornecedor
        /// </summary>
        public static byte PROVIDERMINAGE
        {
            // Convert.ToByte parses the lookup result. A null converts to 0 and is fetched again
            // next time, and "18" becomes 18 and is cached. "300" or "-1" throws OverflowException
            // and "abc" throws FormatException; the catch turns either into 0, so the next read
            // tries again.
            get
            {
                try
                {
                    if (_providerMinAge == 0)
                        _providerMinAge = Convert.ToByte(Settings.ReturnSPValue("PROVIDERMINAGE", SP_TYPE__VTWeb));
                }
                catch
                {
                    _providerMinAge = 0;
                }
                return _providerMinAge;
            }
        }

        /// <summary>
        /// FINANCEMASK falls back to string.Empty, unlike most caches here. Because an empty field
        /// fails the guard, a failed lookup is retried on each read instead of being fixed for the
        /// process.
        /// </summary>
        private static string _financeMask = string.Empty;
        /// <summary>
        /// Callers receive "" both when the row is empty and when the lookup throws, so they cannot
        /// tell the two cases apart from the value alone.
        /// </summary>
        public static string FINANCEMASK
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_financeMask))
                        _financeMask = Settings.ReturnSPValue("FINANCEMASK", SP_TYPE__VTWeb);
                }
                catch
                {
                    _financeMask = string.Empty;
                }
                return _financeMask;
            }
        }

        /// <summary>
        /// This cache has the same empty fallback as FINANCEMASK, so a failed read here is retried
        /// on the next access rather than sticking.
        /// </summary>
        private static string _showDocNbr2OnOrders = string.Empty;
        /// <summary>
        /// VISUALIZAR o DCTO 2 na tela de ORDENS.
        /// </summary>
        public static string SHOWDOCNBR2ONORDERS
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_showDocNbr2OnOrders))
                        _showDocNbr2OnOrders = Settings.ReturnSPValue("SHOWDOCNBR2ONORDERS", SP_TYPE__VTWeb);
                }
                catch
                {
                    _showDocNbr2OnOrders = string.Empty;
                }
                return _showDocNbr2OnOrders;
            }
        }

        /// <summary>
        /// Like the SHOWDOCNBR2ONORDERS cache, this one reads its own code. Its empty fallback
        /// means failures are retried, not kept.
        /// </summary>
        private static string _showDocNbr2OnRIList = string.Empty;
        /// <summary>
        /// VISUALIZAR o DCTO 2 na tela de listagem de cargas ocasionais.
        /// </summary>
        public static string SHOWDOCNBR2ONRILIST
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_showDocNbr2OnRIList))
                        _showDocNbr2OnRIList = Settings.ReturnSPValue("SHOWDOCNBR2ONRILIST", SP_TYPE__VTWeb);
                }
                catch
                {
                    _showDocNbr2OnRIList = string.Empty;
                }
                return _showDocNbr2OnRIList;
            }
        }

        //Habilita valor de tarifa de emisso do boleto para interface cliente
        private static string _showBilletTaxOnVTCli = string.Empty;
        /// <summary>
        /// The fallback is "1" rather than the usual "0". Since "1" is non-empty, it stays cached
        /// after a single failure, so a database error on the first read leaves "1" in place for
        /// the process.
        /// </summary>
        public static string SHOWBILLETTAXONVTCLI
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_showBilletTaxOnVTCli))
                        _showBilletTaxOnVTCli = Settings.ReturnSPValue("SHOWBILLETTAXONVTCLI", SP_TYPE__VTWeb);
                }
                catch
                {
                    _showBilletTaxOnVTCli = "1";
                }
                return _showBilletTaxOnVTCli;
            }
        }

        private static string _addBilletTxToAdminTx = string.Empty;
        /// <summary>
        /// This property is cached, reads under VTWEB and falls back to "0", which sticks after a
        /// failure.
        /// </summary>
        public static string ADDBILLETTXTOADMINTX
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_addBilletTxToAdminTx))
                        _addBilletTxToAdminTx = Settings.ReturnSPValue("ADDBILLETTXTOADMINTX", SP_TYPE__VTWeb);
                }
                catch
                {
                    _addBilletTxToAdminTx = "0";
                }
                return _addBilletTxToAdminTx;
            }
        }

        private static string _CreateFileInativeSP = string.Empty;
        /// <summary>
        /// This property is cached under VTWEB. A failed first read stores "0" permanently, because
        /// nothing here clears the field.
        /// </summary>
        public static string CREATEFILEINATIVESP
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_CreateFileInativeSP))
                        _CreateFileInativeSP = Settings.ReturnSPValue("CREATEFILEINATIVESP", SP_TYPE__VTWeb);
                }
                catch
                {
                    _CreateFileInativeSP = "0";
                }

                return _CreateFileInativeSP;
            }
        }

        //Possibilita que o cliente informe o endereo da lista dos alunos
        private static string _CSTMSTUDENTLSTLINK = string.Empty;
        /// <summary>
        /// The fallback is "", so failures are retried on later reads. Callers get "" both for a
        /// missing or empty row and for a thrown lookup.
        /// </summary>
        public static string CSTMSTUDENTLSTLINK
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_CSTMSTUDENTLSTLINK))
                        _CSTMSTUDENTLSTLINK = Settings.ReturnSPValue("CSTMSTUDENTLSTLINK", SP_TYPE__VTWeb);
                }
                catch
                {
                    _CSTMSTUDENTLSTLINK = "";
                }

                return _CSTMSTUDENTLSTLINK;
            }
        }

        //Idependente do SP habilitado ou no, o campo conta pode ficar negativo, e a partir do momento em que estiver negativo este SP pode ligar um carto para o tipo de VT Negativo
        private static string _chkMaxNegAccountVal = string.Empty;
        /// <summary>
        /// This property is cached under VTWEB with a sticky "0" fallback. The value is returned as
        /// a string, and any numeric use is up to the caller.
        /// </summary>
        public static string CHKMAXNEGACCOUNTVAL
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_chkMaxNegAccountVal))
                        _chkMaxNegAccountVal = Settings.ReturnSPValue("CHKMAXNEGACCOUNTVAL", SP_TYPE__VTWeb);
                }
                catch
                {
                    _chkMaxNegAccountVal = "0";
                }

                return _chkMaxNegAccountVal;
            }
        }

        //Padronizao de caso de uso a filtrar as aplicaes do usurio pelo tipo do carto, na web cliente.
        private static string _webCliFilterAppByCte = string.Empty;
        /// <summary>
        /// This property is cached under VTWEB with a sticky "0" fallback.
        /// </summary>
        public static string WEBCLIFILTERAPPBYCTE
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_webCliFilterAppByCte))
                        _webCliFilterAppByCte = Settings.ReturnSPValue("WEBCLIFILTERAPPBYCTE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _webCliFilterAppByCte = "0";
                }

                return _webCliFilterAppByCte;
            }
        }

        private static string _RomStatusHistPage = string.Empty;
        /// <summary>
        /// The empty fallback means a failed lookup is not cached and is tried again on the next
        /// access.
        /// </summary>
        public static string ROMSTATUSHISTPAGE
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_RomStatusHistPage))
                        _RomStatusHistPage = Settings.ReturnSPValue("ROMSTATUSHISTPAGE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _RomStatusHistPage = "";
                }
                return _RomStatusHistPage;
            }
        }

        private static string _validPermissionWCO = string.Empty;
        /// <summary>
        /// This property is cached under VTWEB. The first non-empty answer, or "0" after an
        /// exception, is kept from then on.
        /// </summary>
        public static string VALIDPERMISSIONWCO
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_validPermissionWCO))
                        _validPermissionWCO = Settings.ReturnSPValue("VALIDPERMISSIONWCO", SP_TYPE__VTWeb);
                }
                catch
                {
                    _validPermissionWCO = "0";
                }
                return _validPermissionWCO;
            }
        }

        private static string _useQuantityOfDays = string.Empty;
        /// <summary>
        /// This is the first cached property that reads under SP_TYPE__VT_CORP instead of VTWEB.
        /// The same code stored only under VTWEB would not be found by this lookup.
        /// </summary>
        public static string USEQUANTITYOFDAYS
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_useQuantityOfDays))
                        _useQuantityOfDays = Settings.ReturnSPValue("USEQUANTITYOFDAYS", SP_TYPE__VT_CORP);
                }
                catch
                {
                    _useQuantityOfDays = "0";
                }
                return _useQuantityOfDays;
            }
        }

        private static string _TaxSecEmissionOrder = string.Empty;
        /// <summary>
        /// This property is cached under VTCORP with a sticky "0" fallback.
        /// </summary>
        public static string TAXSECEMISSIONORDER
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_TaxSecEmissionOrder))
                        _TaxSecEmissionOrder = Settings.ReturnSPValue("TAXSECEMISSIONORDER", SP_TYPE__VT_CORP);
                }
                catch
                {
                    _TaxSecEmissionOrder = "0";
                }
                return _TaxSecEmissionOrder;
            }
        }

        private static string _EnableSecondTax = string.Empty;
        /// <summary>
        /// This property is cached under VTCORP. It shares nothing with TAXSECEMISSIONORDER beyond
        /// the type, and each keeps its own field.
        /// </summary>
        public static string ENABLESECONDTAX
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_EnableSecondTax))
                        _EnableSecondTax = Settings.ReturnSPValue("ENABLESECONDTAX", SP_TYPE__VT_CORP);
                }
                catch
                {
                    _EnableSecondTax = "0";
                }
                return _EnableSecondTax;
            }
        }

        private static string _chkrequiredbilletinf = string.Empty;
        /// <summary>
        /// Validate if billet information is required on Client Web Portal (Webportal)
        /// </summary>
        public static string CHKREQUIREDBILLETINF
        {
            get
            {
                try
                {
                    // The type is the literal "WEBPORTAL", not a constant. Every WEBPORTAL read in
                    // this class spells it the same way, and a change to that spelling must be
                    // made at each call.
                    if (string.IsNullOrEmpty(_chkrequiredbilletinf))
                        _chkrequiredbilletinf = Settings.ReturnSPValue("CHKREQUIREDBILLETINF", "WEBPORTAL");
                }
                catch
                {
                    _chkrequiredbilletinf = "0";
                }
                return _chkrequiredbilletinf;
            }
        }

        /// <summary>
        /// Code GENERATEPDFBILLET is read under three types through three separate caches: VTWEB
        /// here, WEBPORTAL and VTCORP below. Each can therefore be set independently in the table,
        /// and each caches on its own.
        /// </summary>
        private static string _generatePdfBillet = string.Empty;
        /// <summary>
        /// Habilita / Desabilita a impresso do boleto em PDF (VTWeb)
        /// </summary>
        public static string GENERATEPDFBILLET_VTWEB
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_generatePdfBillet))
                        _generatePdfBillet = Settings.ReturnSPValue("GENERATEPDFBILLET", SP_TYPE__VTWeb);
                }
                catch
                {
                    _generatePdfBillet = "0";
                }
                return _generatePdfBillet;
            }
        }

        private static string _UseCstmImgHandler = string.Empty;

        /// <summary>
        /// Utilizar Custom Image Handler no VTWeb Cliente
        /// </summary>
        public static string USECSTMIMGHANDLER
        {
            // This property is cached under VTWEB with a sticky "0" fallback.
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_UseCstmImgHandler))
                        _UseCstmImgHandler = Settings.ReturnSPValue("USECSTMIMGHANDLER", SP_TYPE__VTWeb);
                }
                catch
                {
                    _UseCstmImgHandler = "0";
                }
                return _UseCstmImgHandler;
            }
        }

        public static string ENABLEUSERPHOTO
        {
            // This property is not cached, so each read performs a lookup and a table edit takes
            // effect on the next access. The "0" fallback applies only to the read that failed.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("ENABLEUSERPHOTO", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }

        private static string _EnableOnlineReg = string.Empty;
        /// <summary>
        /// Enabled Online Registration on VTWeb Client
        /// </summary>
        public static string ENABLEONLINEREG
        {
            // ENABLEONLINEREG is read under three types through three caches: VTWEB here, then
            // VTCORP and WEBPORTAL. A row set under one type does not affect the other two.
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_EnableOnlineReg))
                        _EnableOnlineReg = Settings.ReturnSPValue("ENABLEONLINEREG", SP_TYPE__VTWeb);
                }
                catch
                {
                    _EnableOnlineReg = "0";
                }
                return _EnableOnlineReg;
            }
        }

        private static string _EnableOnlineReg_VTCORP = string.Empty;
        /// <summary>
        /// This property reads the same code as ENABLEONLINEREG but under VTCORP, with its own
        /// cache field and a sticky "0" fallback.
        /// </summary>
        public static string ENABLEONLINEREG_VTCORP
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_EnableOnlineReg_VTCORP))
                        _EnableOnlineReg_VTCORP = Settings.ReturnSPValue("ENABLEONLINEREG", SP_TYPE__VT_CORP);
                }
                catch
                {
                    _EnableOnlineReg_VTCORP = "0";
                }
                return _EnableOnlineReg_VTCORP;
            }
        }

        private static string _enableOnlineReg_webportal = string.Empty;
        /// <summary>
        /// Enabled Online Registration on Webportal
        /// </summary>
        public static string ENABLEONLINEREG_WEBPORTAL
        {
            // This is the WEBPORTAL variant of ENABLEONLINEREG. Its cache is independent, so an
            // earlier failure in the VTWEB variant does not force "0" here.
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_enableOnlineReg_webportal))
                        _enableOnlineReg_webportal = Settings.ReturnSPValue("ENABLEONLINEREG", "WEBPORTAL");
                }
                catch
                {
                    _enableOnlineReg_webportal = "0";
                }
                return _enableOnlineReg_webportal;
            }
                }

        private static string _CertThumbOnlReg = string.Empty;
        /// <summary>
        /// The fallback is "", so a failure is not kept, and each read retries until a non-empty
        /// value is returned.
        /// </summary>
        public static string CERTTHUMBONLREG
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_CertThumbOnlReg))
                        _CertThumbOnlReg = Settings.ReturnSPValue("CERTTHUMBONLREG", SP_TYPE__VTWeb);
                }
                catch
                {
                    _CertThumbOnlReg = "";
                }
                return _CertThumbOnlReg;
            }
        }

        private static string _UpdVctoOnGnrteBltCli = string.Empty;
        /// <summary>
        /// Update Due Date On Generate Billet Client
        /// </summary>
        public static string UPDVCTOONGNRTEBLTCLI
        {
            // This property is cached under VTWEB with a sticky "0" fallback.
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_UpdVctoOnGnrteBltCli))
                        _UpdVctoOnGnrteBltCli = Settings.ReturnSPValue("UPDVCTOONGNRTEBLTCLI", SP_TYPE__VTWeb);
                }
                catch
                {
                    _UpdVctoOnGnrteBltCli = "0";
                }
                return _UpdVctoOnGnrteBltCli;
            }
        }

        private static string _generatePdfBillet_webportal = string.Empty;
        /// <summary>
        /// Habilita / Desabilita a impresso do boleto em PDF (Webportal)
        /// </summary>
        public static string GENERATEPDFBILLET_WEBPORTAL
        {
            // This is the WEBPORTAL copy of GENERATEPDFBILLET. Its cache is separate from the
            // VTWEB and VTCORP copies.
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_generatePdfBillet_webportal))
                        _generatePdfBillet_webportal = Settings.ReturnSPValue("GENERATEPDFBILLET", "WEBPORTAL");
                }
                catch
                {
                    _generatePdfBillet_webportal = "0";
                }
                return _generatePdfBillet_webportal;
            }
        }

        /// <summary>
        /// This field is public, so code outside the class can read it or set it. Setting it back
        /// to "" makes the next read of PROVIDERMISSUERS query the table again.
        /// </summary>
        public static string _providerIssuersId = string.Empty;
        /// <summary>
        /// The property name differs from the code it reads: the table row is PROVIDERISSUERS under
        /// VTWEB.
        /// </summary>
        public static string PROVIDERMISSUERS
        {
            get
            {
                try
                {
                    // The test is for exactly "" rather than IsNullOrEmpty. If the lookup returns
                    // null, the field becomes null, later reads skip the query, and null is
                    // returned each time.
                    if (_providerIssuersId == "")
                        _providerIssuersId = Settings.ReturnSPValue("PROVIDERISSUERS", SP_TYPE__VTWeb);
                }
                catch
                {
                    _providerIssuersId = "0";
                }
                return _providerIssuersId;
            }
        }

        private static string _generatePdfBillet_vtcorp = string.Empty;
        /// <summary>
        /// Habilita / Desabilita a impresso do boleto em PDF (VTCorp)
        /// </summary>
        public static string GENERATEPDFBILLET_VTCORP
        {
            // This is the VTCORP copy of GENERATEPDFBILLET, with its own cache and a sticky "0"
            // fallback.
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_generatePdfBillet_vtcorp))
                        _generatePdfBillet_vtcorp = Settings.ReturnSPValue("GENERATEPDFBILLET", SP_TYPE__VT_CORP);
                }
                catch
                {
                    _generatePdfBillet_vtcorp = "0";
                }
                return _generatePdfBillet_vtcorp;
            }
        }

        public static string SHOWVALIDITYPERIOD
        {
            // This property is not cached and falls back to "1" for the failing read only. A later
            // read that succeeds returns the stored value.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("SHOWVALIDITYPERIOD", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "1";
                }
                return _retVal;
            }
        }

        public static string GERATRAILERDETALHES
        {
            // This property is not cached and falls back to "". A caller sees the same "" for an
            // empty row and for a thrown lookup.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("GERATRAILERDETALHES", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "";
                }
                return _retVal;
            }
        }

        public static string ISSTXADMIN
        {
            // This property is not cached. Each access queries VTWEB and returns "0" if the lookup
            // throws.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("ISSTXADMIN", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }

        public static string CHANGEBANKCOD
        {
            // This property is not cached and falls back to string.Empty, so a missing value and
            // an error look the same to callers.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("CHANGEBANKCOD", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = string.Empty;
                }
                return _retVal;
            }
        }

        public static string BILLORDERFILEFORMAT
        {
            // This property is not cached and falls back to string.Empty. The value is whatever
            // string the table holds, with no validation here.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("BILLORDERFILEFORMAT", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = string.Empty;
                }
                return _retVal;
            }
        }

        public static string VALUETOOTHEREXTRAS
        {
            // This property is not cached and falls back to string.Empty.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("VALUETOOTHEREXTRAS", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = string.Empty;
                }
                return _retVal;
            }
        }

        public static bool HIDEDEFAULTPROVIDER
        {
            // Only the exact string "1" gives true. "0", "", null, "true" or " 1" all give false,
            // while a lookup that throws gives true, the opposite of an unset row.
            get
            {
                bool _retVal;
                try
                {
                    // The comparison is ordinal and case-sensitive, and a null result compares
                    // unequal without throwing, so it yields false rather than reaching the catch.
                    _retVal = Settings.ReturnSPValue("HIDEDEFAULTPROVIDER", SP_TYPE__VTWeb) == "1" ? true : false;
                }
                catch
                {
                    _retVal = true;
                }
                return _retVal;
            }
        }

        /// <summary>
        /// Se 1  para fazer a valida de no atualizar cadastros devido a reserva do pacote, se 0 deve atualizar os cadastros independente dos pedidos existentes
        /// </summary>
        public static string NOVALIDUPD
        {
            // This property is not cached, so a changed row is seen on the next read. It falls
            // back to "0" when the lookup throws.
            get
            {
                string _retVal;
                try
                {                    
                    _retVal = Settings.ReturnSPValue("NOVALIDUPD", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }

        public static string FORCEVALIDUPD
        {
            // This property is not cached and falls back to "0". It is read independently of
            // NOVALIDUPD, and nothing here combines the two.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("FORCEVALIDUPD", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }

        public static string HLRIDCHIPDEAD
        {
            // The fallback is "-1", the only negative fallback in this class. A caller that parses
            // it as a number gets -1 after a failed lookup.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("HLRIDCHIPDEAD", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "-1";
                }
                return _retVal;
            }
        }

        public static string VISBLESECONDCARD
        {
            // This property is not cached and falls back to "1".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("VISBLESECONDCARD", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "1";
                }
                return _retVal;
            }
        }

        /// <summary>
        /// Informaes adicionais do Boleto(Juridico)
        /// </summary>
        public static string BILLETADDITIONALINFO
        {
            get
            {
                string _retVal;
                try
                {
                    // This reads the constant BILLETADDITIONALINFOCORP, whose value is
                    // "BILLETADDITIONALINFO", under VTWEB rather than VTCORP. Changing that
                    // constant's value moves this property to another row.
                    _retVal = Settings.ReturnSPValue(BILLETADDITIONALINFOCORP, SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = string.Empty;
                }
                return _retVal;
            }
        }

        /// <summary>
        /// Altera mensagem do campo de endereo de entrega e Cidade (Usado apenas em Webdesk)
        /// </summary>
        public static string CHANGEDELIVERYFIELDS
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal ;
                try
                {
                    _retVal = Settings.ReturnSPValue("CHANGEDELIVERYFIELDS", SP_TYPE__VTWeb); 
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string USEATTDESCONBILLET
        {
            // This property is not cached and falls back to "0" on an exception.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("USEATTDESCONBILLET", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string SHOWPRVADMINTAX
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("SHOWPRVADMINTAX", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string FINANCENUMBERFACTOR
        {
            // This property is not cached and falls back to string.Empty, so callers that parse a
            // number must handle "".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("FINANCENUMBERFACTOR", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = string.Empty;
                }

                return _retVal;
            }
        }

        public static string PATHIMAGEMAIL
        {
            // This property is not cached and falls back to string.Empty. The stored text is
            // returned as is.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("PATHIMAGEMAIL", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = string.Empty;
                }

                return _retVal;
            }
        }

        public static string USEIMAGEMAIL
        {
            // This property is not cached and falls back to "0". It is read separately from
            // PATHIMAGEMAIL, and nothing here ties the two together.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("USEIMAGEMAIL", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string CANCELBILLETTAX
        {
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        //Flag que indica se deve ou no validar os boletos vencidos no COBREBEMX
        public static string COBREBEMREVALIDATE
        {
            // This property is not cached, reads under VTWEB and falls back to "0".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("COBREBEMREVALIDATE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string CLIENTSHOWRECBYCARD
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("CLIENTSHOWRECBYCARD", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string TXOVERDUEBILLET
        {
            // This property is not cached and falls back to "0", returned as a string.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("TXOVERDUEBILLET", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static bool TRANSFAPPWITHOUTSAM
        {
            // "1" gives true and anything else gives false, but a lookup that throws gives true.
            get
            {
                bool _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("TRANSFAPPWITHOUTSAM", SP_TYPE__VTWeb) == "1" ? true : false;
                }
                catch
                {
                    _retVal = true;
                }

                return _retVal;
            }
        }

        public static bool SHOWBILLETFILESTATUS
        {
            // The fallback is false, the same result as an unset row. Callers cannot tell a
            // failure from a value other than "1".
            get
            {
                bool _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("SHOWBILLETFILESTATUS", SP_TYPE__VTWeb) == "1" ? true : false;
                }
                catch
                {
                    _retVal = false;
                }

                return _retVal;
            }
        }

        public static string SHOWPRVCRDLNK
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("SHOWPRVCRDLNK", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string DISABLECRDTPFILTER
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("DISABLECRDTPFILTER", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string HIDERECHARGESTATUS
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("HIDERECHARGESTATUS", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string HOTLSTINPREVORDERDT
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("HOTLSTINPREVORDERDT", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static bool ENABLEKBMESSAGE
        {
            // "1" gives true, and any other stored string gives false. A lookup that throws gives
            // true.
            get
            {
                bool _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("ENABLEKBMESSAGE", SP_TYPE__VTWeb) == "1" ? true : false;
                }
                catch
                {
                    _retVal = true;
                }

                return _retVal;
            }
        }

        public static bool DISABLEUPDEMPLOYEES
        {
            // "1" gives true. An unset row and a thrown lookup both give false.
            get
            {
                bool _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("DISABLEUPDEMPLOYEES", SP_TYPE__VTWeb) == "1" ? true : false;
                }
                catch
                {
                    _retVal = false;
                }

                return _retVal;
            }
        }

        public static string LOCALDELORDERPRLID
        {
            // This property is not cached and falls back to string.Empty.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("LOCALDELORDERPRLID", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = string.Empty;
                }

                return _retVal;
            }
        }

        public static string IGNUSRRLESONDELETE
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("IGNUSRRLESONDELETE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string CHANGEUSRIDEXTUSR
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("CHANGEUSRIDEXTUSR", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string QTYDAYSHOWORDERS
        {
            // The value is returned as a string even though the name suggests a count. A caller
            // converting it gets 0 from the fallback after a failed lookup.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("QTYDAYSHOWORDERS", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string RMITENSONORDERCANCEL
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("RMITENSONORDERCANCEL", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string ORDERISSTAXVALUE
        {
            // This starts a run of order tax properties. Each reads its own code under VTWEB on
            // every access and returns the raw string, or "0" if the lookup throws. Any numeric
            // parsing is left to callers.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("ORDERISSTAXVALUE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string ORDERCOFINSTAXVALUE
        {
            // The same uncached pattern applies here, with a "0" fallback.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("ORDERCOFINSTAXVALUE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string ORDERIRTAXVALUE
        {
            // The same uncached pattern applies here, with a "0" fallback.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("ORDERIRTAXVALUE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string ORDERCSLLTAXVALUE
        {
            // The same uncached pattern applies here, with a "0" fallback.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("ORDERCSLLTAXVALUE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string ORDERPISTAXVALUE
        {
            // The same uncached pattern applies here, with a "0" fallback.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("ORDERPISTAXVALUE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string ORDERINSSTAXVALUE
        {
            // The same uncached pattern applies here, with a "0" fallback.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("ORDERINSSTAXVALUE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string ORDERRETENTIONISSTAXVALUE
        {
            // The property name differs from the code: the table row is ORDERRETISSTAXVALUE.
            get
            {
                // _retVal starts as string.Empty, but both the try and the catch overwrite it, so
                // that initial value never reaches the caller.
                string _retVal = string.Empty;
                try
                {
                    _retVal = Settings.ReturnSPValue("ORDERRETISSTAXVALUE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string ORDERALIQUOTAISSTAXVALUE
        {
            // The table code is the shortened ORDERALQISSTAXVALUE, not the property name.
            get
            {
                string _retVal = string.Empty;
                try
                {
                    _retVal = Settings.ReturnSPValue("ORDERALQISSTAXVALUE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string ORDERDISCOUNTINCTAXVALUE
        {
            // The table code is ORDERDSCTINCTAXVALUE, which differs from the property name.
            get
            {
                string _retVal = string.Empty;
                try
                {
                    _retVal = Settings.ReturnSPValue("ORDERDSCTINCTAXVALUE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string TAXATIONTYPE
        {
            // This starts a run of invoice-related properties. Each reads one VTWEB code on every
            // access and returns "0" when the lookup throws.
            get
            {
                string _retVal = string.Empty;
                try
                {
                    _retVal = Settings.ReturnSPValue("TAXATIONTYPE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string NATIONALSIMPLE
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal = string.Empty;
                try
                {
                    _retVal = Settings.ReturnSPValue("NATIONALSIMPLE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string CULTURALINCENTIVE
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal = string.Empty;
                try
                {
                    _retVal = Settings.ReturnSPValue("CULTURALINCENTIVE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string INVOICESITUATION
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal = string.Empty;
                try
                {
                    _retVal = Settings.ReturnSPValue("INVOICESITUATION", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string SPECIALTAXATION
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal = string.Empty;
                try
                {
                    _retVal = Settings.ReturnSPValue("SPECIALTAXATION", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string ITEMLISTSERVICECODE
        {
            // This property is not cached and falls back to "0", returned as a string.
            get
            {
                string _retVal = string.Empty;
                try
                {
                    _retVal = Settings.ReturnSPValue("ITEMLISTSERVICECODE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string COUNTYTAXATIONCODE
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal = string.Empty;
                try
                {
                    _retVal = Settings.ReturnSPValue("COUNTYTAXATIONCODE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string INVOICEDESCRIPTION
        {
            // This property returns whatever text the row holds. Its fallback is still "0", so a
            // caller would receive "0" as the text after a failure.
            get
            {
                string _retVal = string.Empty;
                try
                {
                    _retVal = Settings.ReturnSPValue("INVOICEDESCRIPTION", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string INVOICETAXPERCENTAGE
        {
            // The value is returned as a raw string. Any parsing into a percentage is up to the
            // caller, and after a failure the caller receives "0".
            get
            {
                string _retVal = string.Empty;
                try
                {
                    _retVal = Settings.ReturnSPValue("INVOICETAXPERCENTAGE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string INVOICEFARE
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal = string.Empty;
                try
                {
                    _retVal = Settings.ReturnSPValue("INVOICEFARE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string MANUALPROCESSFILE
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal = string.Empty;
                try
                {
                    _retVal = Settings.ReturnSPValue("MANUALPROCESSFILE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string USECEDENTEFORPROVIDER
        {
            // The table code is USECEDFORPROVIDER, which is shorter than the property name.
            get
            {
                string _retVal = string.Empty;
                try
                {
                    _retVal = Settings.ReturnSPValue("USECEDFORPROVIDER", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string ENABLECARDCHANGE
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal = string.Empty;
                try
                {
                    _retVal = Settings.ReturnSPValue("ENABLECARDCHANGE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string PVCDEFAULTCODE
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("PVCDEFAULTCODE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        private static string _NoRstcToPrvDest = string.Empty;
        /// <summary>
        /// This property is cached under VTWEB. "0" after a failed first read is kept for the
        /// process.
        /// </summary>
        public static string NORSTCTOPRVDEST
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_NoRstcToPrvDest))
                        _NoRstcToPrvDest = Settings.ReturnSPValue("NORSTCTOPRVDEST", SP_TYPE__VTWeb);
                }
                catch
                {
                    _NoRstcToPrvDest = "0";
                }

                return _NoRstcToPrvDest;
            }
        }

        private static string _UtSaveLogOnUpdt = string.Empty;
        /// <summary>
        /// The "" fallback is not kept, so each read retries after a failure or an empty row.
        /// </summary>
        public static string UTSAVELOGONUPDT
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_UtSaveLogOnUpdt))
                        _UtSaveLogOnUpdt = Settings.ReturnSPValue("UTSAVELOGONUPDT", SP_TYPE__VTWeb);
                }
                catch
                {
                    _UtSaveLogOnUpdt = "";
                }

                return _UtSaveLogOnUpdt;
            }
        }

        /// <summary>
        /// Realizar controle de redes para TrunGate e PayGate
        /// </summary>
        private static string _rpcPaygateByTrangate = string.Empty;
        /// <summary>
        /// This property reads under WEBPORTAL and is cached with a sticky "0" fallback.
        /// </summary>
        public static string RPCPAYGATEBYTRANGATE
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_rpcPaygateByTrangate))
                        _rpcPaygateByTrangate = Settings.ReturnSPValue("RPCPAYGATEBYTRANGATE", "WEBPORTAL");
                }
                catch
                {
                    _rpcPaygateByTrangate = "0";
                }
                return _rpcPaygateByTrangate;
            }
        }

        private static string _noOverDueTaxReceipt = string.Empty;
        /// <summary>
        /// This property is cached under WEBPORTAL with a sticky "0" fallback.
        /// </summary>
        public static string NOOVERDUETAXRECEIPT
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_noOverDueTaxReceipt))
                        _noOverDueTaxReceipt = Settings.ReturnSPValue("NOOVERDUETAXRECEIPT", "WEBPORTAL");
                }
                catch
                {
                    _noOverDueTaxReceipt = "0";
                }
                return _noOverDueTaxReceipt;
            }
        }

        private static string _FilterPmWpdId_webportal = string.Empty;
        /// <summary>
        /// The _WEBPORTAL suffix is only in the property name. The table code is FILTERPMWPDID
        /// under type WEBPORTAL.
        /// </summary>
        public static string FILTERPMWPDID_WEBPORTAL
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_FilterPmWpdId_webportal))
                        _FilterPmWpdId_webportal = Settings.ReturnSPValue("FILTERPMWPDID", "WEBPORTAL");
                }
                catch
                {
                    _FilterPmWpdId_webportal = "0";
                }
                return _FilterPmWpdId_webportal;
            }
        }

        private static string _COUNTUSAGEQRCMEDIA = string.Empty;
        /// <summary>
        /// This property is cached under VTWEB and returned as a string. "0" after a failure
        /// sticks.
        /// </summary>
        public static string COUNTUSAGEQRCMEDIA
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_COUNTUSAGEQRCMEDIA))
                        _COUNTUSAGEQRCMEDIA = Settings.ReturnSPValue("COUNTUSAGEQRCMEDIA", SP_TYPE__VTWeb);
                }
                catch
                {
                    _COUNTUSAGEQRCMEDIA = "0";
                }

                return _COUNTUSAGEQRCMEDIA;
            }
        }

        private static string _LSTDAYPERIODQRCMEDIA = string.Empty;
        /// <summary>
        /// This property is cached separately from COUNTUSAGEQRCMEDIA, so the two can hold values
        /// loaded at different times.
        /// </summary>
        public static string LSTDAYPERIODQRCMEDIA
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_LSTDAYPERIODQRCMEDIA))
                        _LSTDAYPERIODQRCMEDIA = Settings.ReturnSPValue("LSTDAYPERIODQRCMEDIA", SP_TYPE__VTWeb);
                }
                catch
                {
                    _LSTDAYPERIODQRCMEDIA = "0";
                }

                return _LSTDAYPERIODQRCMEDIA;
            }
        }

        private static string _ENABLENFE = string.Empty;
        /// <summary>
        /// This property is cached under VTWEB with a sticky "0" fallback.
        /// </summary>
        public static string ENABLENFE
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_ENABLENFE))
                        _ENABLENFE = Settings.ReturnSPValue("ENABLENFE", SP_TYPE__VTWeb);
                }
                catch
                {
                    _ENABLENFE = "0";
                }

                return _ENABLENFE;
            }
        }

        public static string HOTLSTCARMIG
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("HOTLSTCARMIG", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }

                return _retVal;
            }
        }

        public static string CRDSECONDEMISSION
        {
            // This property is not cached and reads under VTCORP, so a row stored under VTWEB is
            // not seen.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("CRDSECONDEMISSION", SP_TYPE__VT_CORP);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }

        /// <summary>
        /// Habilitar telas de pedidos de carto em progresso ?
        /// </summary>
        public static string ORDERINPROGRESS
        {
            // This property is not cached, reads under VTCORP and falls back to "0".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("ORDERINPROGRESS", SP_TYPE__VT_CORP);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }

        //Indica se o sistema deve gerar o boleto com a data de exportacao contida no campo "BankBillet.bbExpirationDate" ao inves de utilizar o campo "BankBillet.bbUseDate".
        public static string USEEXPDATETOBILLET
        {
            // This property is not cached, reads under VTCORP and falls back to "0".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("USEEXPDATETOBILLET", SP_TYPE__VT_CORP);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }
        //Calcula uma determinada quantidade de dias para efetuar a validao da data de vencimento dos boletos, para efetuar o vencimento dos mesmos no dia assim como na data de recarga.
        public static string QTDCALCVCTO
        {
            // The value is returned as a string. A caller turning it into a day count gets 0 from
            // the fallback after an error.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("QTDCALCVCTO", SP_TYPE__VT_CORP);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }
        //Parmetro para indicar se o prover tem expirao/validade ou no.
        public static string PRVEXPIREDATE
        {
            // This property is not cached, reads under VTCORP and falls back to "0".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("PRVEXPIREDATE", SP_TYPE__VT_CORP);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }

        /// <summary>
        /// Indica se as informacoes referentes ao PGBT devem ser incluidas no boleto ao criar uma ordem de carto
        /// </summary>
        public static string BILLETONCREATEORDER
        {
            // This property is not cached, reads under VTCORP and falls back to "0".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("BILLETONCREATEORDER", SP_TYPE__VT_CORP);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }

        public static string ENABLECORPCRDNAME
        { 
            // This property is not cached, reads under VTCORP and falls back to "0".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("ENABLECORPCRDNAME", SP_TYPE__VT_CORP);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }
        
        public static string VALIDATEUSERTYPES
        {
            // This property reads under VTWEB and falls back to "1", not "0", for the failing
            // read.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("VALIDATEUSERTYPES", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "1";
                }
                return _retVal;
            }
        }

        public static string USERPHOTOQUALITY
        {
            // This property is not cached and falls back to "0". Interpreting the string is left
            // to the caller.
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("USERPHOTOQUALITY", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }

        public static string ALLOWCANCELORDER
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("ALLOWCANCELORDER", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }

        #region .: SYSTEMPARAMETERS :.

        /// <summary>
        /// Comando SQL para retorna um query por Tipo.
        /// </summary>
		private const string QUERYGETREADER = "SELECT SP_TYPE,SP_CODE, SP_DATATYPE,SP_VALUE, SP_STATUS,SP_REGDATE, SP_REGUSER FROM SYSTEMPARAMETERS WHERE SP_TYPE = >>SP_TYPE ORDER BY SP_CODE";
        /// <summary>
        /// MTODO QUE RETORNA UMA TABELA DE PARMETOS.
        /// </summary>
        /// <param name="pSystem"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetSystemParametersReader(string pSystem)
        {
            // The query returns every row of one type, whatever its SP_STATUS, ordered by SP_CODE.
            // SP_CERTIFICATE is not among the selected columns, so callers of this table cannot
            // read it.
            SelectCommand _selCommand = new SelectCommand(QUERYGETREADER);
            // The >>SP_TYPE marker in the query and this Fields entry share the name SP_TYPE.
            // Renaming either side alone breaks the pairing.
            _selCommand.Fields.Add("SP_TYPE", pSystem);
            // A database object is created for each call, and the class keeps no connection in a
            // field. Each call is therefore independent of the cached properties above.
            return _selCommand.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Comando SQL para retorna todos os Types da tabela SYSTEMPARAMTERS sem repetir.
        /// </summary>
        private const string QUERYDISTINCT = "SELECT DISTINCT SP_TYPE FROM SYSTEMPARAMETERS";
        /// <summary>
        /// MTODO QUE RETORNA TODOS OS TIPOS DA TABELA SEM REPETIR.
        /// </summary>
        /// <returns></returns>
        public static System.Data.DataTable GetDistinctsTypes()
        {
            // DISTINCT gives one row per type present. Example: rows typed VTWEB, VTWEB and VTCORP
            // produce two rows. The query has no ORDER BY, so row order is whatever the database
            // returns.
            SelectCommand _selCommand = new SelectCommand(QUERYDISTINCT);
            return _selCommand.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Adiciona um novo parmetro no sistema.
        /// </summary>
        /// <param name="pSP_TYPE"></param>
        /// <param name="pSP_CODE"></param>
        /// <param name="pSP_DATATYPE"></param>
        /// <param name="pSP_VALUE"></param>
        /// <param name="pSP_REGUSER"></param>
        /// <param name="pSP_CERTIFICATE"></param>
        public static void Add(string pSP_TYPE, string pSP_CODE, string pSP_DATATYPE, string pSP_VALUE, string pSP_REGUSER, string pSP_CERTIFICATE)
        {
            try
            {
                // The insert has no existence check. Adding a type and code that already exist
                // either adds a duplicate or fails on the table's keys, and any failure surfaces
                // as CYREVIAException.
                InsertCommand _insCommand = new InsertCommand("SYSTEMPARAMETERS");
                _insCommand.Fields.Add("SP_TYPE", pSP_TYPE);
                _insCommand.Fields.Add("SP_CODE", pSP_CODE);
                _insCommand.Fields.Add("SP_DATATYPE", pSP_DATATYPE);
                _insCommand.Fields.Add("SP_VALUE", pSP_VALUE);
                // SP_REGDATE takes the server's local time at the moment of the insert, not a
                // value supplied by the caller.
                _insCommand.Fields.Add("SP_REGDATE", DateTime.Now);
                _insCommand.Fields.Add("SP_REGUSER", pSP_REGUSER);
                _insCommand.Fields.Add("SP_CERTIFICATE", 0);
                // New rows always get status 'A', passed as a char. Nothing in this class changes
                // SP_STATUS afterwards, because Update leaves that column out.
                _insCommand.Fields.Add("SP_STATUS", 'A');

                _insCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // The original exception is passed as the inner exception, so callers catching
                // CYREVIAException find the real cause in InnerException.
                throw new CYREVIAException("Erro ao inserir um parametro no sistema", ex);
            }
        }

        /// <summary>
        /// Atualiza um paramentro do sistema.
        /// </summary>
        /// <param name="pSP_TYPE"></param>
        /// <param name="pSP_CODE"></param>
        /// <param name="pSP_DATATYPE"></param>
        /// <param name="pSP_VALUE"></param>
        /// <param name="pSP_REGUSER"></param>
        /// <param name="pSP_CERTIFICATE"></param>
        public static void Update(string pSP_TYPE, string pSP_CODE, string pSP_DATATYPE, string pSP_VALUE, string pSP_REGUSER, string pSP_CERTIFICATE)
        {
            try
            {
                // This overwrites the datatype, value, date, user and certificate of the row
                // matched by type and code. SP_TYPE and SP_CODE cannot be changed here, because
                // they appear only in the condition.
                UpdateCommand _updCommand = new UpdateCommand("SYSTEMPARAMETERS");
                _updCommand.Fields.Add("SP_DATATYPE", pSP_DATATYPE);
                _updCommand.Fields.Add("SP_VALUE", pSP_VALUE);
                _updCommand.Fields.Add("SP_REGDATE", DateTime.Now);
                _updCommand.Fields.Add("SP_REGUSER", pSP_REGUSER);
                _updCommand.Fields.Add("SP_CERTIFICATE", pSP_CERTIFICATE);

                // The <<SP_TYPE and <<SP_CODE markers share names with the Conditions entries
                // below and must stay in step with them. If no row matches, nothing changes, and
                // this method never falls back to Add.
                _updCommand.Condition = " WHERE SP_TYPE = <<SP_TYPE AND SP_CODE = <<SP_CODE ";
                _updCommand.Conditions.Add("SP_TYPE", pSP_TYPE);
                _updCommand.Conditions.Add("SP_CODE", pSP_CODE);

                // Cached properties above keep the value they already loaded after this write.
                // Only the uncached properties, and cached ones whose field is still empty, see
                // the new value on their next read.
                _updCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // The wrapping mirrors Add, and the underlying error is kept as InnerException.
                throw new CYREVIAException("Erro ao atualizar um parametro no sistema", ex);
            }
        }
        #endregion

        /// <summary>
        /// Controla o Provider Mode ( Normal / Simplified )
        /// </summary>

        public static string CONTROLMODEPROVIDER
        {
            // This property is not cached and falls back to "0".
            get
            {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("CONTROLMODEPROVIDER", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }


        /// <summary>
        /// This property is not cached and falls back to "0".
        /// </summary>
        public static string RELEASEORDERSBYPROC
        {
            get
             {
                string _retVal;
                try
                {
                    _retVal = Settings.ReturnSPValue("RELEASEORDERSBYPROC", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }

        /// <summary>
        /// Parmetros que determina a quantidade de itens por pgina
        /// (Utilizado na listagem de Carga Ocasional)
        /// </summary>
        /// <returns>Valor inteiro representando a quantidade de itens por pgina.</returns>
        public static int QTTYPERPAGERILIST
        {
            get
            {
                int _retVal;
                try
                {
                    // Int32.Parse accepts only an integer string. " 25 " gives 25, while null
                    // throws ArgumentNullException and "abc" or "1.000" throws FormatException;
                    // every such case ends in the catch, which returns 10.
                    _retVal = Int32.Parse(Settings.ReturnSPValue("QTTYPERPAGERILIST", SP_TYPE__VTWeb));
                }
                catch
                {
                    // The fallback of 10 applies only to the failing read. Nothing is cached, so
                    // the next access queries the table again.
                    _retVal = 10;    
                }
                return _retVal;
            }
        }

        /// <summary>
        /// Parmetros que determina a quantidade de itens por pgina
        /// (Utilizado na listagem de Pedidos)
        /// </summary>
        /// <returns>Valor inteiro representando a quantidade de itens por pgina.</returns>
        public static int QTTYPERPAGERIORDER
        {
            get
            {
                int _retVal;
                try
                {
                    // The parsing follows the same rules as QTTYPERPAGERILIST: an unparsable,
                    // overflowing or missing value gives 10, and "0" parses to 0.
                    _retVal = Int32.Parse(Settings.ReturnSPValue("QTTYPERPAGERIORDER", SP_TYPE__VTWeb));
                }
                catch
                {
                    _retVal = 10;
                }
                return _retVal;
            }
        }

        /// <summary>
        /// Parmetros que determina a quantidade de itens por pgina na tela de Validao da Transferencia de creditos.
        /// (Utilizado na listagem de Pedidos)
        /// </summary>
        /// <returns>Valor inteiro representando a quantidade de itens por pgina.</returns>
        public static int QTTYPERPAGEPRVLIST
        {

            get
            {
                int _retVal;
                try
                {
                    // This property has the same Int32.Parse rules and fallback of 10 as the other
                    // page-size properties, under its own code.
                    _retVal = Int32.Parse(Settings.ReturnSPValue("QTTYPERPAGEPRVLIST", SP_TYPE__VTWeb));
                }
                catch
                {
                    _retVal = 10;
                }
                return _retVal;
            }
        }

        /// <summary>
        /// Habilitar (1) ou desabilitar (0) prever as Transferencias de crditos.
        /// </summary>
        /// <returns>Valor indicando se  (1) ou no (0) para prever as Transferencias de crditos.</returns>
        public static string CREDITTRANSFERBYPROC
        {
            get
            {
                string _retVal;
                try
                {
                    // The fallback is "1" rather than "0", so a failed lookup reports the opposite
                    // of an unset flag that holds "0".
                    _retVal = Settings.ReturnSPValue("CREDITTRANSFERBYPROC", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "1";
                }
                return _retVal;
            }
        }

        public static string SRVCARDUSERSBYPROC
        {
            get
            {
                string _retVal;
                try
                {
                    // This property is not cached and falls back to "0".
                    _retVal = Settings.ReturnSPValue("SRVCARDUSERSBYPROC", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }

        public static string ENABLEATTENDANCEINFO
        {
            get
            {
                string _retVal;
                try
                {
                    // This property is not cached and falls back to "0".
                    _retVal = Settings.ReturnSPValue("ENABLEATTENDANCEINFO", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }

        public static string ENABLEREMOVEPHOTO
        {
            get
            {
                string _retVal;
                try
                {
                    // This property is not cached and falls back to "0".
                    _retVal = Settings.ReturnSPValue("ENABLEREMOVEPHOTO", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }

        public static string DISABLEORDERBYPRIOR
        {
            get
            {
                string _retVal;
                try
                {
                    // This property is not cached and falls back to "0". It is read independently
                    // of DISABLEORDERBYDAYS and DISABLEORDERBYUSER.
                    _retVal = Settings.ReturnSPValue("DISABLEORDERBYPRIOR", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }

        public static string DISABLEORDERBYDAYS
        {
            get
            {
                string _retVal;
                try
                {
                    // This property is not cached and falls back to "0".
                    _retVal = Settings.ReturnSPValue("DISABLEORDERBYDAYS", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }

        public static string DISABLEORDERBYUSER
        {
            get
            {
                string _retVal;
                try
                {
                    // This property is not cached and falls back to "0".
                    _retVal = Settings.ReturnSPValue("DISABLEORDERBYUSER", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }

        public static string SUMBANKBILLETTAX
        {
            get
            {
                string _retVal;
                try
                {
                    // This property is not cached, reads under VTWEB and falls back to "0". Like
                    // every string property here, it leaves interpretation to the caller.
                    _retVal = Settings.ReturnSPValue("SUMBANKBILLETTAX", SP_TYPE__VTWeb);
                }
                catch
                {
                    _retVal = "0";
                }
                return _retVal;
            }
        }
    }
}
