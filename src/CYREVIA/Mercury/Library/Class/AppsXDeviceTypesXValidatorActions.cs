/*
 * Maps one row of APPXDVTYPEXVALIDATORACTIONS onto an object and writes it back. A row is
 * identified by issuer, application and device type ids. The three-key constructor fills the
 * object from the database by running a parameterised SELECT and handing the row to ReflectRow.
 * Build fills it from values: it sets the properties and passes its arguments on to BuildRow. Add
 * repeats the key lookup and inserts only when no row comes back, while Update rewrites the
 * non-key columns of the row matching the current keys. Each command is executed against the
 * result of its own DataBase.Instance.CreateDatabase() call.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using ItemType = CYREVIA.Framework.DataBase.ItemType;




namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    [SystemParameters_Sys_Values("REC_CARD", 0)]
    [ClassDetails("Ações de Validator por Tipo de Dispositivo")]

    public sealed class AppsXDeviceTypesXValidatorActions : CYREVIA.Mercury.Library.Base.Object
    {
        // KeyS
        private decimal _ISS_ID;
        /// <summary>
        /// Together with _ISS_ID above, these back the three key properties, and every SELECT and
        /// UPDATE in this class filters on all three together.
        /// </summary>
        private decimal _APP_ID;
        private decimal _DVT_ID;

        /// <summary>
        /// These back the non-key columns. When Build is given DBNull.Value, it stores 0 in _VA_ID
        /// and empty strings in _CRD_TYPE and _OPE_TYPE.
        /// </summary>
        private decimal _VA_ID;
        private string _CRD_TYPE;
        private string _OPE_TYPE;
        private string _ADV_STATUS;
        private DateTime _ADV_REGDATE;
        private string _ADV_REGUSER;

        // Constructor, Builder, Add, Edit
        public AppsXDeviceTypesXValidatorActions(decimal pISS_ID, decimal pAPP_ID, decimal pDVT_ID)
        {
            // The column list and key filter are the same as in Add. Each >>NAME marker pairs with
            // the Fields entry of that name added below.
            const string lSQL_ConstructorPK = @"SELECT ISS_ID
                                                         , APP_ID
                                                         , DVT_ID
                                                         , VA_ID
                                                         , CRD_TYPE
                                                         , OPE_TYPE
                                                         , ADV_STATUS
                                                         , ADV_REGDATE
                                                         , ADV_REGUSER 
                                                      FROM APPXDVTYPEXVALIDATORACTIONS 
                                                     WHERE ISS_ID = >>ISS_ID 
                                                       AND APP_ID = >>APP_ID 
                                                       AND DVT_ID = >>DVT_ID";

            SelectCommand lSelectCommand_ConstructorPK = new SelectCommand(lSQL_ConstructorPK);
            lSelectCommand_ConstructorPK.Fields.Add("ISS_ID", pISS_ID, ItemType.Decimal);
            lSelectCommand_ConstructorPK.Fields.Add("APP_ID", pAPP_ID, ItemType.Decimal);
            lSelectCommand_ConstructorPK.Fields.Add("DVT_ID", pDVT_ID, ItemType.Decimal);

            // Add relies on a null result meaning no matching row, but this constructor passes the
            // result to ReflectRow without that check.
            DataRow lRow = lSelectCommand_ConstructorPK.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(lRow);
        }

        /// <summary>
        /// Leaves every field at its default (0, null, DateTime.MinValue), for callers that set
        /// properties or call Build afterwards.
        /// </summary>
        public AppsXDeviceTypesXValidatorActions()
        {
        }

        /// <summary>
        /// VA_ID, CRD_TYPE and OPE_TYPE are taken as object so that DBNull.Value read straight from
        /// a data row can be passed in, and Build converts them.
        /// </summary>
        public AppsXDeviceTypesXValidatorActions(decimal pISS_ID, decimal pAPP_ID, decimal pDVT_ID, object pVA_ID, object pCRD_TYPE, object pOPE_TYPE
                                                 , string pADV_STATUS, DateTime pADV_REGDATE, string pADV_REGUSER)
        {
            Build(pISS_ID, pAPP_ID, pDVT_ID, pVA_ID, pCRD_TYPE, pOPE_TYPE, pADV_STATUS, pADV_REGDATE, pADV_REGUSER);
        }

        public void Build(decimal pISS_ID, decimal pAPP_ID, decimal pDVT_ID, object pVA_ID, object pCRD_TYPE, object pOPE_TYPE, string pADV_STATUS, DateTime pADV_REGDATE, string pADV_REGUSER)
        {
            ISS_ID = pISS_ID;
            APP_ID = pAPP_ID;
            DVT_ID = pDVT_ID;

            // For example, a pVA_ID of DBNull.Value gives 0 and a boxed int 7 gives 7m.
            // Convert.ToDecimal also returns 0 for a C# null, but the two string lines below call
            // ToString and throw NullReferenceException on null, so absent values must arrive as
            // DBNull.Value.
            VA_ID = pVA_ID == DBNull.Value ? 0 : Convert.ToDecimal(pVA_ID);
            CRD_TYPE = pCRD_TYPE == DBNull.Value ? string.Empty : pCRD_TYPE.ToString();
            OPE_TYPE = pOPE_TYPE == DBNull.Value ? string.Empty : pOPE_TYPE.ToString();

            ADV_STATUS = pADV_STATUS;
            ADV_REGDATE = pADV_REGDATE;
            ADV_REGUSER = pADV_REGUSER;

            // BuildRow is handed the original arguments, not the converted property values. A
            // DBNull input therefore reaches it as DBNull while the property holds 0 or an empty
            // string.
            BuildRow(Row, pISS_ID, pAPP_ID, pDVT_ID, pVA_ID, pCRD_TYPE, pOPE_TYPE, pADV_STATUS, pADV_REGDATE, pADV_REGUSER);
        }

        //Insere
        public void Add()
        {
            // The existence check compares only the three key columns; VA_ID, CRD_TYPE and
            // OPE_TYPE play no part. A second action for the same issuer, application and device
            // type is therefore refused whatever its VA_ID.
            const string lSQL_ConstructorPK = @"SELECT ISS_ID
                                                         , APP_ID
                                                         , DVT_ID
                                                         , VA_ID
                                                         , CRD_TYPE
                                                         , OPE_TYPE
                                                         , ADV_STATUS
                                                         , ADV_REGDATE
                                                         , ADV_REGUSER 
                                                      FROM APPXDVTYPEXVALIDATORACTIONS 
                                                     WHERE ISS_ID = >>ISS_ID 
                                                       AND APP_ID = >>APP_ID 
                                                       AND DVT_ID = >>DVT_ID";

            SelectCommand lSelectCommand_ConstructorPK = new SelectCommand(lSQL_ConstructorPK);
            lSelectCommand_ConstructorPK.Fields.Add("ISS_ID", ISS_ID, ItemType.Decimal);
            lSelectCommand_ConstructorPK.Fields.Add("APP_ID", APP_ID, ItemType.Decimal);
            lSelectCommand_ConstructorPK.Fields.Add("DVT_ID", DVT_ID, ItemType.Decimal);

            // The lookup and the insert each get their own CreateDatabase() result.
            DataRow lRow = lSelectCommand_ConstructorPK.ReturnDataRow(DataBase.Instance.CreateDatabase());
            // A null row means no record carries these keys, and this is the only path that
            // inserts; a found row falls to the else branch.
            if (lRow == null)
            {
                try
                {
                    // All nine columns are written from the current properties, so Build or the
                    // setters must have run first. Otherwise the strings are still null and
                    // ADV_REGDATE is DateTime.MinValue when this executes.
                    InsertCommand iCommand = new InsertCommand("APPXDVTYPEXVALIDATORACTIONS");
                    iCommand.Fields.Add("ISS_ID", ISS_ID, ItemType.Decimal);
                    iCommand.Fields.Add("APP_ID", APP_ID, ItemType.Decimal);
                    iCommand.Fields.Add("DVT_ID", DVT_ID, ItemType.Decimal);
                    iCommand.Fields.Add("VA_ID", VA_ID, ItemType.Decimal);
                    iCommand.Fields.Add("CRD_TYPE", CRD_TYPE, ItemType.String);
                    iCommand.Fields.Add("OPE_TYPE", OPE_TYPE, ItemType.String);
                    iCommand.Fields.Add("ADV_STATUS", ADV_STATUS, ItemType.String);
                    iCommand.Fields.Add("ADV_REGDATE", ADV_REGDATE, ItemType.Date);
                    iCommand.Fields.Add("ADV_REGUSER", ADV_REGUSER, ItemType.String);
                    iCommand.Execute(DataBase.Instance.CreateDatabase());
                }
                catch (Exception loEx)
                {
                    // Any failure while building or executing the insert is wrapped, with the
                    // original kept as inner exception. The duplicate-key exception in the else
                    // branch is raised outside this try and so is not wrapped.
                    throw new CYREVIAException("Erro ao inserir", loEx);
                }
            }
            else
                throw new Exception("Ação de Validador já cadastrada para o Dispositivo selecionado.");
        }

        //Atualiza
        public void Update()
        {
            try
            {
                // Only non-key columns are set, and the three keys appear solely in the condition.
                // Changing ISS_ID, APP_ID or DVT_ID on the object makes Update target a different
                // row rather than rename this one.
                UpdateCommand uCommand = new UpdateCommand("APPXDVTYPEXVALIDATORACTIONS");
                uCommand.Fields.Add("VA_ID", VA_ID, ItemType.Decimal);
                uCommand.Fields.Add("CRD_TYPE ", CRD_TYPE, ItemType.String);
                uCommand.Fields.Add("OPE_TYPE ", OPE_TYPE, ItemType.String);
                uCommand.Fields.Add("ADV_STATUS", ADV_STATUS, ItemType.String);
                uCommand.Fields.Add("ADV_REGDATE", ADV_REGDATE, ItemType.Date);
                uCommand.Fields.Add("ADV_REGUSER", ADV_REGUSER, ItemType.String);

                // Unlike Add, there is no existence check first; what happens when no row matches
                // is left to UpdateCommand.
                uCommand.Condition = @"WHERE ISS_ID = >>ISS_ID 
                                    AND APP_ID = >>APP_ID 
                                    AND DVT_ID = >>DVT_ID";

                uCommand.Conditions.Add("ISS_ID", ISS_ID, CYREVIA.Framework.DataBase.ItemType.Decimal);
                uCommand.Conditions.Add("APP_ID", APP_ID, CYREVIA.Framework.DataBase.ItemType.Decimal);
                uCommand.Conditions.Add("DVT_ID", DVT_ID, CYREVIA.Framework.DataBase.ItemType.Decimal);
                uCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception loEx)
            {
                // The cause is kept as inner exception inside a CYREVIAException, the same wrapper
                // Add uses for insert failures.
                throw new CYREVIAException("Erro ao Atualizar", loEx);
            }
        }

        //Properties
        #region Keys

        /// <summary>
        /// Id of Issuer that makes a transaction
        /// </summary>
        [Attributes.ReadOnly]
        [Hidden(false, true, true)]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [PrimaryKey]
        public decimal ISS_ID
        {
            // These are plain pass-through accessors. ISS_ID, APP_ID and DVT_ID together form the
            // key that every query in this class filters on.
            get
            {
                return this._ISS_ID;
            }
            set
            {
                this._ISS_ID = value;
            }
        }

        /// <summary>
        /// Id of the Application calling the Validator Action
        /// </summary>
        [PrimaryKey]
        [DefaultValue("PARENT")]
        [PropertyDetails("Applicação", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ApplicationCollection", "APP_DESCSHORT", "APP_ID")]
        [Attributes.ReadOnly]
        [Hidden(false, false, true)]
        public decimal APP_ID
        {
            get
            {
                return this._APP_ID;
            }
            set
            {
                this._APP_ID = value;
            }
        }
        
        #endregion

        /// <summary>
        /// Validator Action - Caso tenha mais de uma ação para o mesmo tipo de validador, deve cadastrar cada uma delas. 
        /// </summary>
        [PropertyDetails("Ação de Validador", VarType.Decimal, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ValidationActionsCollection", "VA_DESC", "VA_ID")]
        public decimal VA_ID
        {
            // VA_ID is written by both Add and Update but never used as a filter, so Update can
            // change it freely for an existing key.
            get
            {
                return this._VA_ID;
            }
            set
            {
                this._VA_ID = value;
            }
        }
        /// <summary>
        /// Device type
        /// </summary>
        [PropertyDetails("Tipo de Dispositivo", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.DeviceTypesCollection", "DVT_DESC", "DVT_ID")]
        [PrimaryKey]
        public decimal DVT_ID
        {
            // DVT_ID carries [PrimaryKey] like the two properties in the Keys region, and it is
            // the third column of the lookup and update filters.
            get
            {
                return this._DVT_ID;
            }
            set
            {
                this._DVT_ID = value;
            }
        }

        /// <summary>
        /// Card type - Tipo do cartão ligado a ação e tipo de Validador
        /// </summary>
        [PropertyDetails("Tipo de Cartão", VarType.String, 2)]
        public string CRD_TYPE
        {
            // After Build is given DBNull.Value this holds an empty string, while a value assigned
            // through the setter is stored unchanged, null included.
            get
            {
                return this._CRD_TYPE;
            }
            set
            {
                this._CRD_TYPE = value;
            }
        }

        /// <summary>
        /// Operator type - Tipo do Operador
        /// </summary>
        [PropertyDetails("Tipo de Operador", VarType.String, 2)]
        public string OPE_TYPE
        {
            get
            {
                return this._OPE_TYPE;
            }
            set
            {
                this._OPE_TYPE = value;
            }
        }

        /// <summary>
        /// Working status
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string ADV_STATUS
        {
            get
            {
                return this._ADV_STATUS;
            }
            set
            {
                this._ADV_STATUS = value;
            }
        }

        /// <summary>
        /// Register Date
        /// </summary>
        [Hidden(false, true, true)]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [DefaultValue("REGDATE")]
        public DateTime ADV_REGDATE
        {
            // ADV_REGDATE and ADV_REGUSER are sent by both Add and Update, so Update overwrites
            // the stored registration date and user with whatever the object holds.
            get
            {
                return this._ADV_REGDATE;
            }
            set
            {
                this._ADV_REGDATE = value;
            }
        }

        /// <summary>
        /// Register User
        /// </summary>
        [Hidden(false, true, true)]
        [PropertyDetails("Usuário", VarType.String, 20)]
        [DefaultValue("REGUSER")]
        public string ADV_REGUSER
        {
            get
            {
                return this._ADV_REGUSER;
            }
            set
            {
                this._ADV_REGUSER = value;
            }
        }
    }
}
