/*
 * Runs the stored procedures for clocks, their lanes (ClockTRT rows), cameras linked to clocks,
 * gates, and which users may use which clock. Most methods forward a procedure name and parameters
 * to the shared helpers and return the table, the bool of a write, or a scalar converted to int or
 * string. Active clocks come back as a DataSet whose first two tables are renamed ClockTCP and
 * ClockSerial, so callers can pick them by name.
 */
using System.Data;
using CommonLayer;

namespace DataAccessLayer
{
    /// <summary>
    /// Devices: clocks, lanes, cameras, gates.
    /// </summary>
    public partial class DL_General
    {
        public bool Update_Clock(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_UpdateClock", sqlPar);
        }

        public bool Update_ClockBase(string sp, SqlParamStruct[] sqlPar)
        {
            // The caller supplies the stored procedure name, and only the parameters and the bool
            // result are fixed here.
            return sp_ExecuteSqlNonQuery(sp, sqlPar);
        }

        public bool Select_ClockBaseByID(SqlParamStruct[] sqlPar)
        {
            return TableOrNull("sp_SelectClockBaseByID", sqlPar) != null;
        }

        public bool Select_Clock(SqlParamStruct[] sqlPar)
        {
            return TableOrNull("sp_SelectClock", sqlPar) != null;
        }

        public bool Delete_ClockBase(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_DeleteClockBase", sqlPar);
        }

        public bool Delete_Clock(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_DeleteClock", sqlPar);
        }

        /// <summary>
        /// The clock's rows, one a lane; null when it has none.
        /// </summary>
        public DataTable GetClockByID(int clockId)
        {
            return TableOrNull("sp_GetClockByID", Parameters("@ClockID", clockId));
        }

        public DataTable GetClockConnection(int clockId)
        {
            // Like GetClockByID, this uses TableOrNull, so callers must handle a null result.
            return TableOrNull("sp_GetClockConnection", Parameters("@ClockID", clockId));
        }

        public bool Update_ClockTCPDetail(SqlParamStruct[] sqlPar)
        {
            // This runs sp_UpdateClockTRT, the same procedure name family as Delete_ClockTRT.
            return sp_ExecuteSqlNonQuery("sp_UpdateClockTRT", sqlPar);
        }

        public bool UpdateClockTrtRecognitionType(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_UpdateClockTrtRecognitionType", sqlPar);
        }

        public int SelectRecognitionType(SqlParamStruct[] sqlPar)
        {
            // A null scalar becomes 0 through Convert.ToInt32, while DBNull throws;
            // SelectRecognitionTypeNonMember, SelectCameraId and SelectCameraClock convert their
            // results the same way.
            return System.Convert.ToInt32(Scalar("sp_SelectRecognitionType", sqlPar));
        }

        public int SelectRecognitionTypeNonMember(SqlParamStruct[] sqlPar)
        {
            return System.Convert.ToInt32(Scalar("sp_SelectRecognitionTypeNonMember", sqlPar));
        }

        public bool Delete_ClockTRT(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_DeleteClockTRT", sqlPar);
        }

        /// <summary>
        /// The scalar is converted to int the same way, so a null result reads as a row count of 0.
        /// </summary>
        public int SelectRowCount()
        {
            return System.Convert.ToInt32(Scalar("sp_SelectRowCount"));
        }

        public DataSet GetCameraList(string sp)
        {
            // Runs the caller-named procedure with no parameters and returns every result set
            // untouched.
            return Run(sp, CommandType.StoredProcedure, null);
        }

        public bool UpdateCameraBaseIsAnpr(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_UpdateCameraBaseIsAnpr", sqlPar);
        }

        public int SelectCameraId(SqlParamStruct[] sqlPar)
        {
            return System.Convert.ToInt32(Scalar("sp_SelectCameraId", sqlPar));
        }

        public string SelectCameraName(SqlParamStruct[] sqlPar)
        {
            // A null or DBNull camera name comes back as "".
            return (Scalar("sp_SelectCameraName", sqlPar) ?? "").ToString();
        }

        public int SelectCameraClock(SqlParamStruct[] sqlPar)
        {
            return System.Convert.ToInt32(Scalar("sp_SelectCameraClock", sqlPar));
        }

        public bool DeleteCameraClockByClockTrtId(SqlParamStruct[] sqlPar)
        {
            // This runs sp_DeleteCameraClockByCamera with whatever parameters the caller built.
            return sp_ExecuteSqlNonQuery("sp_DeleteCameraClockByCamera", sqlPar);
        }

        public bool Delete_CameraClock(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_Delete_CameraClock", sqlPar);
        }

        public bool Delete_Gate(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_DeleteGate", sqlPar);
        }

        public bool InsertUserClock(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_InsertUserClock", sqlPar);
        }

        public bool DeleteUserClock(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_DeleteUserClock", sqlPar);
        }

        /// <summary>
        /// Active clocks with their lanes, in tables ClockTCP and ClockSerial.
        /// </summary>
        public DataSet GetAllActiveClocks(bool checkUserPermission)
        {
            // This overload runs sp_GetAllActiveClocks with no parameters; the overload taking
            // sqlPar runs sp_GetAllActiveClocksByUser.
            return ActiveClocks("sp_GetAllActiveClocks", null);
        }

        public DataSet GetAllActiveClocks(bool checkUserPermission, SqlParamStruct[] sqlPar)
        {
            return ActiveClocks("sp_GetAllActiveClocksByUser", sqlPar);
        }

        /// <summary>
        /// Tables are named by position, so the procedure must return the TCP clocks first and the
        /// serial clocks second. With fewer than two result sets, Tables[1] throws
        /// IndexOutOfRangeException.
        /// </summary>
        private DataSet ActiveClocks(string sp, SqlParamStruct[] sqlPar)
        {
            var ds = Run(sp, CommandType.StoredProcedure, sqlPar);
            ds.Tables[0].TableName = "ClockTCP";
            ds.Tables[1].TableName = "ClockSerial";
            return ds;
        }
    }
}
