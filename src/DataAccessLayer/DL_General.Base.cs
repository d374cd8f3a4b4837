using System.Data;
using CommonLayer;

namespace DataAccessLayer
{
    /// <summary>
    /// Base data and settings: cities, colours, car names and kinds, languages, settings, the
    /// program's calendar.
    /// </summary>
    public partial class DL_General
    {
        public DataTable GetDatabase()
        {
            return Table("sp_GetDatabase");
        }

        public DataTable GetCurrentProgramCalender(SqlParamStruct[] p)
        {
            return Table("sp_GetCurrentProgramCalender", p);
        }

        public DataTable GetCurrentProgramProperty(SqlParamStruct[] p)
        {
            return Table("sp_GetCurrentProgramProperty", p);
        }

        public bool Update_City(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_UpdateCity", p); }
        public bool Select_City(SqlParamStruct[] p) { return TableOrNull("sp_SelectCity", p) != null; }
        public bool Delete_City(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_DeleteCity", p); }

        public bool Update_Color(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_UpdateColor", p); }
        public bool Select_Color(SqlParamStruct[] p) { return TableOrNull("sp_SelectColor", p) != null; }
        public bool Delete_Color(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_DeleteColor", p); }

        public bool Update_carName(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_UpdateCar", p); }
        public bool Select_CarName(SqlParamStruct[] p) { return TableOrNull("sp_SelectCar", p) != null; }
        public bool Delete_CarName(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_DeleteCar", p); }

        public bool InsertCarKind(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_InsertCarKind", p); }
        public bool Update_carKind(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_UpdateCarKind", p); }
        public bool Select_CarKind(SqlParamStruct[] p) { return TableOrNull("sp_SelectCarKind", p) != null; }
        public bool Delete_CarKind(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_DeleteCarKind", p); }

        public bool InsertLan(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_InsertLan", p); }
        public bool UpdateLan(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_UpdateLan", p); }
        public bool Insert_UpdateTrans(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_Insert_UpdateTrans", p); }

        public DataTable Dispaly_AllTranslat_FormLabel(int lanCode, string formName)
        {
            return Table("sp_Dispaly_AllTranslat_FormLabel", P("@LanCode", lanCode, "@FormName", formName));
        }

        public DataTable GetDataBaseSetting()
        {
            return TableOrNull("sp_GetDataBaseSetting");
        }

        public bool Update_DataBase_Setting_To_DataBase(SqlParamStruct[] p)
        {
            return sp_ExecuteSqlNonQuery("sp_Update_DataBase_Setting", p);
        }

        public bool Update_Setting(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_UpdateSetting", p); }

        public bool Need_Pelak()
        {
            return (bool)Scalar("sp_Need_Pelak");
        }

        public string SelectSettingObj(string name)
        {
            return (Scalar("sp_SelectSettingObj", P("@Name", name)) ?? "").ToString();
        }

        public void UpdateSettingObj(string name, string value)
        {
            sp_ExecuteSqlNonQuery("sp_UpdateSettingObj", P("@Name", name, "@Value", value));
        }

        public void UpdateSettingObj(string name, int value)
        {
            sp_ExecuteSqlNonQuery("sp_UpdateSettingObj", P("@Name", name, "@Value", value.ToString()));
        }

        public bool Select_RollSetting(SqlParamStruct[] p) { return TableOrNull("sp_SelectRollSetting", p) != null; }
    }
}
