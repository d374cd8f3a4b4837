/*
 * Wraps data-layer calls for selecting, deleting and checking records by code. Most methods build
 * a parameter array from sqlPar.GetInstance, fill each slot with a name, a value and a SqlDbType,
 * then pass it to the matching DLGeneral method. Those methods turn any exception into false.
 * Check_KartDate_4Else fetches rows and compares date ranges in memory, and return_minRollId reads
 * one number from a stored procedure's result. The setting methods pass their arguments straight
 * through to DLGeneral.
 */
using System;
using System.Data;

namespace FacadeLayer
{
    public partial class FL_Main
    {
        /// <summary>
        /// The result is whatever DLGeneral.Select_CarKind returns. Because the catch also covers
        /// building the parameters, a false result does not show whether something threw or the
        /// data layer itself answered false.
        /// </summary>
        public bool Select_CarKind(int Code)
        {
            try
            {
                // Every slot index used below must exist in the array returned for the count given
                // here; an index past its end throws, and the catch turns that into false.
                CommonLayer.SqlParamStruct[] SqlParams = sqlPar.GetInstance(1);
                SqlParams[0].Name = "@Code";
                SqlParams[0].Value = Code;
                SqlParams[0].Type = System.Data.SqlDbType.Int;




                // The filled array is handed over only after name, value and type are all set, so
                // the data layer sees one complete @Code parameter.
                return DLGeneral.Select_CarKind(SqlParams);
            }
            catch
            {
                return false;
            }
        }

        public bool Select_City(int Code)
        {
            try
            {
                CommonLayer.SqlParamStruct[] SqlParams = sqlPar.GetInstance(1);
                SqlParams[0].Name = "@Code";
                SqlParams[0].Value = Code;
                SqlParams[0].Type = System.Data.SqlDbType.Int;




                return DLGeneral.Select_City(SqlParams);
            }
            catch
            {
                return false;
            }
        }

        public bool Select_RollFromIOINFO(int Code)
        {
            try
            {
                CommonLayer.SqlParamStruct[] SqlParams = sqlPar.GetInstance(1);
                SqlParams[0].Name = "@Code";
                SqlParams[0].Value = Code;
                SqlParams[0].Type = System.Data.SqlDbType.Int;




                return DLGeneral.Select_RollIOinfo(SqlParams);
            }
            catch
            {
                return false;
            }
        }

        public bool Check_RollDetailUsage(int rollID, int carKindID)
        {
            try
            {
                CommonLayer.SqlParamStruct[] SqlParams = sqlPar.GetInstance(2);
                SqlParams[0].Name = "@RollID";
                SqlParams[0].Value = rollID;
                SqlParams[0].Type = System.Data.SqlDbType.Int;
                SqlParams[1].Name = "@CarKindID";
                SqlParams[1].Value = carKindID;
                SqlParams[1].Type = System.Data.SqlDbType.Int;
                return DLGeneral.Check_RollDetailUsage(SqlParams);
            }
            catch
            {
                return false;
            }
        }

        public bool Select_RollFromKartDateRoll(int Code)
        {
            try
            {
                CommonLayer.SqlParamStruct[] SqlParams = sqlPar.GetInstance(1);
                SqlParams[0].Name = "@Code";
                SqlParams[0].Value = Code;
                SqlParams[0].Type = System.Data.SqlDbType.Int;




                return DLGeneral.Select_RollKartDateRoll(SqlParams);
            }
            catch
            {
                return false;
            }
        }
        public bool Select_RollFromSetting(int Code)
        {
            try
            {
                CommonLayer.SqlParamStruct[] SqlParams = sqlPar.GetInstance(1);
                SqlParams[0].Name = "@Code";
                SqlParams[0].Value = Code;
                SqlParams[0].Type = System.Data.SqlDbType.Int;




                return DLGeneral.Select_RollSetting(SqlParams);
            }
            catch
            {
                return false;
            }
        }
        public bool Select_CarPrInfo(int Code)
        {
            try
            {
                CommonLayer.SqlParamStruct[] SqlParams = sqlPar.GetInstance(1);
                SqlParams[0].Name = "@Code";
                SqlParams[0].Value = Code;
                SqlParams[0].Type = System.Data.SqlDbType.Int;




                return DLGeneral.Select_CarPrInfo(SqlParams);
            }
            catch
            {
                return false;
            }
        }

        public bool Select_Color(int Code)
        {
            try
            {
                CommonLayer.SqlParamStruct[] SqlParams = sqlPar.GetInstance(1);
                SqlParams[0].Name = "@Code";
                SqlParams[0].Value = Code;
                SqlParams[0].Type = System.Data.SqlDbType.Int;




                return DLGeneral.Select_Color(SqlParams);
            }
            catch
            {
                return false;
            }
        }


        public bool Delete_CarName(int Code)
        {
            try
            {
                CommonLayer.SqlParamStruct[] SqlParams = sqlPar.GetInstance(1);
                SqlParams[0].Name = "@Code";
                SqlParams[0].Value = Code;
                SqlParams[0].Type = System.Data.SqlDbType.Int;




                return DLGeneral.Delete_CarName(SqlParams);
            }
            catch
            {
                return false;
            }
        }

        public bool Delete_CarKind(int Code)
        {
            try
            {
                CommonLayer.SqlParamStruct[] SqlParams = sqlPar.GetInstance(1);
                SqlParams[0].Name = "@Code";
                SqlParams[0].Value = Code;
                SqlParams[0].Type = System.Data.SqlDbType.Int;




                return DLGeneral.Delete_CarKind(SqlParams);
            }
            catch
            {
                return false;
            }
        }
        public bool Delete_City(int Code)
        {
            try
            {
                CommonLayer.SqlParamStruct[] SqlParams = sqlPar.GetInstance(1);
                SqlParams[0].Name = "@Code";
                SqlParams[0].Value = Code;
                SqlParams[0].Type = System.Data.SqlDbType.Int;




                return DLGeneral.Delete_City(SqlParams);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Unlike the other deletes, the code here is a string and is sent as SqlDbType.Char, not
        /// Int.
        /// </summary>
        public bool Delete_Kart(string Code)
        {
            try
            {
                CommonLayer.SqlParamStruct[] SqlParams = sqlPar.GetInstance(1);
                SqlParams[0].Name = "@Code";
                SqlParams[0].Value = Code;
                SqlParams[0].Type = System.Data.SqlDbType.Char;




                return DLGeneral.Delete_Kart(SqlParams);
            }
            catch
            {
                return false;
            }
        }
        public bool Delete_CarPrInfo(int Code)
        {
            try
            {
                CommonLayer.SqlParamStruct[] SqlParams = sqlPar.GetInstance(1);
                SqlParams[0].Name = "@Code";
                SqlParams[0].Value = Code;
                SqlParams[0].Type = System.Data.SqlDbType.Int;




                return DLGeneral.Delete_CarPrInfo(SqlParams);
            }
            catch
            {
                return false;
            }
        }
        public bool Delete_KartDateRoll(int Code)
        {
            try
            {
                CommonLayer.SqlParamStruct[] SqlParams = sqlPar.GetInstance(1);
                SqlParams[0].Name = "@Code";
                SqlParams[0].Value = Code;
                SqlParams[0].Type = System.Data.SqlDbType.Int;




                return DLGeneral.Delete_KartDateRoll(SqlParams);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Calls DLGeneral.Delete_IORecord, spelled with different casing from this method's name.
        /// </summary>
        public bool Delete_IoRecord(int Code)
        {
            try
            {
                CommonLayer.SqlParamStruct[] SqlParams = sqlPar.GetInstance(1);
                SqlParams[0].Name = "@Code";
                SqlParams[0].Value = Code;
                SqlParams[0].Type = System.Data.SqlDbType.Int;




                return DLGeneral.Delete_IORecord(SqlParams);
            }
            catch
            {
                return false;
            }
        }
        public bool Delete_Color(int Code)
        {
            try
            {
                CommonLayer.SqlParamStruct[] SqlParams = sqlPar.GetInstance(1);
                SqlParams[0].Name = "@Code";
                SqlParams[0].Value = Code;
                SqlParams[0].Type = System.Data.SqlDbType.Int;




                return DLGeneral.Delete_Color(SqlParams);
            }
            catch
            {
                return false;
            }
        }

        public bool Check_KartDate_4Else(string FD, string TD, string KartID, int KartDateRollId)
        {

            CommonLayer.SqlParamStruct[] SqlParams = sqlPar.GetInstance(2);
            SqlParams[0].Name = "@Code";
            SqlParams[0].Value = KartDateRollId;
            SqlParams[0].Type = System.Data.SqlDbType.Int;
            SqlParams[1].Name = "@KartID";
            SqlParams[1].Value = KartID;
            SqlParams[1].Type = System.Data.SqlDbType.Char;
            bool flag = false;

            // A null table or an empty one both count as no clash, so the result is true.
            DataTable dtLoc = DLGeneral.Check_KartDate_4Else(SqlParams);
            if (dtLoc == null)
                flag = true;
            else if (dtLoc.Rows.Count == 0)
                flag = true;
            else
            {
                bool flagLoc = true;
                try
                {
                    for (int i = 0; i < dtLoc.Rows.Count; i++)
                    {
                        // FD and TD are parsed again for every row. An unparseable string or cell
                        // throws, and the catch below turns that into false.
                        DateTime FDA = Convert.ToDateTime(FD),
                                 TDA = Convert.ToDateTime(TD),
                                 BegDate = Convert.ToDateTime(dtLoc.Rows[i]["BeginDate"].ToString()),
                                 EndDate = Convert.ToDateTime(dtLoc.Rows[i]["Enddate"].ToString());


                        DateTime FDAA = Convert.ToDateTime(FD),
                                 TDAA = Convert.ToDateTime(TD),
                                 BegDateA = Convert.ToDateTime(dtLoc.Rows[i]["BeginDate"].ToString()),
                                 EndDateA = Convert.ToDateTime(dtLoc.Rows[i]["Enddate"].ToString());
                        if ((FDAA < BegDateA && TDAA < BegDateA) || (FDAA > EndDateA && TDAA > EndDateA))
                            flag = true;

                        // Endpoints that are equal count as a clash. With days as numbers and a
                        // row spanning 1–15: FD–TD 10–20 clashes because FD lies inside; 15–20
                        // clashes because FD equals EndDate; 1–30 clashes because it encloses the
                        // row; 16–20 does not clash.
                        if ((FDA < EndDate && FDA > BegDate) || (TDA < EndDate && TDA > BegDate) ||
                            (TDA == BegDate || FDA == BegDate || TDA == EndDate || FDA == EndDate) || (FDA < BegDate && TDA > EndDate))
                        {
                            // Once cleared, flagLoc is never set back to true, so a single
                            // clashing row decides the result even though the loop keeps running.
                            flagLoc = false;
                        }
                    }
                    // The loop's verdict replaces anything set in flag earlier, so only flagLoc
                    // decides the result when rows exist.
                    flag = flagLoc;
                }
                catch
                {
                    // Any parse failure in the loop reports a clash (false), not a free range.
                    flag = false;
                }
            }
            return flag;
        }
        /// <summary>
        /// Returns 0 when the procedure gives no table or no rows, so callers must treat 0 as "no
        /// roll found".
        /// </summary>
        public int return_minRollId(int Trt)
        {
            // minCode keeps its 0 starting value unless a first row exists.
            int minCode = 0;
            CommonLayer.SqlParamStruct[] SqlParams = sqlPar.GetInstance(1);
            SqlParams[0].Name = "@trt";
            SqlParams[0].Value = Trt;
            SqlParams[0].Type = System.Data.SqlDbType.Int;

            // Runs the named procedure with one Int @trt parameter and reads only the first column
            // of the first row.
            DataTable dtLoc = DLGeneral.sp_ExecuteSqlScalar("sp_RollForClockIn", SqlParams);
            if (dtLoc != null)
                if (dtLoc.Rows.Count > 0)
                    minCode = Convert.ToInt32(dtLoc.Rows[0][0].ToString());
            return minCode;
        }
        /// <summary>
        /// Passes the name straight to the data layer with no parameter array and no exception
        /// handling.
        /// </summary>
        public string SelectSettingObj(string SettingName)
        {
            return DLGeneral.SelectSettingObj(SettingName);
        }
        /// <summary>
        /// The string and int overloads differ only in the value type, and each goes to the
        /// DLGeneral call that accepts that type.
        /// </summary>
        public void updateSettingObject(string Name, string value)
        {
            DLGeneral.UpdateSettingObj(Name, value);
        }
        public void updateSettingObject(string Name, int value)
        {
            DLGeneral.UpdateSettingObj(Name, value);
        }
    }
}
