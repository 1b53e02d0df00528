/*
 * Describes the APPLICATIONS table as 71 private static DataField objects, each pairing a column
 * name with Number, Text or DateTime, and each returned unchanged by a public property of the same
 * name. Every field is created once when the class is first used, so all callers share one
 * instance per column. The class offers only TableName and these per-column properties, with no
 * alias or field collections, so code working with this table names each column it needs. Several
 * column names, such as ISS_ID, AF_ID, KT_CODE and AS_ID, also appear in other definitions, where
 * they are separate DataField instances.
 */
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ApplicationTd
    {
        public static string TableName
        {
            get
            {
                return "APPLICATIONS";
            }
        }

        /// <summary>
        /// ISS_ID is declared Number; ApplicationSectionTd and the validator and line definitions
        /// also have an ISS_ID, each a separate object from this one.
        /// </summary>
        public static DataField _ISS_ID
        {
            get
            {
                return gISS_ID;
            }
        }

        /// <summary>
        /// APP_ID is Number; ApplicationsXLineMTTd and both pairs of validator definitions declare
        /// their own APP_ID, and in the AppsXValidator pair it is part of the key.
        /// </summary>
        public static DataField _APP_ID
        {
            get
            {
                return gAPP_ID;
            }
        }

        /// <summary>
        /// ISS_ID_ORIG and APP_ID_ORIG are Number columns separate from ISS_ID and APP_ID, each
        /// with its own DataField and column name.
        /// </summary>
        public static DataField _ISS_ID_ORIG
        {
            get
            {
                return gISS_ID_ORIG;
            }
        }

        public static DataField _APP_ID_ORIG
        {
            get
            {
                return gAPP_ID_ORIG;
            }
        }

        /// <summary>
        /// SF_ID is Number, and so are SF_ID_SWALLOW and SF_ID_INTEGRATION further down; each of
        /// the three is a separate field.
        /// </summary>
        public static DataField _SF_ID
        {
            get
            {
                return gSF_ID;
            }
        }

        public static DataField _MA_ID
        {
            get
            {
                return gMA_ID;
            }
        }

        /// <summary>
        /// AF_ID is Number, with the same name and type as the key column of ApplicationFunctionTd,
        /// though it is a separate instance.
        /// </summary>
        public static DataField _AF_ID
        {
            get
            {
                return gAF_ID;
            }
        }

        /// <summary>
        /// VDM_CODE is declared Number, while KT_CODE and KT_EODCODE are Text.
        /// </summary>
        public static DataField _VDM_CODE
        {
            get
            {
                return gVDM_CODE;
            }
        }

        /// <summary>
        /// KT_CODE is Text, the same type ApplicationSectionTd gives its own KT_CODE field.
        /// </summary>
        public static DataField _KT_CODE
        {
            get
            {
                return gKT_CODE;
            }
        }

        /// <summary>
        /// APP_KID and APP_KIDBU are both Number columns.
        /// </summary>
        public static DataField _APP_KID
        {
            get
            {
                return gAPP_KID;
            }
        }

        public static DataField _APP_KIDBU
        {
            get
            {
                return gAPP_KIDBU;
            }
        }

        /// <summary>
        /// APP_STRING is Text, like the description columns APP_DESCSHORT, APP_DESCLONG,
        /// APP_ID_DESCSHORT and APP_DESC.
        /// </summary>
        public static DataField _APP_STRING
        {
            get
            {
                return gAPP_STRING;
            }
        }

        public static DataField _APP_DESCSHORT
        {
            get
            {
                return gAPP_DESCSHORT;
            }
        }

        public static DataField _APP_DESCLONG
        {
            get
            {
                return gAPP_DESCLONG;
            }
        }

        /// <summary>
        /// APP_PRIORITY and the 19 properties after it, through APP_COUNTERSAMTYPE, all return
        /// Number fields.
        /// </summary>
        public static DataField _APP_PRIORITY
        {
            get
            {
                return gAPP_PRIORITY;
            }
        }

        public static DataField _APP_MAXVALUE
        {
            get
            {
                return gAPP_MAXVALUE;
            }
        }

        public static DataField _APP_LIMVALUE
        {
            get
            {
                return gAPP_LIMVALUE;
            }
        }

        public static DataField _APP_INVALIDPERIOD
        {
            get
            {
                return gAPP_INVALIDPERIOD;
            }
        }

        public static DataField _APP_ALGID
        {
            get
            {
                return gAPP_ALGID;
            }
        }

        public static DataField _APP_FAREGRACEPERIOD
        {
            get
            {
                return gAPP_FAREGRACEPERIOD;
            }
        }

        public static DataField _APP_UPDATEABLE
        {
            get
            {
                return gAPP_UPDATEABLE;
            }
        }

        /// <summary>
        /// Declared Number, like APP_EXPDATEEXTENSION and APP_GLOEXPDATE; of the columns with DATE
        /// in their names, only APP_REGDATE and APP_EXPDATEBASE are DateTime.
        /// </summary>
        public static DataField _APP_CHECKVALDATE
        {
            get
            {
                return gAPP_CHECKVALDATE;
            }
        }

        public static DataField _APP_EXPDATEEXTENSION
        {
            get
            {
                return gAPP_EXPDATEEXTENSION;
            }
        }

        public static DataField _APP_DISPID2VALSTART
        {
            get
            {
                return gAPP_DISPID2VALSTART;
            }
        }

        public static DataField _APP_DISPID2
        {
            get
            {
                return gAPP_DISPID2;
            }
        }

        public static DataField _APP_DISPDIVFCT
        {
            get
            {
                return gAPP_DISPDIVFCT;
            }
        }

        public static DataField _APP_ITGDISPLAY
        {
            get
            {
                return gAPP_ITGDISPLAY;
            }
        }

        public static DataField _APP_FARERULE
        {
            get
            {
                return gAPP_FARERULE;
            }
        }

        /// <summary>
        /// APP_KEYBITMASKA, APP_KEYLEVELA and their B pair are Number, like the AS_KEYBITMASK_A/B
        /// and AS_KEYLEVEL_A/B columns in ApplicationSectionTd, whose names have an extra
        /// underscore.
        /// </summary>
        public static DataField _APP_KEYBITMASKA
        {
            get
            {
                return gAPP_KEYBITMASKA;
            }
        }

        public static DataField _APP_KEYLEVELA
        {
            get
            {
                return gAPP_KEYLEVELA;
            }
        }

        public static DataField _APP_KEYBITMASKB
        {
            get
            {
                return gAPP_KEYBITMASKB;
            }
        }

        public static DataField _APP_KEYLEVELB
        {
            get
            {
                return gAPP_KEYLEVELB;
            }
        }

        /// <summary>
        /// APP_SECTYPE and APP_COUNTERSAMTYPE end the run of Number columns that starts at
        /// APP_PRIORITY.
        /// </summary>
        public static DataField _APP_SECTYPE
        {
            get
            {
                return gAPP_SECTYPE;
            }
        }

        public static DataField _APP_COUNTERSAMTYPE
        {
            get
            {
                return gAPP_COUNTERSAMTYPE;
            }
        }

        /// <summary>
        /// APP_STATUS and APP_REGUSER are Text and APP_REGDATE is DateTime, the same types the AP_,
        /// AF_ and BK_ status and registration columns have in their own definitions.
        /// </summary>
        public static DataField _APP_STATUS
        {
            get
            {
                return gAPP_STATUS;
            }
        }

        public static DataField _APP_REGDATE
        {
            get
            {
                return gAPP_REGDATE;
            }
        }

        public static DataField _APP_REGUSER
        {
            get
            {
                return gAPP_REGUSER;
            }
        }

        public static DataField _SAG_ID
        {
            get
            {
                return gSAG_ID;
            }
        }

        public static DataField _APP_GLOEXPDATE
        {
            get
            {
                return gAPP_GLOEXPDATE;
            }
        }

        public static DataField _APP_VALQTYDAY
        {
            get
            {
                return gAPP_VALQTYDAY;
            }
        }

        public static DataField _APP_NEGATIVEVALUELIMIT
        {
            get
            {
                return gAPP_NEGATIVEVALUELIMIT;
            }
        }

        public static DataField _APP_EXPQTYDAYS
        {
            get
            {
                return gAPP_EXPQTYDAYS;
            }
        }

        /// <summary>
        /// APP_EXPDATEBASE is the only DateTime column besides APP_REGDATE.
        /// </summary>
        public static DataField _APP_EXPDATEBASE
        {
            get
            {
                return gAPP_EXPDATEBASE;
            }
        }

        /// <summary>
        /// APP_EXPQTYWARNING, APP_EXPWARNDISPLAYID and APP_EXPDISPLAYID are all Number.
        /// </summary>
        public static DataField _APP_EXPQTYWARNING
        {
            get
            {
                return gAPP_EXPQTYWARNING;
            }
        }

        public static DataField _APP_EXPWARNDISPLAYID
        {
            get
            {
                return gAPP_EXPWARNDISPLAYID;
            }
        }

        public static DataField _APP_EXPDISPLAYID
        {
            get
            {
                return gAPP_EXPDISPLAYID;
            }
        }

        public static DataField _APP_AUTORELOADVALUE
        {
            get
            {
                return gAPP_AUTORELOADVALUE;
            }
        }

        /// <summary>
        /// SF_ID_SWALLOW is a Number column separate from SF_ID, with its own DataField.
        /// </summary>
        public static DataField _SF_ID_SWALLOW
        {
            get
            {
                return gSF_ID_SWALLOW;
            }
        }

        public static DataField _APP_QTYCURRENTDAY
        {
            get
            {
                return gAPP_QTYCURRENTDAY;
            }
        }

        /// <summary>
        /// APP_PBTIME1 and the six properties after it, through APP_VEHTYPEACCEPT, are all Number.
        /// </summary>
        public static DataField _APP_PBTIME1
        {
            get 
            {
                return gAPP_PBTIME1;
            }
        }

        public static DataField _APP_PBTIME2
        {
            get
            {
                return gAPP_PBTIME2;
            }
        }

        public static DataField _APP_TRANSFERTIME
        {
            get
            {
                return gAPP_TRANSFERTIME;
            }
        }

        public static DataField _APP_TRANSFERQTY
        {
            get
            {
                return gAPP_TRANSFERQTY;
            }
        }

        public static DataField _APP_EXTUSEVALUE
        {
            get
            {
                return gAPP_EXTUSEVALUE;
            }
        }

        public static DataField _APP_LINELIMITQTY
        {
            get
            {
                return gAPP_LINELIMITQTY;
            }
        }

        public static DataField _APP_VEHTYPEACCEPT
        {
            get
            {
                return gAPP_VEHTYPEACCEPT;
            }
        }

        /// <summary>
        /// The six columns from APP_BUDEFAULTTYPE to APP_BUINTEGDISPLAY are all Number.
        /// </summary>
        public static DataField _APP_BUDEFAULTTYPE
        {
            get
            {
                return gAPP_BUDEFAULTTYPE;
            }
        }

        public static DataField _APP_BUPASSBACK
        {
            get
            {
                return gAPP_BUPASSBACK;
            }
        }

        public static DataField _APP_BUDAYLIMIT
        {
            get
            {
                return gAPP_BUDAYLIMIT;
            }
        }

        public static DataField _APP_BUQTYEXPIREDAYS
        {
            get
            {
                return gAPP_BUQTYEXPIREDAYS;
            }
        }

        public static DataField _APP_BUDISPLAY
        {
            get
            {
                return gAPP_BUDISPLAY;
            }
        }

        public static DataField _APP_BUINTEGDISPLAY
        {
            get
            {
                return gAPP_BUINTEGDISPLAY;
            }
        }

        /// <summary>
        /// SF_ID_INTEGRATION, like SF_ID_SWALLOW, is its own Number column beside SF_ID.
        /// </summary>
        public static DataField _SF_ID_INTEGRATION
        {
            get
            {
                return gSF_ID_INTEGRATION;
            }
        }

        public static DataField _APP_RANDOMFINGER
        {
            get
            {
                return gAPP_RANDOMFINGER;
            }
        }

        /// <summary>
        /// AS_ID is Number here, and it is the only key column in ApplicationSectionTd, where it is
        /// a separate DataField object.
        /// </summary>
        public static DataField _AS_ID
        {
            get
            {
                return gAS_ID;
            }
        }

        /// <summary>
        /// ISS_ID_SAMDESTINATION and APP_ID_SAMDESTINATION are a third pair of Number columns named
        /// after ISS_ID and APP_ID, after the plain pair and the _ORIG pair.
        /// </summary>
        public static DataField _ISS_ID_SAMDESTINATION
        {
            get
            {
                return gISS_ID_SAMDESTINATION;
            }
        }

        public static DataField _APP_ID_SAMDESTINATION
        {
            get
            {
                return gAPP_ID_SAMDESTINATION;
            }
        }

        /// <summary>
        /// APP_ID_DESCSHORT is Text even though it starts with APP_ID, unlike APP_ID and its _ORIG
        /// and _SAMDESTINATION forms, which are Number.
        /// </summary>
        public static DataField _APP_ID_DESCSHORT
        {
            get
            {
                return gAPP_ID_DESCSHORT;
            }
        }

        public static DataField _APP_FREE
        {
            get
            {
                return gAPP_FREE;
            }
        }

        /// <summary>
        /// KT_EODCODE is Text, like KT_CODE.
        /// </summary>
        public static DataField _KT_EODCODE
        {
            get
            {
                return gKT_EODCODE;
            }
        }

        /// <summary>
        /// APP_DESC is Text and is a column of its own, separate from APP_DESCSHORT, APP_DESCLONG
        /// and APP_ID_DESCSHORT.
        /// </summary>
        public static DataField _APP_DESC
        {
            get
            {
                return gAPP_DESC;
            }
        }

        /// <summary>
        /// Of the 71 columns, APP_REGDATE and APP_EXPDATEBASE are DateTime; KT_CODE, APP_STRING,
        /// APP_DESCSHORT, APP_DESCLONG, APP_STATUS, APP_REGUSER, APP_ID_DESCSHORT, KT_EODCODE and
        /// APP_DESC are Text; and the other 60 are Number.
        /// </summary>
        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
        /// <summary>
        /// Each field is assigned once during type initialization and is not reassigned in this
        /// class, so the getters above always return these same objects.
        /// </summary>
        private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Number);
        private static DataField gISS_ID_ORIG = new DataField("ISS_ID_ORIG", DataFieldType.Number);
        private static DataField gAPP_ID_ORIG = new DataField("APP_ID_ORIG", DataFieldType.Number);
        private static DataField gSF_ID = new DataField("SF_ID", DataFieldType.Number);
        private static DataField gMA_ID = new DataField("MA_ID", DataFieldType.Number);
        private static DataField gAF_ID = new DataField("AF_ID", DataFieldType.Number);
        private static DataField gVDM_CODE = new DataField("VDM_CODE", DataFieldType.Number);
        private static DataField gKT_CODE = new DataField("KT_CODE", DataFieldType.Text);
        private static DataField gAPP_KID = new DataField("APP_KID", DataFieldType.Number);
        private static DataField gAPP_KIDBU = new DataField("APP_KIDBU", DataFieldType.Number);
        private static DataField gAPP_STRING = new DataField("APP_STRING", DataFieldType.Text);
        private static DataField gAPP_DESCSHORT = new DataField("APP_DESCSHORT", DataFieldType.Text);
        private static DataField gAPP_DESCLONG = new DataField("APP_DESCLONG", DataFieldType.Text);
        private static DataField gAPP_PRIORITY = new DataField("APP_PRIORITY", DataFieldType.Number);
        private static DataField gAPP_MAXVALUE = new DataField("APP_MAXVALUE", DataFieldType.Number);
        private static DataField gAPP_LIMVALUE = new DataField("APP_LIMVALUE", DataFieldType.Number);
        private static DataField gAPP_INVALIDPERIOD = new DataField("APP_INVALIDPERIOD", DataFieldType.Number);
        private static DataField gAPP_ALGID = new DataField("APP_ALGID", DataFieldType.Number);
        private static DataField gAPP_FAREGRACEPERIOD = new DataField("APP_FAREGRACEPERIOD", DataFieldType.Number);
        private static DataField gAPP_UPDATEABLE = new DataField("APP_UPDATEABLE", DataFieldType.Number);
        private static DataField gAPP_CHECKVALDATE = new DataField("APP_CHECKVALDATE", DataFieldType.Number);
        private static DataField gAPP_EXPDATEEXTENSION = new DataField("APP_EXPDATEEXTENSION", DataFieldType.Number);
        private static DataField gAPP_DISPID2VALSTART = new DataField("APP_DISPID2VALSTART", DataFieldType.Number);
        private static DataField gAPP_DISPID2 = new DataField("APP_DISPID2", DataFieldType.Number);
        private static DataField gAPP_DISPDIVFCT = new DataField("APP_DISPDIVFCT", DataFieldType.Number);
        private static DataField gAPP_ITGDISPLAY = new DataField("APP_ITGDISPLAY", DataFieldType.Number);
        private static DataField gAPP_FARERULE = new DataField("APP_FARERULE", DataFieldType.Number);
        private static DataField gAPP_KEYBITMASKA = new DataField("APP_KEYBITMASKA", DataFieldType.Number);
        private static DataField gAPP_KEYLEVELA = new DataField("APP_KEYLEVELA", DataFieldType.Number);
        private static DataField gAPP_KEYBITMASKB = new DataField("APP_KEYBITMASKB", DataFieldType.Number);
        private static DataField gAPP_KEYLEVELB = new DataField("APP_KEYLEVELB", DataFieldType.Number);
        private static DataField gAPP_SECTYPE = new DataField("APP_SECTYPE", DataFieldType.Number);
        private static DataField gAPP_COUNTERSAMTYPE = new DataField("APP_COUNTERSAMTYPE", DataFieldType.Number);
        private static DataField gAPP_STATUS = new DataField("APP_STATUS", DataFieldType.Text);
        private static DataField gAPP_REGDATE = new DataField("APP_REGDATE", DataFieldType.DateTime);
        private static DataField gAPP_REGUSER = new DataField("APP_REGUSER", DataFieldType.Text);
        private static DataField gSAG_ID = new DataField("SAG_ID", DataFieldType.Number);
        private static DataField gAPP_GLOEXPDATE = new DataField("APP_GLOEXPDATE", DataFieldType.Number);
        private static DataField gAPP_VALQTYDAY = new DataField("APP_VALQTYDAY", DataFieldType.Number);
        private static DataField gAPP_NEGATIVEVALUELIMIT = new DataField("APP_NEGATIVEVALUELIMIT", DataFieldType.Number);
        private static DataField gAPP_EXPQTYDAYS = new DataField("APP_EXPQTYDAYS", DataFieldType.Number);
        private static DataField gAPP_EXPDATEBASE = new DataField("APP_EXPDATEBASE", DataFieldType.DateTime);
        private static DataField gAPP_EXPQTYWARNING = new DataField("APP_EXPQTYWARNING", DataFieldType.Number);
        private static DataField gAPP_EXPWARNDISPLAYID = new DataField("APP_EXPWARNDISPLAYID", DataFieldType.Number);
        private static DataField gAPP_EXPDISPLAYID = new DataField("APP_EXPDISPLAYID", DataFieldType.Number);
        private static DataField gAPP_AUTORELOADVALUE = new DataField("APP_AUTORELOADVALUE", DataFieldType.Number);
        private static DataField gSF_ID_SWALLOW = new DataField("SF_ID_SWALLOW", DataFieldType.Number);
        private static DataField gAPP_QTYCURRENTDAY = new DataField("APP_QTYCURRENTDAY", DataFieldType.Number);
        private static DataField gAPP_PBTIME1 = new DataField("APP_PBTIME1", DataFieldType.Number);
        private static DataField gAPP_PBTIME2 = new DataField("APP_PBTIME2", DataFieldType.Number);
        private static DataField gAPP_TRANSFERTIME = new DataField("APP_TRANSFERTIME", DataFieldType.Number);
        private static DataField gAPP_TRANSFERQTY = new DataField("APP_TRANSFERQTY", DataFieldType.Number);
        private static DataField gAPP_EXTUSEVALUE = new DataField("APP_EXTUSEVALUE", DataFieldType.Number);
        private static DataField gAPP_LINELIMITQTY = new DataField("APP_LINELIMITQTY", DataFieldType.Number);
        private static DataField gAPP_VEHTYPEACCEPT = new DataField("APP_VEHTYPEACCEPT", DataFieldType.Number);
        private static DataField gAPP_BUDEFAULTTYPE = new DataField("APP_BUDEFAULTTYPE", DataFieldType.Number);
        private static DataField gAPP_BUPASSBACK = new DataField("APP_BUPASSBACK", DataFieldType.Number);
        private static DataField gAPP_BUDAYLIMIT = new DataField("APP_BUDAYLIMIT", DataFieldType.Number);
        private static DataField gAPP_BUQTYEXPIREDAYS = new DataField("APP_BUQTYEXPIREDAYS", DataFieldType.Number);
        private static DataField gAPP_BUDISPLAY = new DataField("APP_BUDISPLAY", DataFieldType.Number);
        private static DataField gAPP_BUINTEGDISPLAY = new DataField("APP_BUINTEGDISPLAY", DataFieldType.Number);
        private static DataField gSF_ID_INTEGRATION = new DataField("SF_ID_INTEGRATION", DataFieldType.Number);
        private static DataField gAPP_RANDOMFINGER = new DataField("APP_RANDOMFINGER", DataFieldType.Number);
        private static DataField gAS_ID = new DataField("AS_ID", DataFieldType.Number);
        private static DataField gISS_ID_SAMDESTINATION = new DataField("ISS_ID_SAMDESTINATION", DataFieldType.Number);
        private static DataField gAPP_ID_SAMDESTINATION = new DataField("APP_ID_SAMDESTINATION", DataFieldType.Number);
        private static DataField gAPP_ID_DESCSHORT = new DataField("APP_ID_DESCSHORT", DataFieldType.Text);
        private static DataField gAPP_FREE = new DataField("APP_FREE", DataFieldType.Number);
        private static DataField gKT_EODCODE = new DataField("KT_EODCODE", DataFieldType.Text);
        private static DataField gAPP_DESC = new DataField("APP_DESC", DataFieldType.Text);
    }
} 
