/*
 * Runs the stored procedures for customers, their cars, cards, card subscriptions and stolen cars.
 * Whole-record writes go through InsertEditDelete, which takes a name such as Customer, CarPrInfo,
 * Kart, KartDateRoll or StolenCar, plus the type text and a ref code; single updates and deletes
 * call sp_ExecuteSqlNonQuery directly. Lookups return rows from Table or TableOrNull, check and
 * Select_ methods turn a TableOrNull result into a bool, and two lookups take their procedure name
 * from the caller.
 */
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
        public bool Insert_Edit_Delete_Customer(SqlParamStruct[] sqlPar, string type, ref int code)
        {
            // The type is lowered and trimmed before the test. For example, nine parameters with
            // "Update" pick CustomerFull, nine with " Delete " pick Customer, and five with
            // "insert" pick Customer. A null sqlPar or type throws before any procedure runs.
            bool full = sqlPar.Length == 9 && type.ToLower().Trim() != "delete";
            return InsertEditDelete(full ? "CustomerFull" : "Customer", sqlPar, type, ref code);
        }

        public DataTable Check_NameCust_key(SqlParamStruct[] sqlPar)
        {
            return TableOrNull("sp_Check_NameCust_key", sqlPar);
        }

        public DataTable Check_Use_carperinfo(SqlParamStruct[] sqlPar)
        {
            return Table("sp_Check_Use_carperinfo", sqlPar);
        }

        public int GetAllMemberReservecPlaceSum()
        {
            // Convert.ToInt32 turns a null scalar into 0, but a DBNull result throws
            // InvalidCastException.
            return System.Convert.ToInt32(Scalar("sp_GetAllMemberReservecPlaceSum"));
        }

        public bool Insert_Edit_Delete_CarPrInfo(SqlParamStruct[] sqlPar, string type, ref int code)
        {
            // The caller's code is passed by ref, so whatever InsertEditDelete writes to it
            // reaches the caller.
            return InsertEditDelete("CarPrInfo", sqlPar, type, ref code);
        }

        public bool Select_CarPrInfo(SqlParamStruct[] sqlPar)
        {
            return TableOrNull("sp_SelectCarPrInfo", sqlPar) != null;
        }

        public bool Delete_CarPrInfo(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_DeleteCarPrInfo", sqlPar);
        }

        public DataTable Check_Carpriondo_Who(int customerId)
        {
            return Table("sp_Check_Carprinfo_Who", Parameters("@CustomerId", customerId));
        }

        public DataTable Display_carperinfo_4customer(int customerId)
        {
            return Table("sp_Display_carperinfo_4customer", Parameters("@CustomerId", customerId));
        }

        public void All_Carper_Defualtfalse(int customerId)
        {
            // The bool from sp_ExecuteSqlNonQuery is not returned, so the caller learns nothing
            // from the call; Update_Defult_carprinfo_yes works the same way.
            sp_ExecuteSqlNonQuery("sp_All_Carper_Defualtfalse", Parameters("@CustomerId", customerId));
        }

        public void Update_Defult_carprinfo_yes(int customerId)
        {
            sp_ExecuteSqlNonQuery("sp_Update_Defult_carprinfo_yes", Parameters("@CustomerId", customerId));
        }

        public DataTable Display_CarPrinfo_ChangPlak_Isuser(int carPrInfoId)
        {
            return Table("sp_Display_CarPrinfo_ChangPlak_Isuser", Parameters("@CarPrInfoId", carPrInfoId));
        }

        public bool Insert_Edit_Delete_Kart(SqlParamStruct[] sqlPar, string type)
        {
            // The local code takes InsertEditDelete's ref argument and is then dropped, so callers
            // of the card write get only the bool.
            int code = 0;
            return InsertEditDelete("Kart", sqlPar, type, ref code);
        }

        public bool Select_kart(SqlParamStruct[] sqlPar)
        {
            return TableOrNull("sp_SelectKart", sqlPar) != null;
        }

        public bool Delete_Kart(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_DeleteKart", sqlPar);
        }

        public DataTable checkKartvalid(string no)
        {
            // The card number goes in as @Code and the result comes from Table. Check_Index_Kart
            // below, by contrast, sends @KartId and can return null.
            return Table("sp_checkKartvalid", Parameters("@Code", no));
        }

        public DataTable Check_Index_Kart(string kartNo)
        {
            return TableOrNull("sp_Check_Index_Kart", Parameters("@KartId", kartNo));
        }

        public bool check_kartTime_Valid_now(SqlParamStruct[] sqlPar)
        {
            return TableOrNull("sp_check_kartTime_Valid_now", sqlPar) != null;
        }

        public bool Insert_Edit_Delete_KartdateRoll(SqlParamStruct[] sqlPar, string type, ref int code)
        {
            return InsertEditDelete("KartDateRoll", sqlPar, type, ref code);
        }

        public bool Delete_KartDateRoll(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_DeleteKartDateRoll", sqlPar);
        }

        public bool Check_Vali_Kartdate(SqlParamStruct[] sqlPar)
        {
            return TableOrNull("sp_Check_Vali_Kartdate", sqlPar) != null;
        }

        public DataTable Check_KartDate_4Else(SqlParamStruct[] sqlPar)
        {
            return TableOrNull("sp_Check_KartDate_4Else", sqlPar);
        }

        public DataTable Check_kartdateroll_JustUser(string kartId, string date)
        {
            // The procedure is fixed here, while Check_kartdateroll_code sends the same two
            // parameters to a procedure the caller names.
            return Table("sp_Check_kartdateroll_JustUser", Parameters("@KartId", kartId, "@Date", date));
        }

        public DataTable Check_kartdateroll_code(string kartId, string date, string sp)
        {
            // The caller chooses the stored procedure. Only @KartId and @Date are set, so the
            // named procedure must take exactly these.
            return Table(sp, Parameters("@KartId", kartId, "@Date", date));
        }

        public DataTable Check_kartdateroll_infocust(int custCode)
        {
            return Table("sp_Check_kartdateroll_infocust", Parameters("@CustomerId", custCode));
        }

        public DataTable Check_isCustomer(string kartId, string sp)
        {
            // As above, the caller names the procedure, and it receives only @KartId.
            return Table(sp, Parameters("@KartId", kartId));
        }

        public bool Update_kartdateroll_reminV(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_Update_kartdateroll_reminV", sqlPar);
        }

        public string GetCustomerIdByCard(string card)
        {
            // The card is sent as @CardId, and the id comes back as text, "" when the scalar is
            // null or DBNull.
            return (Scalar("sp_GetCustomerIdByCard", Parameters("@CardId", card)) ?? "").ToString();
        }

        public bool Insert_Edit_Delete_StolenCar(SqlParamStruct[] sqlPar, string type)
        {
            int code = 0;
            // As with cards, the ref code is local and is not returned.
            return InsertEditDelete("StolenCar", sqlPar, type, ref code);
        }

        public DataTable Check_StolenCar(CarPrInfo car)
        {
            // Reads three fields of car, so a null car throws NullReferenceException before the
            // procedure runs.
            return Table("sp_Check_StolenCar", Parameters("@PelakNo", car.PelakNo, "@PelakSerial", car.PelakSerial, "@CityId", car.CityId));
        }
    }
}
