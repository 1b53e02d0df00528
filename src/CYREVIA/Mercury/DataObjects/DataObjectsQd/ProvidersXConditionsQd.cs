/*
 * Holds one Oracle query that lists the active security objects granted through the active
 * conditions of a provider, for one software code and one object class, with the permission each
 * condition assigns. The values arrive through the >>P_SO_CLASS, >>P_SF_COD and >>P_PRV_ID
 * markers.
 */
namespace CYREVIA.Mercury.DataObjects.DataObjectsQd
{
    public static class ProvidersXConditionsQd
    {
        public static string qGetProviderCondition
        {
            get
            {
                // NVL turns a missing parent into 0 in both the output and the sort, so objects
                // without a parent sort first: parents 0, 0 and 4 come ahead of 7.
                return @"  SELECT SO.SO_OBJECTID                     ,
                                  SO.SO_DESC                         ,
                                  NVL(SO.SO_PARENT, 0) AS SO_PARENT  ,
                                  SOPC.SOPC_PERMISSION               ,
                                  SO.SO_TYPE       
                             FROM PROVIDERSXCONDITIONS PRVC
                            INNER JOIN PROVIDERCONDITIONS PC
                               ON PC.PC_ID = PRVC.PC_ID
                            INNER JOIN SECURITYOBJECTSXPROVIDERCOND SOPC
                               ON SOPC.PC_ID = PC.PC_ID
                            INNER JOIN SECURITYOBJECTS SO   
                               ON SO.SO_OBJECTID = SOPC.SO_OBJECTID
                            INNER JOIN SOFTWARES SF
                               ON SF.SF_ID = PC.SF_ID                
                            WHERE SO.SO_CLASS = >>P_SO_CLASS
                              AND SO.SO_STATUS = 'A' 
                              AND SF.SF_COD = >>P_SF_COD
                              AND PRVC.PRV_ID = >>P_PRV_ID
                              AND PRVC.PRVC_STATUS = 'A'
                            ORDER BY NVL(SO.SO_PARENT,0), SO.SO_OBJECTID";
            }
        }
    }
}
