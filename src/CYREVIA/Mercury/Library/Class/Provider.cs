/*
 * Represents one provider record. Constructors either load it with Build (by id, or by a document
 * number and an int kind), pass supplied column values to BuildCollection or BuildCollection_2, or
 * set a few fields directly, and most of them null Row on exit. Scalar properties are plain
 * get/set over private fields with declared defaults. The document, e-mail, telephone, address,
 * group and condition properties run a new query on every read, binding PRV_ID through one
 * per-instance parameter list that these getters fill only when it is empty. Derived getters such
 * as CPF, CNPJ, Phone and PC_ID scan those fresh results for one type id, collection properties
 * build new recharge-info and order collections on each call, and the Queries region holds SQL
 * text as private constants.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    public partial class Provider : CYREVIA.Mercury.Library.Base.Object
    {
        #region Constructor

        /// <summary>
        /// Loads the provider by id through Build. The catch rethrows whatever Build raises. The
        /// finally block sets Row to null whether Build succeeded or threw, so Row is null when
        /// this constructor ends either way.
        /// </summary>
        public Provider(Decimal pPRV_ID)
        {
            try
            {
                // Build receives only the id; every field it does not set keeps the default
                // declared in the Attributes region.
                Build(pPRV_ID);
            }
            catch (Exception e)
            {
                throw (e);
            }
            finally
            {
                Row = null;
            }
        }
         /// <summary>
         /// Same pattern as the id constructor, but Build receives a document string and an int
         /// document kind instead of an id. Any exception propagates to the caller, and Row is
         /// nulled in finally in both outcomes.
         /// </summary>
         public Provider(string pCpf_Cnpj, int pTipoDocumento)
        {
           try
            {
                Build(pCpf_Cnpj,pTipoDocumento);
            }
            catch (Exception e)
            {
                throw (e);
            }
            finally
            {
                Row = null;
            }
        }

        /// <summary>
        /// Sets nothing and does not touch Row. Every field keeps its declared default: empty
        /// strings, zeros, PRV_STATUS Active, null OWN_ID, CED_ID, Account and the corporate
        /// arrays. The caller fills the properties afterwards.
        /// </summary>
        public Provider()
        {

        }

        /// <summary>
        /// Sets only PRV_ID and PRV_DESC and runs no query. The PRV_ID given here is the value the
        /// PRV_ID-bound getters will bind on their first read.
        /// </summary>
        public Provider(Decimal pPRV_ID, string pPRV_DESC)
        {
            try
            {
                PRV_ID = pPRV_ID;
                PRV_DESC = pPRV_DESC;
            }
            catch (Exception e)
            {
                throw (e);
            }
            finally
            {
                Row = null;
            }
        }

        /// <summary>
        /// Like the two-field constructor with PRV_CODE added. Every other field keeps its default,
        /// and Row is cleared in finally.
        /// </summary>
        public Provider(Decimal pPRV_ID, string pPRV_DESC, String pPRV_CODE)
        {
            try
            {
                PRV_ID = pPRV_ID;
                PRV_DESC = pPRV_DESC;
                PRV_CODE = pPRV_CODE;
            }
            catch (Exception e)
            {
                throw (e);
            }
            finally
            {
                Row = null;
            }
        }

        /// <summary>
        /// Passes all 27 arguments, in the same order, to BuildCollection. Most are typed object,
        /// so the conversion of each value to its field type happens inside BuildCollection and not
        /// here. Row is cleared afterwards, as in the loading constructors.
        /// </summary>
        public Provider(Decimal pPRV_ID, string pPRV_LONGDESC, string pPRV_DESC, object pPRV_SHORTDESC, object pPRV_CONTACT,
                        object pPRVINF_PSW, string pPRV_STATUS, object pPRVINF_UPDATEPSW, object pPRV_CONTACTDEPARTMENT,
                        object pPRV_RECEIVENEWS, object pPRV_HOMEPAGE, object pPRV_CODE, object pPRV_QTYCREDITS, object pPRV_RAMOATIV,
                        object pPRV_ADMINTAX, object pPRV_MINADMINTAX, object pPRV_MAXNEGACCOUNTVALUE, object pPRV_UNIQUEFUNC, object pPRVINF_PRVSRVID,
                        object pPRV_CARDTYPE, object pPRV_CARDVALUE, object pPRV_CARDUSED, object pPRV_COMMENT, object pPRV_FEEDBACK, object pPRV_CHARGECARD, object pPRV_DELIVERY,
                        object pPRV_MIGRATIONSTATUS)
        {
            try
            {
                BuildCollection(pPRV_ID, pPRV_LONGDESC, pPRV_DESC, pPRV_SHORTDESC, pPRV_CONTACT,
                                pPRVINF_PSW, pPRV_STATUS, pPRVINF_UPDATEPSW,
                                pPRV_CONTACTDEPARTMENT, pPRV_RECEIVENEWS, pPRV_HOMEPAGE,
                                pPRV_CODE, pPRV_QTYCREDITS, pPRV_RAMOATIV, pPRV_ADMINTAX, pPRV_MINADMINTAX, pPRV_MAXNEGACCOUNTVALUE, pPRV_UNIQUEFUNC, pPRVINF_PRVSRVID,
                                pPRV_CARDTYPE, pPRV_CARDVALUE, pPRV_CARDUSED, pPRV_COMMENT, pPRV_FEEDBACK, pPRV_CHARGECARD, pPRV_DELIVERY, pPRV_MIGRATIONSTATUS);
            }
            catch (Exception e)
            {
                throw (e);
            }
            finally
            {
                Row = null;
            }
        }

        /// <summary>
        /// Matches the previous constructor except for pPRV_REGDATE, placed just before
        /// pPRV_MIGRATIONSTATUS, and it calls BuildCollection_2. C# tells the two overloads apart
        /// by their parameter count, 28 here against 27.
        /// </summary>
        public Provider(Decimal pPRV_ID, string pPRV_LONGDESC, string pPRV_DESC, object pPRV_SHORTDESC, object pPRV_CONTACT,
                        object pPRVINF_PSW, string pPRV_STATUS, object pPRVINF_UPDATEPSW, object pPRV_CONTACTDEPARTMENT,
                        object pPRV_RECEIVENEWS, object pPRV_HOMEPAGE, object pPRV_CODE, object pPRV_QTYCREDITS, object pPRV_RAMOATIV,
                        object pPRV_ADMINTAX, object pPRV_MINADMINTAX, object pPRV_MAXNEGACCOUNTVALUE, object pPRV_UNIQUEFUNC, object pPRVINF_PRVSRVID,
                        object pPRV_CARDTYPE, object pPRV_CARDVALUE, object pPRV_CARDUSED, object pPRV_COMMENT, object pPRV_FEEDBACK, object pPRV_CHARGECARD, object pPRV_DELIVERY,
                        object pPRV_REGDATE, object pPRV_MIGRATIONSTATUS)
        {
            try
            {
                BuildCollection_2(pPRV_ID, pPRV_LONGDESC, pPRV_DESC, pPRV_SHORTDESC, pPRV_CONTACT,
                                  pPRVINF_PSW, pPRV_STATUS, pPRVINF_UPDATEPSW,
                                  pPRV_CONTACTDEPARTMENT, pPRV_RECEIVENEWS, pPRV_HOMEPAGE,
                                  pPRV_CODE, pPRV_QTYCREDITS, pPRV_RAMOATIV, pPRV_ADMINTAX, pPRV_MINADMINTAX, pPRV_MAXNEGACCOUNTVALUE, pPRV_UNIQUEFUNC, pPRVINF_PRVSRVID,
                                  pPRV_CARDTYPE, pPRV_CARDVALUE, pPRV_CARDUSED, pPRV_COMMENT, pPRV_FEEDBACK, pPRV_CHARGECARD, pPRV_DELIVERY, pPRV_REGDATE, pPRV_MIGRATIONSTATUS);
            }
            catch (Exception e)
            {
                throw (e);
            }
            finally
            {
                Row = null;
            }
        }
        #endregion
       

        #region Properties
        /// <summary>
        /// Plain get/set over _PRV_ADMINTAX with no range check. Like the other scalar properties
        /// in this region, it reads 0 until something assigns it.
        /// </summary>
        public Decimal PRV_ADMINTAX
        {
            get
            {
                return _PRV_ADMINTAX;
            }
            set
            {
                _PRV_ADMINTAX = value;
            }
        }
        /// <summary>
        /// Plain decimal property backed by _PRV_CARDUSED. PRV_FEEDBACK, PRV_CARDVALUE and
        /// PRV_CARDTYPE below follow the same pattern, each defaulting to 0.
        /// </summary>
        public decimal PRV_CARDUSED
        {
            get { return _PRV_CARDUSED; }
            set { _PRV_CARDUSED = value; }
        }
        public Decimal PRV_FEEDBACK
        {
            get { return _PRV_FEEDBACK; }
            set { _PRV_FEEDBACK = value; }
        }
        public Decimal PRV_CARDVALUE
        {
            get { return _PRV_CARDVALUE; }
            set { _PRV_CARDVALUE = value; }
        }
        public Decimal PRV_CARDTYPE
        {
            get { return _PRV_CARDTYPE; }
            set { _PRV_CARDTYPE = value; }
        }
        /// <summary>
        /// Text that Orders places in front of " AND A.PRV_ID=" and that the recharge-info calls
        /// pass on. It starts as an empty string.
        /// </summary>
        public string OrdersFilter
        {
            get
            {
                return _OrdersFilter;
            }
            set
            {
                _OrdersFilter = value;
            }
        }
        /// <summary>
        /// Runs the ProvidersXConditions query on every read and returns the first row's PC_ID as
        /// text, or an empty string when the provider has no active condition. That query has no
        /// ORDER BY, so with several active conditions the database's row order decides which PC_ID
        /// is returned.
        /// </summary>
        public string PC_ID
        {
            get
            {
                if (ProvidersXConditions.Rows.Count > 0)
                    return ProvidersXConditions.Rows[0]["PC_ID"].ToString();
                else
                    return "";
            }
        }
        public string APPS_ID
        {
            get
            {
                return _APPS_ID;
            }
            set
            {
                _APPS_ID = value;
            }
        }

        /// <summary>
        /// Page passed to OrderCollection by Orders. It starts at 1.
        /// </summary>
        public int OrdersPage
        {
            get
            {
                return _OrdersPage;
            }
            set
            {
                _OrdersPage = value;
            }
        }

        /// <summary>
        /// Record count passed to OrderCollection by Orders. It starts at 10000.
        /// </summary>
        public int OrdersNumberOfRegs
        {
            get
            {
                return _OrdersNumberOfRegs;
            }
            set
            {
                _OrdersNumberOfRegs = value;
            }
        }

        /// <summary>
        /// Enum-typed status. A new instance starts as ProviderStatusType.Active until a
        /// constructor or caller sets it.
        /// </summary>
        public ProviderStatusType PRV_STATUS
        {
            get
            {
                return _PRV_STATUS;
            }
            set
            {
                _PRV_STATUS = value;
            }
        }
        /// <summary>
        /// Runs the providerDocuments query on every read and returns PRVDOC_NUMBER of the first
        /// active document whose DT_ID equals 14, or an empty string when none matches. CNPJ, CPF
        /// and INSCR use the same scan with DT_ID 8, 6 and 13.
        /// </summary>
        public string CEI
        {
            get
            {
                foreach (DataRow item in providerDocuments.Rows)
                {
                    if (Convert.ToDecimal(item["DT_ID"]) == 14)
                    {
                        return item["PRVDOC_NUMBER"].ToString();
                    }
                }
                return "";
            }
        }
        /// <summary>
        /// Same scan as CEI, matching DT_ID 8. It returns an empty string when the provider has no
        /// such active document.
        /// </summary>
        public string CNPJ
        {
            get
            {
                foreach (DataRow item in providerDocuments.Rows)
                {
                    if (Convert.ToDecimal(item["DT_ID"]) == 8)
                    {
                        return item["PRVDOC_NUMBER"].ToString();
                    }
                }
                return "";
            }
        }
        /// <summary>
        /// Plain decimal property backed by _PRV_ACCEPTCONTRACT. It defaults to 0.
        /// </summary>
        public Decimal PRV_ACCEPTCONTRACT
        {
            get
            {
                return _PRV_ACCEPTCONTRACT;
            }
            set
            {
                _PRV_ACCEPTCONTRACT = value;
            }
        }

        public string PRV_LONGDESC
        {
            get
            {
                return _PRV_LONGDESC;
            }
            set
            {
                _PRV_LONGDESC = value;
            }
        }

        public string RVG_DAYSTORECHARGE
        {
            get
            {
                return _RVG_DAYSTORECHARGE;
            }
            set
            {
                _RVG_DAYSTORECHARGE = value;
            }
        }

        public string RVG_DESC
        {
            get
            {
                return _RVG_DESC;
            }
            set
            {
                _RVG_DESC = value;
            }
        }

        public string PRV_RAMOATIV
        {
            get
            {
                return _PRV_RAMOATIV;
            }
            set
            {
                _PRV_RAMOATIV = value;
            }
        }

        public string PRV_CODE
        {
            get
            {
                return _PRV_CODE;
            }
            set
            {
                _PRV_CODE = value;
            }
        }

        /// <summary>
        /// Lists the provider's types through ProviderType.List(PRV_ID) and returns "2" as soon as
        /// one has PRVT_CODE "2"; otherwise it returns "0". The result is therefore only ever "2"
        /// or "0", and an empty type list gives "0".
        /// </summary>
        public string PRVT_CODE
        {
            get 
            {
                foreach (ProviderType o in ProviderType.List(this.PRV_ID))
                {
                    if (o.PRVT_CODE == "2")
                    {
                        return o.PRVT_CODE;
                    }
                }
                return "0";
            }
        }

        /// <summary>
        /// Plain decimal property with default 0. PRV_HOMEPAGE, PRV_RECEIVENEWS and PRV_ID below
        /// are likewise direct field wrappers.
        /// </summary>
        public decimal PRV_QTYCREDITS
        {
            get
            {
                return _PRV_QTYCREDITS;
            }
            set
            {
                _PRV_QTYCREDITS = value;
            }
        }

         public string PRV_HOMEPAGE
        {
            get
            {
                return _PRV_HOMEPAGE;
            }
            set
            {
                _PRV_HOMEPAGE = value;
            }
        }

        public Decimal PRV_RECEIVENEWS
        {
            get
            {
                return _PRV_RECEIVENEWS;
            }
            set
            {
                _PRV_RECEIVENEWS = value;
            }
        }

        /// <summary>
        /// PRV_ID drives every PRV_ID-bound query in this class. Those getters copy it into
        /// gProperties_List_Parameters only while the list is empty.
        /// </summary>
        public Decimal PRV_ID
        {
            get
            {
                return _PRV_ID;
            }
            set
            {
                _PRV_ID = value;
            }
        }

        public decimal PRV_MINADMINTAX
        {
            get
            {
                return _PRV_MINADMINTAX;
            }
            set
            {
                _PRV_MINADMINTAX = value;
            }
        }

        public decimal PRV_MAXNEGACCOUNTVALUE
        {
            get
            {
                return _PRV_MAXNEGACCOUNTVALUE;
            }
            set
            {
                _PRV_MAXNEGACCOUNTVALUE = value;
            }
        }

        /// <summary>
        /// Corporate-card settings, from here through PRV_CONTACT_CORP, are plain get/set wrappers.
        /// The decimals default to 0, the strings to empty and the two arrays to null.
        /// </summary>
        public decimal PRV_MAXIMUMCARD_CORP
        {
            get { return _PRV_MAXIMUMCARD_CORP; }
            set { _PRV_MAXIMUMCARD_CORP = value; }
        }

        public decimal PRV_CARDVALUE_CORP
        {
            get { return _PRV_CARDVALUE_CORP; }
            set { _PRV_CARDVALUE_CORP = value; }
        }

        public decimal PRV_ADMINTAXCARD_CORP
        {
            get { return _PRV_ADMINTAXCARD_CORP; }
            set { _PRV_ADMINTAXCARD_CORP = value; }
        }

        public decimal PRV_MINADMINTAXCARD_CORP
        {
            get { return _PRV_MINADMINTAXCARD_CORP; }
            set { _PRV_MINADMINTAXCARD_CORP = value; }
        }

        public decimal PRV_MINCARDORDER_CORP
        {
            get { return _PRV_MINCARDORDER_CORP; }
            set { _PRV_MINCARDORDER_CORP = value; }
        }

        public decimal PRV_MAXCARDORDER_CORP
        {
            get { return _PRV_MAXCARDORDER_CORP; }
            set { _PRV_MAXCARDORDER_CORP = value; }
        }

        public decimal PRV_ADMINTAX_CORP
        {
            get { return _PRV_ADMINTAX_CORP; }
            set { _PRV_ADMINTAX_CORP = value; }
        }

        public decimal PRV_MINADMINTAX_CORP
        {
            get { return _PRV_MINADMINTAX_CORP; }
            set { _PRV_MINADMINTAX_CORP = value; }
        }

        public decimal PRV_MINFIRSTRECHARGE_CORP
        {
            get { return _PRV_MINFIRSTRECHARGE_CORP; }
            set { _PRV_MINFIRSTRECHARGE_CORP = value; }
        }

        public decimal PRV_MINRECHARGE_CORP
        {
            get { return _PRV_MINRECHARGE_CORP; }
            set { _PRV_MINRECHARGE_CORP = value; }
        }

        public decimal PRV_MAXRECHARGE_CORP
        {
            get { return _PRV_MAXRECHARGE_CORP; }
            set { _PRV_MAXRECHARGE_CORP = value; }
        }

        /// <summary>
        /// The array is stored as given and returned as is. It stays null until a caller assigns
        /// it.
        /// </summary>
        public ProviderEmails[] PRVEM_EMAILS_CORP
        {
            get { return _PRVEM_EMAILS_CORP; }
            set { _PRVEM_EMAILS_CORP = value; }
        }

        public ProviderTelephones[] PRVTEL_TELEPHONES_CORP
        {
            get { return _PRVTEL_TELEPHONES_CORP; }
            set { _PRVTEL_TELEPHONES_CORP = value; }
        }

        public string PRV_LOGIN_CORP
        {
            get { return _PRV_LOGIN_CORP; }
            set { _PRV_LOGIN_CORP = value; }
        }

        public string PRV_CONTACT_CORP
        {
            get { return _PRV_CONTACT_CORP; }
            set { _PRV_CONTACT_CORP = value; }
        }

        public decimal PRV_UNIQUEFUNC
         {
             get { return _PRV_UNIQUEFUNC; }
             set { _PRV_UNIQUEFUNC = value; }
        }

        public decimal PRVINF_PRVSRVID
         {
             get { return _PRVINF_PRVSRVID; }
             set { _PRVINF_PRVSRVID = value; }
        }

        /// <summary>
        /// Starts at DateTime.MinValue until assigned.
        /// </summary>
        public System.DateTime PRVUP_NEXTBILLPROCESS
        {
            get { return _PRVUP_NEXTBILLPROCESS; }
            set { _PRVUP_NEXTBILLPROCESS = value; }
        }
        public Int32 PRVUP_PAYLIMITDAY
        {
            get { return _PRVUP_PAYLIMITDAY; }
            set { _PRVUP_PAYLIMITDAY = value; }
        }

        /// <summary>
        /// Same document scan as CEI, matching DT_ID 6. It returns an empty string when nothing
        /// matches.
        /// </summary>
        public string CPF
        {
            get
            {
                foreach (DataRow item in providerDocuments.Rows)
                {
                    if (Convert.ToDecimal(item["DT_ID"]) == 6)
                    {
                        return item["PRVDOC_NUMBER"].ToString();
                    }
                }
                return "";
            }
        }

        public string PRVINF_UPDATEPSW
        {
            get
            {
                return _PRVINF_UPDATEPSW;
            }
            set
            {
                _PRVINF_UPDATEPSW = value;
            }
        }

        public string PRV_CONTACT
        {
            get
            {
                return _PRV_CONTACT;
            }
            set
            {
                _PRV_CONTACT = value;
            }
        }

        public string PRV_SHORTDESC
        {
            get
            {
                return _PRV_SHORTDESC;
            }
            set
            {
                _PRV_SHORTDESC = value;
            }
        }

      

        public String PRV_REGUSER
        {
            get
            {
                return _PRV_REGUSER;
            }
            set
            {
                _PRV_REGUSER = value;
            }
        }

        public string RVG_ID
        {
            get
            {
                return _RVG_ID;
            }
            set
            {
                _RVG_ID = value;
            }
        }

        /// <summary>
        /// Same document scan, matching DT_ID 13, with an empty string when no row matches.
        /// </summary>
        public string INSCR
        {
            get
            {
                foreach (DataRow item in providerDocuments.Rows)
                {
                    if (Convert.ToDecimal(item["DT_ID"]) == 13)
                    {
                        return item["PRVDOC_NUMBER"].ToString();
                    }
                }
                return "";
            }
        }

        public string PRV_DESC
        {
            get
            {
                return _PRV_DESC;
            }
            set
            {
                _PRV_DESC = value;
            }
        }

        /// <summary>
        /// Nullable id, null until set. Callers must check HasValue before reading Value.
        /// </summary>
        public Nullable<decimal> OWN_ID
        {
            get 
            {
                return _OWN_ID;
            }
            set
            {
                _OWN_ID = value;
            }
        }

        /// <summary>
        /// Nullable like OWN_ID and null until assigned.
        /// </summary>
        public Nullable<decimal> CED_ID
        {
            get
            {
                return _CED_ID;
            }
            set
            {
                _CED_ID = value;
            }
        }

        public string PRV_CONTACTDEPARTMENT
        {
            get
            {
                return _PRV_CONTACTDEPARTMENT;
            }
            set
            {
                _PRV_CONTACTDEPARTMENT = value;
            }
        }

        public decimal PRV_CHARGECANCELTAX
        {
            get
            {
                return _PRV_CHARGECANCELTAX;
            }
            set
            {
                _PRV_CHARGECANCELTAX = value;
            }
        }

        /// <summary>
        /// Runs the providerEmails query, which returns statuses A and B, on every read. It returns
        /// the account of the first row whose EMT_ID is 2, or an empty string when none has that
        /// type.
        /// </summary>
        public string PRVEM_ACCOUNT
        {
            get
            {
                foreach (DataRow item in providerEmails.Rows)
                {
                    if (Convert.ToDecimal(item["EMT_ID"]) == 2)
                    {
                        return item["PRVEM_ACCOUNT"].ToString();
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Returns a Telephone for the first active telephone row with TT_ID 2. Each read queries
        /// providerTelephones again.
        /// </summary>
        public Telephone Phone
        {
            get
            {
                // Starts from the parse of an empty string, so a provider without a type-2
                // telephone still gets a Telephone object back instead of null.
                Telephone lResult = Telephone.Parse(String.Empty);

                foreach (DataRow drTelefone in this.providerTelephones.Rows)
                {
                    if (Convert.ToDecimal(drTelefone["TT_ID"]) == 2)
                    {
                        // Joins area code and number with one space before parsing. For example,
                        // area code 11 and number 5550100 give "11 5550100".
                        lResult = Telephone.Parse(String.Format("{0} {1}", drTelefone["PRVTEL_AREACODE"], drTelefone["PRVTEL_NUMBER"]));
                        // Uses TT_MASK when it converts to a non-empty string. A DBNull mask
                        // converts to an empty string through ToString, so the mask is left empty
                        // in that case.
                        lResult.PhoneMask = !String.IsNullOrEmpty(drTelefone["TT_MASK"].ToString()) ? drTelefone["TT_MASK"].ToString() : String.Empty;
                        // Stops at the first matching row, so any later type-2 telephones are
                        // ignored.
                        break;
                    }
                }

                return lResult;
            }
        }
        /// <summary>
        /// Same scan as Phone, matching TT_ID 4 instead of 2, with the same empty default and mask
        /// handling.
        /// </summary>
        public Telephone Fax
        {
            get
            {
                Telephone lResult = Telephone.Parse(String.Empty);

                foreach (DataRow drTelefone in this.providerTelephones.Rows)
                {
                    if (Convert.ToDecimal(drTelefone["TT_ID"]) == 4)
                    {
                        lResult = Telephone.Parse(String.Format("{0} {1}", drTelefone["PRVTEL_AREACODE"], drTelefone["PRVTEL_NUMBER"]));
                        lResult.PhoneMask = !String.IsNullOrEmpty(drTelefone["TT_MASK"].ToString()) ? drTelefone["TT_MASK"].ToString() : String.Empty;
                        break;
                    }
                }

                return lResult;
            }
        }

        public string PRV_COMMENT
        {
            get { return _PRV_COMMENT; }
            set { _PRV_COMMENT = value; }
        }

        /// <summary>
        /// Plain string property backed by _PRVINF_PSW. It starts empty.
        /// </summary>
        public string PRVINF_PSW
        {
            get
            {
                return _PRVINF_PSW;
            }
            set
            {
                _PRVINF_PSW = value;
            }
        }

        /// <summary>
        /// Lazily created Account tied to this provider.
        /// </summary>
        public Account Account
        {
            get
            {
                // Builds the Account on first read, passing this provider, and keeps it in
                // _Account. Later reads return the same instance until the setter replaces it.
                // Assigning null makes the next read build a new one.
                if (this._Account == null)
                    this._Account = new Account(this);

                return this._Account;
            }
            set
            {
                this._Account = value;
            }
        }

        /// <summary>
        /// Reads the provider's groups on every access. It returns a fresh DataTable each time.
        /// </summary>
        public DataTable Groups
        {
            get
            {
                // PRV_ID is added only while the shared list is empty. Once any PRV_ID-bound
                // getter has run, the list keeps that first value, and a later change to PRV_ID is
                // not bound by queries using this list.
                if (gProperties_List_Parameters.Count == 0)
                    gProperties_List_Parameters.Add("PRV_ID", PRV_ID);

                // Returns groups in status A or F that have no PRVGRPTP_ID, sorted by description.
                // No gTransaction is passed, so the query runs through ReturnData's overload
                // without a transaction.
                return ReturnData.ReturnDataTable(@"SELECT PRVGRP_SEQNBR,
														    PRVGRP_DESC,
														    PRVGRP_STATUS 
													   FROM PROVIDERGROUPS 
													  WHERE PRV_ID =>>PRV_ID 
                                                        AND (PRVGRP_STATUS = 'A' 
                                                         OR PRVGRP_STATUS = 'F' )
                                                        AND PRVGRPTP_ID IS NULL
													  ORDER BY PRVGRP_DESC", gProperties_List_Parameters);
            }
        }


        // Collection de RechargeInfo
        public RechargeInfoCollection RechargeInfos
        {
            // Builds a new RechargeInfoCollection on every read and calls
            // GetRechargeInfoCollection_v1 for this provider with the fixed arguments 1 and 50000
            // and the current OrdersFilter. Nothing is cached between reads.
            get
            {
                RechargeInfoCollection _RechargeInfoCollection = new RechargeInfoCollection();
                return _RechargeInfoCollection.GetRechargeInfoCollection_v1(this, 1, 50000, OrdersFilter);
            }
        }

        /// <summary>
        /// Same call as RechargeInfos with pApplicationCardBalance added as a fifth argument.
        /// </summary>
        public RechargeInfoCollection RechargeInfo(string pApplicationCardBalance)
        {
            try
            {
                RechargeInfoCollection _RechargeInfoCollection = new RechargeInfoCollection();
                return _RechargeInfoCollection.GetRechargeInfoCollection_v1(this, 1, 50000, OrdersFilter, pApplicationCardBalance);
            }
            catch (Exception e)
            {
                // Wraps any failure in a new Exception whose inner exception is the original, so
                // the caller sees this message first.
                throw new Exception("Erro ao retornar a lista de recharge info de um providers com paginação", e);
            }
        }

        /// <summary>
        /// Turns the status array into a quoted, comma-separated list for
        /// GetRechargeInfoCollection_v2.
        /// </summary>
        public RechargeInfoCollection RechargeInfo(string[] pCardStatus)
        {
            try
            {
                String statusNames = "";
                foreach (String item in pCardStatus)
		        {
                    // Wraps each status in single quotes and doubles any embedded quote. For {
                    // "A", "O'K" } the loop builds "'A','O''K',". A null entry concatenates as
                    // empty text and becomes ''.
                    statusNames += "'" + (item == null ? item : item.Replace("'", "''")) + "'" + ",";
		        }
                // Removes the trailing comma. An empty array leaves statusNames empty, so
                // Remove(-1, 1) throws ArgumentOutOfRangeException, which the catch wraps. A null
                // array fails in the foreach and is wrapped the same way.
                statusNames = statusNames.Remove(statusNames.Length-1,1);
                RechargeInfoCollection _RechargeInfoCollection = new RechargeInfoCollection();
                return _RechargeInfoCollection.GetRechargeInfoCollection_v2(this, 1, 50000, OrdersFilter, statusNames);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao retornar a lista de recharge info de um providers com paginação", e);
            }
        }

        //Collection de Orders
        public CYREVIA.Mercury.Library.Collections.OrderCollection Orders
        {
            get
            {
                // Builds a new OrderCollection on every read with OrdersFilter followed by the
                // provider condition. For example, an empty filter and PRV_ID 42 give " AND
                // A.PRV_ID=42". The result is stored in _Orders and then returned.
                _Orders = new CYREVIA.Mercury.Library.Collections.OrderCollection(OrdersFilter + " AND A.PRV_ID=" + PRV_ID, OrdersNumberOfRegs, OrdersPage);
                return _Orders;
            }
        }

        /// <summary>
        /// Active condition links of this provider, returning PC_ID only. PC_ID reads this table.
        /// </summary>
        public DataTable ProvidersXConditions
        {

            get
            {
                if (gProperties_List_Parameters.Count == 0)
                    gProperties_List_Parameters.Add("PRV_ID", PRV_ID);

                DataTable lResult;
                // Passes Provider.gTransaction to ReturnData when it is set. Otherwise it uses the
                // overload without a transaction. Both branches send the same SQL with the same
                // parameter list.
                if (Provider.gTransaction == null)
                    lResult = ReturnData.ReturnDataTable(@"SELECT PC_ID                                                              
                                                        FROM PROVIDERSXCONDITIONS
                                                       WHERE PRV_ID = >>PRV_ID
                                                         AND PRVC_STATUS = 'A'", gProperties_List_Parameters);
                else
                   lResult = ReturnData.ReturnDataTable(Provider.gTransaction, @"SELECT PC_ID                                                              
                                                        FROM PROVIDERSXCONDITIONS
                                                       WHERE PRV_ID = >>PRV_ID
                                                         AND PRVC_STATUS = 'A'", gProperties_List_Parameters);

                return lResult;
            }
        }

        /// <summary>
        /// Returns every active provider condition (PC_ID, description, priority), not only this
        /// provider's. It binds no parameters, so it does not depend on PRV_ID or on
        /// gProperties_List_Parameters.
        /// </summary>
        public DataTable ProviderConditions
        {
            get
            {
                DataTable lResult;
                if (Provider.gTransaction == null)
                    lResult = ReturnData.ReturnDataTable(@"SELECT PC_ID,
                                                                 PC_DESCRIPTION,
                                                                 PC_PRIORITY
                                                            FROM PROVIDERCONDITIONS
                                                           WHERE PC_STATUS = 'A'");
                else
                    lResult = ReturnData.ReturnDataTable(@"SELECT PC_ID,
                                                                 PC_DESCRIPTION,
                                                                 PC_PRIORITY
                                                            FROM PROVIDERCONDITIONS
                                                           WHERE PC_STATUS = 'A'");

                return lResult;
            }
        }

        /// <summary>
        /// Active documents of the provider with their type description. The inner join with
        /// DOCUMENTTYPES drops any document whose DT_ID has no type row. CEI, CNPJ, CPF and INSCR
        /// each call this, so each of those reads costs one query.
        /// </summary>
        public DataTable providerDocuments
        {
            get
            {
                if (gProperties_List_Parameters.Count == 0)
                    gProperties_List_Parameters.Add("PRV_ID", PRV_ID);
                DataTable lResult;

                // Runs inside gTransaction when one is set, otherwise without a transaction. The
                // SQL and parameters are the same in both branches.
                if (gTransaction == null)
                    lResult = ReturnData.ReturnDataTable(@"SELECT PROVIDERDOCUMENTS.DT_ID, DT_DESC,PROVIDERDOCUMENTS.PRVDOC_NUMBER
                                        FROM PROVIDERDOCUMENTS
                                            JOIN DOCUMENTTYPES ON PROVIDERDOCUMENTS.DT_ID = DOCUMENTTYPES.DT_ID
                                        WHERE PRV_ID = >>PRV_ID
                                            AND PRVDOC_STATUS = 'A'", gProperties_List_Parameters);
                else
                     lResult = ReturnData.ReturnDataTable(gTransaction, @"SELECT PROVIDERDOCUMENTS.DT_ID, DT_DESC,PROVIDERDOCUMENTS.PRVDOC_NUMBER
                                        FROM PROVIDERDOCUMENTS
                                            JOIN DOCUMENTTYPES ON PROVIDERDOCUMENTS.DT_ID = DOCUMENTTYPES.DT_ID
                                        WHERE PRV_ID = >>PRV_ID
                                            AND PRVDOC_STATUS = 'A'", gProperties_List_Parameters);

                return lResult;
            }
        }

        /// <summary>
        /// E-mails in status A or B with type description and sequence number. This query does not
        /// use gTransaction.
        /// </summary>
        public DataTable providerEmails
        {
            get
            {
                if (gProperties_List_Parameters.Count == 0)
                    gProperties_List_Parameters.Add("PRV_ID", PRV_ID);

                return ReturnData.ReturnDataTable(@"SELECT PROVIDEREMAILS.EMT_ID, EMT_DESC, PRVEM_ACCOUNT,PRVEM_SEQNBR 
                                                        FROM PROVIDEREMAILS 
                                                            JOIN EMAILTYPES ON PROVIDEREMAILS.EMT_ID = EMAILTYPES.EMT_ID 
                                                        WHERE PRV_ID = >>PRV_ID
                                                            AND PRVEM_STATUS IN ('A','B')", gProperties_List_Parameters);
            }
        }

        /// <summary>
        /// Active telephones with type description and TT_MASK. These are the columns Phone and Fax
        /// read. The inner join with TELEPHONETYPES drops rows whose TT_ID has no type.
        /// </summary>
        public DataTable providerTelephones
        {
            get
            {
                if (gProperties_List_Parameters.Count == 0)
                    gProperties_List_Parameters.Add("PRV_ID", PRV_ID);

                return ReturnData.ReturnDataTable(@"SELECT PROVIDERTELEPHONES.TT_ID, TT_DESC, PRVTEL_AREACODE, PRVTEL_NUMBER, PRVTEL_COMPLEMENT, TT_MASK
                                                                             FROM PROVIDERTELEPHONES
			                                                                 JOIN TELEPHONETYPES ON PROVIDERTELEPHONES.TT_ID = TELEPHONETYPES.TT_ID
			                                                                WHERE PRV_ID = >>PRV_ID
			                                                                  AND PRVTEL_STATUS = 'A'", gProperties_List_Parameters);
            }
        }

        /// <summary>
        /// Active addresses with the short description of their type. The LEFT JOIN keeps addresses
        /// whose CIT_ID matches no city, and for those CIT_EXTERNALCODE comes back null. The inner
        /// join drops addresses with an unknown AT_ID.
        /// </summary>
        public DataTable providerAddresses
        {
            get
            {
                if (gProperties_List_Parameters.Count == 0)
                    gProperties_List_Parameters.Add("PRV_ID", PRV_ID);

                return ReturnData.ReturnDataTable(@"SELECT PRVADD.AT_ID, 
                                                                                    ADDT.AT_SHORTDESC, 
                                                                                    PRVADD.ST_CODE, 
                                                                                    PRVADD.PRVADD_ADDRESS,
                                                                                    PRVADD.PRVADD_ADDNBR,
                                                                                    PRVADD.PRVADD_ADDCOMP, 
                                                                                    PRVADD.PRVADD_DISTRICT,
                                                                                    PRVADD.PRVADD_CITY,
                                                                                    PRVADD.PRVADD_ZIP,
                                                                                    PRVADD.LTR_CODE,
                                                                                    PRVADD.CIT_ID, 
                                                                                    PRVADD.PRVADD_SEQNBR,
                                                                                    CIT.CIT_EXTERNALCODE
                                                                               FROM PROVIDERADDRESSES PRVADD  
                                                                               JOIN ADDRESSTYPES ADDT
                                                                                 ON PRVADD.AT_ID = ADDT.AT_ID
                                                                               LEFT JOIN CITIES CIT
                                                                                 ON PRVADD.CIT_ID = CIT.CIT_ID    
                                                                              WHERE PRVADD.PRV_ID = >>PRV_ID
                                                                                AND PRVADD.PRVADD_STATUS = 'A'", gProperties_List_Parameters);
            }
        }

        /// <summary>
        /// Reads the registration columns and PRV_RAMOATIV straight from PROVIDERS for the bound
        /// PRV_ID. An id with no PROVIDERS row gives no rows.
        /// </summary>
        public DataTable providerRegistration
        {
            get
            {
                if (gProperties_List_Parameters.Count == 0)
                    gProperties_List_Parameters.Add("PRV_ID", PRV_ID);

                return ReturnData.ReturnDataTable(@"SELECT PRV_INSCRMUNICIPAL, 
                                                                 PRV_INSCRESTADUAL, 
                                                                 PRV_IDENTIFYNBR, 
                                                                 PRV_RAMOATIV
                                                            FROM PROVIDERS
                                                           WHERE PRV_ID = >>PRV_ID", gProperties_List_Parameters);

            }
        }

        /// <summary>
        /// Active pre-registration operator rows linked to the provider, with all of the listed
        /// columns. It does not use gTransaction.
        /// </summary>
        public DataTable providerResponsible
        {
            get
            {
                if (gProperties_List_Parameters.Count == 0)
                    gProperties_List_Parameters.Add("PRV_ID", PRV_ID);

                return ReturnData.ReturnDataTable(@" SELECT  PRO_ID, SG_GROUPID, PRO_NAME, PRO_LOGIN,  PRO_PASSWORD, PRO_DOCNBR, PROF_ID, PRO_STATUS, PRO_REGDATE, PRO_REGUSER, PRO_TYPE, PRO_USERBLOCK
                                                                        FROM PREREGISTRATIONOPERATOR 
                                                                        WHERE PRV_ID = >>PRV_ID
                                                                            AND  PRO_STATUS = 'A'", gProperties_List_Parameters);

            }
        }

      
        #endregion

        #region Attributes

        /// <summary>
        /// Empty by default, so Orders then sends only " AND A.PRV_ID=" plus the id as its filter.
        /// </summary>
        private string _OrdersFilter = string.Empty;
        private string _APPS_ID = string.Empty;
        private string _PRV_COMMENT = string.Empty;
        /// <summary>
        /// Default page for Orders.
        /// </summary>
        private int _OrdersPage = 1;
        /// <summary>
        /// Default record count for Orders.
        /// </summary>
        private int _OrdersNumberOfRegs = 10000;
        /// <summary>
        /// Monetary and flag fields default to 0 and keep that value unless a constructor or setter
        /// changes it.
        /// </summary>
        private decimal _PRV_ADMINTAX = 0;
        private decimal _PRV_MINADMINTAX = 0;
        private decimal _PRV_MAXNEGACCOUNTVALUE = 0;
        private decimal _PRV_MAXIMUMCARD_CORP = 0;
        private decimal _PRV_CARDVALUE_CORP = 0;
        private decimal _PRV_ADMINTAXCARD_CORP = 0;
        private decimal _PRV_MINADMINTAXCARD_CORP = 0;
        private decimal _PRV_MINCARDORDER_CORP = 0;
        private decimal _PRV_MAXCARDORDER_CORP = 0;
        private decimal _PRV_ADMINTAX_CORP = 0;
        private decimal _PRV_MINADMINTAX_CORP = 0;
        private decimal _PRV_MINFIRSTRECHARGE_CORP = 0;
        private decimal _PRV_MINRECHARGE_CORP = 0;
        private decimal _PRV_MAXRECHARGE_CORP = 0;
        private decimal _PRV_UNIQUEFUNC = 0;
        private decimal _PRVINF_PRVSRVID = 0;
        private decimal _PRV_CARDTYPE = 0;
        private decimal _PRV_CARDVALUE = 0;
        private decimal _PRV_CARDUSED = 0;
        private decimal _PRV_FEEDBACK = 0;
        private decimal _PRV_CHARGECARD = 0;
        private decimal _PRV_DELIVERY = 0;
        private decimal _PRV_ACCEPTCONTRACT = 0;
        private decimal _PRV_CHARGECANCELTAX = 0;
        private decimal _PRV_MIGRATIONSTATUS = 0;
        private string _PRV_LOGIN_CORP = string.Empty;
        private string _PRV_CONTACT_CORP = string.Empty;
        /// <summary>
        /// New instances count as Active until the status is set.
        /// </summary>
        private ProviderStatusType _PRV_STATUS = ProviderStatusType.Active;
        //Collection de Orders
        CYREVIA.Mercury.Library.Collections.OrderCollection _Orders = null;

        /// <summary>
        /// Starts at 0 until assigned.
        /// </summary>
        private Int32 _PRVUP_PAYLIMITDAY = 0;
        // Provider fields behind the properties and loaders of the partial files of Provider.
        private decimal _PRV_ID = 0;
        private string _PRV_CODE = string.Empty;
        private string _PRV_DESC = string.Empty;
        private string _PRV_SHORTDESC = string.Empty;
        private string _PRV_LONGDESC = string.Empty;
        private string _PRV_CONTACT = string.Empty;
        private string _PRV_CONTACTDEPARTMENT = string.Empty;
        private string _PRV_HOMEPAGE = string.Empty;
        private string _PRV_RAMOATIV = string.Empty;
        private string _PRV_REGUSER = string.Empty;
        private decimal _PRV_QTYCREDITS = 0;
        private decimal _PRV_RECEIVENEWS = 0;
        private string _PRVINF_PSW = string.Empty;
        private string _PRVINF_UPDATEPSW = string.Empty;
        /// <summary>
        /// Both nullable ids stay null until assigned, which the OWN_ID and CED_ID properties
        /// expose as HasValue false.
        /// </summary>
        private decimal? _CED_ID = null;
        private decimal? _OWN_ID = null;
        /// <summary>
        /// RVG values are kept as strings, not numbers, and start empty.
        /// </summary>
        private string _RVG_ID = string.Empty;
        private string _RVG_DESC = string.Empty;
        private string _RVG_DAYSTORECHARGE = string.Empty;
        /// <summary>
        /// DateTime.MinValue is the starting value until a bill-process date is assigned.
        /// </summary>
        private DateTime _PRVUP_NEXTBILLPROCESS = DateTime.MinValue;
        /// <summary>
        /// Corporate e-mail and telephone arrays stay null until a caller assigns them.
        /// </summary>
        private ProviderEmails[] _PRVEM_EMAILS_CORP = null;
        private ProviderTelephones[] _PRVTEL_TELEPHONES_CORP = null;
        /// <summary>
        /// Created on demand by the Account getter.
        /// </summary>
        private Account _Account = null;

        #region Queries

        /// <summary>
        /// NVL turns a null PRV_SEQUSER into 0, so an existing provider always yields a number. An
        /// unknown PRV_ID returns no row at all.
        /// </summary>
        private const string SELECT_PROVIDERS = "SELECT NVL(PRV_SEQUSER, 0) FROM PROVIDERS WHERE PRV_ID = >>PRV_ID";
        /// <summary>
        /// Same NVL pattern for PRV_CARDTYPE: null reads as 0, and a missing provider gives no row.
        /// </summary>
        private const string SELECT_PROVIDERS_2 = "SELECT NVL(PRV_CARDTYPE, 0) FROM PROVIDERS WHERE PRV_ID = >>PRV_ID";
        /// <summary>
        /// Password of the provider's PROVIDERSINFO rows in the given status. Both &gt;&gt; markers
        /// must have matching entries in the parameter list.
        /// </summary>
        private const string SELECT_PROVIDERSINFO = "SELECT PRVINF_PSW FROM PROVIDERSINFO WHERE PRV_ID = >>PRV_ID AND PRVINF_STATUS = >>PRVINF_STATUS";
        /// <summary>
        /// MAX over no matching rows is null, and NVL turns it into 0. So a provider with no
        /// PROVIDERSINFO row in that status reads 0.
        /// </summary>
        private const string SELECT_PROVIDERSINFO_2 = "SELECT NVL(MAX(PRVINF_SEQNBR), 0) FROM PROVIDERSINFO WHERE PRV_ID = >>PRV_ID AND PRVINF_STATUS = >>PRVINF_STATUS";
        /// <summary>
        /// Counts type links in one status. SELECT_COUNT_PROVIDERSXPROVIDERTYPES_2 below counts
        /// them regardless of status.
        /// </summary>
        private const string SELECT_COUNT_PROVIDERSXPROVIDERTYPES = "SELECT COUNT(1) FROM PROVIDERSXPROVIDERTYPES WHERE PRV_ID = >>PRV_ID AND PRVT_CODE = >>PRVT_CODE AND PRVPRVT_STATUS = >>PRVPRVT_STATUS";
        private const string SELECT_COUNT_PROVIDERSXPROVIDERTYPES_2 = "SELECT COUNT(1) FROM PROVIDERSXPROVIDERTYPES WHERE PRV_ID = >>PRV_ID AND PRVT_CODE = >>PRVT_CODE";
        // {0} takes the WHERE clause (the providers' ids) of GetProviders.
        private const string SELECT_DISTINCT_PROVIDERS = @"SELECT DISTINCT PROVIDERS.PRV_ID, PROVIDERS.PRV_DESC, PROVIDERS.PRV_SHORTDESC, PROVIDERS.PRV_STATUS
              FROM PROVIDERS
              LEFT JOIN PROVIDERSINFO ON PROVIDERSINFO.PRV_ID = PROVIDERS.PRV_ID AND PROVIDERSINFO.PRVINF_STATUS = >>PRVINF_STATUS
              {0}
             ORDER BY PROVIDERS.PRV_DESC";
        // {0} takes the caller's " AND ..." filter.
        private const string SELECT_DISTINCT_PROVIDERS_2 = @"SELECT DISTINCT PROVIDERS.PRV_ID, PROVIDERS.PRV_DESC, PROVIDERS.PRV_SHORTDESC, PROVIDERS.PRV_STATUS
              FROM PROVIDERS
             WHERE 1 = 1 {0}
             ORDER BY PROVIDERS.PRV_DESC";
        // {0} takes the city condition and then, in it, {0} the state condition.
        private const string gQueryExistsCity = "SELECT CIT_ID FROM CITIES WHERE 1 = 1 {0}";
        /// <summary>
        /// Counts active recharge-info rows of the provider that have a card link with no
        /// CRI_DT_END. The count is over joined rows, so a recharge info with two open links counts
        /// twice.
        /// </summary>
        private const string gGetVTCardQttyByProviderId = @"SELECT COUNT(1) FROM RECHARGEINFO RI
             INNER JOIN CARDSXRECHARGEINFO CRI ON CRI.RI_ID = RI.RI_ID AND CRI.CRI_DT_END IS NULL
             WHERE RI.PRV_ID = >>PRV_ID AND RI.RI_STATUS = 'A'";
        // >>PRVT_CODE is a list of provider-type codes (GetProviderDescription replaces it).
        private const string gQUERYGETPROVIDERDESCRIPTION = @"SELECT PROVIDERS.PRV_ID, PROVIDERS.PRV_DESC
              FROM PROVIDERS
             INNER JOIN PROVIDERSXPROVIDERTYPES ON PROVIDERSXPROVIDERTYPES.PRV_ID = PROVIDERS.PRV_ID AND PROVIDERSXPROVIDERTYPES.PRVPRVT_STATUS = 'A'
             WHERE PROVIDERS.PRV_ID = >>PRV_ID AND PROVIDERSXPROVIDERTYPES.PRVT_CODE IN (>>PRVT_CODE)";
        /// <summary>
        /// Provider ids of a user's recharge infos whose provider status is not 'A'. There is no
        /// DISTINCT, so the same PRV_ID repeats once per recharge-info row.
        /// </summary>
        private const string gGetProviderStatusUseAndSaleBlockdByUser = @"SELECT PRV.PRV_ID
              FROM RECHARGEINFO RI
             INNER JOIN PROVIDERS PRV ON PRV.PRV_ID = RI.PRV_ID
             WHERE RI.USR_ID = >>USR_ID AND PRV.PRV_STATUS <> 'A'";
        /// <summary>
        /// The provider's active conditions with their details, lowest PC_PRIORITY first.
        /// </summary>
        private const string gQUERYGETPROVIDERCONDITIONS = @"SELECT PXC.PRV_ID, PXC.PC_ID, PXC.PCIM_ID, PC.PC_DESCRIPTION, PC.PCIT_ID, PC.PCPM_ID, PC.PC_PRIORITY, PC.SF_ID
              FROM PROVIDERSXCONDITIONS PXC
             INNER JOIN PROVIDERCONDITIONS PC ON PC.PC_ID = PXC.PC_ID
             WHERE PXC.PRV_ID = >>PRV_ID AND PXC.PRVC_STATUS = 'A'
             ORDER BY PC.PC_PRIORITY";
        /// <summary>
        /// Same as the previous query, limited by the inner join to conditions whose software has
        /// the given SF_COD. Conditions with no matching SOFTWARES row are left out.
        /// </summary>
        private const string gQUERYGETPROVIDERCONDITIONSOFTWARE = @"SELECT PXC.PRV_ID, PXC.PC_ID, PXC.PCIM_ID, PC.PC_DESCRIPTION, PC.PCIT_ID, PC.PCPM_ID, PC.PC_PRIORITY, PC.SF_ID
              FROM PROVIDERSXCONDITIONS PXC
             INNER JOIN PROVIDERCONDITIONS PC ON PC.PC_ID = PXC.PC_ID
             INNER JOIN SOFTWARES SF ON SF.SF_ID = PC.SF_ID
             WHERE PXC.PRV_ID = >>PRV_ID AND PXC.PRVC_STATUS = 'A' AND SF.SF_COD = >>SF_COD
             ORDER BY PC.PC_PRIORITY";
        /// <summary>
        /// All fee columns of one condition, returned only while the provider has that condition
        /// active. Each active link of the provider to that PC_ID repeats the fee rows.
        /// </summary>
        private const string gQUERYGETPROVIDERCONDITIONSFEE = @"SELECT PCF.*
              FROM PROVIDERCONDITIONSFEE PCF
             INNER JOIN PROVIDERSXCONDITIONS PXC ON PXC.PC_ID = PCF.PC_ID AND PXC.PRVC_STATUS = 'A'
             WHERE PCF.PC_ID = >>PC_ID AND PXC.PRV_ID = >>PRV_ID";
        /// <summary>
        /// Whole PROVIDERS row for one id.
        /// </summary>
        private const string gQueryGetById = "SELECT * FROM PROVIDERS WHERE PRV_ID = >>PRV_ID";
        /// <summary>
        /// Non-zero when the provider has an e-mail with that exact status and sequence number.
        /// </summary>
        private const string gQueryExistsSpoEmail = "SELECT COUNT(1) FROM PROVIDEREMAILS WHERE PRV_ID = >>PRV_ID AND PRVEM_STATUS = >>PRVEM_STATUS AND PRVEM_SEQNBR = >>PRVEM_SEQNBR";
        /// <summary>
        /// Counts PROVIDERSINFO rows of the provider in any status.
        /// </summary>
        private const string gQueryExistsProvidersInfo = "SELECT COUNT(1) FROM PROVIDERSINFO WHERE PRV_ID = >>PRV_ID";
        /// <summary>
        /// Counts matching documents of this provider only. SELECT_COUNT_PROVIDERDOCUMENTS_2 below
        /// drops the PRV_ID condition and counts across all providers.
        /// </summary>
        private const string SELECT_COUNT_PROVIDERDOCUMENTS = "SELECT COUNT(1) FROM PROVIDERDOCUMENTS WHERE PRVDOC_STATUS = >>PRVDOC_STATUS AND PRVDOC_NUMBER = >>PRVDOC_NUMBER AND DT_ID = >>DT_ID AND PRV_ID = >>PRV_ID";
        private const string SELECT_COUNT_PROVIDERDOCUMENTS_2 = "SELECT COUNT(1) FROM PROVIDERDOCUMENTS WHERE PRVDOC_STATUS = >>PRVDOC_STATUS AND PRVDOC_NUMBER = >>PRVDOC_NUMBER AND DT_ID = >>DT_ID";
        // Documents whose type does not allow duplicates (DOCUMENTTYPES.DT_DUPALLOWED) only.
        private const string SELECT_COUNT_PROVIDERDOCUMENTS_DUPALLOWED = @"SELECT COUNT(1) FROM PROVIDERDOCUMENTS PD
             INNER JOIN DOCUMENTTYPES DT ON DT.DT_ID = PD.DT_ID
             WHERE PD.PRVDOC_STATUS = >>PRVDOC_STATUS AND PD.PRVDOC_NUMBER = >>PRVDOC_NUMBER AND PD.DT_ID = >>DT_ID
               AND PD.PRV_ID <> >>PRV_ID AND DT.DT_DUPALLOWED = >>DT_DUPALLOWED";
        // The provider's beneficiaries holding the card.
        private const string SELECT_COUNT_RECHARGEINFO = @"SELECT COUNT(1) FROM RECHARGEINFO RI
             INNER JOIN CARDSXRECHARGEINFO CRI ON CRI.RI_ID = RI.RI_ID
             WHERE RI.PRV_ID = >>PRV_ID AND CRI.ISS_ID = >>ISS_ID AND CRI.CD_ID = >>CD_ID AND CRI.CRD_SNR = >>CRD_SNR";
        /// <summary>
        /// Reads the provider's PRV_ACCEPTCONTRACT column. No row comes back for an unknown id.
        /// </summary>
        private const string QUERYACCEPTCONTRACT = "SELECT PRV_ACCEPTCONTRACT FROM PROVIDERS WHERE PRV_ID = >>PRV_ID";
        /// <summary>
        /// Counts exception entries for a document type and a document value.
        /// </summary>
        private const string QUERYEXCEPTIONDOCUMENT = "SELECT COUNT(1) FROM PROVIDERDOCUMENTSEXCEPTIONS WHERE DT_ID = >>DT_ID AND PDE_DOCUMENT = >>PDE_DOCUMENT";
        /// <summary>
        /// Counts the provider's recharge infos in any status except 'D'.
        /// </summary>
        private const string gQueryRechargeInfoCount = "SELECT COUNT(1) FROM RECHARGEINFO WHERE PRV_ID = >>PRV_ID AND RI_STATUS <> 'D'";

        #endregion

        /// <summary>
        /// One parameter list per instance, shared by every PRV_ID-bound getter above. Those
        /// getters add PRV_ID only when the list is empty, so in their code it holds the single
        /// PRV_ID entry made by the first of them to run.
        /// </summary>
        private ReturnData.List_Data_Parameters gProperties_List_Parameters = new ReturnData.List_Data_Parameters();

        #endregion

    



    }

}
