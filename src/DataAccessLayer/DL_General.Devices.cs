using System.Data;
using CommonLayer;

namespace DataAccessLayer
{
    /// <summary>
    /// Devices: clocks, lanes, cameras, gates.
    /// </summary>
    public partial class DL_General
    {
        public bool Update_Clock(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_UpdateClock", p); }
        public bool Update_ClockBase(string sp, SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery(sp, p); }
        public bool Select_ClockBaseByID(SqlParamStruct[] p) { return TableOrNull("sp_SelectClockBaseByID", p) != null; }
        public bool Select_Clock(SqlParamStruct[] p) { return TableOrNull("sp_SelectClock", p) != null; }
        public bool Delete_ClockBase(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_DeleteClockBase", p); }
        public bool Delete_Clock(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_DeleteClock", p); }

        /// <summary>
        /// The clock's rows, one a lane; null when it has none.
        /// </summary>
        public DataTable GetClockByID(int clockId) { return TableOrNull("sp_GetClockByID", P("@ClockID", clockId)); }
        public DataTable GetClockConnection(int clockId) { return TableOrNull("sp_GetClockConnection", P("@ClockID", clockId)); }

        public bool Update_ClockTCPDetail(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_UpdateClockTRT", p); }
        public bool UpdateClockTrtRecognitionType(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_UpdateClockTrtRecognitionType", p); }
        public int SelectRecognitionType(SqlParamStruct[] p) { return System.Convert.ToInt32(Scalar("sp_SelectRecognitionType", p)); }
        public int SelectRecognitionTypeNonMember(SqlParamStruct[] p) { return System.Convert.ToInt32(Scalar("sp_SelectRecognitionTypeNonMember", p)); }
        public bool Delete_ClockTRT(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_DeleteClockTRT", p); }
        public int SelectRowCount() { return System.Convert.ToInt32(Scalar("sp_SelectRowCount")); }

        public DataSet GetCameraList(string sp) { return Run(sp, CommandType.StoredProcedure, null); }
        public bool UpdateCameraBaseIsAnpr(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_UpdateCameraBaseIsAnpr", p); }
        public int SelectCameraId(SqlParamStruct[] p) { return System.Convert.ToInt32(Scalar("sp_SelectCameraId", p)); }
        public string SelectCameraName(SqlParamStruct[] p) { return (Scalar("sp_SelectCameraName", p) ?? "").ToString(); }
        public int SelectCameraClock(SqlParamStruct[] p) { return System.Convert.ToInt32(Scalar("sp_SelectCameraClock", p)); }
        public bool DeleteCameraClockByClockTrtId(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_DeleteCameraClockByCamera", p); }
        public bool Delete_CameraClock(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_Delete_CameraClock", p); }

        public bool Delete_Gate(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_DeleteGate", p); }
        public bool InsertUserClock(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_InsertUserClock", p); }
        public bool DeleteUserClock(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_DeleteUserClock", p); }

        /// <summary>
        /// Active clocks with their lanes, in tables ClockTCP and ClockSerial.
        /// </summary>
        public DataSet GetAllActiveClocks(bool checkUserPermission)
        {
            return ActiveClocks("sp_GetAllActiveClocks", null);
        }

        public DataSet GetAllActiveClocks(bool checkUserPermission, SqlParamStruct[] p)
        {
            return ActiveClocks("sp_GetAllActiveClocksByUser", p);
        }

        private DataSet ActiveClocks(string sp, SqlParamStruct[] p)
        {
            var ds = Run(sp, CommandType.StoredProcedure, p);
            ds.Tables[0].TableName = "ClockTCP";
            ds.Tables[1].TableName = "ClockSerial";
            return ds;
        }
    }
}
