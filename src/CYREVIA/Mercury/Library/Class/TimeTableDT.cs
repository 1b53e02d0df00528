/*
 * Maps one row of the TIMETABLEDT table onto an object and writes it back. Constructors load a row
 * by key through a SelectCommand and hand the returned row to ReflectRow, while Build fills the
 * properties from values already in memory. Add, both Update overloads and UpdateStatus share one
 * transaction pattern. If the transaction argument is null, the method opens its own transaction,
 * commits it, and rolls it back on error. A transaction that is passed in is left for the caller
 * to finish. Add and Update write 0 or -1 in the vehicle and optional key properties as database
 * nulls.
 */
using System;
using System.Data;

using DB = CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Framework.Exceptions;

namespace CYREVIA.Mercury.Library.Class {
/// <summary>
/// Sealed record type whose private fields mirror the table columns one for one. Row, ReflectRow
/// and BuildRow are used here without being declared, and reach this class through Base.Object.
/// </summary>
[ClassDetails( "Descrição para Timetabledt " )]
[Serializable]
public sealed class TimeTableDT : Base.Object {
    #region Constructores

    /// <summary>
    /// All three queries select the same thirteen columns in the same order and differ only in the
    /// WHERE clause. The &gt;&gt;NAME markers match the field names that each constructor adds to
    /// its command.
    /// </summary>
    const string QUERYCONSTRUCTOR_TTBDT_ID_TP_ID_TTBDP_ID = "SELECT TTBDT_ID,TTBMT_ID,TP_ID,VEHT_ID,TTBDP_ID,TTBT_ID,TTBDT_DATE,TTBDT_EFFECTSTART,TTBDT_EFFECTEND,TTBDT_STATUS,TTBDT_REGDATE,TTBDT_REGUSER, VEH_ID " +
                                          "FROM TIMETABLEDT WHERE TTBDT_ID = >>TTBDT_ID AND TP_ID = >>TP_ID AND TTBDP_ID = >>TTBDP_ID";

    const string QUERYCONSTRUCTOR_TTBDT_ID = "SELECT TTBDT_ID,TTBMT_ID,TP_ID,VEHT_ID,TTBDP_ID,TTBT_ID,TTBDT_DATE,TTBDT_EFFECTSTART,TTBDT_EFFECTEND,TTBDT_STATUS,TTBDT_REGDATE,TTBDT_REGUSER, VEH_ID " +
                                          "FROM TIMETABLEDT WHERE TTBDT_ID = >>TTBDT_ID";

    /// <summary>
    /// Base query for GetQueryForDate. It ends right after the TP_ID test, so any appended AND
    /// clause follows directly.
    /// </summary>
    const string SELECT_TIMETABLEDT = "SELECT TTBDT_ID,TTBMT_ID,TP_ID,VEHT_ID,TTBDP_ID,TTBT_ID,TTBDT_DATE,TTBDT_EFFECTSTART,TTBDT_EFFECTEND,TTBDT_STATUS,TTBDT_REGDATE,TTBDT_REGUSER, VEH_ID " +
                                          "FROM TIMETABLEDT WHERE TTBDT_ID = >>TTBDT_ID AND TP_ID = >>TP_ID";

    private decimal _TTBDT_ID;
    private decimal _TTBMT_ID;
    private decimal _TP_ID;
    private decimal _VEHT_ID;
    private decimal _TTBDP_ID;
    private decimal _TTBT_ID;
    private DateTime _TTBDT_DATE;
    private DateTime _TTBDT_EFFECTSTART;
    private DateTime _TTBDT_EFFECTEND;
    private string _TTBDT_STATUS;
    private DateTime _TTBDT_REGDATE;
    private string _TTBDT_REGUSER;
    /// <summary>
    /// Selected by every query and written by Add and Update, but neither Build nor the
    /// twelve-argument constructor sets it.
    /// </summary>
    private decimal _VEH_ID;

	public TimeTableDT() { }
	/// <summary>
	/// Loads by primary key alone and passes whatever row ReturnDataRow yields to ReflectRow.
	/// </summary>
	public TimeTableDT( decimal ttbdt_id ) {
        DB.SelectCommand oDataCommand = new DB.SelectCommand( QUERYCONSTRUCTOR_TTBDT_ID );
        oDataCommand.Fields.Add( "TTBDT_ID", ttbdt_id, DB.ItemType.Number );
        DataRow rTable = oDataCommand.ReturnDataRow( DataBase.Instance.CreateDatabase() );
		ReflectRow( rTable );
	}

	/// <summary>
	/// Fills the instance without any database call. VEH_ID keeps its default of 0, which Add and
	/// Update send as null.
	/// </summary>
	public TimeTableDT( decimal ttbdt_id , decimal ttbmt_id , decimal tp_id , decimal veht_id , decimal ttbdp_id , decimal ttbt_id , System.DateTime ttbdt_date , System.DateTime ttbdt_effectstart , System.DateTime ttbdt_effectend , string ttbdt_status , System.DateTime ttbdt_regdate , string ttbdt_reguser ) {
		Build( ttbdt_id , ttbmt_id , tp_id , veht_id , ttbdp_id , ttbt_id  , ttbdt_date  , ttbdt_effectstart   , ttbdt_effectend  , ttbdt_status  , ttbdt_regdate  , ttbdt_reguser    );
	}

    /// <summary>
    /// Matches on TTBDT_ID, TP_ID and TTBDP_ID together. A detail id paired with a different TP_ID
    /// or TTBDP_ID therefore finds nothing.
    /// </summary>
    public TimeTableDT(decimal ttbdt_id, decimal tp_id, decimal ttbdp_id)
    {
        DB.SelectCommand oDataCommand = new DB.SelectCommand(QUERYCONSTRUCTOR_TTBDT_ID_TP_ID_TTBDP_ID);
        oDataCommand.Fields.Add("TTBDT_ID", ttbdt_id, DB.ItemType.Number);
        oDataCommand.Fields.Add("TP_ID", tp_id, DB.ItemType.Number);
        oDataCommand.Fields.Add("TTBDP_ID", ttbdp_id, DB.ItemType.Number);
        DataRow rTable = oDataCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
        ReflectRow(rTable);
    }

    /// <summary>
    /// Filters on TP_ID like the previous constructor, but uses the calendar day of TTBDT_DATE
    /// instead of TTBDP_ID. A null date filters on the two ids only.
    /// </summary>
    public TimeTableDT(decimal ttbdt_id, decimal tp_id, DateTime? date)
    {
        DB.SelectCommand oDataCommand = new DB.SelectCommand(GetQueryForDate(date));
        oDataCommand.Fields.Add("TTBDT_ID", ttbdt_id, DB.ItemType.Number);
        oDataCommand.Fields.Add("TP_ID", tp_id, DB.ItemType.Number);
        DataRow rTable = oDataCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
        ReflectRow(rTable);
    }

    /// <summary>
    /// A null date returns SELECT_TIMETABLEDT unchanged. Otherwise an AND clause compares TO_CHAR
    /// of TTBDT_DATE with the date formatted in the same dd/MM/yyyy pattern. Only day, month and
    /// year must match, so the stored time of day is ignored.
    /// </summary>
    public static string GetQueryForDate(DateTime? date)
    {
        string action = SELECT_TIMETABLEDT;
        if (date.HasValue)
        {
            DateTime d = date.Value;
            action += " AND TO_CHAR(TTBDT_DATE, 'dd/MM/yyyy') =  '" + d.ToString("dd/MM/yyyy") + "' ";
        }
        return action;
    }
    #endregion

    /// <summary>
    /// Turns placeholder values into null by comparing their text form. A decimal 0 or -1 (ToString
    /// gives "0" or "-1") or an empty string becomes null; anything else comes back unchanged, so a
    /// TTBT_ID of 7 stays 7. pValue must not be null, since ToString is called on it.
    /// </summary>
    private object Null( object pValue ) {
		return ( pValue.ToString() == "0" || pValue.ToString() == "-1" || pValue.ToString() == "" ) ? null : pValue; 
	}

	/// <summary>
	/// Assigns each property, then passes the same twelve values to BuildRow with Row. They follow
	/// the query column order up to TTBDT_REGUSER, so keep the array aligned with that list if
	/// columns change.
	/// </summary>
	public void Build( decimal pTtbdt_id , decimal pTtbmt_id , decimal pTp_id , decimal pVeht_id , decimal pTtbdp_id , decimal pTtbt_id , System.DateTime pTtbdt_date , System.DateTime pTtbdt_effectstart , System.DateTime pTtbdt_effectend , string pTtbdt_status , System.DateTime pTtbdt_regdate , string pTtbdt_reguser ) {
		TTBDT_ID = pTtbdt_id;
		TTBMT_ID = pTtbmt_id;
		TP_ID = pTp_id;
		VEHT_ID = pVeht_id;
		TTBDP_ID = pTtbdp_id;
		TTBT_ID = pTtbt_id;
		TTBDT_DATE = pTtbdt_date;
		TTBDT_EFFECTSTART = pTtbdt_effectstart;
		TTBDT_EFFECTEND = pTtbdt_effectend;
		TTBDT_STATUS = pTtbdt_status;
		TTBDT_REGDATE = pTtbdt_regdate;
		TTBDT_REGUSER = pTtbdt_reguser;
		BuildRow( Row , new object[] { pTtbdt_id , pTtbmt_id , pTp_id , pVeht_id , pTtbdp_id , pTtbt_id  , pTtbdt_date  , pTtbdt_effectstart   , pTtbdt_effectend  , pTtbdt_status  , pTtbdt_regdate  , pTtbdt_reguser    } );
	}

	/// <summary>
	/// Inserts this object as a new row. The key comes from Max.NextValue inside the same
	/// transaction and overwrites any TTBDT_ID already set. The property keeps the drawn id even if
	/// the insert then fails. TTBDT_EFFECTSTART and TTBDT_EFFECTEND are not written.
	/// </summary>
	public void Add( DB.Transaction pTransaction ) {
		// Only a transaction created here is committed or rolled back here. A passed one stays
		// open for its owner.
		bool isControlTransaction = ( pTransaction != null );
		if( !isControlTransaction ) pTransaction = new DB.Transaction( DataBase.Instance.CreateDatabase() );

		try {
			TTBDT_ID = Max.NextValue( "TIMETABLEDT" , "TTBDT_ID" , pTransaction );
            object idVehicleType = null;
            // 0 and -1 both mean no vehicle type and are sent as null; any other value is sent as
            // is. VEH_ID below follows the same rule.
            if (VEHT_ID != -1 && VEHT_ID != 0)
            {
                idVehicleType = VEHT_ID;
            }

            object idVehicle = null;
            if (VEH_ID != -1 && VEH_ID != 0)
            {
                idVehicle = VEH_ID;
            }
            DB.InsertCommand Obj = new DB.InsertCommand( "TIMETABLEDT" );
			Obj.Fields.Add( "TTBDT_ID" , TTBDT_ID , DB.ItemType.Number );
			Obj.Fields.Add( "TTBMT_ID" , TTBMT_ID , DB.ItemType.Number );
			Obj.Fields.Add( "TP_ID" , TP_ID , DB.ItemType.Number );
			Obj.Fields.Add( "VEHT_ID" , (idVehicleType) , DB.ItemType.Number );
			Obj.Fields.Add( "TTBDP_ID" , Null( TTBDP_ID ) , DB.ItemType.Number );
			Obj.Fields.Add( "TTBT_ID" , Null( TTBT_ID ) , DB.ItemType.Number );
			// DateTime.MinValue, the value of an unset DateTime, is stored as null.
			Obj.Fields.Add( "TTBDT_DATE" , ( TTBDT_DATE == DateTime.MinValue ? null : (object)TTBDT_DATE ) , DB.ItemType.Date );
            Obj.Fields.Add("TTBDT_STATUS", TTBDT_STATUS, DB.ItemType.Text);
            // The insert stamps the current time, so a value set in TTBDT_REGDATE is not stored.
            Obj.Fields.Add("TTBDT_REGDATE", DateTime.Now, DB.ItemType.Date);
			Obj.Fields.Add( "TTBDT_REGUSER" , TTBDT_REGUSER , DB.ItemType.Text );
            Obj.Fields.Add("VEH_ID", (idVehicle), DB.ItemType.Number);
            // TTPT_ID defaults to 1 unless a caller sets it.
            Obj.Fields.Add("TTPT_ID", TTPT_ID, DB.ItemType.Number);
			Obj.Execute( pTransaction );

			if( !isControlTransaction ) pTransaction.Commit();
		} catch( Exception e ) {
			if( !isControlTransaction ) pTransaction.Rollback();
			// Any failure, including one from NextValue, is rethrown as CYREVIAException with the
			// original as the inner exception.
			throw new CYREVIA.Framework.Exceptions.CYREVIAException( "Erro ao incluir TIMETABLEDT" , e );
		}
	}

	/// <summary>
	/// Rewrites the row whose TTBDT_ID matches. TTBMT_ID, TTBT_ID and the effect dates keep their
	/// stored values. TTBDT_DATE is sent as is, without the MinValue-to-null step that Add uses.
	/// </summary>
	public void Update( DB.Transaction pTransaction ) {
		bool isControlTransaction = ( pTransaction != null );
		if( !isControlTransaction ) pTransaction = new DB.Transaction( DataBase.Instance.CreateDatabase() );

		try {  
            object idVehicleType = null;
            if (VEHT_ID != -1 && VEHT_ID != 0)
            {
                idVehicleType = VEHT_ID;
            }

            object idVehicle = null;
            if (VEH_ID != -1 && VEH_ID != 0)
            {
                idVehicle = VEH_ID;
            }
            DB.UpdateCommand Obj = new DB.UpdateCommand( "TIMETABLEDT" );
			Obj.Fields.Add( "TP_ID" , TP_ID , DB.ItemType.Number );
			Obj.Fields.Add( "TTBDP_ID" , Null( TTBDP_ID ) , DB.ItemType.Number );
			Obj.Fields.Add( "VEHT_ID" , (idVehicleType) , DB.ItemType.Number );
			Obj.Fields.Add( "TTBDT_DATE" , TTBDT_DATE , DB.ItemType.Date );
            Obj.Fields.Add("TTBDT_STATUS", TTBDT_STATUS, DB.ItemType.Text);
            Obj.Fields.Add("TTBDT_REGDATE", DateTime.Now, DB.ItemType.Date);
			Obj.Fields.Add( "TTBDT_REGUSER" , TTBDT_REGUSER , DB.ItemType.Text );
            Obj.Fields.Add("VEH_ID", (idVehicle), DB.ItemType.Text);
            Obj.Fields.Add("TTPT_ID", TTPT_ID, DB.ItemType.Text);
			// The <<TTBDT_ID marker matches the name added to Conditions on the next line.
			Obj.Condition = "WHERE TTBDT_ID = <<TTBDT_ID";
			Obj.Conditions.Add( "TTBDT_ID" , TTBDT_ID , DB.ItemType.Number );
			Obj.Execute( pTransaction );

			if( !isControlTransaction ) pTransaction.Commit();
		} catch( Exception e ) {
			if( !isControlTransaction ) pTransaction.Rollback();
			throw new CYREVIA.Framework.Exceptions.CYREVIAException( "Erro ao atualizar TIMETABLEDT" , e );
		}
	}

    /// <summary>
    /// Closes a detail row and its children in one transaction. The row gets status 'C', the
    /// current effect dates and TTBT_ID 3. Then each uPersonnel entry is updated, each iPersonnel
    /// entry is added and then updated, and each itinerary is updated. All three collections must
    /// be non-null. When the transaction is owned here, a failure in any child undoes the whole
    /// set.
    /// </summary>
    public void Update(DB.Transaction pTransaction, TimeTableDTxPersonnelCollection uPersonnel, TimeTableDTxPersonnelCollection iPersonnel, TimeTableDTxItineraryCollection itineraries)
    {
        bool isControlTransaction = (pTransaction != null);
        if (!isControlTransaction)
            pTransaction = new DB.Transaction(DataBase.Instance.CreateDatabase());

        try
        {
            DB.UpdateCommand oDataCommand = new DB.UpdateCommand("TIMETABLEDT");
            oDataCommand.Fields.Add("TTBDT_STATUS", 'C', DB.ItemType.Text);
            oDataCommand.Fields.Add("TTBDT_EFFECTSTART", TTBDT_EFFECTSTART, DB.ItemType.Date);
            oDataCommand.Fields.Add("TTBDT_EFFECTEND", TTBDT_EFFECTEND, DB.ItemType.Date);
            oDataCommand.Fields.Add("TTBT_ID", "3", DB.ItemType.Number);
            oDataCommand.Condition = "WHERE TTBDT_ID = <<TTBDT_ID";
            oDataCommand.Conditions.Add("TTBDT_ID", TTBDT_ID, DB.ItemType.Number);
            oDataCommand.Execute(pTransaction);

            if (uPersonnel.Count() > 0)
            {
                for (int i = 0; i < uPersonnel.Count(); i++)
                {
                    ((TimeTableDTxPersonnel)uPersonnel[i]).Update(pTransaction);
                }
            }

            // These entries are new rows, so Add runs first and Update then applies to the same
            // object within the shared transaction.
            if (iPersonnel.CountList() > 0)
            {
                for (int i = 0; i < iPersonnel.CountList(); i++)
                {
                    ((TimeTableDTxPersonnel)iPersonnel[i]).Add(pTransaction);
                    ((TimeTableDTxPersonnel)iPersonnel[i]).Update(pTransaction);
                }
            }

            if (itineraries.CountList() > 0)
            {
                for (int i = 0; i < itineraries.CountList(); i++)
                {
                    ((TimeTableDTxItinerary)itineraries[i]).Update(pTransaction);
                }
            }

            if (!isControlTransaction)
                pTransaction.Commit();
        }
        catch (Exception e)
        {
            if (!isControlTransaction)
            {
                // A failing rollback is swallowed, so the original error is the one that gets
                // wrapped.
                try { pTransaction.Rollback(); } catch { }
            }
            // Wraps in a plain Exception rather than CYREVIAException, so handlers that catch only
            // CYREVIAException will not see it.
            throw new Exception("Erro ao atualizar TIMETABLEDT", e);
        }
    }

	/// <summary>
	/// Marked ReadOnly and PrimaryKey, yet Add assigns it from Max.NextValue, and every constructor
	/// that queries uses it in its WHERE clause.
	/// </summary>
	[PropertyDetails("Id" , VarType.Decimal)]
	[ReadOnly()]
	[Hidden( false , false , true )]
	[PrimaryKey]
	public decimal TTBDT_ID {
		get { return _TTBDT_ID; }
		set { _TTBDT_ID = value; }
	}

	[PropertyDetails("DESCRICAODOCAMPO" , VarType.Decimal)]
	public decimal TTBMT_ID {
		get { return _TTBMT_ID; }
		set { _TTBMT_ID = value; }
	}

    [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]
	public decimal TP_ID {
		get { return _TP_ID; }
		set { _TP_ID = value; }
	}

	[PropertyDetails("DESCRICAODOCAMPO" , VarType.Decimal)]
	public decimal VEHT_ID {
		get { return _VEHT_ID; }
		set { _VEHT_ID = value; }
	}

	[PropertyDetails("DESCRICAODOCAMPO" , VarType.Decimal)]
	public decimal TTBDP_ID {
		get { return _TTBDP_ID; }
		set { _TTBDP_ID = value; }
	}

	[PropertyDetails("DESCRICAODOCAMPO" , VarType.Decimal)]
	public decimal TTBT_ID {
		get { return _TTBT_ID; }
		set { _TTBT_ID = value; }
	}

	[PropertyDetails("DESCRICAODOCAMPO" , VarType.DateTime)]
	public DateTime TTBDT_DATE {
		get { return _TTBDT_DATE; }
		set { _TTBDT_DATE = value; }
	}

    [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime)]
    public DateTime TTBDT_EFFECTSTART
    {
        get { return _TTBDT_EFFECTSTART; }
        set { _TTBDT_EFFECTSTART = value; }
    }

    [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime)]
    public DateTime TTBDT_EFFECTEND
    {
        get { return _TTBDT_EFFECTEND; }
        set { _TTBDT_EFFECTEND = value; }
    }

    /// <summary>
    /// One-character status: Update with collections writes 'C' and UpdateStatus writes 'I'.
    /// </summary>
    [PropertyDetails("Status" , VarType.String, 1 , InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
	public string TTBDT_STATUS {
		get { return _TTBDT_STATUS; }
		set { _TTBDT_STATUS = value; }
	}

	/// <summary>
	/// Add and Update both send DateTime.Now for this column, so a value set here is never stored
	/// by them.
	/// </summary>
	[System.ComponentModel.DefaultValue("REGDATE")]
	[PropertyDetails("Data Registro" , VarType.DateTime , -1 , InterfaceType.Date )]
	[Hidden( false , true , true )]
	public DateTime TTBDT_REGDATE {
		get { return _TTBDT_REGDATE; }
		set { _TTBDT_REGDATE = value; }
	}

	[System.ComponentModel.DefaultValue("REGUSER")]
	[PropertyDetails("Usuário" , VarType.String , 20 )]
	[Hidden( false , true , true )]
	public string TTBDT_REGUSER {
		get { return _TTBDT_REGUSER; }
		set { _TTBDT_REGUSER = value; }
	}

    [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]
    public decimal VEH_ID
    {
        get { return _VEH_ID; }
        set { _VEH_ID = value; }
    }

    /// <summary>
    /// No query selects TTPT_ID, so a loaded instance keeps the default of 1 unless a caller sets
    /// it. Add and Update still write it.
    /// </summary>
    private decimal _TTPT_ID = 1;
    public decimal TTPT_ID
    {
        get { return _TTPT_ID; }
        set { _TTPT_ID = value; }
    }

    #region AUX Method's

    /// <summary>
    /// Sets status 'I' on this row and on every TIMETABLEDTxPERSONNEL and TIMETABLEDTxITINERARY row
    /// with the same TTBDT_ID, in that order. When the transaction is owned here, a failure on a
    /// later table rolls back the earlier updates.
    /// </summary>
    public void UpdateStatus(DB.Transaction pTransaction)
    {
        bool isControlTransaction = (pTransaction != null);
        if (!isControlTransaction)
            pTransaction = new DB.Transaction(DataBase.Instance.CreateDatabase());

        try
        {
            DB.UpdateCommand oDataCommand = new DB.UpdateCommand("TIMETABLEDT");
            oDataCommand.Fields.Add("TTBDT_STATUS", 'I', DB.ItemType.Text);
            oDataCommand.Condition = "WHERE TTBDT_ID = <<TTBDT_ID";
            oDataCommand.Conditions.Add("TTBDT_ID", TTBDT_ID, DB.ItemType.Number);
            oDataCommand.Execute(pTransaction);

            oDataCommand = new DB.UpdateCommand("TIMETABLEDTxPERSONNEL");
            oDataCommand.Fields.Add("TTBDTPRS_STATUS", 'I', DB.ItemType.Text);
            oDataCommand.Condition = "WHERE TTBDT_ID = <<TTBDT_ID";
            oDataCommand.Conditions.Add("TTBDT_ID", TTBDT_ID, DB.ItemType.Number);
            oDataCommand.Execute(pTransaction);

            oDataCommand = new DB.UpdateCommand("TIMETABLEDTxITINERARY");
            oDataCommand.Fields.Add("TTBDTITI_STATUS", 'I', DB.ItemType.Text);
            oDataCommand.Condition = "WHERE TTBDT_ID = <<TTBDT_ID";
            oDataCommand.Conditions.Add("TTBDT_ID", TTBDT_ID, DB.ItemType.Number);
            oDataCommand.Execute(pTransaction);

            if (!isControlTransaction)
                pTransaction.Commit();
        }
        catch (Exception e)
        {
            if (!isControlTransaction)
                pTransaction.Rollback();
            // Rethrows the caught exception itself, unwrapped, unlike Add and the Update
            // overloads.
            throw e;
        }
    }

    #endregion
}
}
