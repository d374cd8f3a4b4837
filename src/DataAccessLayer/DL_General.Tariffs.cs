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
        public DataSet GetRoll(SqlParamStruct[] p)
        {
            var ds = Run("sp_GetRoll", CommandType.StoredProcedure, p);
            ds.Tables[0].TableName = "Roll";
            ds.Tables[1].TableName = "RollPrice";
            ds.Tables[2].TableName = "RollDuration";
            return ds;
        }

        public bool Insert_Edit_Delete_Roll(SqlParamStruct[] p, string type, ref int code)
        {
            return InsertEditDelete("Roll", p, type, ref code);
        }

        public bool Insert_Edit_Delete_RollDiuration(SqlParamStruct[] p, string type, ref int code)
        {
            return InsertEditDeleteDetail("RollDiuration", p, type, ref code);
        }

        public bool Insert_Edit_Delete_RollPrice(SqlParamStruct[] p, string type, ref int code)
        {
            return InsertEditDeleteDetail("RollPrice", p, type, ref code);
        }

        /// <summary>
        /// As InsertEditDelete, but delete sends every parameter: the delete procedures of price and
        /// duration rows also serve UpdateDataSet, which sends them all.
        /// </summary>
        private bool InsertEditDeleteDetail(string name, SqlParamStruct[] p, string type, ref int code)
        {
            return type.ToLower().Trim() == "delete" ? sp_ExecuteSqlNonQuery("sp_Delete" + name, p) : InsertEditDelete(name, p, type, ref code);
        }

        /// <summary>
        /// One figure of the tariff (Kind, TopPrice, LessPrice, Raiegan); 0 when there is no such tariff.
        /// </summary>
        private int RollFigure(int rollId, string column)
        {
            var dt = TableOrNull("sp_RollFigures", P("@RollId", rollId));
            return dt == null ? 0 : Convert.ToInt32(dt.Rows[0][column]);
        }

        public int Roll_Kind(int rollId) { return RollFigure(rollId, "Kind"); }
        public int Roll_Topmin(int rollId) { return RollFigure(rollId, "TopPrice"); }
        public int Roll_Lessmin(int rollId) { return RollFigure(rollId, "LessPrice"); }
        public int Roll_Raiegan(int rollId) { return RollFigure(rollId, "Raiegan"); }

        public string SelectRollCode(SqlParamStruct[] p)
        {
            return (Scalar("sp_SelectRollCode", p) ?? "").ToString();
        }

        public DataTable Check_roll_hasprice(SqlParamStruct[] p) { return TableOrNull("sp_Check_roll_hasprice", p); }
        public bool Select_RollIOinfo(SqlParamStruct[] p) { return TableOrNull("sp_SelectRollIOinfo", p) != null; }
        public bool Select_RollKartDateRoll(SqlParamStruct[] p) { return TableOrNull("sp_SelectRollKartDateRoll", p) != null; }
        public bool Check_RollDetailUsage(SqlParamStruct[] p) { return TableOrNull("sp_Check_RollDetailUsage", p) != null; }

        /// <summary>
        /// The price rows of the tariff for the car kind, in time order.
        /// </summary>
        public DataTable Check_Price_CarKind(int rollId, int carKindId)
        {
            return Table("sp_RollPrice_ForKind", P("@RollId", rollId, "@CarkindId", carKindId));
        }

        public DataTable Check_Price_CarKind_Edit(int rollId, int carKindId, int code)
        {
            return Table("sp_RollPrice_ForKindEdit", P("@RollId", rollId, "@CarkindId", carKindId, "@Code", code));
        }

        /// <summary>
        /// The duration rows of the tariff for the car kind.
        /// </summary>
        public DataTable Check_Diuration_KarKind(int rollId, int carKindId)
        {
            return Table("sp_RollDuration_ForKind", P("@RollId", rollId, "@CarkindId", carKindId));
        }

        public DataTable Check_Diuration_KarKindEdit(int rollId, int carKindId, int code)
        {
            return Table("sp_RollDuration_ForKindEdit", P("@RollId", rollId, "@CarkindId", carKindId, "@Code", code));
        }

        public DataTable Check_Roll4kind_pric(int rollId, int carKindId) { return Check_Price_CarKind(rollId, carKindId); }
        public DataTable Check_Roll4kind_Diu(int rollId, int carKindId) { return Check_Diuration_KarKind(rollId, carKindId); }
        public DataTable Roll_Price_Cal(int rollId, int carKindId) { return Check_Price_CarKind(rollId, carKindId); }
        public DataTable Roll_HourMax_input(int rollId, int carKindId) { return Check_Price_CarKind(rollId, carKindId); }
        public DataTable Roll_Diuration_Cal(int rollId, int carKindId) { return Check_Diuration_KarKind(rollId, carKindId); }
    }
}
