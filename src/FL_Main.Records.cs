/*
 * Most methods pass one database operation from the caller to DLGeneral. Each fills a
 * SqlParamStruct array from sqlPar.GetInstance(n), naming stored-procedure parameters and their
 * SqlDbTypes, then returns DLGeneral's result. The operations cover clocks and their TRTs, error
 * logs, gates and their links to users and TRTs, user-clock links, tariffs, cards, customers,
 * vehicle records, entry/exit records and language labels. Methods with a try block turn any
 * exception into false, 0, null or an empty string, so callers see a failure value and never the
 * exception. The methods without a try block forward directly, so exceptions from DLGeneral reach
 * the caller.
 */
using System;
using System.Data;
using CommonLayer;
using DataAccessLayer;
using CommonLayer.Classes;
using CommonLayer.Enums;
using CommonLayer.Classes.Roll;
using CommonLayer.Classes.Kart;
using CommonLayer.Classes.Car;
using CommonLayer.Classes.Customer;
using CommonLayer.Classes.Gate;


namespace FacadeLayer
{
    public partial class FL_Main
    {
        #region Clock
        /// <summary>
        /// Insert the last ClockTRT of the ClockTCP To DataBase
        /// </summary>
        /// <param name="newClockTCP">میباید که برای این همسان تی سی پی
        ///  تی ار تی اش ایجاد شده باشد</param>
        /// <returns> ID</returns>
        public int InsertClockTRT(CommonLayer.Classes.Clock.ClockBase newClockTCP)
        {
            // The array size from GetInstance must cover every index filled below; an index past
            // the end throws, and the catch turns that into 0.
            try
            {
                // برای آخرین تی ار تی  عملیات ذخیره سازی  انجام میدهیم
                CommonLayer.Classes.Clock.ClockTRT clockTRT =
                    newClockTCP.TRTs[newClockTCP.TRTs.Count - 1];

                // Eleven slots, filled at indices 0 to 10. Only the last entry of TRTs is stored:
                // with 3 TRTs, Count - 1 selects index 2.
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(11);
                spStruct[0].Name = "@ClockID";
                spStruct[0].Value = newClockTCP.Id;
                spStruct[0].Type = SqlDbType.Int;

                spStruct[1].Name = "@TRT";
                spStruct[1].Value = clockTRT.TRT;
                spStruct[1].Type = SqlDbType.Int;

                spStruct[2].Name = "@TRTName";
                spStruct[2].Value = clockTRT.TRTName;
                spStruct[2].Type = SqlDbType.NVarChar;

                spStruct[3].Name = "@IsActive";
                spStruct[3].Value = clockTRT.IsActive;
                spStruct[3].Type = SqlDbType.Bit;

                spStruct[4].Name = "@IOType";
                spStruct[4].Value = (int)clockTRT.IOType;
                spStruct[4].Type = SqlDbType.Int;

                spStruct[5].Name = "@CostType";
                spStruct[5].Value = (int)clockTRT.CostType;
                spStruct[5].Type = SqlDbType.Int;

                spStruct[6].Name = "@AllowedCarType";
                // AllowedCarType is read through .Value and cast to int. If that read throws,
                // nothing is inserted and the method returns 0.
                spStruct[6].Value = (int)clockTRT.AllowedCarType.Value;
                spStruct[6].Type = SqlDbType.Int;

                spStruct[7].Name = "@DualID";
                spStruct[7].Value = clockTRT.DualID;
                spStruct[7].Type = SqlDbType.Int;

                spStruct[8].Name = "@AutoKhorouj";
                spStruct[8].Value = clockTRT.AutoKhorouj;
                spStruct[8].Type = SqlDbType.Bit;

                spStruct[9].Name = "@IsRegOnWinKart";
                spStruct[9].Value = clockTRT.IsRegOnWinKart;
                spStruct[9].Type = SqlDbType.Bit;

                spStruct[10].Name = "@WinKartCode";
                spStruct[10].Value = clockTRT.WinKartCode;
                spStruct[10].Type = SqlDbType.Int;

                // The scalar object from the procedure is unboxed to int and returned as the new
                // row's ID. If the object is not a boxed int, the cast throws and the method
                // returns 0, the same value as any other failure.
                return (int)DLGeneral.sp_ExecuteSqlScalar("sp_InsertClockTRT", spStruct, true);
            }
            catch { return 0; }
        }
        /// <summary>
        /// complete Once2Dual Edit
        /// تمام اعمالی که برای الحاق کردن چند تی ار تی به یک همسان باید صورت گیرد را ایجاد میکند
        /// این تابع میبایست بعد از اعمال تغییرات در یک تی ار تی و قبل از دخیره سازی صدا زده شود
        /// </summary>
        /// <param name="clockID"></param>
        /// <param name="oldID"></param>
        /// <param name="newID"></param>
        /// <returns></returns>
        public bool Complete_Once2DualEdit(int clockID, int oldID, int newID)
        {
            // Reference columns are moved from oldID to newID in three tables first, and only then
            // is the old tbl_clocktrt row deleted. Example: oldID 7 and newID 12 turn every
            // clockno '7' in tbl_ioinfo and every clocktrtid '7' in the two link tables into '12',
            // then delete TRT row 7.
            try
            {
                // Each statement runs as its own call. If a later one throws, this method does
                // nothing to undo the ones that already ran, and it returns false.
                DLGeneral.ExecuteSqlNonQuery(String
                    .Format("update tbl_ioinfo set clockno='{0}' where clockno='{1}'", newID, oldID));
                DLGeneral.ExecuteSqlNonQuery(String
                    .Format("update tbl_clocktrtgate set clocktrtid='{0}' where clocktrtid='{1}'", newID, oldID));
                DLGeneral.ExecuteSqlNonQuery(String
                    .Format("update tbl_cameraclock set clocktrtid='{0}' where clocktrtid='{1}'", newID, oldID));
                DLGeneral.ExecuteSqlNonQuery(String
                    .Format("delete from tbl_clocktrt where id='{0}'", oldID));
            }
            catch { return false; }
            // True only means all four calls returned without an exception; it says nothing about
            // how many rows changed.
            return true;
        }
        /// <summary>
        /// برای پاک کردن تمام موارد مربوط به جدایی تی ار تی های 2موردی در نظر گرفته شده
        /// </summary>
        /// <param name="Dual1ID">اولی که برای آن تغییر داده شده است</param>
        /// <param name="Dual2ID">همتا</param>
        /// <returns></returns>
        public bool Complete_Dual2OnceEdit(int Dual1ID, int Dual2ID)
        {
            try
            {
                // The partner row is deleted first, then the remaining row's dualid is reset to 0.
                // Example: Dual1ID 5 and Dual2ID 6 delete row 6 and leave row 5 with dualid 0.
                DLGeneral.ExecuteSqlNonQuery(String.Format("delete from tbl_clocktrt where id='{0}'", Dual2ID));
                DLGeneral.ExecuteSqlNonQuery(String.Format("update tbl_clocktrt set dualid=0 where id={0}", Dual1ID));
            }
            catch { return false; }
            // Reached only when both statements ran without an exception.
            return true;

        }

        /// <summary>
        /// ساعت را از پایگاه داده حذف میکند
        /// </summary>
        /// <param name="Code">کد ساعت</param>
        /// <returns></returns>
        public bool Delete_Clock(int Code)
        {
            try
            {
                // The clock number is the only key sent; DLGeneral.Delete_Clock decides what is
                // removed.
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(1);

                spStruct[0].Name = "@ClockNo";
                spStruct[0].Value = Code;
                spStruct[0].Type = SqlDbType.Int;
                return DLGeneral.Delete_Clock(spStruct);
            }
            catch { return false; }
        }

        /// <summary>
        /// حذف ساعت تی سی پی از پایگاه داده
        /// </summary>
        /// <param name="Code">کد ساعت تی سی پی</param>
        /// <returns></returns>
        public bool Delete_ClockBase(int Code)
        {
            try
            {
                // Same @ClockNo parameter as Delete_Clock, but passed to
                // DLGeneral.Delete_ClockBase instead.
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(1);
                spStruct[0].Name = "@ClockNo";
                spStruct[0].Value = Code;
                spStruct[0].Type = SqlDbType.Int;
                return DLGeneral.Delete_ClockBase(spStruct);
            }
            catch { return false; }
        }

        /// <summary>
        /// حذف تی ار تی از پایگاه داده
        /// </summary>
        /// <param name="ClockID">شماره ساعت</param>
        /// <param name="TRT">تی ار تی</param>
        /// <returns></returns>
        public bool Delete_ClockTRT(int ClockID, int TRT)
        {
            try
            {
                // A TRT row is identified by the pair of clock ID and TRT number, not by its own
                // row ID.
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(2);
                spStruct[0].Name = "@ClockID";
                spStruct[0].Value = ClockID;
                spStruct[0].Type = SqlDbType.Int;
                spStruct[1].Name = "@TRT";
                spStruct[1].Value = TRT;
                spStruct[1].Type = SqlDbType.Int;
                return DLGeneral.Delete_ClockTRT(spStruct);
            }
            catch { return false; }
        }

        /// <summary>
        /// حذف دوربین - ساعت از پایگاه داده
        /// </summary>
        /// <param name="ClockID"></param>
        /// <returns></returns>
        public bool Delete_CameraClock(int ClockID)
        {
            try
            {
                // Keyed by clock ID alone, so the call covers whatever camera-clock rows
                // DLGeneral.Delete_CameraClock matches for that clock.
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(1);
                spStruct[0].Name = "@ClockID";
                spStruct[0].Value = ClockID;
                spStruct[0].Type = SqlDbType.Int;
                return DLGeneral.Delete_CameraClock(spStruct);
            }
            catch { return false; }
        }
        #endregion

        #region امور مربوط به نتش بر روی خطا ها و قطعی ها
        /// <summary>
        /// Records a failure message together with the tag that caused it. A null tag throws on the
        /// first property read, so nothing is logged and the method returns false.
        /// </summary>
        public bool Insert_ErroLog(string message, CommonLayer.Classes.Clock.TagRecord tag)
        {
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(5);
                spStruct[0].Name = "@Message";
                spStruct[0].Value = message;
                spStruct[0].Type = SqlDbType.NVarChar;

                spStruct[1].Name = "@TagId";
                spStruct[1].Value = tag.TagId;
                spStruct[1].Type = SqlDbType.NVarChar;

                spStruct[2].Name = "@Plate";
                // A null or empty plate is sent as nine asterisks, so the @Plate value is never
                // empty.
                spStruct[2].Value = string.IsNullOrEmpty(tag.Plate) ? "*********" : tag.Plate;
                spStruct[2].Type = SqlDbType.NVarChar;

                spStruct[3].Name = "@TagDate";
                // Tag date and time are sent as the strings the tag holds, with no parsing or
                // reformatting here.
                spStruct[3].Value = tag.TagDate;
                spStruct[3].Type = SqlDbType.NVarChar;

                spStruct[4].Name = "@TagTime";
                spStruct[4].Value = tag.TagTime;
                spStruct[4].Type = SqlDbType.NVarChar;

                return DLGeneral.sp_ExecuteSqlNonQuery("sp_InsertErrorLog", spStruct);
            }
            catch { return false; }
        }
        /// <summary>
        /// Dates go to sp_GetErrorLogs as plain strings, so they must be in the format the
        /// procedure compares against. On an exception the result is null, not an empty table, so
        /// callers must check for null.
        /// </summary>
        public DataTable Get_ErrorLogs(string StartDate, string EndDate)
        {
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(2);
                spStruct[0].Name = "@StartDate";
                spStruct[0].Value = StartDate;
                spStruct[0].Type = SqlDbType.NVarChar;

                spStruct[1].Name = "@EndDate";
                spStruct[1].Value = EndDate;
                spStruct[1].Type = SqlDbType.NVarChar;
                return DLGeneral.tbl_ExecuteSqlScalar("sp_GetErrorLogs", spStruct);
            }
            catch { return null; }
        }
        #endregion

        #region امور مربوط به ایستگاه
        /// <summary>
        /// Sends five gate fields and writes the returned scalar back into gate.ID. After a
        /// successful call the passed object carries that ID; on failure gate.ID is left unchanged
        /// and the method returns false.
        /// </summary>
        public bool InsertUpdate_Gate(CommonLayer.Classes.Gate.Gate gate)
        {
            try
            {
                // count steps through slots 0 to 4. It is not incremented after @IsInUse because
                // that is the last slot.
                int count = 0;
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(5);

                spStruct[count].Name = "@ID";
                spStruct[count].Value = gate.ID;
                spStruct[count].Type = SqlDbType.Int;
                count++;

                spStruct[count].Name = "@GateName";
                spStruct[count].Value = gate.GateName;
                spStruct[count].Type = SqlDbType.NVarChar;
                count++;

                spStruct[count].Name = "@ComputerName";
                spStruct[count].Value = gate.ComputerName;
                spStruct[count].Type = SqlDbType.NVarChar;
                count++;

                spStruct[count].Name = "@ComputerMAC";
                spStruct[count].Value = gate.ComputerMAC;
                spStruct[count].Type = SqlDbType.NVarChar;
                count++;

                spStruct[count].Name = "@IsInUse";
                spStruct[count].Value = gate.IsInUse;
                spStruct[count].Type = SqlDbType.Bit;

                // The unboxing cast throws if the scalar is not a boxed int. In that case gate.ID
                // is not assigned and the method returns false.
                gate.ID = (int)DLGeneral.sp_ExecuteSqlScalar("sp_InsertUpdateGate", spStruct, true);
                return true;

            }
            catch { return false; }
        }
        /// <summary>
        /// حذف ایستگاه از پایگاه داده
        /// </summary>
        /// <param name="GateID">ایستگاه</param>
        /// <returns></returns>
        public bool Delete_Gate(int GateID)
        {
            try
            {
                // One integer key; DLGeneral.Delete_Gate runs the delete.
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(1);
                spStruct[0].Name = "@GateID";
                spStruct[0].Value = GateID;
                spStruct[0].Type = SqlDbType.Int;
                return DLGeneral.Delete_Gate(spStruct);
            }
            catch { return false; }
        }
        #endregion

        #region امور مربوط به ایستگاهی که کاربر در آن ایجاد شده است
        /// <summary>
        /// Adds a gate-user link from the two IDs through sp_InsertGateUser, returning that call's
        /// boolean.
        /// </summary>
        public bool Insert_GateUser(int GateID, int UserID)
        {
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(2);
                spStruct[0].Name = "@GateID";
                spStruct[0].Value = GateID;
                spStruct[0].Type = SqlDbType.Int;

                spStruct[1].Name = "@UserID";
                spStruct[1].Value = UserID;
                spStruct[1].Type = SqlDbType.Int;

                return DLGeneral.sp_ExecuteSqlNonQuery("sp_InsertGateUser", spStruct);
            }
            catch { return false; }
        }
        #endregion

        #region امور مربوط امورمربوط به بهره برداری
        /// <summary>
        /// Adds a link between a gate and a clock TRT through sp_InsertClockTRTGate.
        /// </summary>
        public bool Insert_ClockTRTGate(int GateID, int ClockTRTID)
        {
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(2);
                spStruct[0].Name = "@GateID";
                spStruct[0].Value = GateID;
                spStruct[0].Type = SqlDbType.Int;

                spStruct[1].Name = "@ClockTRTID";
                spStruct[1].Value = ClockTRTID;
                spStruct[1].Type = SqlDbType.Int;
                return DLGeneral.sp_ExecuteSqlNonQuery("sp_InsertClockTRTGate", spStruct);
            }
            catch { return false; }
        }
        /// <summary>
        /// Removes a gate-user link by the link's own row ID, not by the gate and user pair.
        /// </summary>
        public bool Delete_GateUser(int ID)
        {
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(1);
                spStruct[0].Name = "@ID";
                spStruct[0].Value = ID;
                spStruct[0].Type = SqlDbType.Int;

                return DLGeneral.sp_ExecuteSqlNonQuery("sp_DeleteGateUser", spStruct);
            }
            catch { return false; }
        }
        /// <summary>
        /// Removes one TRT-gate link by its row ID.
        /// </summary>
        public bool Delete_ClockTRTGate(int ID)
        {
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(1);
                spStruct[0].Name = "@ID";
                spStruct[0].Value = ID;
                spStruct[0].Type = SqlDbType.Int;
                return DLGeneral.sp_ExecuteSqlNonQuery("sp_DeleteClockTRTGate", spStruct);
            }
            catch { return false; }
        }
        public bool Delete_ClockTRTGateByTrt(int gateId)
        {
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(1);
                spStruct[0].Name = "@ID";
                spStruct[0].Value = gateId;
                spStruct[0].Type = SqlDbType.Int;
                return DLGeneral.sp_ExecuteSqlNonQuery("sp_DeleteClockTRTGateByTrt", spStruct);
            }
            catch { return false; }
        }

        #endregion

        #region Public

        /// <summary>
        /// User - Clock Enable
        /// </summary>
        public bool InsertUserClock(int UserID, int ClockID)
        {
            // i walks slots 0 and 1, the same layout DeleteUserClock uses.
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(2);
                int i = 0;
                spStruct[i].Name = "@UserID";
                spStruct[i].Value = UserID;
                spStruct[i].Type = SqlDbType.Int;
                i++;
                spStruct[i].Name = "@ClockID";
                spStruct[i].Value = ClockID;
                spStruct[i].Type = SqlDbType.Int;

                return DLGeneral.InsertUserClock(spStruct);
            }
            catch { return false; }
        }

        /// <summary>
        /// Same two parameters as InsertUserClock, passed to DLGeneral.DeleteUserClock to remove
        /// the user-clock link.
        /// </summary>
        public bool DeleteUserClock(int UserID, int ClockID)
        {
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(2);
                int i = 0;
                spStruct[i].Name = "@UserID";
                spStruct[i].Value = UserID;
                spStruct[i].Type = SqlDbType.Int;
                i++;
                spStruct[i].Name = "@ClockID";
                spStruct[i].Value = ClockID;
                spStruct[i].Type = SqlDbType.Int;

                return DLGeneral.DeleteUserClock(spStruct);
            }
            catch { return false; }
        }

        /// <summary>
        /// The group code goes straight to DLGeneral with no parameter array; only exceptions are
        /// converted, into false.
        /// </summary>
        public bool DeleteGroup(int groupCode)
        {
            try { return DLGeneral.DeleteGroup(groupCode); }
            catch { return false; }
        }


        /// <summary>
        /// The caller builds the whole parameter array; this method passes it on unchanged and
        /// turns exceptions into false.
        /// </summary>
        public bool Update_DataBse_Setting_To_DataBase(SqlParamStruct[] settingParam)
        {
            try
            {
                return DLGeneral.Update_DataBase_Setting_To_DataBase(settingParam);
            }
            catch { return false; }
        }

        /// <summary>
        /// Null on an exception, so callers must tell it apart from an empty settings table.
        /// </summary>
        public DataTable GetDataBaseSetting()
        {
            try { return DLGeneral.GetDataBaseSetting(); }
            catch { return null; }
        }
        #endregion


        #region Roll

        public DataTable Check_Use_Carprinfo(int CustCode)
        {
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(1);

                spStruct[0].Name = "@Code";
                spStruct[0].Value = CustCode;
                spStruct[0].Type = SqlDbType.Int;
                return DLGeneral.Check_Use_carperinfo(spStruct);
            }
            catch { return null; }
        }


        /// <summary>
        ///  مدت زمان در روز - هفته - ماه
        ///  Duration
        /// The Type is Insert or Update or Delete
        /// </summary>
        /// <param name="RlD"></param>
        /// <param name="type"></param>
        /// <returns></returns>

        public bool Insert_Update_Delete_RollDiuration(RollDuration RlD, string type, ref int RollDiurationCode)
        {
            // The type string is passed to DLGeneral to choose insert, update or delete.
            // RollDiurationCode is passed by ref, so DLGeneral can write a code back into the
            // caller's variable. Day, week and month prices are all sent as Int.
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(6);
                spStruct[0].Name = "@Code";
                spStruct[0].Value = RlD.Code;
                spStruct[0].Type = SqlDbType.Int;

                spStruct[1].Name = "@RollId";
                spStruct[1].Value = RlD.RollId;
                spStruct[1].Type = SqlDbType.Int;

                spStruct[2].Name = "@DayPrice";
                spStruct[2].Value = RlD.DayPrice;
                spStruct[2].Type = SqlDbType.Int;

                spStruct[3].Name = "@WeekPrice";
                spStruct[3].Value = RlD.WeekPrice;
                spStruct[3].Type = SqlDbType.Int;

                spStruct[4].Name = "@MounthPrice";
                spStruct[4].Value = RlD.MounthPrice;
                spStruct[4].Type = SqlDbType.Int;

                spStruct[5].Name = "@CarkindId";
                spStruct[5].Value = RlD.CarKindId;
                spStruct[5].Type = SqlDbType.Int;

                return DLGeneral.Insert_Edit_Delete_RollDiuration(spStruct, type, ref RollDiurationCode);
            }
            catch { return false; }
        }

        /// <summary>
        ///  مبالغ تعرفه
        ///  RollPrice
        /// The Type is Insert or Update or Delete
        /// </summary>
        /// <param name="RlP"></param>
        /// <param name="type"></param>
        /// <returns></returns>

        public bool Insert_Update_Delete_RollPrice(RollPrice RlP, string type, ref int RollPriceCode)
        {
            // Nine parameters: prices and DisTime as Int, FromTime and ToTime as Char strings. The
            // type string and the ref code work as in the duration method.
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(9);
                spStruct[0].Name = "@Code";
                spStruct[0].Value = RlP.Code;
                spStruct[0].Type = SqlDbType.Int;

                spStruct[1].Name = "@RollId";
                spStruct[1].Value = RlP.RollId;
                spStruct[1].Type = SqlDbType.Int;

                spStruct[2].Name = "@CarkindId";
                spStruct[2].Value = RlP.CarkindId;
                spStruct[2].Type = SqlDbType.Int;

                spStruct[3].Name = "@FirstPrice";
                spStruct[3].Value = RlP.FirstPrice;
                spStruct[3].Type = SqlDbType.Int;

                spStruct[4].Name = "@FromTime";
                spStruct[4].Value = RlP.FromTime;
                spStruct[4].Type = SqlDbType.Char;

                spStruct[5].Name = "@HourePrice";
                spStruct[5].Value = RlP.HourePrice;
                spStruct[5].Type = SqlDbType.Int;

                spStruct[6].Name = "@InputPrice";
                spStruct[6].Value = RlP.InputPrice;
                spStruct[6].Type = SqlDbType.Int;

                spStruct[7].Name = "@ToTime";
                spStruct[7].Value = RlP.ToTime;
                spStruct[7].Type = SqlDbType.Char;

                spStruct[8].Name = "@DisTime";
                spStruct[8].Value = RlP.DisTime;
                spStruct[8].Type = SqlDbType.Int;

                return DLGeneral.Insert_Edit_Delete_RollPrice(spStruct, type, ref RollPriceCode);
            }
            catch { return false; }
        }


        /// <summary>
        /// تعرفه
        ///  Roll
        ///  The Type is Insert or Update or Delete
        /// </summary>
        /// <param name="Rl"></param>
        /// <param name="type"></param>
        /// <returns></returns>

        public bool Insert_Update_Delete_Roll(CommonLayer.Classes.Roll.Roll Rl, string type, ref int RollCode)
        {
            // The tariff's Deleted flag is sent as a Bit, and ShortcutKey as Char. The code
            // written back through RollCode comes from DLGeneral.
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(9);
                spStruct[0].Name = "@Code";
                spStruct[0].Value = Rl.Code;
                spStruct[0].Type = SqlDbType.Int;

                spStruct[1].Name = "@Name";
                spStruct[1].Value = Rl.Name;
                spStruct[1].Type = SqlDbType.NVarChar;

                spStruct[2].Name = "@TopPrice";
                spStruct[2].Value = Rl.TopPrice;
                spStruct[2].Type = SqlDbType.Int;

                spStruct[3].Name = "@Deleted";
                spStruct[3].Value = Rl.Deleted;
                spStruct[3].Type = SqlDbType.Bit;

                spStruct[4].Name = "@Description";
                spStruct[4].Value = Rl.Description;
                spStruct[4].Type = SqlDbType.NVarChar;

                spStruct[5].Name = "@Kind";
                spStruct[5].Value = Rl.Kind;
                spStruct[5].Type = SqlDbType.Int;

                spStruct[6].Name = "@LessPrice";
                spStruct[6].Value = Rl.LessPrice;
                spStruct[6].Type = SqlDbType.Int;

                spStruct[7].Name = "@Raiegan";
                spStruct[7].Value = Rl.Raiegan;
                spStruct[7].Type = SqlDbType.Int;

                spStruct[8].Name = "@ShortcutKey";
                spStruct[8].Value = Rl.ShortcutKey;
                spStruct[8].Type = SqlDbType.Char;

                return DLGeneral.Insert_Edit_Delete_Roll(spStruct, type, ref RollCode);
            }
            catch { return false; }
        }

        /// <summary>
        /// تخصيص برچسب به يک متقاضي و در زمان مشخص و تعرفه مشخص
        ///  KartDateRoll
        ///  The Type is Insert or Update or Delete
        /// </summary>
        /// <param name="KRD"></param>
        /// <param name="type"></param>
        /// <returns></returns>

        public bool Insert_Update_Delete_KartDateRoll(KartDateRoll KRD, string type, ref int CarPrInfoCode)
        {
            // Links a card to a customer and a tariff for a date range. KartId and both dates are
            // sent as Char strings, and the values as Int.
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(9);
                spStruct[0].Name = "@Code";
                spStruct[0].Value = KRD.Code;
                spStruct[0].Type = SqlDbType.Int;

                spStruct[1].Name = "@KartId";
                spStruct[1].Value = KRD.KartId;
                spStruct[1].Type = SqlDbType.Char;

                spStruct[2].Name = "@BeginDate";
                spStruct[2].Value = KRD.Begindate;
                spStruct[2].Type = SqlDbType.Char;

                spStruct[3].Name = "@EndDate";
                spStruct[3].Value = KRD.EndDate;
                spStruct[3].Type = SqlDbType.Char;

                spStruct[4].Name = "@TotalValue";
                spStruct[4].Value = KRD.TotalValue;
                spStruct[4].Type = SqlDbType.Int;

                spStruct[5].Name = "@RemainValue";
                spStruct[5].Value = KRD.RemainValue;
                spStruct[5].Type = SqlDbType.Int;

                spStruct[6].Name = "@CustomerId";
                spStruct[6].Value = KRD.CustomerId;
                spStruct[6].Type = SqlDbType.Int;

                spStruct[7].Name = "@RollId";
                spStruct[7].Value = KRD.RollId;
                spStruct[7].Type = SqlDbType.Int;

                spStruct[8].Name = "@Enabled";
                // Enabled is mapped to 1 or 0 here, while other Bit parameters in this file, such
                // as CarPrInfo's Enabled, are sent as the bool itself.
                if (KRD.Enabled)
                    spStruct[8].Value = 1;
                else spStruct[8].Value = 0;
                spStruct[8].Type = SqlDbType.Bit;

                return DLGeneral.Insert_Edit_Delete_KartdateRoll(spStruct, type, ref CarPrInfoCode);
            }
            catch { return false; }
        }
        public bool insert_update_dalete_Customer(CommonLayer.Classes.Customer.Customer Cust,
            string type, ref int custCode)
        {
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(9);
                spStruct[0].Name = "@Code";
                spStruct[0].Value = Cust.Code;
                spStruct[0].Type = SqlDbType.Int;

                spStruct[1].Name = "@PAd";
                spStruct[1].Value = Cust.PersonAddress;
                spStruct[1].Type = SqlDbType.NVarChar;

                spStruct[2].Name = "@PAd2";
                spStruct[2].Value = Cust.Address2;
                spStruct[2].Type = SqlDbType.NVarChar;


                spStruct[3].Name = "@ParkP";
                spStruct[3].Value = Cust.ParkingPos;
                spStruct[3].Type = SqlDbType.NVarChar;

                spStruct[4].Name = "@PFam";
                spStruct[4].Value = Cust.PersonFalimy;
                spStruct[4].Type = SqlDbType.NVarChar;

                spStruct[5].Name = "@Ptel";
                spStruct[5].Value = Cust.PersonTell;
                spStruct[5].Type = SqlDbType.NVarChar;

                spStruct[6].Name = "@Pname";
                spStruct[6].Value = Cust.PresonName;
                spStruct[6].Type = SqlDbType.NVarChar;

                spStruct[7].Name = "@KindCust";
                spStruct[7].Value = Cust.KindCust;
                spStruct[7].Type = SqlDbType.Int;

                spStruct[8].Name = "@ReservedPlace";
                spStruct[8].Value = Cust.ReservedPlace;
                spStruct[8].Type = SqlDbType.Int;

                return DLGeneral.Insert_Edit_Delete_Customer(spStruct, type, ref custCode);
            }
            catch { return false; }

        }
        /// <summary>
        /// No try block: any exception from DLGeneral reaches the caller.
        /// </summary>
        public void Update_Carprinfo_defaultAllFalse(int customerID)
        {
            DLGeneral.All_Carper_Defualtfalse(customerID);
        }
        /// <summary>
        /// Passes card ID and date strings straight through with no try block.
        /// </summary>
        public DataTable Check_kartdateroll_JustUser(string kartId, string date)
        {
            return DLGeneral.Check_kartdateroll_JustUser(kartId, date);
        }
        /// <summary>
        /// No try block, unlike most methods in this file.
        /// </summary>
        public void Update_Defult_carprinfo_yes(int customerid)
        {
            DLGeneral.Update_Defult_carprinfo_yes(customerid);
        }
        /// <summary>
        /// مشخصات خودروي يک متقاضي همراه با شماره خودرو
        ///  CarPrInfo
        ///  The Type is Insert or Update or Delete
        /// </summary>
        /// <param name="CrPrfo"></param>
        /// <param name="type"></param>
        /// <returns></returns>

        public bool Insert_Update_Delete_CarPrInfo(CarPrInfo CrPrfo, string type, ref int CarPrInfoCode)
        {
            // Thirteen parameters, indices 0 to 12. Plate number, serial and the new plate pattern
            // go as NVarChar; Enabled, Default and ValidPlate go as the bools themselves under
            // Bit.
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(13);
                spStruct[0].Name = "@Code";
                spStruct[0].Value = CrPrfo.Code;
                spStruct[0].Type = SqlDbType.Int;

                spStruct[1].Name = "@PelakNo";
                spStruct[1].Value = CrPrfo.PelakNo;
                spStruct[1].Type = SqlDbType.NVarChar;

                spStruct[2].Name = "@CityId";
                spStruct[2].Value = CrPrfo.CityId;
                spStruct[2].Type = SqlDbType.Int;

                spStruct[3].Name = "@Pelakserial";
                spStruct[3].Value = CrPrfo.PelakSerial;
                spStruct[3].Type = SqlDbType.NVarChar;

                spStruct[4].Name = "@CarNameId";
                spStruct[4].Value = CrPrfo.CarNameId;
                spStruct[4].Type = SqlDbType.Int;

                spStruct[5].Name = "@CarkindId";
                spStruct[5].Value = CrPrfo.CarKindId;
                spStruct[5].Type = SqlDbType.Int;

                spStruct[6].Name = "@CarColorId";
                spStruct[6].Value = CrPrfo.CarColorId;
                spStruct[6].Type = SqlDbType.Int;

                spStruct[7].Name = "@CustomerId";
                spStruct[7].Value = CrPrfo.CustomerId;
                spStruct[7].Type = SqlDbType.Int;

                spStruct[8].Name = "@Enabled";
                spStruct[8].Value = CrPrfo.Enabled;
                spStruct[8].Type = SqlDbType.Bit;

                spStruct[9].Name = "@Default";
                spStruct[9].Value = CrPrfo.Default;
                spStruct[9].Type = SqlDbType.Bit;

                spStruct[10].Name = "@InCus";
                spStruct[10].Value = CrPrfo.InCus;
                spStruct[10].Type = SqlDbType.Int;

                spStruct[11].Name = "@NewPelakPattern";
                spStruct[11].Value = CrPrfo.NewPelakPattern;
                spStruct[11].Type = SqlDbType.NVarChar;

                spStruct[12].Name = "@ValidPlate";
                spStruct[12].Value = CrPrfo.ValidPlate;
                spStruct[12].Type = SqlDbType.Bit;

                return DLGeneral.Insert_Edit_Delete_CarPrInfo(spStruct, type, ref CarPrInfoCode);
            }
            catch { return false; }
        }

        /// <summary>
        /// The raw card string is passed to GetCustomerIdByCard. On any exception the result is
        /// an empty string.
        /// </summary>
        public string InsertCarPrInfoCustId(string card)
        {
            // The card string is not padded here, unlike the card code in
            // Insert_Update_Delete_Kart.
            try
            {
                return DLGeneral.GetCustomerIdByCard(card);
            }
            catch { return string.Empty; }
        }

        /// <summary>
        /// مشخصات مربوط به صاحب کارت
        /// Customer
        /// The Type is Insert or Update or Delete
        /// </summary>
        /// <param name="Cust"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool Insert_Update_Delete_Customer(CommonLayer.Classes.Customer.Customer Cust,
            string type, ref int customerId)
        {
            // Five fields under the long parameter names (@PersonName, @PersonFamily, …). The code
            // written back through customerId comes from DLGeneral.
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(5);

                spStruct[0].Name = "@Code";
                spStruct[0].Value = Cust.Code;
                spStruct[0].Type = SqlDbType.Int;

                spStruct[1].Name = "@PersonName";
                spStruct[1].Value = Cust.PresonName;
                spStruct[1].Type = SqlDbType.NVarChar;

                spStruct[2].Name = "@PersonFamily";
                spStruct[2].Value = Cust.PersonFalimy;
                spStruct[2].Type = SqlDbType.NVarChar;

                spStruct[3].Name = "@PersonTell";
                spStruct[3].Value = Cust.PersonTell;
                spStruct[3].Type = SqlDbType.NVarChar;

                spStruct[4].Name = "@PersonAddress";
                spStruct[4].Value = Cust.PersonAddress;
                spStruct[4].Type = SqlDbType.NVarChar;

                return DLGeneral.Insert_Edit_Delete_Customer(spStruct, type, ref customerId);
            }
            catch { return false; }

        }

        #endregion

        #region Input - Ouput

        /// <summary>
        /// Forwards to the overload below, passing a new one-element byte array as picOut; its
        /// single byte is 0.
        /// </summary>
        public bool Update_IoInfo_CarOut(CL_Enums.RecogintionType recogType, int Code, int price, string timeStop,
            string Time, string date, bool Exit, int DoorOut, int UserIdOut)
        {
            return Update_IoInfo_CarOut(recogType, Code, price, timeStop, Time, date, Exit,
                DoorOut, UserIdOut, new byte[1]);
        }
        public bool Update_IoInfo_CarOut(CL_Enums.RecogintionType recogType, int Code, int price, string timeStop,
            string Time, string date, bool Exit, int DoorOut, int UserIdOut, byte[] picOut)
        {
            try
            {
                // Ten parameters, indices 0 to 9. The exit picture goes as SqlDbType.Image, and
                // the recognition type as its enum's int value.
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(10);
                spStruct[0].Name = "@Code";
                spStruct[0].Value = Code;
                spStruct[0].Type = SqlDbType.Int;

                spStruct[1].Name = "@Exit";
                spStruct[1].Value = Exit;
                spStruct[1].Type = SqlDbType.Bit;

                spStruct[2].Name = "@Date";
                spStruct[2].Value = date;
                spStruct[2].Type = SqlDbType.Char;

                spStruct[3].Name = "@Time";
                spStruct[3].Value = Time;
                spStruct[3].Type = SqlDbType.Char;

                spStruct[4].Name = "@TotalPrice";
                spStruct[4].Value = price;
                spStruct[4].Type = SqlDbType.Int;

                spStruct[5].Name = "@StopTime";
                spStruct[5].Value = timeStop;
                spStruct[5].Type = SqlDbType.Int;

                spStruct[6].Name = "@DoorOut";
                spStruct[6].Value = DoorOut;
                spStruct[6].Type = SqlDbType.Int;

                spStruct[7].Name = "@UserIdOut";
                spStruct[7].Value = UserIdOut;
                spStruct[7].Type = SqlDbType.Int;

                spStruct[8].Name = "@picOut";
                spStruct[8].Value = picOut;
                spStruct[8].Type = SqlDbType.Image;

                spStruct[9].Name = "@ExitRecognitionType";
                // Stores how the exit was recognised as the int value of the RecogintionType enum.
                spStruct[9].Value = (int)recogType;
                spStruct[9].Type = SqlDbType.Int;

                return DLGeneral.Update_Ioinfo_CarOut(spStruct);
            }
            catch { return false; }
        }

        /// <summary>
        /// Insert Temp Excpet Output
        /// </summary>
        /// <param name="kartID"></param>
        /// <param name="exitDate"></param>
        /// <param name="exitTime"></param>
        /// <param name="fixPrice"></param>
        /// <param name="userIDOut"></param>
        /// <param name="clockTrtOut"></param>
        /// <param name="outPic"></param>
        /// <returns></returns>
        public bool IOInfoTempInsert(string kartID, string exitDate, string exitTime, int fixPrice,
            int userIDOut, int clockTrtOut, byte[] outPic)
        {
            // Slots are filled in a different order from the arguments: fixPrice goes to slot 4
            // and userIDOut to slot 3. The exit picture is sent as Image.
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(7);
                spStruct[0].Name = "@KartID";
                spStruct[0].Value = kartID;
                spStruct[0].Type = SqlDbType.NVarChar;

                spStruct[1].Name = "@ExitDate";
                spStruct[1].Value = exitDate;
                spStruct[1].Type = SqlDbType.NVarChar;

                spStruct[2].Name = "@ExitTime";
                spStruct[2].Value = exitTime;
                spStruct[2].Type = SqlDbType.NVarChar;

                spStruct[3].Name = "@UserIDOut";
                spStruct[3].Value = userIDOut;
                spStruct[3].Type = SqlDbType.NVarChar;

                spStruct[4].Name = "@FixPrice";
                spStruct[4].Value = fixPrice;
                spStruct[4].Type = SqlDbType.Int;

                spStruct[5].Name = "@ClockTRTOut";
                spStruct[5].Value = clockTrtOut;
                spStruct[5].Type = SqlDbType.Int;

                spStruct[6].Name = "@OutPic";
                spStruct[6].Value = outPic;
                spStruct[6].Type = SqlDbType.Image;

                return DLGeneral.sp_ExecuteSqlNonQuery("sp_IOInfoTempInsert", spStruct);
            }
            catch { return false; }
        }

        /// <summary>
        /// عکس های مربوط به تردد ورودی - خروجی
        /// </summary>
        /// <param name="code"></param>
        public byte[][] Get_IOInfoPics(int code)
        {
            // Returns a two-slot array: slot 0 from column CarPic, slot 1 from CarPicOut, both
            // read from the first row only.
            try
            {
                SqlParamStruct[] spStruct = sqlPar.GetInstance(1);
                spStruct[0].Name = "@ID";
                spStruct[0].Value = code;
                spStruct[0].Type = SqlDbType.Int;
                // Both slots start null, so any column that is not a byte array leaves its slot
                // null.
                byte[][] pictures = new byte[2][];
                // This two-argument sp_ExecuteSqlScalar returns a DataTable, unlike the
                // three-argument call in InsertClockTRT that returns an object cast to int.
                DataTable pics = DLGeneral.sp_ExecuteSqlScalar("sp_GetIOInfoPics", spStruct);
                
                    // No rows throws here and the method returns null. A DBNull column, as the exit
                    // photo of a car still inside, leaves its slot null.
                    pictures[0] = pics.Rows[0]["CarPic"] as byte[];
                    pictures[1] = pics.Rows[0]["CarPicOut"] as byte[];
                return pictures;
            }
            catch { return null; }
        }

        /// <summary>
        /// model is Fixed or not for parking lot
        /// </summary>
        /// <param name="RollID"></param>
        /// <returns></returns>
        public int Roll_Kind(int RollID)
        {
            // Passes the tariff ID through with no try block, so failures reach the caller as
            // exceptions.
            return DLGeneral.Roll_Kind(RollID);
        }
        #endregion

        #region Kart
        /// <summary>
        /// Unlike the other Insert_Update_Delete methods, no code is passed back by ref; only the
        /// boolean from DLGeneral is returned.
        /// </summary>
        public bool Insert_Update_Delete_Kart(Kart Krt, string type)
        {
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(8);
                spStruct[0].Name = "@Code";
                // The card code is left-padded with zeros to eight characters: "123" becomes
                // "00000123". A code that is already eight or more characters is unchanged. A null
                // Code throws, and the method returns false.
                spStruct[0].Value = Krt.Code.PadLeft(8, '0');
                spStruct[0].Type = SqlDbType.Char;

                spStruct[1].Name = "@BeginDate";
                spStruct[1].Value = Krt.BeginDate;
                spStruct[1].Type = SqlDbType.Char;

                spStruct[2].Name = "@EndDate";
                spStruct[2].Value = Krt.EndDate;
                spStruct[2].Type = SqlDbType.Char;

                spStruct[3].Name = "@InterBeginTime";
                spStruct[3].Value = Krt.InterBegintime;
                spStruct[3].Type = SqlDbType.Char;

                spStruct[4].Name = "@InterEndTime";
                spStruct[4].Value = Krt.InterEndTime;
                spStruct[4].Type = SqlDbType.Char;

                spStruct[5].Name = "@KartkindId";
                spStruct[5].Value = Krt.KartKindID;
                spStruct[5].Type = SqlDbType.Int;

                spStruct[6].Name = "@Enabled";
                // Enabled is mapped to 1 or 0, while Reserved on the next slot is sent as the bool
                // itself.
                if (Krt.Enabled)
                    spStruct[6].Value = 1;
                else spStruct[6].Value = 0;
                spStruct[6].Type = SqlDbType.Bit;

                spStruct[7].Name = "@Reserved";
                spStruct[7].Value = Krt.Reserved;
                spStruct[7].Type = SqlDbType.Bit;
                return DLGeneral.Insert_Edit_Delete_Kart(spStruct, type);
            }
            catch { return false; }
        }
        #endregion

        #region SingleLanguage
        public bool InsertLan(String Name)
        {
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(2);
                spStruct[0].Name = "@Name";
                spStruct[0].Value = Name;
                spStruct[0].Type = SqlDbType.NVarChar;

                spStruct[1].Name = "@C";
                spStruct[1].Value = 0;
                spStruct[1].Type = SqlDbType.Int;

                return DLGeneral.InsertLan(spStruct);
            }
            catch { return false; }
        }
        /// <summary>
        /// Name goes in slot 0 and Code in slot 1, the reverse of the argument order.
        /// </summary>
        public bool Edit_Lan(int Code, String Name)
        {
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(2);
                spStruct[0].Name = "@Name";
                spStruct[0].Value = Name;
                spStruct[0].Type = SqlDbType.NVarChar;
                spStruct[1].Name = "@Code";
                spStruct[1].Value = Code;
                spStruct[1].Type = SqlDbType.Int;

                return DLGeneral.UpdateLan(spStruct);
            }
            catch { return false; }
        }

        public bool Insert_UpdateTrans(int LanCode, Int32 Code, String Trans, Int32 LableCode, String fromLan)
        {
            try
            {
                SqlParamStruct[] spStruct = this.sqlPar.GetInstance(5);
                spStruct[0].Name = "@Code";
                spStruct[0].Value = Code;
                spStruct[0].Type = SqlDbType.Int;
                spStruct[1].Name = "@LanCode";
                spStruct[1].Value = LanCode;
                spStruct[1].Type = SqlDbType.Int;
                spStruct[2].Name = "@Trans";
                spStruct[2].Value = Trans;
                spStruct[2].Type = SqlDbType.NVarChar;
                spStruct[3].Name = "@labelCode";
                spStruct[3].Value = LableCode;
                spStruct[3].Type = SqlDbType.Int;
                spStruct[4].Name = "@fromTrans";
                spStruct[4].Value = fromLan;
                spStruct[4].Type = SqlDbType.NVarChar;
                return DLGeneral.Insert_UpdateTrans(spStruct);
            }
            catch { return false; }
        }


        #endregion

        #region SingleKartno
        /// <summary>
        /// return table sepecial kartno's output
        /// </summary>
        /// <param name="kartNo"></param>
        /// <param name="plate"></param>
        /// <returns></returns>
        public DataTable IoInfoOut_Kartno(string kartNo, string plate)
        {
            // Card number and plate go straight to DLGeneral with no try block.
            return DLGeneral.IoinfoOut_kartno(kartNo, plate);
        }
        public DataTable IoInfoOut_KartnoNoPlate(string kartNo)
        {
            // Same lookup by card number only, with no plate filter argument.
            return DLGeneral.IoinfoOut_kartnoNoPlate(kartNo);
        }

        public int check_OutKind(int trt)
        {
            // Passes the TRT number through; exceptions are not caught here.
            return DLGeneral.check_OutKind(trt);
        }
        #region Roll_Calc
        public DataTable Roll_Diutarion_Cal(int RolID, int CarKind)
        {
            // Returns DLGeneral's table for the tariff and car kind pair directly, with no try
            // block.
            return DLGeneral.Roll_Diuration_Cal(RolID, CarKind);
        }

        #endregion
        #endregion
    }
}
