/*
 * Runs the stored procedures for traffic records: a car's entry, the search for its open entry by
 * card or plate, its exit with price, pictures, and edits and deletes. Entry and edit writes go
 * through InsertEditDelete under the names IoInfo, IoInfoAdmin or IoInfo1, chosen from the type
 * text. The exit and other single updates call sp_ExecuteSqlNonQuery directly. Lookups that may
 * find nothing use TableOrNull, so their callers must handle null.
 */
using System;
using System.Data;
using CommonLayer;

namespace DataAccessLayer
{
    /// <summary>
    /// Traffic: car entries and exits.
    /// </summary>
    public partial class DL_General
    {
        public bool Insert_Edit_Delete_IoInfo(SqlParamStruct[] sqlPar, string type, ref int code)
        {
            // The type is lowered and trimmed before the test. "EditAdmin" becomes name
            // IoInfoAdmin with type "update", while any other type, such as "insert", keeps name
            // IoInfo and is passed on unchanged.
            return InsertEditDelete(type.ToLower().Trim() == "editadmin" ? "IoInfoAdmin" : "IoInfo", sqlPar,
                type.ToLower().Trim() == "editadmin" ? "update" : type, ref code);
        }

        public bool Insert_Edit_Delete_IoInfo1(SqlParamStruct[] sqlPar, string type, ref int code)
        {
            // Delete always goes through the IoInfo name, so both write methods delete the same
            // way. Insert and update use IoInfo1.
            return InsertEditDelete(type.ToLower().Trim() == "delete" ? "IoInfo" : "IoInfo1", sqlPar, type, ref code);
        }

        public int check_IOInthisTime(SqlParamStruct[] sqlPar)
        {
            // A null scalar becomes 0 through Convert.ToInt32, while DBNull throws
            // InvalidCastException.
            return Convert.ToInt32(Scalar("sp_check_IOInthisTime", sqlPar));
        }

        public DataTable Check_IO_Clock(int clockNo)
        {
            return TableOrNull("sp_Check_IO_Clock", Parameters("@ClockNo", clockNo));
        }

        public bool Update_IoInfo_Pic(int code, byte[] pic)
        {
            // Replaces the picture bytes of the record whose key is code.
            return sp_ExecuteSqlNonQuery("sp_Update_IoInfo_Pic", Parameters("@Code", code, "@CarPic", pic));
        }

        public bool UpdateCarPrInfoCode(int ioCode, int carPrInfoCode)
        {
            return sp_ExecuteSqlNonQuery("sp_UpdateCarPrInfoCode", Parameters("@Code", ioCode, "@CarPrInfoId", carPrInfoCode));
        }

        public DataTable File_CarPrinf(string kartId)
        {
            return TableOrNull("sp_File_CarPrinf", Parameters("@KartId", kartId));
        }

        public DataTable Check_Kart_Out(string kartNo, int isExit)
        {
            // The exit flag is sent as an int, not a bool; Check_Kart_OutByPlate takes it the same
            // way.
            return TableOrNull("sp_Check_Kart_Out", Parameters("@KartId", kartNo, "@isExit", isExit));
        }

        public DataTable Check_Kart_OutByPlate(string kartNo, int isExit)
        {
            return TableOrNull("sp_Check_Kart_OutByPlate", Parameters("@KartId", kartNo, "@isExit", isExit));
        }

        public DataTable Check_MemberPlate(string kartNo)
        {
            return TableOrNull("sp_Check_MemberPlate", Parameters("@KartId", kartNo));
        }

        public DataTable FindINterForOut(string kartId)
        {
            // Returns null when TableOrNull finds nothing for the card, so a caller must test
            // before reading the row.
            return TableOrNull("sp_FindINterForOut", Parameters("@KartId", kartId));
        }

        public DataTable Give_date_time_inter(int code)
        {
            return Table("sp_Give_date_time_inter", Parameters("@Code", code));
        }

        public DataTable GetCardExitInfo(string cardNo, string date, string time)
        {
            return Table("sp_GetCardExitInfo", Parameters("@KartId", cardNo, "@Date", date, "@Time", time));
        }

        public int GetIOInfoCode(string cardNo, string date, string time)
        {
            // The key comes from a scalar, so a null result reads as record 0.
            return Convert.ToInt32(Scalar("sp_GetIOInfoCode", Parameters("@KartId", cardNo, "@Date", date, "@Time", time)));
        }

        public DataTable IoinfoOut_kartno(string kartNo, string plate)
        {
            return Table("sp_IoinfoOut_kartno", Parameters("@KartId", kartNo, "@Plate", plate));
        }

        public DataTable IoinfoOut_kartnoNoPlate(string kartNo)
        {
            // Uses the same procedure as IoinfoOut_kartno, with @Plate given as null.
            return Table("sp_IoinfoOut_kartno", Parameters("@KartId", kartNo, "@Plate", null));
        }

        public int check_OutKind(int trt)
        {
            return Convert.ToInt32(Scalar("sp_check_OutKind", Parameters("@trt", trt)));
        }

        public bool Update_Ioinfo_CarOut(SqlParamStruct[] sqlPar)
        {
            // The single exit update; UPdate_exitCar and Update_Iorecord run their own procedures
            // with whatever parameters the caller built.
            return sp_ExecuteSqlNonQuery("sp_Update_Ioinfo_CarOut", sqlPar);
        }

        public bool UPdate_exitCar(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_Update_exitCar", sqlPar);
        }

        public bool Update_Iorecord(SqlParamStruct[] sqlPar)
        {
            return sp_ExecuteSqlNonQuery("sp_Update_Iorecord", sqlPar);
        }

        public bool Delete_IORecord(SqlParamStruct[] sqlPar)
        {
            // This runs sp_DeleteIoInfo, the same procedure name a delete through the IoInfo write
            // methods maps to.
            return sp_ExecuteSqlNonQuery("sp_DeleteIoInfo", sqlPar);
        }

        public DataTable ioinfo_changpelak(int carPrInfoId)
        {
            return Table("sp_ioinfo_changpelak", Parameters("@CarPrInfoId", carPrInfoId));
        }
    }
}
