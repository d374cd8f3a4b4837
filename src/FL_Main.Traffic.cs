using System;
using CommonLayer;
using CommonLayer.Variables;
using System.Data;
using DataAccessLayer;
using BusinessLayer;
using CommonLayer.Classes;
using FacadeLayer;
using Eos.Camera;
namespace FacadeLayer
{
    /// <summary>
    /// کلاسی که لایه ارائه برای فراخوانی عملیات های مربوط به پارکینگ استفاده می کند
    /// </summary>
    public partial class FL_Main
    {
        /// <summary>
        /// از این تابع برای فراخوانی نمایش اطلاعات چانگ پلاک پارکینگ استفاده می شود
        /// </summary>
        /// <returns>جدول اطلاعات</returns>
        public DataTable ioinfo_changpelak(int CarPrinfoId)
        {
            return DLGeneral.ioinfo_changpelak(CarPrinfoId);
        }


        /// <summary>
        /// از این تابع برای فراخوانی محاسبه قیمت پارکینگ دلخواه‌استفاده میشود
        /// </summary>
        /// <returns>جدول نتایج محاسبه</returns>
        public DataTable Roll_Price_Cal(int RollID, int CarKind)
        {
            return DLGeneral.Roll_Price_Cal(RollID, CarKind);
        }

        /// <summary>
        /// از این تابع برای فراخوانی اضافه کردن تاریخچه رد و بدل خودرو داخل پارکینگ
        /// استفاده می شود
        /// </summary>
        /// <param name="Ioinf">آبجکت کلاس ورود و حروج خودرو به پارکینگ</param>
        /// <param name="type">نوع عملیات درج-ویرایش-حذف</param>
        /// <param name="IoCode">کد ورود و خروج که در صورت عدم موفقیت مقدار 0 را بر می گرداند</param>
        /// <returns>در صورت موفقیت مقدار ترو برگشت دارد</returns>
        /// 
        public bool Insert_Update_Delete_IoInfoIn(CommonLayer.Classes.IOInfo Ioinf, string type, ref int IoCode)
        {
            try
            {
                SqlParamStruct[] SqlPar;
                // The type check trims and ignores case, so " EditAdmin " also selects the 21-slot
                // array. A null type throws here, and the catch below turns that into false.
                if (type.ToLower().Trim() == "editadmin")
                    SqlPar = sqlPar.GetInstance(21);
                else
                    SqlPar = sqlPar.GetInstance(22);

                SqlPar[0].Name = "@Code";        // Code
                SqlPar[0].Value = Ioinf.Code;
                SqlPar[0].Type = SqlDbType.Int;

                SqlPar[1].Name = "@ComIp";        // ComIp
                SqlPar[1].Value = Ioinf.ComIp;
                SqlPar[1].Type = SqlDbType.NVarChar;

                SqlPar[2].Name = "@ClockNo";        // ClockNo
                SqlPar[2].Value = Ioinf.ClockNo;
                SqlPar[2].Type = SqlDbType.Int;

                SqlPar[3].Name = "@EnterDate";        // EnterDate
                SqlPar[3].Value = Ioinf.EnterDate;
                SqlPar[3].Type = SqlDbType.Char;

                SqlPar[4].Name = "@EnterTime";        // EnterTime
                SqlPar[4].Value = Ioinf.EnterTime;
                SqlPar[4].Type = SqlDbType.Char;

                SqlPar[5].Name = "@KartDateRollId";        // KartDateRollId
                SqlPar[5].Value = Ioinf.KartDateRollId;
                SqlPar[5].Type = SqlDbType.Int;

                SqlPar[6].Name = "@ExitDate";        // ExitDate
                SqlPar[6].Value = Ioinf.ExsitDate;
                SqlPar[6].Type = SqlDbType.Char;

                SqlPar[7].Name = "@ExitTime";        // ExitTime
                SqlPar[7].Value = Ioinf.ExitTime;
                SqlPar[7].Type = SqlDbType.Char;

                SqlPar[8].Name = "@IsExit";        // IsExit
                SqlPar[8].Value = Ioinf.IsExit;
                SqlPar[8].Type = SqlDbType.Bit;

                SqlPar[9].Name = "@Stoptime";        // Stoptime
                // Here @Stoptime is typed Int. The 20-parameter variant below sends the same field
                // as Char.
                SqlPar[9].Value = Ioinf.StopTime;
                SqlPar[9].Type = SqlDbType.Int;

                SqlPar[10].Name = "@TotalPrice";        // TotalPrice
                SqlPar[10].Value = Ioinf.TotalPrice;
                SqlPar[10].Type = SqlDbType.Int;

                SqlPar[11].Name = "@CarPrInfoId";        // CarPrInfoId
                SqlPar[11].Value = Ioinf.CarPrInfoId;
                SqlPar[11].Type = SqlDbType.Int;

                SqlPar[12].Name = "@Description";        // Description
                SqlPar[12].Value = Ioinf.Description;
                SqlPar[12].Type = SqlDbType.NVarChar;

                SqlPar[13].Name = "@CanExit";        // CanExit
                SqlPar[13].Value = Ioinf.CanExit;
                SqlPar[13].Type = SqlDbType.Bit;

                SqlPar[14].Name = "@UserIdIn";        // UserIdIn
                SqlPar[14].Value = Ioinf.UserIdIn;
                SqlPar[14].Type = SqlDbType.Int;

                SqlPar[15].Name = "@UserIdOut";        // UserIdOut
                SqlPar[15].Value = Ioinf.UserIdOut;
                SqlPar[15].Type = SqlDbType.Int;

                SqlPar[16].Name = "@RollId";        // RollId
                SqlPar[16].Value = Ioinf.RollId;
                SqlPar[16].Type = SqlDbType.Int;

                SqlPar[17].Name = "@KartId";       //KartId
                SqlPar[17].Value = Ioinf.KartId;
                SqlPar[17].Type = SqlDbType.Char;

                SqlPar[18].Name = "@DoorIn";       //DoorIn
                SqlPar[18].Value = Ioinf.DoorIn;
                SqlPar[18].Type = SqlDbType.Int;

                SqlPar[19].Name = "@Doorout";       //DoorOut
                SqlPar[19].Value = Ioinf.DoorOut;
                SqlPar[19].Type = SqlDbType.Int;

                SqlPar[20].Name = "@EnterRecognitionType";       //EnterRecognitionType
                // The recognition type is an enum and is sent as its integer value.
                SqlPar[20].Value = (int)Ioinf.EnterRecognitionType;
                SqlPar[20].Type = SqlDbType.Int;

                // This test must match the one above. Only the 22-slot array has index 21, so the
                // @CarPic slot may be filled only when type is not "editadmin". An admin edit
                // never sends a picture parameter.
                if (type.ToLower().Trim() != "editadmin")
                {

                    SqlPar[21].Name = "@CarPic";       //CarPic
                    // A missing picture is sent as DBNull.Value so the parameter carries SQL NULL
                    // instead of a null reference.
                    if (Ioinf.CarPic == null)
                        SqlPar[21].Value = DBNull.Value;
                    else
                        SqlPar[21].Value = Ioinf.CarPic;
                    SqlPar[21].Type = SqlDbType.Image;

                }

                // -- ارسال به بانک

                return DLGeneral.Insert_Edit_Delete_IoInfo(SqlPar, type, ref IoCode);
            }
            catch
            {
                // Any exception while building or sending the parameters gives false. In that case
                // IoCode is left as the caller passed it, unless the data layer has already set
                // it.
                return false;
            }

        }
        /// <summary>
        ///  از این تابع برای فراخوانی اپدیت کردن تاریخچه رد و بدل خودرو داخل پارکینگ
        /// وسیله ادمین استفاده می شود
        /// </summary>
        /// <returns>در صورت موفقیت مقدار ترو برگشت دارد</returns>
        public bool Update_IoInfoAdmin()
        {
            return true;
        }

        /// <summary>
        /// از این تابع برای فراخوانی اضافه کردن تاریخچه رد و بدل خودرو داخل پارکینگ
        /// استفاده می شود
        /// </summary>
        /// <param name="Ioinf">آبجکت کلاس ورود و حروج خودرو به پارکینگ</param>
        /// <param name="type">نوع عملیات درج-ویرایش-حذف</param>
        /// <param name="IoCode">کد ورود و خروج که در صورت عدم موفقیت مقدار 0 را بر می گرداند</param>
        /// <returns>در صورت موفقیت مقدار ترو برگشت دارد</returns>
        /// 
        public bool Insert_Update_Delete_IoInfoIn1(CommonLayer.Classes.IOInfo Ioinf, string type, ref int IoCode)
        {
            try
            {
                // This variant always builds 20 parameters. It has no "editadmin" branch and no
                // picture slot, and it passes type through unchanged.
                SqlParamStruct[] SqlPar = sqlPar.GetInstance(20);
                SqlPar[0].Name = "@Code";        // Code
                SqlPar[0].Value = Ioinf.Code;
                SqlPar[0].Type = SqlDbType.Int;

                SqlPar[1].Name = "@ComIp";        // ComIp
                SqlPar[1].Value = Ioinf.ComIp;
                SqlPar[1].Type = SqlDbType.NVarChar;

                SqlPar[2].Name = "@ClockNo";        // ClockNo
                SqlPar[2].Value = Ioinf.ClockNo;
                SqlPar[2].Type = SqlDbType.Int;

                SqlPar[3].Name = "@EnterDate";        // EnterDate
                SqlPar[3].Value = Ioinf.EnterDate;
                SqlPar[3].Type = SqlDbType.Char;

                SqlPar[4].Name = "@EnterTime";        // EnterTime
                SqlPar[4].Value = Ioinf.EnterTime;
                SqlPar[4].Type = SqlDbType.Char;

                SqlPar[5].Name = "@KartDateRollId";        // KartDateRollId
                SqlPar[5].Value = Ioinf.KartDateRollId;
                SqlPar[5].Type = SqlDbType.Int;

                SqlPar[6].Name = "@ExitDate";        // ExitDate
                SqlPar[6].Value = Ioinf.ExsitDate;
                SqlPar[6].Type = SqlDbType.Char;

                SqlPar[7].Name = "@ExitTime";        // ExitTime
                SqlPar[7].Value = Ioinf.ExitTime;
                SqlPar[7].Type = SqlDbType.Char;

                SqlPar[8].Name = "@IsExit";        // IsExit
                SqlPar[8].Value = Ioinf.IsExit;
                SqlPar[8].Type = SqlDbType.Bit;

                SqlPar[9].Name = "@Stoptime";        // Stoptime
                // @Stoptime is typed Char here, unlike Int in Insert_Update_Delete_IoInfoIn.
                SqlPar[9].Value = Ioinf.StopTime;
                SqlPar[9].Type = SqlDbType.Char;

                SqlPar[10].Name = "@TotalPrice";        // TotalPrice
                SqlPar[10].Value = Ioinf.TotalPrice;
                SqlPar[10].Type = SqlDbType.Int;

                SqlPar[11].Name = "@CarPrInfoId";        // CarPrInfoId
                SqlPar[11].Value = Ioinf.CarPrInfoId;
                SqlPar[11].Type = SqlDbType.Int;

                SqlPar[12].Name = "@Description";        // Description
                SqlPar[12].Value = Ioinf.Description;
                SqlPar[12].Type = SqlDbType.NVarChar;

                SqlPar[13].Name = "@CanExit";        // CanExit
                SqlPar[13].Value = Ioinf.CanExit;
                SqlPar[13].Type = SqlDbType.Bit;

                SqlPar[14].Name = "@UserIdIn";        // UserIdIn
                SqlPar[14].Value = Ioinf.UserIdIn;
                SqlPar[14].Type = SqlDbType.Int;

                SqlPar[15].Name = "@UserIdOut";        // UserIdOut
                SqlPar[15].Value = Ioinf.UserIdOut;
                SqlPar[15].Type = SqlDbType.Int;

                SqlPar[16].Name = "@RollId";        // RollId
                SqlPar[16].Value = Ioinf.RollId;
                SqlPar[16].Type = SqlDbType.Int;

                SqlPar[17].Name = "@KartId";       //KartId
                SqlPar[17].Value = Ioinf.KartId;
                SqlPar[17].Type = SqlDbType.Char;

                SqlPar[18].Name = "@DoorIn";       //DoorIn
                SqlPar[18].Value = Ioinf.DoorIn;
                SqlPar[18].Type = SqlDbType.Int;

                // The parameter name is "@DoorOut" here but "@Doorout" in the 22-parameter method.
                // Keep each spelling as it stands when editing either one.
                SqlPar[19].Name = "@DoorOut";       //DoorOut
                SqlPar[19].Value = Ioinf.DoorOut;
                SqlPar[19].Type = SqlDbType.Int;

                // -- ارسال به بانک

                return DLGeneral.Insert_Edit_Delete_IoInfo1(SqlPar, type, ref IoCode);
            }
            catch
            {
                // Any exception gives false, as in the other insert method.
                return false;
            }

        }
        /// <summary>
        /// از این تابع برای فراخوانی چک کردن تعرفه خودرو
        /// استفاده می شود
        /// </summary>
        /// <param name="RollId">کد قانون وارد شده</param>
        /// <param name="CarkindId">کد نوع خودرو وارد شده</param>
        /// <returns>جدول تعرفه های یافت شده</returns>
        public DataTable CheckValidPrice_Carkind(int RollId, int CarkindId)
        {
            return DLGeneral.Check_Price_CarKind(RollId, CarkindId);
        }
        /// <summary>
        /// از این تابع برای فراخوانی چک کردن تعرفه خودرو و حالت ویرایش
        /// استفاده می شود
        /// </summary>
        /// <param name="RollId">کد قانون وارد شده</param>
        /// <param name="CarkindId">کد نوع خودرو وارد شده</param>
        ///  <param name="Code">کد تعرفه </param>
        /// <returns>جدول تعرفه های یافت شده</returns>
        public DataTable CheckValidPrice_Carkind_Edit(int RollId, int CarkindId, int Code)
        {
            return DLGeneral.Check_Price_CarKind_Edit(RollId, CarkindId, Code);
        }
        /// <summary>
        /// از این تابع برای فراخوانی چک کردن مدت زمان خودرو
        /// استفاده می شود
        /// </summary>
        /// <param name="RollId">کد قانون وارد شده</param>
        /// <param name="CarkindId">کد نوع خودرو وارد شده</param>
        /// <returns>جدول مدت زمان های یافت شده</returns>
        public DataTable CheckValidDiuratin_carkind(int RollId, int CarkindId)
        {
            return DLGeneral.Check_Diuration_KarKind(RollId, CarkindId);
        }
        /// <summary>
        /// از این تابع برای فراخوانی چک کردن مدت زمان خودرو
        /// استفاده می شود(همراه با حالت ویرایش)
        /// </summary>
        /// <param name="RollId">کد قانون وارد شده</param>
        /// <param name="CarkindId">کد نوع خودرو وارد شده</param>
        /// <param name="DuCode">کد مدت زمان</param>
        /// <returns>جدول مدت زمان های یافت شده</returns>
        public DataTable CheckValidDiuratin_carkindEdit(int RollId, int CarkindId, int DuCode)
        {
            return DLGeneral.Check_Diuration_KarKindEdit(RollId, CarkindId, DuCode);
        }

        #region آیا کارت موجود عضو مشتری ها هست
        /// <summary>
        /// از این تابع برای فراخوانی چک کردن کارد تعریف شده
        /// استفاده می شود
        /// </summary>
        /// <param name="KartNo">کارد وارد شده</param>
        /// <returns>در صورت موفقیت مقدار ترو برگشت دارد</returns>
        public bool CheckIndexKart(String KartNo)
        {
            // The default card id never counts as a customer card, so it returns false without
            // querying.
            if (KartNo == CL_Variable.DefaultCardId)
                return false;
            bool ret = false;
            DataTable dt;
            dt = DLGeneral.Check_Index_Kart(KartNo);
            // The result is true only when the lookup returns null, and false whenever any table
            // comes back, even an empty one.
            if (dt != null)
            {
                ret = false;
            }
            else
            {
                ret = true;
            }
            return ret;
        }
        #endregion
        /// <summary>
        /// این تابع برای فراخوانی چک کردن کارد تعریف شده
        /// استفاده می شود
        /// </summary>
        /// <param name="KartNo">کارد وارد شده</param>
        /// <returns>در صورت موفقیت مقدار ترو برگشت دارد</returns>
        public bool Check_Vali_KartTime_now(String KartNo, string time, string date)
        {
            // The default card id is always treated as valid for the current time, without any
            // query.
            if (KartNo == CL_Variable.DefaultCardId)
                return true;
            bool b = false;
            try
            {
                SqlParamStruct[] _SqlPar = sqlPar.GetInstance(3);
                _SqlPar[0].Name = "@Code";
                _SqlPar[0].Value = KartNo;
                _SqlPar[0].Type = SqlDbType.Char;

                _SqlPar[1].Name = "@time";
                _SqlPar[1].Value = time;
                _SqlPar[1].Type = SqlDbType.Char;

                _SqlPar[2].Name = "@date";
                _SqlPar[2].Value = date;
                _SqlPar[2].Type = SqlDbType.Char;

                b = DLGeneral.check_kartTime_Valid_now(_SqlPar);
            }
            catch
            {
                // An exception while building or running the check is reported as invalid.
                b = false;
            }
            return b;
        }
        /// <summary>
        /// از این تابع برای فراخوانی چک کردن تاریخ اعتبار کارد تعریف شده
        /// استفاده می شود
        /// </summary>
        /// <param name="KartNo">کارد وارد شده</param>
        /// <returns>در صورت موفقیت مقدار ترو برگشت دارد</returns>
        public bool Check_Vali_Kartdate(string KartNo, string Begindate, string Enddate)
        {
            bool b = false;
            try
            {
                SqlParamStruct[] _SqlPar = sqlPar.GetInstance(3);
                _SqlPar[0].Name = "@Code";
                _SqlPar[0].Value = KartNo;
                _SqlPar[0].Type = SqlDbType.Char;


                _SqlPar[1].Name = "@Begindate";
                _SqlPar[1].Value = Begindate;
                _SqlPar[1].Type = SqlDbType.Char;


                _SqlPar[2].Name = "@Enddate";
                _SqlPar[2].Value = Enddate;
                _SqlPar[2].Type = SqlDbType.Char;
                b = DLGeneral.Check_Vali_Kartdate(_SqlPar);
            }
            catch
            {
                // An exception is reported as invalid.
                b = false;
            }
            return b;
        }
        /// <summary>
        /// از این تابع برای اصلاح کردن زمان ورودی استفاده می شود
        /// </summary>
        /// <param name="inva_time">زمان وارد شده</param>
        /// <returns>زمان اصلاح شده</returns>
        public string TrueTime(string inva_time)
        {
            string[] time;
            // The value is split on ':' and each of the first two parts is left-padded to two
            // digits, so "9:5" becomes "09:05". Input with no colon throws
            // IndexOutOfRangeException, and anything after a second colon is dropped: "9:5:30"
            // becomes "09:05".
            time = inva_time.Split(':');
            if (time[0].Length < 2) time[0] = "0" + time[0];
            if (time[1].Length < 2) time[1] = "0" + time[1];
            return time[0] + ":" + time[1];
        }
        #region check_nameCust_key
        public bool check_nameCust_key(string name, string family, int custCode)
        {
            SqlParamStruct[] SqlPar = sqlPar.GetInstance(3);

            SqlPar[0].Name = "@Name";
            SqlPar[0].Value = name;
            SqlPar[0].Type = SqlDbType.NVarChar;


            SqlPar[1].Name = "@Family";
            SqlPar[1].Value = family;
            SqlPar[1].Type = SqlDbType.NVarChar;

            SqlPar[2].Name = "@Code";
            SqlPar[2].Value = custCode;
            SqlPar[2].Type = SqlDbType.Int;

            DataTable dt;
            dt = DLGeneral.Check_NameCust_key(SqlPar);
            // The result is true only when the lookup returns null. A returned table, even an
            // empty one, gives false.
            if (dt == null)
                return true;
            else return false;
        }
        #endregion
        #region Check_Kart_OutByPlate
        public bool Check_Kart_OutByPlate(string KartNo, int isExit)
        {
            bool ret = false;
            DataTable dt = DLGeneral.Check_Kart_OutByPlate(KartNo, isExit);
            // The result is true only when the lookup returns null.
            if (dt == null)
                ret = true;
            else ret = false;
            return ret;
        }
        #endregion

        public bool Check_MemberPlate(string KartNo)
        {
            DataTable dt = DLGeneral.Check_MemberPlate(KartNo);
            // Unlike its neighbours, this treats both null and a table with no rows as true.
            if (dt == null || dt.Rows.Count < 1) return true;
            return false;
            
        }
        #region Check_Kart_Out
        public bool Check_Kart_Out(string KartNo, int isExit)
        {
            bool ret = false;
            DataTable dt = DLGeneral.Check_Kart_Out(KartNo, isExit);
            // The result is true only when the lookup returns null.
            if (dt == null)
                ret = true;
            else ret = false;
            return ret;
        }
        #endregion
        #region check_carprInfo_PelakLey
        public bool check_carprInfo_PelakLey(string PelakNo, int CityId, string PelakSerial, int Code)
        {
            SqlParamStruct[] SqlPar = sqlPar.GetInstance(4);
            SqlPar[0].Name = "@PelakNo";
            SqlPar[0].Value = PelakNo;
            SqlPar[0].Type = SqlDbType.NVarChar;

            SqlPar[1].Name = "@CityId";
            SqlPar[1].Value = CityId;
            SqlPar[1].Type = SqlDbType.Int;

            SqlPar[2].Name = "@PelakSerial";
            SqlPar[2].Value = PelakSerial;
            SqlPar[2].Type = SqlDbType.NVarChar;

            SqlPar[3].Name = "@Code";
            SqlPar[3].Value = Code;
            SqlPar[3].Type = SqlDbType.Int;


            bool ret = false;
            DataTable dt;
            // Both a null result and a table with no rows give true. Only a table with at least
            // one row gives false.
            dt = DLGeneral.sp_ExecuteSqlScalar("sp_Check_carprinfo_pelakKey", SqlPar);
            if (dt != null)
            {
                if (dt.Rows.Count == 0) ret = true;
            }
            else ret = true;
            return ret;
        }
        #endregion
        #region check_IOInthisTime
        public int check_IOInthisTime(string dateIn, string dateout, string TimeIn, string timeOut, string kartId, int Codeio)
        {
            SqlParamStruct[] SqlPar = sqlPar.GetInstance(6);
            SqlPar[0].Name = "@DateIn";
            SqlPar[0].Value = dateIn;
            SqlPar[0].Type = SqlDbType.Char;


            SqlPar[1].Name = "@DateOut";
            SqlPar[1].Value = dateout;
            SqlPar[1].Type = SqlDbType.Char;


            SqlPar[2].Name = "@TimeIn";
            SqlPar[2].Value = TimeIn;
            SqlPar[2].Type = SqlDbType.Char;



            SqlPar[3].Name = "@timeOut";
            SqlPar[3].Value = timeOut;
            SqlPar[3].Type = SqlDbType.Char;



            SqlPar[4].Name = "@KartId";
            SqlPar[4].Value = kartId;
            SqlPar[4].Type = SqlDbType.Char;

            SqlPar[5].Name = "@CodeIo";
            SqlPar[5].Value = Codeio;
            SqlPar[5].Type = SqlDbType.Int;


            return DLGeneral.check_IOInthisTime(SqlPar);



        }
        #endregion
        #region Check_roll_hasprice
        /// <summary>
        /// از این تابع برای فراخوانی چک کردن قانون باداشتن  تعرفه
        /// </summary>
        /// <param name="rollId"> کد قانون</param>
        ///<returns>در صورت نبود نتیجه مقدار ترو بر می گرداند</returns>
        public bool Check_roll_hasprice(int rollId)
        {
            try
            {
                SqlParamStruct[] SqlPar = sqlPar.GetInstance(1);

                SqlPar[0].Name = "@RollId";
                SqlPar[0].Value = rollId;
                SqlPar[0].Type = SqlDbType.Int;

                DataTable dt = DLGeneral.Check_roll_hasprice(SqlPar);
                // A null result gives true and any table gives false. An exception also gives
                // false.
                if (dt == null) return true; return false;


            }
            catch
            {
                return false;
            }



        }
        #endregion
        #region return_carkind_Roll
        /// <summary>
        /// از این تابع برای بازیافت اطلاعات نوع خودرو برای قوانین مشتری
        /// </summary>
        /// <param name="CustId">کد مشتری</param>
        public DataTable return_carkind_Roll(int CustId)
        {
            SqlParamStruct[] _SqlPar = sqlPar.GetInstance(1);
            _SqlPar[0].Name = "@Code";
            _SqlPar[0].Type = SqlDbType.Int;
            _SqlPar[0].Value = CustId;
            return DLGeneral.sp_ExecuteSqlScalar("sp_CarKindDisplay_ForCustRoll", _SqlPar);
        }
        #endregion
        #region return_carkind_4Roll
        /// <summary>
        /// از این تابع برای بازیافت اطلاعات نوع خودرو برای قوانین
        /// </summary>
        /// <param name="RollId">کد قانون</param>
        public DataTable return_carkind_4Roll(int RollId)
        {
            SqlParamStruct[] _SqlPar = sqlPar.GetInstance(1);
            _SqlPar[0].Name = "@RollId";
            _SqlPar[0].Type = SqlDbType.Int;
            _SqlPar[0].Value = RollId;
            return DLGeneral.sp_ExecuteSqlScalar("sp_CarKindDisplay_ForRoll", _SqlPar);
        }
        #endregion
        #region update_carkind_customer

        /// <summary>
        /// از این تابث برای اپدیت خودرو ثبت شده مربوط به مشری استفاده می شود
        /// </summary>
        /// <param name="custCode"> کدمشتری</param>
        /// <param name="Carkindid">کد نوع خودرو</param>
        public void update_carkind_customer(int custCode, int Carkindid)
        {
            SqlParamStruct[] _SqlPar = sqlPar.GetInstance(2);
            _SqlPar[0].Name = "@CustId";
            _SqlPar[0].Type = SqlDbType.Int;
            _SqlPar[0].Value = custCode;

            _SqlPar[1].Name = "@CarKindId";
            _SqlPar[1].Type = SqlDbType.Int;
            _SqlPar[1].Value = Carkindid;
            // The call is made only for its effect in the database.
            DLGeneral.sp_ExecuteSqlScalar("sp_update_Carprinfo_carkind", _SqlPar);
        }


        #endregion
        #region Insert_Update_Delete_StolenCar
        /// <summary>
        /// از این تابع برای فراخوانی اضافه کردن خودرو سرقتی به پارکینگ
        /// استفاده می شود
        /// </summary>
        /// <param name="stcar">آبجکت کلاس خودرو سرقتی</param>
        /// <param name="type">نوع عملیات درج-ویرایش-حذف</param>
        /// <returns>در صورت موفقیت مقدار ترو برگشت دارد</returns>
        public bool Insert_Update_Delete_StolenCar(CommonLayer.Classes.Roll.StolenCarInfo stcar, string type)
        {
            try
            {
                SqlParamStruct[] SqlPar = sqlPar.GetInstance(9);
                SqlPar[0].Name = "@PelakNo";
                SqlPar[0].Type = SqlDbType.NVarChar;
                SqlPar[0].Value = stcar.PelakNo;

                SqlPar[1].Name = "@Serial";
                SqlPar[1].Type = SqlDbType.NVarChar;
                SqlPar[1].Value = stcar.Serial;

                SqlPar[2].Name = "@CityId";
                SqlPar[2].Type = SqlDbType.Int;
                SqlPar[2].Value = stcar.CityId;

                SqlPar[3].Name = "@ColorId";
                SqlPar[3].Type = SqlDbType.Int;
                SqlPar[3].Value = stcar.ColorId;

                SqlPar[4].Name = "@CarNameId";
                SqlPar[4].Type = SqlDbType.Int;
                SqlPar[4].Value = stcar.CarNameId;

                SqlPar[5].Name = "@CarKindId";
                SqlPar[5].Type = SqlDbType.Int;
                SqlPar[5].Value = stcar.CarKindId;

                SqlPar[6].Name = "@NezamYegan";
                SqlPar[6].Type = SqlDbType.NVarChar;
                SqlPar[6].Value = stcar.NezamYegan;

                SqlPar[7].Name = "@Description";
                SqlPar[7].Type = SqlDbType.NVarChar;
                SqlPar[7].Value = stcar.Description;

                SqlPar[8].Name = "@Code";
                SqlPar[8].Type = SqlDbType.Int;
                SqlPar[8].Value = stcar.Code;

                // The type string goes through to the data layer unchanged. Any exception while
                // building the parameters gives false.
                return DLGeneral.Insert_Edit_Delete_StolenCar(SqlPar, type);
            }
            catch
            {
                return false;
            }

        }
        /// <summary>
        /// از این تابع برای فراخوانی چک کردن خودرو سرقتی در پارکینگ استفاده می شود
        /// </summary>
        /// <param name="carp">آبجکت کلاس اطلاعات خودرو</param>
        /// <returns>در صورت سرقتی نبودن خودرو مقدار ترو برگشت دارد</returns>
        public bool Check_Stolencar(CommonLayer.Classes.Car.CarPrInfo carp)
        {
            // The result starts as true. A null result, an empty table, or an exception all leave
            // it true, and only a table with rows gives false.
            bool ret = true;
            try
            {
                DataTable dt = DLGeneral.Check_StolenCar(carp);
                if (dt == null)
                    ret = true;
                else
                {
                    if (dt.Rows.Count == 0) ret = true;
                    else ret = false;
                }
            }
            catch
            {
                ret = true;
            }
            return ret;
        }
        #endregion
        /// <summary>
        /// از این تابع برای فراخوانی چک کردن داشتن مدت زمان برای قانون و نوع خودرو
        /// </summary>
        /// <param name="rollid"> کد قانون</param>
        ///<returns>در صورت وجود مدت زمان مقدار ترو بر می گرداند</returns>
        public bool check_roll4kind_Diuration(int rollid, int kindid)
        {
            bool ret = false;
            DataTable dt = DLGeneral.Check_Roll4kind_Diu(rollid, kindid);
            // This check uses the opposite convention to the Check_* methods above. It is true
            // only when at least one row is returned, and both null and empty give false.
            if (dt == null) ret = false;
            else
            {
                if (dt.Rows.Count == 0) ret = false;
                else ret = true;
            }
            return ret;
        }
        /// <summary>
        /// از این تابع برای فراخوانی چک کردن قوانین دارای قیمت
        /// </summary>
        /// <param name="rollid"> کد قانون</param>
        ///<returns>در صورت وجود تعرفه مقدار ترو بر می گرداند</returns>
        public bool check_roll4kind_price(int rollid, int kindid)
        {
            bool ret = false;
            DataTable dt = DLGeneral.Check_Roll4kind_pric(rollid, kindid);
            // The convention is the same as check_roll4kind_Diuration: true only when rows exist.
            if (dt == null) ret = false;
            else
            {
                if (dt.Rows.Count == 0) ret = false;
                else ret = true;
            }
            return ret;
        }
        #region Update_Kart_Out_setToOut
        /// <summary>
        /// کد ورود خودرویی که با کارد وارد شده هنوز خارج نشده را باز می گرداند
        /// </summary>
        /// <param name="KartNo">کارد وارد شده</param>
        /// <returns>در صورت نبود مقدار 0</returns>
        public int Update_Kart_Out_setToOut(String KartNo, int isExit)
        {
            int ret = 0;
            // This reads "Code" from the first row only, and no exception is caught here. An
            // empty non-null table throws when row 0 is read.
            DataTable dt = DLGeneral.Check_Kart_Out(KartNo, isExit);
            if (dt == null)
                ret = 0;
            else ret = Convert.ToInt32(dt.Rows[0]["Code"].ToString());
            return ret;
        }
        #endregion
        /// <summary>
        ///  از این تابع برای فراخوانی حداکثر زمان پارک برای قانون استفاده می شود
        /// </summary>
        /// <param name="RollId">کد قانون</param>
        public int roll_TopMin(int RollId)
        {
            return DLGeneral.Roll_Topmin(RollId);
        }
        /// <summary>
        ///  از این تابع برای فراخوانی حداقل زمان پارک برای قانون استفاده می شود
        /// </summary>
        /// <param name="RollId">کد قانون</param>
        public int roll_LessMin(int RollId)
        {
            return DLGeneral.Roll_Lessmin(RollId);
        }
        /// <summary>
        ///  از این تابع برای فراخوانی مهلت پارک برای قانون استفاده می شود
        /// </summary>
        /// <param name="RollId">کد قانون</param>
        public int Roll_Raiegan(int RollId)
        {
            return DLGeneral.Roll_Raiegan(RollId);
        }
        #region Roll_hourMax_input
        /// <summary>
        /// از این تابع برای فراخوانی  حداکثر ساعت کارد در حین ورود استفاده می شود
        /// </summary>
        /// <param name="RollId">کد قانون مورد نظر</param>
        /// <param name="CarKindId">کد نوع خودرو مورد نظر</param>
        public DataTable Roll_HourMax_input(int RollId, int CarKindId)
        {
            return DLGeneral.Roll_HourMax_input(RollId, CarKindId);
        }
        #endregion
        #region Update_exitCar
        /// <summary>
        /// از این تابع برای فراخوانی اپدیت کردن اطلاعات خروج خودرو از پارکینگ استفاده می شود
        /// </summary>
        /// <param name="Code">کد ورودی</param>
        public bool Update_SetToOut(int Code)
        {
            try
            {

                SqlParamStruct[] SqlPar = sqlPar.GetInstance(1);
                SqlPar[0].Name = "@Code";
                SqlPar[0].Value = Code;
                SqlPar[0].Type = SqlDbType.Int;

                return DLGeneral.UPdate_exitCar(SqlPar);
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region Check_Io_Clock
        /// <summary>
        /// از این تابع برای فراخوانی چک کردن کلاک ورود و خروج استفاده می شود
        /// </summary>
        /// <param name="ClockNo">کلاک نامبر</param>
        /// <returns>در صورت وجود نداشتن مقدار 0</returns>
        public int Check_Io_Clock(int ClockNo)
        {
            int ret = 0;
            // The first column of the first row is converted with Convert.ToInt32.
            DataTable dt = DLGeneral.Check_IO_Clock(ClockNo);
            if (dt == null)
                ret = 0;
            else ret = Convert.ToInt32(dt.Rows[0][0].ToString());
            return ret;
        }
        #endregion
        #region ReturnCountCarIn

        public string ReturnCountCarIn()
        {
            try
            {
                object obj = DLGeneral.ExecuteSqlScalar("sp_ReturnCountCarIn");
                // Both null and DBNull from the scalar call are reported as "0". Any exception is
                // reported as "0" too.
                if ((obj != DBNull.Value) && (obj != null))
                    return obj.ToString();
                else
                    return "0";
            }
            catch
            {
                return "0";
            }
        }
        #endregion
        #region ReturnCountCarInNotReserved

        public string ReturnCountCarInNotReserved()
        {
            try
            {
                object obj = DLGeneral.ExecuteSqlScalar("sp_ReturnCountCarInNotReserved");
                // Null, DBNull and exceptions are all reported as "0".
                if ((obj != DBNull.Value) && (obj != null))
                    return obj.ToString();
                else
                    return "0";
            }
            catch
            {
                return "0";
            }
        }
        #endregion
        #region File_CarPrinf
        /// <summary>
        /// از این تابع برای فراخوانی کد اطلاعات خودرو مربوط به کارد استفاده می شود
        /// </summary>
        /// <returns>در صورت وجود نداشتن مقدار 0</returns>
        public int File_CarPrinf(string KartID)
        {
            int ret = 0;
            // The first cell of the first row is read and converted with Convert.ToInt32. A null
            // table gives 0, but an empty table throws.
            DataTable dt = DLGeneral.File_CarPrinf(KartID);
            if (dt == null)
                ret = 0;
            else ret = Convert.ToInt32(dt.Rows[0][0].ToString());
            return ret;
        }
        #endregion
        /// <summary>
        /// بررسی وارد کردن پلاک خودرو
        /// </summary>
        /// <returns>ترو در صورت وارد کردن پلاک خودرو</returns>
        public bool Need_Pelak()
        {
            return DLGeneral.Need_Pelak();
        }
        #region Check_isCust_kart
        /// <summary>
        /// از این تابع برای فراخوانی چک کردن کد کارد خودرو استفاده می شود
        /// </summary>
        /// <param name="kartId">کد کارد</param>
        /// <param name="SpName">نام اس پی مورد نظر</param>
        /// <returns>جدول اطلاعات مشتری</returns>
        public DataTable Check_isCustomer(string kartId, string SpName)
        {
            return DLGeneral.Check_isCustomer(kartId, SpName);
        }
        /// <summary>
        /// از این تابع برای فراخوانی چک کردن اعتبار کارد خودرو استفاده می شود
        /// </summary>
        /// <param name="kartId">کد کارد</param>
        /// <param name="date">تاریخ روز چک شود</param>
        /// <param name="SpName">نام اس پی مورد نظر</param>
        /// <returns>جدول اطلاعات اعتبار کارد</returns>
        public DataTable Check_kartdateroll_who(string kartId, string date, string SpName)
        {
            return DLGeneral.Check_kartdateroll_code(kartId, date, SpName);
        }
        #endregion
        ///<summary>
        /// جدول کلیه اطلاعات ورودی خروجی کارد خودرو را با توجه به کلیه پارمترهای ورودی را باز می گرداند
        /// </summary>
        /// <param name="cardNo">شماره کارد دریافت شده از پورت</param>
        /// <param name="date">تاریخ ورود به پارکینگ</param>
        /// <param name="time">زمان ورود به پارکینگ</param>
        /// <returns>در صورت خطا مقدار نال باز گردانده می شود</returns>
        public DataTable GetCardExitInfo(string cardNo, string date, string time)
        {
            return DLGeneral.GetCardExitInfo(cardNo, date, time);
        }

        /// <summary>
        /// کد ورودی خروجی کارد خودرو را با توجه به کلیه پارمترهای ورودی را باز می گرداند
        /// </summary>
        /// <param name="cardNo">شماره کارد دریافت شده از پورت</param>
        /// <param name="date">تاریخ ورود به پارکینگ</param>
        /// <param name="time">زمان ورود به پارکینگ</param>
        /// <returns>در صورت خطا مقدار 0 باز گردانده می شود</returns>
        public int GetIOInfoCode(string cardNo, string date, string time)
        {
            return DLGeneral.GetIOInfoCode(cardNo, date, time);
        }

        /// <summary>
        /// عکس ثبت شده خودرو را برای رکورد مورد نظر اپدیت می کند
        /// </summary>
        /// <param name="code">کد ورود خروج</param>
        /// <param name="carPic">عکس خودرو به فرمت بایت</param>
        /// <returns>در صورت موفقیت مقدار ترو باز گردانده می شود</returns>
        public bool Update_IoInfo_Pic(int code, Byte[] carPic)
        {
            return DLGeneral.Update_IoInfo_Pic(code, carPic);
        }

        /// <summary>
        /// کدخودرو ثبت شده را به فیش خودرو را اضافه می کند
        /// </summary>
        /// <param name="ioInfoCode">کد سیستم ترددورود و خروج</param>
        /// <param name="carPrInfoCode">کد خودرو ثبت شده در سیستم</param>
        /// <returns>در صورت موفقیت مقدار ترو باز گردانده می شود</returns>
        public bool UpdateCarPrInfoCode(int ioInfoCode, int carPrInfoCode)
        {
            return DLGeneral.UpdateCarPrInfoCode(ioInfoCode, carPrInfoCode);
        }

        #region Check_kartdateroll_infocust
        /// <summary>
        /// از این تابع برای فراخوانی چک کردن کد مشتری  استفاده می شود
        /// </summary>
        /// <returns>جدول اعتبار کارد مشتری</returns>
        /// 
        public DataTable Check_kartdateroll_infocust(int CustCode)
        {
            return DLGeneral.Check_kartdateroll_infocust(CustCode);
        }
        #endregion
        #region Check_CarPrinfo_who
        /// <summary>
        /// از این تابع برای فراخوانی چک کردن کدمشتری  برای حصور در اطلاعات خودرو استفاده می شود
        /// </summary>
        /// <param name="CustomerId">کد مشتری برای باز شناسی استفاده می شود</param>
        ///  <returns>جدول اطلاعات خودرو مشتری</returns>
        ///  
        public DataTable Check_CarPrinfo_who(int CustomerId)
        {
            return DLGeneral.Check_Carpriondo_Who(CustomerId);
        }
        #endregion
        /// <summary>
        /// از این تابع برای فراخوانی تمامی اطلاعات خودرو مشتری استفاده می شود
        /// </summary>
        /// <param name="CustomerId"> کد مشتری که از بانک فراخوانی باز می شود</param>
        ///<returns>نمایش اطلاعات کلیه خودرو های مشتری</returns> 
        public DataTable Display_carperinfo_4customer(int CustomerId)
        {
            return DLGeneral.Display_carperinfo_4customer(CustomerId);
        }


        #region Dispaly_AllTranslat_FormLabel
        /// <summary>
        /// برای فراخوانی متن های تکست باکس بر اساس برگه انتخاب شده  و زبان مورد نظر استفاده می شود
        /// </summary>
        /// <param name="LanCode">کد زبان</param>
        /// <param name="FormName"> نام برگه مورد نظر</param>
        ///<returns>جدول کلیه تکست باکس های مربوط</returns> 
        public DataTable Dispaly_AllTranslat_FormLabel(int LanCode, string FormName)
        {
            return DLGeneral.Dispaly_AllTranslat_FormLabel(LanCode, FormName);
        }
        #endregion
        #region  DisplayAllKart
        public DataTable DisplayAllKart()
        {
            return DLGeneral.sp_tblSelectSqlSrvRows("sp_KartDisplay");
        }
        #endregion
        #region  checkkartno
        public DataTable checkkartno(string no)
        {
            return DLGeneral.checkKartvalid(no);
        }
        #endregion
       
        #region Display_CarPrinfo_ChangPlak_Isuser
        public DataTable Display_CarPrinfo_ChangPlak_Isuser(int CarPrInfoId)
        {
            return DLGeneral.Display_CarPrinfo_ChangPlak_Isuser(CarPrInfoId);
        }
        #endregion
        /// <summary>
        /// برای بدست اوردن کد تردد ورود 
        /// </summary>
        /// <param name="KartId">کد کارد</param>
        /// <returns>در صورت نبود مقدار 0</returns>
        public int FindInterForOut(string KartId)
        {
            int ret = 0;
            // A null table or an empty first cell both give 0.
            DataTable dt = DLGeneral.FindINterForOut(KartId);
            if (dt == null)
            {
                ret = 0;
            }
            else if (dt.Rows[0][0].ToString() == string.Empty)
                ret = 0;
            else
                ret = Convert.ToInt32(dt.Rows[0][0].ToString());
            return ret;
        }
        public DataTable FindDateTimeInter(int IOCODE)
        {
           return DLGeneral.Give_date_time_inter(IOCODE);
        }
        #region Check_TimeKartValid
        /// <summary>
        /// برای کنترل زمان, بازه زمانی مجاز برای فعالیت های پارکینگ
        /// </summary>
        /// <param name="fromTime">اغاز بازه</param>
        /// <param name="toTime">پایان بازه</param>
        /// <returns>در صورت قرار گرفتن بازه در زمان مجاز مقدار ترو</returns>
        public bool Check_TimeKartValid(DateTime fromTime, DateTime toTime)
        {
            bool ret = false;
            // BeginTime and EndTime are read from the first settings row. A null settings table
            // gives false.
            DataTable dt = DLGeneral.GetDataBaseSetting();

            if (dt == null)
                ret = false;
            else
            {

                DateTime begin, end;

                try
                {
                    // Convert.ToDateTime on a time-only string yields that time on the current
                    // date. fromTime and toTime are compared as full DateTime values, so callers
                    // must pass them on the same date for the range check to work.
                    begin = Convert.ToDateTime(dt.Rows[0]["BeginTime"].ToString());
                    end = Convert.ToDateTime(dt.Rows[0]["EndTime"].ToString());
                    // fromTime may equal begin but must be before end, and toTime may equal end
                    // but must be after begin. With begin 08:00 and end 20:00, fromTime 08:00 and
                    // toTime 20:00 give true, while fromTime 20:00 gives false.
                    if ((fromTime > begin || fromTime == begin) && fromTime < end && (toTime < end || toTime == end) && toTime > begin) ret = true;
                }
                catch
                {
                    // An unparsable BeginTime or EndTime, or a missing column, gives false.
                    ret = false;
                }


            }


            return ret;
        }

        #endregion
        #region InsertCarKind
        /// <summary>
        /// برای اضافه کردن نوع خودرو استفاده می شود
        /// </summary>
        /// <param name="name">نام نوع خودرو</param>
        ///<returns>در صورت موفقیت مقدار ترو</returns> 
        public bool InsertCarKind(string name)
        {
            try
            {
                SqlParamStruct[] _SqlPar = sqlPar.GetInstance(1);
                _SqlPar[0].Name = "@Name";
                _SqlPar[0].Value = name;
                _SqlPar[0].Type = SqlDbType.NVarChar;
                return DLGeneral.InsertCarKind(_SqlPar);
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region InsertColor
        /// <summary>
        /// برای اضافه کردن رنگ خودرو استفاده می شود
        /// </summary>
        /// <param name="name">نام رنگ</param>
        ///<returns>در صورت موفقیت مقدار ترو</returns> 
        public bool InsertColor(string name)
        {
            try
            {
                SqlParamStruct[] _SqlPar = sqlPar.GetInstance(1);
                _SqlPar[0].Name = "@Name";
                _SqlPar[0].Value = name;
                _SqlPar[0].Type = SqlDbType.NVarChar;
                // This calls the stored procedure by name. An exception while building the
                // parameter gives false.
                return DLGeneral.sp_ExecuteSqlNonQuery("sp_InsertColor", _SqlPar);
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region InsertCity
        /// <summary>
        /// برای اضافه کردن شهر استفاده می شود
        /// </summary>
        /// <param name="name">نام شهر</param>
        ///<returns>در صورت موفقیت مقدار ترو</returns> 
        public bool InsertCity(string name)
        {
            try
            {
                SqlParamStruct[] _SqlPar = sqlPar.GetInstance(1);
                _SqlPar[0].Name = "@Name";
                _SqlPar[0].Value = name;
                _SqlPar[0].Type = SqlDbType.NVarChar;
                return DLGeneral.sp_ExecuteSqlNonQuery("sp_InsertCity", _SqlPar);
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region InsertCar
        /// <summary>
        /// برای اضافه کردن نام خودرو استفاده می شود
        /// </summary>
        /// <param name="name">نام خودرو</param>
        ///<returns>در صورت موفقیت مقدار ترو</returns> 
        public bool InsertCar(string name)
        {
            try
            {
                SqlParamStruct[] _SqlPar = sqlPar.GetInstance(1);
                _SqlPar[0].Name = "@Name";
                _SqlPar[0].Value = name;
                _SqlPar[0].Type = SqlDbType.NVarChar;
                return DLGeneral.sp_ExecuteSqlNonQuery("sp_InsertCar", _SqlPar);
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region Update_Car
        /// <summary>
        /// برای ویرایش نام خودرو استفاده می شود
        /// </summary>
        /// <param name="Name"> تام مورد نظر برای ویرایش</param>
        /// <param name="Code"> کد مورد نظر برای ویرایش</param>
        ///<returns>در صورت موفقیت مقدار ترو</returns> 
        /// 
        public bool Update_carName(string Name, int Code)
        {
            try
            {


                SqlParamStruct[] SqlPar = sqlPar.GetInstance(2);

                SqlPar[0].Name = "@Name";
                SqlPar[0].Value = Name;
                SqlPar[0].Type = SqlDbType.NVarChar;

                SqlPar[1].Name = "@Code";
                SqlPar[1].Value = Code;
                SqlPar[1].Type = SqlDbType.Int;

                return DLGeneral.Update_carName(SqlPar);
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region Update_carKind
        /// <summary>
        /// برای ویرایش نوع خودرو استفاده می شود
        /// </summary>
        /// <param name="Name"> تام مورد نظر برای ویرایش</param>
        /// <param name="Code"> کد مورد نظر برای ویرایش</param>
        ///<returns>در صورت موفقیت مقدار ترو</returns> 
        /// 
        public bool Update_carKind(string Name, int Code)
        {
            try
            {


                SqlParamStruct[] SqlPar = sqlPar.GetInstance(2);

                SqlPar[0].Name = "@Name";
                SqlPar[0].Value = Name;
                SqlPar[0].Type = SqlDbType.NVarChar;

                SqlPar[1].Name = "@Code";
                SqlPar[1].Value = Code;
                SqlPar[1].Type = SqlDbType.Int;

                return DLGeneral.Update_carKind(SqlPar);
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region Update_KartDateRoll_RemainValue
        /// <summary>
        /// برای ویرایش مانده اغتبار کارد خودرو استفاده می شود
        /// </summary>
        /// <param name="Code"> کد تمدید کارد برای ویرایش استفاده می شود</param>
        /// <param name="remain">مانده اعتبار</param>
        ///<returns>در صورت موفقیت مقدار ترو</returns> 
        public bool Update_KartDateRoll_RemainValue(int Code, int remain)
        {
            try
            {
                SqlParamStruct[] SqlPar = sqlPar.GetInstance(2);

                SqlPar[0].Name = "@Code";
                SqlPar[0].Value = Code;
                SqlPar[0].Type = SqlDbType.Int;

                SqlPar[1].Name = "@R";
                SqlPar[1].Value = remain;
                SqlPar[1].Type = SqlDbType.Int;
                // The remaining value goes in as "@R". The parameter names must match the stored
                // procedure's.
                return DLGeneral.Update_kartdateroll_reminV(SqlPar);
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region Update_setting
        /// <summary>
        ///برای بروزرسانی ویژگی ها و تنظیمات استفاده می شود
        /// </summary>
        /// <param name="Name"> نام تنظیات استفاده می شود</param>
        /// <param name="YN"> بررسی</param>
        public bool Update_setting(string Name, bool YN)
        {
            try
            {

                SqlParamStruct[] SqlPar = sqlPar.GetInstance(2);

                SqlPar[0].Name = "@Name";
                SqlPar[0].Value = Name;
                // The setting name is sent as Char, so the database may pad it to its column
                // length.
                SqlPar[0].Type = SqlDbType.Char;

                SqlPar[1].Name = "@YN";
                SqlPar[1].Value = YN;
                SqlPar[1].Type = SqlDbType.Bit;
                return DLGeneral.Update_Setting(SqlPar);
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region Update_city
        /// <summary>
        /// برای ویرایش شهر استفاده می شود
        /// </summary>
        /// <param name="Name"> نام شهر</param>
        /// <param name="Code"> کد شهر</param>
        public bool Update_City(string Name, int Code)
        {
            try
            {


                SqlParamStruct[] SqlPar = sqlPar.GetInstance(2);
                   
                SqlPar[0].Name = "@Name";
                SqlPar[0].Value = Name;
                SqlPar[0].Type = SqlDbType.NVarChar;

                SqlPar[1].Name = "@Code";
                SqlPar[1].Value = Code;
                SqlPar[1].Type = SqlDbType.Int;
                return DLGeneral.Update_City(SqlPar);
            }
            catch
            {
                return false;
            }
        }
        #endregion 
        #region Update_IoRecord
        /// <summary>
        /// برای ویرایش اطلاعات ورود و خروج استفاده می شود
        /// </summary>
        /// <param name="Time">زمان ایجاد داده ها</param>
        /// <param name="TimeIn">زمان ورود</param>
        /// <param name="TimeOut">زمان خروج</param>
        /// <param name="dateIn">تاریخ ورود</param>
        /// <returns>در صورت موفقیت مقدار ترو</returns>
        public bool Update_IoRecord(string Time, string TimeIn, string TimeOut, string dateIn, string DateOut, int DoorIn, int DoorOut, int Code)
        {
            try
            {


                SqlParamStruct[] SqlPar = sqlPar.GetInstance(8);


                SqlPar[0].Name = "@TimeIn";
                SqlPar[0].Value = TimeIn;
                SqlPar[0].Type = SqlDbType.Char;

                SqlPar[1].Name = "@Code";
                SqlPar[1].Value = Code;
                SqlPar[1].Type = SqlDbType.Int;

                SqlPar[2].Name = "@TimeOut";
                SqlPar[2].Value = TimeOut;
                SqlPar[2].Type = SqlDbType.Char;

                SqlPar[3].Name = "@dateIn";
                SqlPar[3].Value = dateIn;
                SqlPar[3].Type = SqlDbType.Char;

                SqlPar[4].Name = "@DateOut";
                SqlPar[4].Value = DateOut;
                SqlPar[4].Type = SqlDbType.Char;

                SqlPar[5].Name = "@DoorIn";
                SqlPar[5].Value = DoorIn;
                SqlPar[5].Type = SqlDbType.Int;

                SqlPar[6].Name = "@DoorOut";
                SqlPar[6].Value = DoorOut;
                SqlPar[6].Type = SqlDbType.Int;

                SqlPar[7].Name = "@Time";
                SqlPar[7].Value = Time;
                SqlPar[7].Type = SqlDbType.Char;

                return DLGeneral.Update_Iorecord(SqlPar);
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region Update_Color
        /// <summary>
        /// برای ویرایش رنگ خودرو استفاده می شود
        /// </summary>
        /// <param name="Name">نام رنگ</param>
        /// <param name="Code">کد رنگ</param>
        /// <returns>در صورت موفقیت مقدار ترو</returns>
        public bool Update_Color(string Name, int Code)
        {
            try
            {

                SqlParamStruct[] SqlPar = sqlPar.GetInstance(2);



                SqlPar[0].Name = "@Name";
                SqlPar[0].Value = Name;
                SqlPar[0].Type = SqlDbType.NVarChar;

                SqlPar[1].Name = "@Code";
                SqlPar[1].Value = Code;
                SqlPar[1].Type = SqlDbType.Int;

                return DLGeneral.Update_Color(SqlPar);
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region Select_CarName
        /// <summary>
        /// برای فراخوانی نام خودرو استفاده می شود
        /// </summary>
        /// <param name="Code"> کد نام خودرو</param>
        public bool Select_CarName(int Code)
        {

            try
            {
                SqlParamStruct[] SqlPar = sqlPar.GetInstance(1);

                SqlPar[0].Name = "@Code";
                SqlPar[0].Value = Code;
                SqlPar[0].Type = SqlDbType.Int;
                return DLGeneral.Select_CarName(SqlPar);
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region Select_Kart
        /// <summary>
        ///برای فراخوانی کارد استفاده می شود
        /// </summary>
        /// <param name="Code"> کد کارد استفاده می شود</param>
        public bool Select_Kart(string Code)
        {
            try
            {
                SqlParamStruct[] SqlPar = sqlPar.GetInstance(1);
                SqlPar[0].Name = "@Code";
                SqlPar[0].Value = Code;
                SqlPar[0].Type = SqlDbType.Char;
                // The card code is sent as Char, in the same way as the other card lookups in this
                // class.
                return DLGeneral.Select_kart(SqlPar);
            }
            catch
            {
                return false;
            }

        }


        public string Fill_left_str(string KolStr, int Len, string AddStr)
        {
            // The input is trimmed first and then AddStr is prepended until the length reaches
            // Len. ("12", 5, "0") gives "00012". A multi-character AddStr can overshoot: ("1", 4,
            // "ab") gives "abab1". Input already at Len or longer is returned trimmed but
            // otherwise unchanged.
            KolStr = KolStr.Trim();
            while (KolStr.Length < Len)
                KolStr = AddStr + KolStr;
            return KolStr;
        }
        #endregion
        #region Select_Clock
        /// <summary>
        ///  برای فراخوانی کلاک تعریف شده سیستم داخل دیتا بیس استفاده می شود
        /// </summary>
        /// <param name="Code"> شماره کلاک</param>
        public bool Select_Clock(int Code)
        {
            try
            {
                SqlParamStruct[] SqlPar = sqlPar.GetInstance(1);
                SqlPar[0].Name = "@ClockNo";
                SqlPar[0].Value = Code;
                SqlPar[0].Type = SqlDbType.Int;
                return DLGeneral.Select_Clock(SqlPar);
            }
            catch
            {
                return false;
            }
        }
        #endregion

    }
}
