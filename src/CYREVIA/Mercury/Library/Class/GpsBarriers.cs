/*
 * Maps one row of the GPSBARRIERS table to an object whose fields mirror its columns. An instance
 * is loaded by key through a select query, filled through Build, or set property by property. Add
 * and Update first pass the center latitude and longitude, width, length and angle to the native
 * GpsCoordinates routine. They store the eight corner values it returns, trim REGDATE to whole
 * seconds on MySQL, and then write every column. Add takes its key from DataBase.Max.NextValue
 * plus one, and both methods rethrow any failure wrapped in a new Exception.
 */
using System;
using System.Data;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.DataBase;
using System.Runtime.InteropServices;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// The fields fall into two groups. The first eleven are the row's own columns. The last eight
    /// hold corner coordinates, which are assigned only inside Add and Update from the native
    /// routine's output.
    /// </summary>
    [Serializable]
    public sealed class GpsBarriers : Base.Object
    {

        #region Variáveis Internas

        /// <summary>
        /// Backing field for the primary key. Add overwrites it with the newly generated key, so
        /// the caller can read the inserted id afterwards.
        /// </summary>
        private Decimal _GB_ID;
        private String _GB_LONGDESC;
        private String _GB_SHORTDESC;
        private Decimal _GB_LATITUDE;
        private Decimal _GB_LONGITUDE;
        private Decimal _GB_WIDTH;
        private Decimal _GB_LENGTH;
        private Decimal _GB_ANGLE;
        private String _GB_STATUS;
        private DateTime _GB_REGDATE;
        private String _GB_REGUSER;

        /// <summary>
        /// Corner fields. Neither constructor query selects these columns, so an instance loaded by
        /// key holds zero here until Add or Update recomputes them.
        /// </summary>
        private Decimal _GB_TOPLEFTLATITUDE;
        private Decimal _GB_TOPLEFTLONGITUDE;
        private Decimal _GB_BOTTOMLEFTLATITUDE;
        private Decimal _GB_BOTTOMLEFTLONGITUDE;
        private Decimal _GB_TOPRIGHTLATITUDE;
        private Decimal _GB_TOPRIGHTLONGITUDE;
        private Decimal _GB_BOTTOMRIGHTLATITUDE;
        private Decimal _GB_BOTTOMRIGHTLONGITUDE;

        #endregion

        #region Propriedades

        /// <summary>
        /// GB_ID is the value bound to the constructor query's parameter and to Update's WHERE
        /// condition. Setting it before Add has no effect on the inserted key.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.Hidden(false, false, true)]    
        [CYREVIA.Mercury.Library.Attributes.PrimaryKey]
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Código", VarType.Decimal, 5)]
        public Decimal GB_ID
        {
            get { return _GB_ID; }
            set { _GB_ID = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Descrição", VarType.String, 30)]
        public String GB_LONGDESC
        {
            get { return _GB_LONGDESC; }
            set { _GB_LONGDESC = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Descrição Curta", VarType.String, 15)]
        public String GB_SHORTDESC
        {
            get { return _GB_SHORTDESC; }
            set { _GB_SHORTDESC = value; }
        }

        /// <summary>
        /// Converted to double for the native call. The decimal value itself is what gets written
        /// to the table.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Latitude", VarType.Decimal, 12)]
        public Decimal GB_LATITUDE
        {
            get { return _GB_LATITUDE; }
            set { _GB_LATITUDE = value; }
        }

        /// <summary>
        /// Passed to the native routine as a double alongside GB_LATITUDE as the center point the
        /// corners are computed from.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Longitude", VarType.Decimal, 5)]
        public Decimal GB_LONGITUDE
        {
            get { return _GB_LONGITUDE; }
            set { _GB_LONGITUDE = value; }
        }

        /// <summary>
        /// Add and Update convert this to ushort, which rounds half to even and throws outside 0 to
        /// 65535. For example, 12.5 becomes 12, 13.5 becomes 14, and -1 throws OverflowException,
        /// which is then wrapped by the caller's catch.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Largura", VarType.Decimal, 13)]
        public Decimal GB_WIDTH
        {
            get { return _GB_WIDTH; }
            set { _GB_WIDTH = value; }
        }

        /// <summary>
        /// Same ushort conversion as GB_WIDTH, so fractional lengths reach the native routine
        /// rounded, while the unrounded decimal is stored.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Comprimento", VarType.Decimal, 13)]
        public Decimal GB_LENGTH
        {
            get { return _GB_LENGTH; }
            set { _GB_LENGTH = value; }
        }

        /// <summary>
        /// Also converted to ushort before the native call, so a negative angle makes Add or Update
        /// fail rather than reaching the routine.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Ângulo", VarType.Decimal, 5)]
        public Decimal GB_ANGLE
        {
            get { return _GB_ANGLE; }
            set { _GB_ANGLE = value; }
        }

        /// <summary>
        /// A one-character code whose attribute names BaseStatusCollection and its DESC and CODE
        /// members for a combo box.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Status", VarType.String, 1, 
            InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection",
            "DESC", "CODE"
            )]
        public String GB_STATUS
        {
            get { return _GB_STATUS; }
            set { _GB_STATUS = value; }
        }

        /// <summary>
        /// Add and Update may rewrite this value on MySQL, dropping any fraction of a second before
        /// it is stored.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        public DateTime GB_REGDATE
        {
            get { return _GB_REGDATE; }
            set { _GB_REGDATE = value; }
        }

        /// <summary>
        /// Written as given by Add and Update; nothing in this class fills it in.
        /// </summary>
        [System.ComponentModel.DefaultValue("REGUSER")]
        [CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true)]
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Usuário Registro", VarType.String, 20)]
        public String GB_REGUSER
        {
            get { return _GB_REGUSER; }
            set { _GB_REGUSER = value; }
        }

        /// <summary>
        /// Like the other seven corner properties, this is overwritten on every Add and Update, so
        /// values set by callers are not kept.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Latitude Superior Esquerda", VarType.Decimal, 5)]
        public Decimal GB_TOPLEFTLATITUDE
        {
            get { return _GB_TOPLEFTLATITUDE; }
            set { _GB_TOPLEFTLATITUDE = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Longitude Superior Esquerda", VarType.Decimal, 5)]
        public Decimal GB_TOPLEFTLONGITUDE
        {
            get { return _GB_TOPLEFTLONGITUDE; }
            set { _GB_TOPLEFTLONGITUDE = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Latitude Inferior Esquerda", VarType.Decimal, 5)]
        public Decimal GB_BOTTOMLEFTLATITUDE
        {
            get { return _GB_BOTTOMLEFTLATITUDE; }
            set { _GB_BOTTOMLEFTLATITUDE = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Longitude Inferior Esquerda", VarType.Decimal, 5)]
        public Decimal GB_BOTTOMLEFTLONGITUDE
        {
            get { return _GB_BOTTOMLEFTLONGITUDE; }
            set { _GB_BOTTOMLEFTLONGITUDE = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Latitude Superior Direita", VarType.Decimal, 5)]
        public Decimal GB_TOPRIGHTLATITUDE
        {
            get { return _GB_TOPRIGHTLATITUDE; }
            set { _GB_TOPRIGHTLATITUDE = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Longitude Superior Direita", VarType.Decimal, 5)]
        public Decimal GB_TOPRIGHTLONGITUDE
        {
            get { return _GB_TOPRIGHTLONGITUDE; }
            set { _GB_TOPRIGHTLONGITUDE = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Latitude Inferior Direita", VarType.Decimal, 5)]
        public Decimal GB_BOTTOMRIGHTLATITUDE
        {
            get { return _GB_BOTTOMRIGHTLATITUDE; }
            set { _GB_BOTTOMRIGHTLATITUDE = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Longitude Inferior Direita", VarType.Decimal, 5)]
        public Decimal GB_BOTTOMRIGHTLONGITUDE
        {
            get { return _GB_BOTTOMRIGHTLONGITUDE; }
            set { _GB_BOTTOMRIGHTLONGITUDE = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Runs gConstructorQuery with the key bound as a number against a database from
        /// DataBase.Instance.CreateDatabase, then copies the returned row's columns into the
        /// properties through ReflectRow.
        /// </summary>
        public GpsBarriers(Decimal pGB_ID)
        {
            SelectCommand mCommand = new SelectCommand(gConstructorQuery);

            mCommand.Fields.Add("GB_ID", pGB_ID, ItemType.Number);


            DataRow mRow = mCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            this.ReflectRow(mRow);
        }

        /// <summary>
        /// Delegates to Build with the eleven column values. The corner properties stay at zero.
        /// </summary>
        public GpsBarriers(Decimal pGb_id,String pGb_longdesc,String pGb_shortdesc,Decimal pGb_latitude,Decimal pGb_longitude,Decimal pGb_width,Decimal pGb_length,Decimal pGb_angle,String pGb_status,DateTime pGb_regdate,String pGb_reguser) {
            Build(pGb_id,pGb_longdesc,pGb_shortdesc,pGb_latitude,pGb_longitude,pGb_width,pGb_length,pGb_angle,pGb_status,pGb_regdate,pGb_reguser);
        }

        /// <summary>
        /// Left empty for callers that set properties one by one and then call Add.
        /// </summary>
        public GpsBarriers()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Assigns the eleven properties, then hands the same values to BuildRow for this.Row. Keep
        /// the array in parameter order, which is also the column order of gConstructorQuery.
        /// </summary>
        public void Build(Decimal pGb_id,String pGb_longdesc,String pGb_shortdesc,Decimal pGb_latitude,Decimal pGb_longitude,Decimal pGb_width,Decimal pGb_length,Decimal pGb_angle,String pGb_status,DateTime pGb_regdate,String pGb_reguser)
        { 
            GB_ID = pGb_id;
            GB_LONGDESC = pGb_longdesc;
            GB_SHORTDESC = pGb_shortdesc;
            GB_LATITUDE = pGb_latitude;
            GB_LONGITUDE = pGb_longitude;
            GB_WIDTH = pGb_width;
            GB_LENGTH = pGb_length;
            GB_ANGLE = pGb_angle;
            GB_STATUS = pGb_status;
            GB_REGDATE = pGb_regdate;
            GB_REGUSER = pGb_reguser;


            this.BuildRow(
               this.Row,
               new object[] { pGb_id , pGb_longdesc , pGb_shortdesc , pGb_latitude , pGb_longitude , pGb_width , pGb_length , pGb_angle , pGb_status , pGb_regdate , pGb_reguser }
            );
            
        }

        /// <summary>
        /// Inserts a new row. Corners are computed first from the current center, width, length and
        /// angle, so those must be set before calling.
        /// </summary>
        public void Add()
        {
            // Everything below, including a false result from the native routine or a conversion
            // overflow, surfaces to the caller as the wrapping exception with the original as
            // inner exception.
            try { 

                #region CALCULO COORDENADAS CANTOS ZONA GPS
                //Chama DLL de coordenadas GPS
                //Variaveis estrutura entrada
                TGPSBasicCoordinates    GPSBasicCoord  =  new TGPSBasicCoordinates();
                //Variaveis estrutura saída
                TGPSCoordinates         GPSCoordToDLL  =  new TGPSCoordinates();

                //Atribui conteudos de entrada para estrutura
                GPSBasicCoord.Latitude                 = Convert.ToDouble(this.GB_LATITUDE);
                // The native input struct holds doubles, so the decimal center point is narrowed
                // to double here.
                GPSBasicCoord.Longitude                = Convert.ToDouble(this.GB_LONGITUDE);
                // The struct fields are ushort, so rounding and range checks happen here. A width
                // of 0.4 reaches the routine as 0.
                GPSBasicCoord.Width                    = Convert.ToUInt16(this.GB_WIDTH);
                GPSBasicCoord.lenght                   = Convert.ToUInt16(this.GB_LENGTH);
                // The native call follows. If it returns false, an exception is thrown before any
                // corner property or database row is touched.
                GPSBasicCoord.Angle                    = Convert.ToUInt16(this.GB_ANGLE);
                
                //Chama funçao coordenadas GPS 
                if (!GpsCoordinates(GPSBasicCoord, out GPSCoordToDLL))
                    throw new Exception("Erro ao calcular coordenadas GPS");

                //Atribui valores de saída estrutura
                this.GB_TOPLEFTLATITUDE       = Convert.ToDecimal(GPSCoordToDLL.Top_Left_Latitude);
                // Fields are matched by name even though the output struct orders them top-left,
                // bottom-left, top-right, bottom-right. Convert.ToDecimal(double) keeps at most
                // fifteen significant digits and throws on NaN or infinity.
                this.GB_TOPLEFTLONGITUDE      = Convert.ToDecimal(GPSCoordToDLL.Top_Left_Longitude); 
                this.GB_TOPRIGHTLATITUDE      = Convert.ToDecimal(GPSCoordToDLL.Top_Right_Latitude);    
                this.GB_TOPRIGHTLONGITUDE     = Convert.ToDecimal(GPSCoordToDLL.Top_Right_Longitude);    
                this.GB_BOTTOMLEFTLATITUDE    = Convert.ToDecimal(GPSCoordToDLL.Bottom_Left_Latitude);    
                this.GB_BOTTOMLEFTLONGITUDE   = Convert.ToDecimal(GPSCoordToDLL.Bottom_Left_Longitude); 
                this.GB_BOTTOMRIGHTLATITUDE   = Convert.ToDecimal(GPSCoordToDLL.Bottom_Right_Latitude); 
                this.GB_BOTTOMRIGHTLONGITUDE  = Convert.ToDecimal(GPSCoordToDLL.Bottom_Right_Longitude);

                #endregion

                // Creates a database object just to read its type. Only MySQL triggers the
                // reformat below.
                if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.MySQL)
                {
                    // Formatting with a seconds-only pattern and parsing back drops milliseconds.
                    // For example, 10:15:30.750 becomes 10:15:30.
                    this.GB_REGDATE = DateTime.Parse(this.GB_REGDATE.ToString("yyyy-MM-dd HH:mm:ss"));
                }


                // The inserted key is NextValue's result plus one. If NextValue returns 41, the
                // row is written with GB_ID 42, and the object keeps that value.
                this.GB_ID = DataBase.Max.NextValue("GPSBARRIERS", "GB_ID");

                this.GB_ID += 1;

                // Writes all nineteen columns: the eleven row values followed by the eight
                // computed corners.
                InsertCommand mCommand = new InsertCommand("GPSBARRIERS");

                mCommand.Fields.Add("GB_ID",this.GB_ID, ItemType.Number);
                mCommand.Fields.Add("GB_LONGDESC",this.GB_LONGDESC, ItemType.String);
                mCommand.Fields.Add("GB_SHORTDESC",this.GB_SHORTDESC, ItemType.String);
                mCommand.Fields.Add("GB_LATITUDE",this.GB_LATITUDE, ItemType.Number);
                mCommand.Fields.Add("GB_LONGITUDE",this.GB_LONGITUDE, ItemType.Number);
                mCommand.Fields.Add("GB_WIDTH",this.GB_WIDTH, ItemType.Number);
                mCommand.Fields.Add("GB_LENGTH",this.GB_LENGTH, ItemType.Number);
                mCommand.Fields.Add("GB_ANGLE",this.GB_ANGLE, ItemType.Number);
                mCommand.Fields.Add("GB_STATUS",this.GB_STATUS, ItemType.String);
                mCommand.Fields.Add("GB_REGDATE",this.GB_REGDATE, ItemType.Date);
                mCommand.Fields.Add("GB_REGUSER",this.GB_REGUSER, ItemType.String);

                mCommand.Fields.Add("GB_TOPLEFTLATITUDE", this.GB_TOPLEFTLATITUDE, ItemType.Number);
                mCommand.Fields.Add("GB_TOPLEFTLONGITUDE", this.GB_TOPLEFTLONGITUDE, ItemType.Number);
                mCommand.Fields.Add("GB_BOTTOMLEFTLATITUDE", this.GB_BOTTOMLEFTLATITUDE, ItemType.Number);
                mCommand.Fields.Add("GB_BOTTOMLEFTLONGITUDE", this.GB_BOTTOMLEFTLONGITUDE, ItemType.Number);
                mCommand.Fields.Add("GB_TOPRIGHTLATITUDE", this.GB_TOPRIGHTLATITUDE, ItemType.Number);
                mCommand.Fields.Add("GB_TOPRIGHTLONGITUDE", this.GB_TOPRIGHTLONGITUDE, ItemType.Number);
                mCommand.Fields.Add("GB_BOTTOMRIGHTLATITUDE", this.GB_BOTTOMRIGHTLATITUDE, ItemType.Number);
                mCommand.Fields.Add("GB_BOTTOMRIGHTLONGITUDE", this.GB_BOTTOMRIGHTLONGITUDE, ItemType.Number);

                // Executes against a newly created database object, separate from the one used for
                // the type check above.
                mCommand.Execute(DataBase.Instance.CreateDatabase());

            } catch (Exception e)
            {
                // The inner exception carries the actual cause, whether from the native routine, a
                // conversion or the database.
                throw new Exception("Erro ao inserir",e);
            }

        }

        /// <summary>
        /// Recomputes the corners before writing, so any change to center, width, length or angle
        /// also moves the stored corners. It needs GB_ID to identify the row.
        /// </summary>
        public void Update()
        {

            try { 
                #region CALCULO COORDENADAS CANTOS ZONA GPS
                //Chama DLL de coordenadas GPS
                //Variaveis estrutura entrada
                TGPSBasicCoordinates GPSBasicCoord = new TGPSBasicCoordinates();
                //Variaveis estrutura saída
                TGPSCoordinates GPSCoordToDLL = new TGPSCoordinates();

                //Atribui conteudos de entrada para estrutura
                GPSBasicCoord.Latitude = Convert.ToDouble(this.GB_LATITUDE);
                // Same narrowing as in Add. The stored decimal values themselves are not rounded.
                GPSBasicCoord.Longitude = Convert.ToDouble(this.GB_LONGITUDE);
                // Same ushort rounding and range rule as in Add, so a width outside 0 to 65535
                // aborts the update.
                GPSBasicCoord.Width = Convert.ToUInt16(this.GB_WIDTH);
                GPSBasicCoord.lenght = Convert.ToUInt16(this.GB_LENGTH);
                GPSBasicCoord.Angle = Convert.ToUInt16(this.GB_ANGLE);

                //Chama funçao coordenadas GPS 
                if (!GpsCoordinates(GPSBasicCoord, out GPSCoordToDLL))
                    throw new Exception("Erro ao calcular coordenadas GPS");

                //Atribui valores de saída estrutura
                this.GB_TOPLEFTLATITUDE = Convert.ToDecimal(GPSCoordToDLL.Top_Left_Latitude);
                // As in Add, the corner values are taken by field name, regardless of their order
                // in the output struct.
                this.GB_TOPLEFTLONGITUDE = Convert.ToDecimal(GPSCoordToDLL.Top_Left_Longitude);
                this.GB_TOPRIGHTLATITUDE = Convert.ToDecimal(GPSCoordToDLL.Top_Right_Latitude);
                this.GB_TOPRIGHTLONGITUDE = Convert.ToDecimal(GPSCoordToDLL.Top_Right_Longitude);
                this.GB_BOTTOMLEFTLATITUDE = Convert.ToDecimal(GPSCoordToDLL.Bottom_Left_Latitude);
                this.GB_BOTTOMLEFTLONGITUDE = Convert.ToDecimal(GPSCoordToDLL.Bottom_Left_Longitude);
                this.GB_BOTTOMRIGHTLATITUDE = Convert.ToDecimal(GPSCoordToDLL.Bottom_Right_Latitude);
                this.GB_BOTTOMRIGHTLONGITUDE = Convert.ToDecimal(GPSCoordToDLL.Bottom_Right_Longitude);

                #endregion

                // Same MySQL-only trimming of REGDATE to whole seconds as in Add.
                if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.MySQL)
                {
                    this.GB_REGDATE = DateTime.Parse(this.GB_REGDATE.ToString("yyyy-MM-dd HH:mm:ss"));
                }

                // Sets eighteen columns, everything except GB_ID, which is used only in the
                // condition.
                UpdateCommand mCommand = new UpdateCommand("GPSBARRIERS");

                mCommand.Fields.Add("GB_LONGDESC",this.GB_LONGDESC, ItemType.String);
                mCommand.Fields.Add("GB_SHORTDESC",this.GB_SHORTDESC, ItemType.String);
                mCommand.Fields.Add("GB_LATITUDE",this.GB_LATITUDE, ItemType.Number);
                mCommand.Fields.Add("GB_LONGITUDE",this.GB_LONGITUDE, ItemType.Number);
                mCommand.Fields.Add("GB_WIDTH",this.GB_WIDTH, ItemType.Number);
                mCommand.Fields.Add("GB_LENGTH",this.GB_LENGTH, ItemType.Number);
                mCommand.Fields.Add("GB_ANGLE",this.GB_ANGLE, ItemType.Number);
                mCommand.Fields.Add("GB_STATUS",this.GB_STATUS, ItemType.String);
                mCommand.Fields.Add("GB_REGDATE",this.GB_REGDATE, ItemType.Date);
                mCommand.Fields.Add("GB_REGUSER",this.GB_REGUSER, ItemType.String);

                mCommand.Fields.Add("GB_TOPLEFTLATITUDE", this.GB_TOPLEFTLATITUDE, ItemType.Number);
                mCommand.Fields.Add("GB_TOPLEFTLONGITUDE", this.GB_TOPLEFTLONGITUDE, ItemType.Number);
                mCommand.Fields.Add("GB_BOTTOMLEFTLATITUDE", this.GB_BOTTOMLEFTLATITUDE, ItemType.Number);
                mCommand.Fields.Add("GB_BOTTOMLEFTLONGITUDE", this.GB_BOTTOMLEFTLONGITUDE, ItemType.Number);
                mCommand.Fields.Add("GB_TOPRIGHTLATITUDE", this.GB_TOPRIGHTLATITUDE, ItemType.Number);
                mCommand.Fields.Add("GB_TOPRIGHTLONGITUDE", this.GB_TOPRIGHTLONGITUDE, ItemType.Number);
                mCommand.Fields.Add("GB_BOTTOMRIGHTLATITUDE", this.GB_BOTTOMRIGHTLATITUDE, ItemType.Number);
                mCommand.Fields.Add("GB_BOTTOMRIGHTLONGITUDE", this.GB_BOTTOMRIGHTLONGITUDE, ItemType.Number);


                // The row is selected through the GB_ID placeholder in this condition text, whose
                // value is supplied by the Conditions entry that follows.
                mCommand.Condition = "WHERE GB_ID = <<GB_ID";

                mCommand.Conditions.Add("GB_ID ", this.GB_ID);


                // Executes on a newly created database object. The row count is not checked here.
                mCommand.Execute(DataBase.Instance.CreateDatabase());

            } catch (Exception e)
            {
                // Wraps any failure with the update message, keeping the cause as the inner
                // exception.
                throw new Exception("Erro ao atualizar",e);
            }
        }
        #endregion

        #region Consts

        /// <summary>
        /// A select template whose {0} slot takes a condition clause supplied by the caller. It
        /// returns nine columns, omitting REGDATE, REGUSER and all corners, sorted by long
        /// description.
        /// </summary>
        public const string CONST_GPSInfo = @"SELECT GB_ID, GB_LONGDESC, GB_SHORTDESC,
                                                GB_LATITUDE, GB_LONGITUDE, GB_WIDTH, 
                                                GB_LENGTH, GB_ANGLE, GB_STATUS
                                            FROM GPSBARRIERS
                                            {0}
                                            ORDER BY GB_LONGDESC";
                                                           
        #endregion       

        #region Constructor Queries
        
        /// <summary>
        /// Selects the eleven row columns in the same order as Build's parameters, with the key
        /// bound through the GB_ID parameter. Corner columns are not included.
        /// </summary>
        private const string gConstructorQuery = @"SELECT  gb_id ,  gb_longdesc ,  gb_shortdesc ,  gb_latitude ,  gb_longitude ,  gb_width ,  gb_length ,  gb_angle ,  gb_status ,  gb_regdate ,  gb_reguser  FROM GPSBARRIERS WHERE GB_ID = >>GB_ID";

        #endregion

        #region GpsCoordinates DLL


        /// <summary>
        /// The native routine receives the input struct by value and writes the eight corner values
        /// into the out struct. Add and Update stop when its bool result is false.
        /// </summary>
        [DllImport(@"CYREVIAGpsChangeZone.dll", EntryPoint = "GpsCoordinates", CallingConvention = CallingConvention.StdCall, SetLastError = false)]
        public static extern bool GpsCoordinates(TGPSBasicCoordinates pBasicCoordinates, out TGPSCoordinates pCoordinate);


        /// <summary>
        /// Input struct for the native call. Sequential layout with Pack=1 gives two doubles
        /// followed by three ushorts with no padding, 22 bytes in all, and the native side must
        /// read that same layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        public struct TGPSBasicCoordinates
        {
            /// <summary>
            /// Field order is part of the binary contract, so reordering or retyping these fields
            /// changes what the native routine receives.
            /// </summary>
            public double Latitude;
            public double Longitude;
            public ushort Width;
            public ushort lenght;
            public ushort Angle;
        }

        /// <summary>
        /// Output struct of eight doubles, 64 bytes, filled by the native routine through the out
        /// parameter. Its order is the one that matters to the native side, not the order used when
        /// reading it back.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        public struct TGPSCoordinates
        {
            public double Top_Left_Latitude;
            public double Top_Left_Longitude;
            public double Bottom_Left_Latitude;
            public double Bottom_Left_Longitude;
            public double Top_Right_Latitude;
            public double Top_Right_Longitude;
            public double Bottom_Right_Latitude;
            public double Bottom_Right_Longitude;
        }
        #endregion

    }
}
