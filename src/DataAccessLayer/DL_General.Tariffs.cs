/*
 * Reads and writes tariffs (Roll rows) with their price and duration rows through stored
 * procedures. GetRoll returns a whole tariff as one DataSet of three named tables, and each single
 * figure of a tariff comes from one shared lookup. Per-car-kind price and duration reads are
 * reused under several method names. Writes to the tariff itself go through InsertEditDelete,
 * while price and duration writes go through InsertEditDeleteDetail, which sends the full
 * parameter set on delete.
 */
using System;
using System.Data;
using CommonLayer;

namespace DataAccessLayer
{
    /// <summary>
    /// Tariffs: rules, prices and durations.
    /// </summary>
    public partial class DL_General
    {
        /// <summary>
        /// The tariff with its tables RollPrice and RollDuration.
        /// </summary>
        public DataSet GetRoll(SqlParamStruct[] sqlPar)
        {
            // The three result sets are named by position, in the order Roll, RollPrice,
            // RollDuration. A procedure returning fewer than three makes the indexer throw
            // IndexOutOfRangeException.
            var ds = Run("sp_GetRoll", CommandType.StoredProcedure, sqlPar);
            ds.Tables[0].TableName = "Roll";
            ds.Tables[1].TableName = "RollPrice";
            ds.Tables[2].TableName = "RollDuration";
            return ds;
        }

        public bool Insert_Edit_Delete_Roll(SqlParamStruct[] sqlPar, string type, ref int code)
        {
            return InsertEditDelete("Roll", sqlPar, type, ref code);
        }

        public bool Insert_Edit_Delete_RollDiuration(SqlParamStruct[] sqlPar, string type, ref int code)
        {
            // The name stays "RollDiuration", so a delete runs sp_DeleteRollDiuration.
            return InsertEditDeleteDetail("RollDiuration", sqlPar, type, ref code);
        }

        public bool Insert_Edit_Delete_RollPrice(SqlParamStruct[] sqlPar, string type, ref int code)
        {
            return InsertEditDeleteDetail("RollPrice", sqlPar, type, ref code);
        }

        /// <summary>
        /// As InsertEditDelete, but delete sends every parameter: the delete procedures of price and
        /// duration rows also serve UpdateDataSet, which sends them all.
        /// </summary>
        private bool InsertEditDeleteDetail(string name, SqlParamStruct[] sqlPar, string type, ref int code)
        {
            // The type is compared after ToLower and Trim. For example, "Delete " runs
            // sp_DeleteRollPrice with all of sqlPar and leaves code unchanged, while "insert" or
            // "update" go to InsertEditDelete under the same name.
            return type.ToLower().Trim() == "delete" ? sp_ExecuteSqlNonQuery("sp_Delete" + name, sqlPar) : InsertEditDelete(name, sqlPar, type, ref code);
        }

        /// <summary>
        /// One figure of the tariff (Kind, TopPrice, LessPrice, Raiegan); 0 when there is no such tariff.
        /// </summary>
        private int RollFigure(int rollId, string column)
        {
            // Every figure reruns sp_RollFigures, so reading Kind, TopPrice, LessPrice and Raiegan
            // makes four separate calls.
            var dt = TableOrNull("sp_RollFigures", Parameters("@RollId", rollId));
            // Only the first row is read. For example, Roll_Topmin(3) returns row 0's TopPrice for
            // @RollId 3. A DBNull value makes Convert.ToInt32 throw InvalidCastException, and an
            // unknown column name makes the row indexer throw ArgumentException.
            return dt == null ? 0 : Convert.ToInt32(dt.Rows[0][column]);
        }

        public int Roll_Kind(int rollId)
        {
            return RollFigure(rollId, "Kind");
        }

        public int Roll_Topmin(int rollId)
        {
            return RollFigure(rollId, "TopPrice");
        }

        public int Roll_Lessmin(int rollId)
        {
            return RollFigure(rollId, "LessPrice");
        }

        public int Roll_Raiegan(int rollId)
        {
            return RollFigure(rollId, "Raiegan");
        }

        public string SelectRollCode(SqlParamStruct[] sqlPar)
        {
            // The code comes back as text, "" when the scalar is null or DBNull.
            return (Scalar("sp_SelectRollCode", sqlPar) ?? "").ToString();
        }

        public DataTable Check_roll_hasprice(SqlParamStruct[] sqlPar)
        {
            return TableOrNull("sp_Check_roll_hasprice", sqlPar);
        }

        public bool Select_RollIOinfo(SqlParamStruct[] sqlPar)
        {
            return TableOrNull("sp_SelectRollIOinfo", sqlPar) != null;
        }

        public bool Select_RollKartDateRoll(SqlParamStruct[] sqlPar)
        {
            return TableOrNull("sp_SelectRollKartDateRoll", sqlPar) != null;
        }

        public bool Check_RollDetailUsage(SqlParamStruct[] sqlPar)
        {
            return TableOrNull("sp_Check_RollDetailUsage", sqlPar) != null;
        }

        /// <summary>
        /// The price rows of the tariff for the car kind, in time order.
        /// </summary>
        public DataTable Check_Price_CarKind(int rollId, int carKindId)
        {
            return Table("sp_RollPrice_ForKind", Parameters("@RollId", rollId, "@CarkindId", carKindId));
        }

        public DataTable Check_Price_CarKind_Edit(int rollId, int carKindId, int code)
        {
            // The Edit variant adds @Code to the same kind of lookup, giving the procedure a third
            // input.
            return Table("sp_RollPrice_ForKindEdit", Parameters("@RollId", rollId, "@CarkindId", carKindId, "@Code", code));
        }

        /// <summary>
        /// The duration rows of the tariff for the car kind.
        /// </summary>
        public DataTable Check_Diuration_KarKind(int rollId, int carKindId)
        {
            return Table("sp_RollDuration_ForKind", Parameters("@RollId", rollId, "@CarkindId", carKindId));
        }

        public DataTable Check_Diuration_KarKindEdit(int rollId, int carKindId, int code)
        {
            return Table("sp_RollDuration_ForKindEdit", Parameters("@RollId", rollId, "@CarkindId", carKindId, "@Code", code));
        }

        public DataTable Check_Roll4kind_pric(int rollId, int carKindId)
        {
            // Returns the same rows as Check_Price_CarKind, and so do Roll_Price_Cal and
            // Roll_HourMax_input below.
            return Check_Price_CarKind(rollId, carKindId);
        }

        public DataTable Check_Roll4kind_Diu(int rollId, int carKindId)
        {
            // Returns the same rows as Check_Diuration_KarKind, and so does Roll_Diuration_Cal.
            return Check_Diuration_KarKind(rollId, carKindId);
        }

        public DataTable Roll_Price_Cal(int rollId, int carKindId)
        {
            return Check_Price_CarKind(rollId, carKindId);
        }

        public DataTable Roll_HourMax_input(int rollId, int carKindId)
        {
            return Check_Price_CarKind(rollId, carKindId);
        }

        public DataTable Roll_Diuration_Cal(int rollId, int carKindId)
        {
            return Check_Diuration_KarKind(rollId, carKindId);
        }
    }
}
