/*
 * Maps one row of CARDTEMPLATESXAPPLICATIONS to an object and back; each row links a card
 * template, an issuer and an application to period, validity and limit settings. The three-key
 * constructor loads a row through a database-specific SELECT that returns APP_ID as a composite of
 * the issuer and application numbers, and Build fills an object in memory. Add and Update split a
 * composite APP_ID back into issuer and application parts and check the date-type rules in
 * ValidateDateStatus. They then insert the row, update it, or delete it when DeleteStatus is "I".
 * MethodIsNull turns zero or -1 into database nulls for the optional columns.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;

namespace CYREVIA.Mercury.Library.Class
{

    /// <summary>
    /// Entity for one template/application link. The key is CTE_ID, ISS_ID and APP_ID together, and
    /// APP_ID may hold either the bare application number or the composite issuer-plus-application
    /// form, depending on how the object was filled.
    /// </summary>
    [Serializable]
    [ClassDetails("Template do Cartão com Aplicação")]
    public sealed class ApplicationsXCardTemplate : Base.Object
    {
        #region Custom Exception

        /// <summary>
        /// Only ValidateDateStatus throws this. Add and Update catch it first and rethrow it as a
        /// plain Exception with the same message, so the rule text reaches the caller without the
        /// generic "Erro ao ..." wrapper.
        /// </summary>
        [Serializable]
        public class DateStatusException : Exception
        {
            public DateStatusException() { }
            public DateStatusException(string pMessage) : base(pMessage) { }
            public DateStatusException(string pMessage, Exception pInner) : base(pMessage, pInner) { }
            /// <summary>
            /// Serialization constructor, which goes with the [Serializable] attribute so the
            /// exception can be deserialized.
            /// </summary>
            protected DateStatusException(System.Runtime.Serialization.SerializationInfo pInfo, System.Runtime.Serialization.StreamingContext pContext) 
                : base(pInfo, pContext) { }
        }

        #endregion

        /// <summary>
        /// Oracle form of the load query. APP_ID is rebuilt as the issuer padded to 3 digits
        /// followed by the application padded to 5 digits, then cast to decimal. For example,
        /// ISS_ID 12 and APP_ID 345 give "012" + "00345" = "01200345", which is 1200345.
        /// </summary>
        const string ORACLE_QUERYCONSTRUCTOR = @"
            SELECT CTE_ID,ISS_ID,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) AS APP_ID,PUT_ID,TG_ID,VP_ID,LG_ID,LM_ID,VT_ID,DS_ID,
            CTA_VALDATEQTY,CTA_PERUSELIMIT,CTA_RESTRICT 
            FROM CARDTEMPLATESXAPPLICATIONS WHERE CTE_ID = >>CTE_ID AND APP_ID = >>APP_ID AND ISS_ID = >>ISS_ID";
        
        /// <summary>
        /// SQL Server form of the same query. Replicate pads with zeros up to 3 and 5 characters,
        /// so it yields the same composite value as the Oracle text. The &gt;&gt;NAME markers are
        /// bound by the Fields added in the constructor.
        /// </summary>
        const string SQL_QUERYCONSTRUCTOR = @"
            SELECT CTE_ID,ISS_ID,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID,PUT_ID,TG_ID,VP_ID,LG_ID,LM_ID,VT_ID,DS_ID,
            CTA_VALDATEQTY,CTA_PERUSELIMIT,CTA_RESTRICT 
            FROM CARDTEMPLATESXAPPLICATIONS WHERE CTE_ID = >>CTE_ID AND APP_ID = >>APP_ID AND ISS_ID = >>ISS_ID";

        #region PROPERTYS

        /// <summary>
        /// Backing fields. The decimals start at 0, which MethodIsNull treats as "no value" when
        /// Add or Update writes the optional columns.
        /// </summary>
        private decimal _CTE_ID;
        private decimal _ISS_ID;		
        private decimal _APP_ID;		
        private decimal _PUT_ID;		
        private decimal _TG_ID;		
        private decimal _VP_ID;		
        private decimal _LG_ID;		
        private decimal _LM_ID;		
        private decimal _VT_ID;		
        private decimal _DS_ID;		
        private decimal _CTA_VALDATEQTY;		
        private decimal _CTA_PERUSELIMIT;		
        private decimal _CTA_RESTRICT;		
        /// <summary>
        /// Null until set. Update only deletes when this is exactly "I", so null or any other code
        /// leads to an UPDATE.
        /// </summary>
        private string _DeleteStatus;		

        #endregion End PROPERTYS

        #region Construtores

        /// <summary>
        /// Loads the row matching the three keys. pApp_id may be composite, because only its
        /// application slice is bound. Columns come back through ReflectRow, and APP_ID is in
        /// composite form there.
        /// </summary>
        public ApplicationsXCardTemplate(decimal pCte_id, decimal pApp_id, decimal pIss_id)
        {
            // Selects the query text by the configured database type. Every non-Oracle type gets
            // the SQL Server text.
            SelectCommand vQueryCommand = DataBase.Instance.CreateDatabase().DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle ? new SelectCommand(ORACLE_QUERYCONSTRUCTOR) : new SelectCommand(SQL_QUERYCONSTRUCTOR);
            vQueryCommand.Fields.Add("CTE_ID", pCte_id);
            // Binds characters 3 to 7 of the PadLeftAppID result, the same slice that Add and
            // Update treat as the application part. Substring throws ArgumentOutOfRangeException
            // if that string is shorter than 8 characters.
            vQueryCommand.Fields.Add("APP_ID", Convert.ToDecimal(PadLeftAppID(pApp_id.ToString()).Substring(3, 5)));
            vQueryCommand.Fields.Add("ISS_ID", pIss_id);
            // ReturnDataRow runs the SELECT against a fresh database object. ReflectRow then
            // copies the returned columns onto this instance's properties.
            DataRow vReader = vQueryCommand.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            ReflectRow(vReader); // reflete o datarow do construtor
        }

        

        /// <summary>
        /// Builds an object in memory from raw column values. The object parameters may be
        /// DBNull.Value, which Build stores as 0.
        /// </summary>
        public ApplicationsXCardTemplate(
            decimal pCte_id,
            decimal pIss_id,
            decimal pApp_id,
            object pPut_id,
            object pTg_id,
            object pVp_id,
            object pLg_id,
            object pLm_id,
            object pVt_id,
            object pDs_id,
            object pCta_valdateqty,
            object pCta_peruselimit,
            object pCta_restrict
            ) { Build(pCte_id,pIss_id,pApp_id,pPut_id,pTg_id,pVp_id,pLg_id,pLm_id,pVt_id,pDs_id,
            pCta_valdateqty,pCta_peruselimit,pCta_restrict); }

        /// <summary>
        /// Leaves every field at its default. A caller fills it through Build or the property
        /// setters before calling Add or Update.
        /// </summary>
        public ApplicationsXCardTemplate() { }

        /// <summary>
        /// Copies the values into the properties and into the base Row. ISS_ID is set before
        /// APP_ID, so the ISS_ID setter still looks at the previous _APP_ID. On a new object that
        /// value is 0, so pIss_id is taken as given.
        /// </summary>
        public void Build(
            decimal pCte_id,
            decimal pIss_id,
            decimal pApp_id,
            object pPut_id,
            object pTg_id,
            object pVp_id,
            object pLg_id,
            object pLm_id,
            object pVt_id,
            object pDs_id,
            object pCta_valdateqty,
            object pCta_peruselimit,
            object pCta_restrict
            )
        {
            CTE_ID = pCte_id;		
            ISS_ID = pIss_id;		
            APP_ID = pApp_id;		
            // Only DBNull.Value is mapped to 0 by this check. A null reference falls through to
            // Convert.ToDecimal, which also returns 0, and any other value must be convertible or
            // Convert throws.
            PUT_ID = (pPut_id == DBNull.Value) ? Convert.ToDecimal(0) : Convert.ToDecimal(pPut_id);		
            TG_ID = (pTg_id == DBNull.Value) ? Convert.ToDecimal(0) : Convert.ToDecimal(pTg_id);		
            VP_ID = (pVp_id == DBNull.Value) ? Convert.ToDecimal(0) : Convert.ToDecimal(pVp_id);		
            LG_ID = (pLg_id == DBNull.Value) ? Convert.ToDecimal(0) : Convert.ToDecimal(pLg_id);		
            LM_ID = (pLm_id == DBNull.Value) ? Convert.ToDecimal(0) : Convert.ToDecimal(pLm_id);		
            VT_ID = (pVt_id == DBNull.Value) ? Convert.ToDecimal(0) : Convert.ToDecimal(pVt_id);		
            DS_ID = (pDs_id == DBNull.Value) ? Convert.ToDecimal(0) : Convert.ToDecimal(pDs_id);		
            CTA_VALDATEQTY = (pCta_valdateqty == DBNull.Value) ? Convert.ToDecimal(0) : Convert.ToDecimal(pCta_valdateqty);		
            CTA_PERUSELIMIT = (pCta_peruselimit == DBNull.Value) ? Convert.ToDecimal(0) : Convert.ToDecimal(pCta_peruselimit);		
            CTA_RESTRICT = (pCta_restrict == DBNull.Value) ? Convert.ToDecimal(0) : Convert.ToDecimal(pCta_restrict);            		
            // Passes the original objects, DBNull included, into the base Row. The Row therefore
            // keeps nulls while the properties hold 0.
            BuildRow(Row, 
            new object[] { 
            pCte_id,
            pIss_id,
            pApp_id,
            pPut_id,
            pTg_id,
            pVp_id,
            pLg_id,
            pLm_id,
            pVt_id,
            pDs_id,
            pCta_valdateqty,
            pCta_peruselimit,
            pCta_restrict
            });
        }

        #endregion Construtores

        #region Métodos

        /// <summary>
        /// Maps a "no value" to null. A decimal 0 or -1 and an empty string give null, and other
        /// decimals and strings are returned unchanged. Any other type also gives null. A null
        /// argument throws NullReferenceException at GetType.
        /// </summary>
        public Object MethodIsNull(Object value)
        {
            Object returnvalue = null;

            // The exact type is compared, so a boxed int or double takes neither branch and gives
            // null.
            if (value.GetType() == Type.GetType("System.Decimal"))
            {
                if ((decimal)(value) == 0 || (decimal)(value) == -1)
                {
                    returnvalue = null;
                }
                else
                {
                    returnvalue = value;
                }

            }
            else
            {
                if (value.GetType() == Type.GetType("System.String"))
                {
                    if ((string)(value) == "" || (string)(value) == string.Empty)
                    {
                        returnvalue = null;
                    }
                    else
                    {
                        returnvalue = value;
                    }

                }
            }

            return returnvalue;
        }

        /// <summary>
        /// Inserts the current values as a new row. APP_ID and ISS_ID are normalized first, and the
        /// date rules must pass. After this call APP_ID holds the bare application number, even if
        /// the insert fails.
        /// </summary>
        public void Add()
        {
            try
            {
                // Splits the padded APP_ID into the application part (characters 3 to 7) and the
                // issuer part (characters 0 to 2). For 1200345 this gives 345 and 12, if
                // PadLeftAppID returns "01200345".
                decimal appid = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(3, 5));
                decimal issid = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
                // ISS_ID is assigned while _APP_ID is still composite, so the setter takes the
                // issuer from _APP_ID rather than from issid. The APP_ID assignment on the next
                // line has to stay after it. An issuer part of 0 leaves ISS_ID unchanged.
                if (issid != 0) ISS_ID = issid;
                APP_ID = appid;

                // The date rules run before any command is built, so a rule failure inserts
                // nothing.
                ValidateDateStatus();

                InsertCommand insertCommand = new InsertCommand("CARDTEMPLATESXAPPLICATIONS");
                insertCommand.Fields.Add("CTE_ID", CTE_ID);
                insertCommand.Fields.Add("ISS_ID", ISS_ID);
                insertCommand.Fields.Add("APP_ID", APP_ID);
                // The optional columns go through MethodIsNull, so 0 or -1 are written as NULL.
                // The keys and DS_ID are written raw, so DS_ID 0 is stored as 0.
                insertCommand.Fields.Add("PUT_ID", MethodIsNull(PUT_ID));
                insertCommand.Fields.Add("TG_ID", MethodIsNull(TG_ID));
                insertCommand.Fields.Add("VP_ID", MethodIsNull(VP_ID));
                insertCommand.Fields.Add("LG_ID", MethodIsNull(LG_ID));
                insertCommand.Fields.Add("LM_ID", MethodIsNull(LM_ID));
                insertCommand.Fields.Add("VT_ID", MethodIsNull(VT_ID));
                insertCommand.Fields.Add("DS_ID", DS_ID);
                insertCommand.Fields.Add("CTA_VALDATEQTY", MethodIsNull(CTA_VALDATEQTY));
                insertCommand.Fields.Add("CTA_PERUSELIMIT", MethodIsNull(CTA_PERUSELIMIT));
                insertCommand.Fields.Add("CTA_RESTRICT", MethodIsNull(CTA_RESTRICT));

                insertCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (DateStatusException ex)
            {
                // This catch must stay above the general catch. Without it, rule failures would be
                // wrapped as CYREVIAException with the generic insert message.
                throw new Exception(ex.Message, ex);
            }
            catch (Exception ex)
            {
                throw new CYREVIAException("Erro ao inserir um Modelo de Cartão com Aplicação", ex);
            }
        }

        /// <summary>
        /// Writes the non-key columns of the row that matches the keys, or deletes that row when
        /// DeleteStatus is "I". It normalizes APP_ID and ISS_ID the same way Add does.
        /// </summary>
        public void Update()
        {
            try
            {
                decimal appid = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(3, 5));
                decimal issid = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
                if (issid != 0) ISS_ID = issid;
                APP_ID = appid;

                // Validation runs before either branch, so a deletion also requires the date
                // fields to satisfy the rules for their DS_ID.
                ValidateDateStatus();

                if (DeleteStatus != "I")
                {
                    // Only the non-key columns are set. The keys appear only in the condition, so
                    // this command cannot change which template, issuer or application the row
                    // belongs to.
                    UpdateCommand updateCommand = new UpdateCommand("CARDTEMPLATESXAPPLICATIONS");
                    updateCommand.Fields.Add("PUT_ID", MethodIsNull(PUT_ID));
                    updateCommand.Fields.Add("TG_ID", MethodIsNull(TG_ID));
                    updateCommand.Fields.Add("VP_ID", MethodIsNull(VP_ID));
                    updateCommand.Fields.Add("LG_ID", MethodIsNull(LG_ID));
                    updateCommand.Fields.Add("LM_ID", MethodIsNull(LM_ID));
                    updateCommand.Fields.Add("VT_ID", MethodIsNull(VT_ID));
                    updateCommand.Fields.Add("DS_ID", DS_ID);
                    updateCommand.Fields.Add("CTA_VALDATEQTY", MethodIsNull(CTA_VALDATEQTY));
                    updateCommand.Fields.Add("CTA_PERUSELIMIT", MethodIsNull(CTA_PERUSELIMIT));
                    updateCommand.Fields.Add("CTA_RESTRICT", MethodIsNull(CTA_RESTRICT));
                    // The <<NAME markers in the condition are bound by the Conditions entries
                    // added next, and the names must match.
                    updateCommand.Condition = "WHERE CTE_ID = <<CTE_ID AND ISS_ID = <<ISS_ID AND APP_ID = <<APP_ID ";
                    updateCommand.Conditions.Add("CTE_ID", CTE_ID);
                    updateCommand.Conditions.Add("ISS_ID", ISS_ID);
                    updateCommand.Conditions.Add("APP_ID", APP_ID);
                    updateCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                }
                else
                {
                    // Deletes the single row identified by the three normalized keys, which are
                    // bound through the >>NAME markers.
                    SqlQuery query = new SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(),
                    @"DELETE 
                    FROM CARDTEMPLATESXAPPLICATIONS 
                    WHERE CTE_ID = >>CTE_ID 
                        AND ISS_ID = >>ISS_ID 
                        AND APP_ID = >>APP_ID ");

                    query.AddParameter("CTE_ID", CTE_ID);
                    query.AddParameter("ISS_ID", ISS_ID);
                    query.AddParameter("APP_ID", APP_ID);

                    query.ExecuteNonQuery();
                }

            }
            catch (DateStatusException ex)
            {
                throw new Exception(ex.Message, ex);
            }
            catch (Exception ex)
            {
                // Non-rule failures here are wrapped in a plain Exception, not in CYREVIAException
                // as Add does.
                throw new Exception("Erro ao atualizar um Modelo de Cartão com Aplicação", ex);
            }
        }

        /// <summary>
        /// Enforces which fields a date type needs. Every field is tested through MethodIsNull, so
        /// 0 and -1 both count as empty. For example, DS_ID 1 with VP_ID 0, VT_ID 2 and
        /// CTA_VALDATEQTY 30 passes, but VT_ID -1 fails the check that it must be filled in.
        /// </summary>
        private void ValidateDateStatus()
        {
            // DS_ID 0 ("DATAS FIXAS") requires a validity period and forbids a validity type and a
            // quantity.
            if ( DS_ID == 0 )
            {
                if ( MethodIsNull( VP_ID ) == null)
                    throw new DateStatusException("Para o Tipo de Data \"DATAS FIXAS\" o campo Validade deve estar preenchido.");
                        
                if ( MethodIsNull( VT_ID ) != null )
                    throw new DateStatusException("Para o Tipo de Data \"DATAS FIXAS\" o campo Tipo de Validade não pode estar preenchido.");
                        
                if ( MethodIsNull( CTA_VALDATEQTY ) != null )
                    throw new DateStatusException("Para o Tipo de Data \"DATAS FIXAS\" o campo Quantidade não pode estar preenchido.");
                                        
            }
            else if ( DS_ID == 1 )
            {
                if ( MethodIsNull( VP_ID ) != null)
                    throw new DateStatusException("Para o Tipo de Data \"DATA INÍCIO FIXO\" o campo Validade não pode estar preenchido.");
                        
                if ( MethodIsNull( VT_ID ) == null )
                    throw new DateStatusException("Para o Tipo de Data \"DATA INÍCIO FIXO\" o campo Tipo de Validade deve estar preenchido.");
                        
                if ( MethodIsNull( CTA_VALDATEQTY ) == null )
                    throw new DateStatusException("Para o Tipo de Data \"DATA INÍCIO FIXO\" o campo Quantidade deve estar preenchido.");		
            }
            else if ( DS_ID == 2 )
            {
                if ( MethodIsNull( VP_ID ) != null)
                    throw new DateStatusException("Para o Tipo de Data \"DATA FIM FIXO\" o campo Validade não pode estar preenchido.");
                        
                if ( MethodIsNull( VT_ID ) == null )
                    throw new DateStatusException("Para o Tipo de Data \"DATA FIM FIXO\" o campo Tipo de Validade deve estar preenchido.");
                        
                if ( MethodIsNull( CTA_VALDATEQTY ) == null )
                    throw new DateStatusException("Para o Tipo de Data \"DATA FIM FIXO\" o campo Quantidade deve estar preenchido.");		
            }
            else
                throw new DateStatusException("DateSatus não implementado");
        }

        #endregion

		
        /// <summary>
        /// First key column. The combo box lists card templates, showing CTE_DESC and storing
        /// CTE_ID.
        /// </summary>
        [System.ComponentModel.DefaultValue("PARENT")]
        [PropertyDetails("Id", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.CardTemplateCollection", "CTE_DESC", "CTE_ID")]
        [PrimaryKey]
        [Hidden(false,true,true)]
        public decimal CTE_ID 
        {
            get { return _CTE_ID; }
            set { _CTE_ID = value; }
        }

        /// <summary>
        /// The combo box stores APP_ID_ORIG from ApplicationXIssCollection, so the value that
        /// arrives here may be composite until Add or Update splits it.
        /// </summary>
        [Required()]
        [PropertyDetails("Aplicação", VarType.Decimal, 30, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ApplicationXIssCollection", "APP_NAMES", "APP_ID_ORIG")]
        [Hidden(false,false,false)]
        [PrimaryKey]
        public decimal APP_ID 
        {
            get { return _APP_ID; }
            set { _APP_ID = value; }
        }

        [Required()]
        [HiddenDataGrid(true)]
        [PropertyDetails("Emissor", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.IssuerCollection", "ISS_DESCSHORT", "ISS_ID")]
        [PrimaryKey]
        [ReadOnly()]
        [Hidden(false,false,true)]
        public decimal ISS_ID 
        {
            get { return _ISS_ID; }
            set { 
                // When _APP_ID's text is 7 or more characters, it is treated as composite: the
                // incoming value is ignored and the issuer comes from the first 3 characters of
                // the padded APP_ID. For 1200345 the text has 7 characters, so ISS_ID becomes 12,
                // if PadLeftAppID returns "01200345". Shorter APP_IDs keep the given value.
                if ( _APP_ID.ToString().Length == 7 ) 
                { 
                    _ISS_ID = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
                } 
                else 
                {
                    if (_APP_ID.ToString().Length > 7)
                    {
                        _ISS_ID = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
                    }
                    else
                    {
                        _ISS_ID = value; 
                    }
                }
            }
        }

        [PropertyDetails("Tipo Período", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.PeriodUseTypesCollection", "PUT_DESC", "PUT_ID", true, "")]
        public decimal PUT_ID 
        {
            get { return _PUT_ID; }
            set { _PUT_ID = value; }
        }

        [PropertyDetails("Grupo Tempo", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.TimeGroupsCollection", "TG_DESC", "TG_ID", true, "")]
        public decimal TG_ID 
        {
            get { return _TG_ID; }
            set { _TG_ID = value; }
        }

        [PropertyDetails("Validade", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ValidationPeriodsCollection", "VP_DESC", "VP_ID", true, "")]
        public decimal VP_ID 
        {
            get { return _VP_ID; }
            set { _VP_ID = value; }
        }

        [PropertyDetails("Grupos Linhas", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LineGroupsCollection", "LG_DESC", "LG_ID", true, "")]
        public decimal LG_ID 
        {
            get { return _LG_ID; }
            set { _LG_ID = value; }
        }
           
        [HiddenDataGrid(true)]
        [PropertyDetails("Linhas", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LinemtCollection", "LM_DESC", "LM_ID", true, "")]
        public decimal LM_ID 
        {
            get { return _LM_ID; }
            set { _LM_ID = value; }
        }

        [PropertyDetails("Tipos de Validades", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ValidityTypesCollection", "VT_DESC", "VT_ID", true, "")]
        [HiddenDataGrid(true)]
        public decimal VT_ID 
        {
            get { return _VT_ID; }
            set { _VT_ID = value; }
        }

        /// <summary>
        /// Marked required because ValidateDateStatus accepts only 0, 1 or 2. Each value decides
        /// whether VP_ID, VT_ID and CTA_VALDATEQTY must be filled in or left empty.
        /// </summary>
        [Required]
        [HiddenDataGrid(true)]
        [PropertyDetails("Tipo de Data", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.DateStatusCollection", "DS_DESC", "DS_ID", true, "")]
        public decimal DS_ID
        {
            get { return _DS_ID; }
            set { _DS_ID = value; }
        }

        /// <summary>
        /// Quantity that goes with VT_ID. It must be empty for DS_ID 0 and filled in for DS_ID 1
        /// and 2.
        /// </summary>
        [PropertyDetails("Quantidade", VarType.Decimal, 0)]
        [HiddenDataGrid(true)]
        public decimal CTA_VALDATEQTY 
        {
            get { return _CTA_VALDATEQTY; }
            set { _CTA_VALDATEQTY = value; }
        }

        [HiddenDataGrid(true)]
        [PropertyDetails("Lim/uso/período", VarType.Decimal, 0)]
        public decimal CTA_PERUSELIMIT 
        {
            get { return _CTA_PERUSELIMIT; }
            set { _CTA_PERUSELIMIT = value; }
        }

        [HiddenDataGrid(true)]
        [PropertyDetails("Restrição", VarType.Decimal, 0)]
        [Hidden(false, false, true)]
        public decimal CTA_RESTRICT 
        {
            get { return _CTA_RESTRICT; }
            set { _CTA_RESTRICT = value; }
        }

        /// <summary>
        /// Status code chosen from BaseStatusCollection. Update deletes the row when the code is
        /// "I" and otherwise writes it.
        /// </summary>
        [HiddenDataGrid(true)]
        [Hidden(false, false, true)]
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string DeleteStatus 
        {
            get { return _DeleteStatus; }
            set { _DeleteStatus = value; }
        }

    }
}
