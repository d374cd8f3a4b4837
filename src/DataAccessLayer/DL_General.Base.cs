/*
 * Thin wrappers that run named stored procedures for the program's base data: database info,
 * program calendar and properties, cities, colours, car names and kinds, languages and form-label
 * translations, database settings and name–value settings. Each method hands a procedure name and
 * parameters to DL_General's shared helpers: Table or TableOrNull for rows, Scalar for one value,
 * and sp_ExecuteSqlNonQuery for writes. These methods keep no state of their own, so they can be
 * called in any order.
 */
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
            // Uses Table rather than TableOrNull, so no null check is made here on what it
            // returns.
            return Table("sp_GetDatabase");
        }

        public DataTable GetCurrentProgramCalender(SqlParamStruct[] sqlPar)
        {
            return Table("sp_GetCurrentProgramCalender", sqlPar);
        }

        public DataTable GetCurrentProgramProperty(SqlParamStruct[] sqlPar)
        {
            return Table("sp_GetCurrentProgramProperty", sqlPar);
        }

        public bool Update_City(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_UpdateCity", sqlPar);
        }

        /// <summary>
        /// The rows are thrown away. The result is true exactly when TableOrNull hands back a table
        /// and false when it gives null, and every Select_ method here works this way.
        /// </summary>
        public bool Select_City(SqlParamStruct[] sqlPar)
        {
            return TableOrNull("sp_SelectCity", sqlPar) != null;
        }

        public bool Delete_City(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_DeleteCity", sqlPar);
        }

        public bool Update_Color(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_UpdateColor", sqlPar);
        }

        public bool Select_Color(SqlParamStruct[] sqlPar)
        {
            return TableOrNull("sp_SelectColor", sqlPar) != null;
        }

        public bool Delete_Color(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_DeleteColor", sqlPar);
        }

        public bool Update_carName(SqlParamStruct[] sqlPar)
        {
            // The car-name methods run the procedures named Car: sp_UpdateCar, sp_SelectCar and
            // sp_DeleteCar.
            return sp_ExecuteSqlNonQuery("sp_UpdateCar", sqlPar);
        }

        public bool Select_CarName(SqlParamStruct[] sqlPar)
        {
            return TableOrNull("sp_SelectCar", sqlPar) != null;
        }

        public bool Delete_CarName(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_DeleteCar", sqlPar);
        }

        public bool InsertCarKind(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_InsertCarKind", sqlPar);
        }

        public bool Update_carKind(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_UpdateCarKind", sqlPar);
        }

        public bool Select_CarKind(SqlParamStruct[] sqlPar)
        {
            return TableOrNull("sp_SelectCarKind", sqlPar) != null;
        }

        public bool Delete_CarKind(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_DeleteCarKind", sqlPar);
        }

        public bool InsertLan(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_InsertLan", sqlPar);
        }

        public bool UpdateLan(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_UpdateLan", sqlPar);
        }

        public bool Insert_UpdateTrans(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_Insert_UpdateTrans", sqlPar);
        }

        public DataTable Dispaly_AllTranslat_FormLabel(int lanCode, string formName)
        {
            // Parameters is given parameter names and values in turn: first @LanCode with the
            // language code, then @FormName.
            return Table("sp_Dispaly_AllTranslat_FormLabel", Parameters("@LanCode", lanCode, "@FormName", formName));
        }

        public DataTable GetDataBaseSetting()
        {
            // Unlike GetDatabase, this can return null, so callers must test for it before reading
            // rows.
            return TableOrNull("sp_GetDataBaseSetting");
        }

        public bool Update_DataBase_Setting_To_DataBase(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_Update_DataBase_Setting", sqlPar);
        }

        public bool Update_Setting(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_UpdateSetting", sqlPar);
        }

        public bool Need_Pelak()
        {
            // The scalar is unboxed straight to bool. A null result throws NullReferenceException,
            // and any boxed type other than bool throws InvalidCastException.
            return (bool)Scalar("sp_Need_Pelak");
        }

        public string SelectSettingObj(string name)
        {
            // A null scalar becomes an empty string through ??, and DBNull's ToString also gives
            // an empty string, so a missing setting reads as "".
            return (Scalar("sp_SelectSettingObj", Parameters("@Name", name)) ?? "").ToString();
        }

        public void UpdateSettingObj(string name, string value)
        {
            // The bool from sp_ExecuteSqlNonQuery is not passed on, so this overload returns
            // nothing.
            sp_ExecuteSqlNonQuery("sp_UpdateSettingObj", Parameters("@Name", name, "@Value", value));
        }

        public void UpdateSettingObj(string name, int value)
        {
            // The number is stored as its text through the same procedure, so SelectSettingObj
            // later returns it as a string, for example 25 comes back as "25".
            sp_ExecuteSqlNonQuery("sp_UpdateSettingObj", Parameters("@Name", name, "@Value", value.ToString()));
        }

        public bool Select_RollSetting(SqlParamStruct[] sqlPar)
        {
            return TableOrNull("sp_SelectRollSetting", sqlPar) != null;
        }
    }
}
