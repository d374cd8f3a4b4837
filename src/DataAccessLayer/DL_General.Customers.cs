using System.Data;
using CommonLayer;
using CommonLayer.Classes.Car;

namespace DataAccessLayer
{
    /// <summary>
    /// Customers, their cars, cards, card subscriptions and stolen cars.
    /// </summary>
    public partial class DL_General
    {
        /// <summary>
        /// The nine-field form (Insert_Update_Delete_Customer sends five) inserts and updates
        /// through sp_InsertCustomerFull / sp_UpdateCustomerFull; both delete through sp_DeleteCustomer.
        /// </summary>
        public bool Insert_Edit_Delete_Customer(SqlParamStruct[] p, string type, ref int code)
        {
            bool full = p.Length == 9 && type.ToLower().Trim() != "delete";
            return InsertEditDelete(full ? "CustomerFull" : "Customer", p, type, ref code);
        }

        public DataTable Check_NameCust_key(SqlParamStruct[] p) { return TableOrNull("sp_Check_NameCust_key", p); }
        public DataTable Check_Use_carperinfo(SqlParamStruct[] p) { return Table("sp_Check_Use_carperinfo", p); }

        public int GetAllMemberReservecPlaceSum()
        {
            return System.Convert.ToInt32(Scalar("sp_GetAllMemberReservecPlaceSum"));
        }

        public bool Insert_Edit_Delete_CarPrInfo(SqlParamStruct[] p, string type, ref int code)
        {
            return InsertEditDelete("CarPrInfo", p, type, ref code);
        }

        public bool Select_CarPrInfo(SqlParamStruct[] p) { return TableOrNull("sp_SelectCarPrInfo", p) != null; }
        public bool Delete_CarPrInfo(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_DeleteCarPrInfo", p); }

        public DataTable Check_Carpriondo_Who(int customerId) { return Table("sp_Check_Carprinfo_Who", P("@CustomerId", customerId)); }
        public DataTable Display_carperinfo_4customer(int customerId) { return Table("sp_Display_carperinfo_4customer", P("@CustomerId", customerId)); }
        public void All_Carper_Defualtfalse(int customerId) { sp_ExecuteSqlNonQuery("sp_All_Carper_Defualtfalse", P("@CustomerId", customerId)); }
        public void Update_Defult_carprinfo_yes(int customerId) { sp_ExecuteSqlNonQuery("sp_Update_Defult_carprinfo_yes", P("@CustomerId", customerId)); }
        public DataTable Display_CarPrinfo_ChangPlak_Isuser(int carPrInfoId) { return Table("sp_Display_CarPrinfo_ChangPlak_Isuser", P("@CarPrInfoId", carPrInfoId)); }

        public bool Insert_Edit_Delete_Kart(SqlParamStruct[] p, string type)
        {
            int code = 0;
            return InsertEditDelete("Kart", p, type, ref code);
        }

        public bool Select_kart(SqlParamStruct[] p) { return TableOrNull("sp_SelectKart", p) != null; }
        public bool Delete_Kart(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_DeleteKart", p); }
        public DataTable checkKartvalid(string no) { return Table("sp_checkKartvalid", P("@Code", no)); }
        public DataTable Check_Index_Kart(string kartNo) { return TableOrNull("sp_Check_Index_Kart", P("@KartId", kartNo)); }
        public bool check_kartTime_Valid_now(SqlParamStruct[] p) { return TableOrNull("sp_check_kartTime_Valid_now", p) != null; }

        public bool Insert_Edit_Delete_KartdateRoll(SqlParamStruct[] p, string type, ref int code)
        {
            return InsertEditDelete("KartDateRoll", p, type, ref code);
        }

        public bool Delete_KartDateRoll(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_DeleteKartDateRoll", p); }
        public bool Check_Vali_Kartdate(SqlParamStruct[] p) { return TableOrNull("sp_Check_Vali_Kartdate", p) != null; }
        public DataTable Check_KartDate_4Else(SqlParamStruct[] p) { return TableOrNull("sp_Check_KartDate_4Else", p); }
        public DataTable Check_kartdateroll_JustUser(string kartId, string date) { return Table("sp_Check_kartdateroll_JustUser", P("@KartId", kartId, "@Date", date)); }
        public DataTable Check_kartdateroll_code(string kartId, string date, string sp) { return Table(sp, P("@KartId", kartId, "@Date", date)); }
        public DataTable Check_kartdateroll_infocust(int custCode) { return Table("sp_Check_kartdateroll_infocust", P("@CustomerId", custCode)); }
        public DataTable Check_isCustomer(string kartId, string sp) { return Table(sp, P("@KartId", kartId)); }
        public bool Update_kartdateroll_reminV(SqlParamStruct[] p) { return sp_ExecuteSqlNonQuery("sp_Update_kartdateroll_reminV", p); }

        public string GetCustomerIdByCard(string card)
        {
            return (Scalar("sp_GetCustomerIdByCard", P("@CardId", card)) ?? "").ToString();
        }

        public bool Insert_Edit_Delete_StolenCar(SqlParamStruct[] p, string type)
        {
            int code = 0;
            return InsertEditDelete("StolenCar", p, type, ref code);
        }

        public DataTable Check_StolenCar(CarPrInfo car)
        {
            return Table("sp_Check_StolenCar", P("@PelakNo", car.PelakNo, "@PelakSerial", car.PelakSerial, "@CityId", car.CityId));
        }
    }
}
