/*
 * Turns lookups by plate, card or camera id into calls on DLGeneral, either by stored-procedure
 * name or through a dedicated DLGeneral method. Each method that takes input fills a
 * SqlParamStruct array from sqlPar.GetInstance, sized to the number of parameters, with a name,
 * value and SqlDbType per slot. Every method catches all exceptions and returns a fixed fallback
 * instead: empty string, null, 0, false, 1 or a placeholder text. A caller therefore cannot tell a
 * failed query from a missing record. The methods share only sqlPar and DLGeneral and need no
 * particular call order.
 */
using System;
using System.Data;
using CommonLayer;
using DataAccessLayer;
using EosClocks;
using BusinessLayer;

namespace FacadeLayer
{
   public partial class FL_Main
   {
       /// <summary>
       /// tbl_ExecuteSqlScalar hands back a DataTable, and only the KartId column of its first row
       /// is read. Any further rows are ignored. An empty table or any exception both give
       /// string.Empty.
       /// </summary>
       public string GetCardByPlate(string plate)
       {
           try
           {
               SqlParamStruct[] paramsValue = sqlPar.GetInstance(1);
               paramsValue[0].Name = "@Plate";
               paramsValue[0].Value = plate;
               paramsValue[0].Type = SqlDbType.NVarChar;
               DataTable dt = DLGeneral.tbl_ExecuteSqlScalar("sp_GetCardIdByPlate", paramsValue);
               if (dt.Rows.Count > 0)
                   return dt.Rows[0]["KartId"].ToString();
           }
           catch { }
           return string.Empty;
       }

       public string GetCustomerByPlate(string plate)
       {
           try
           {
               SqlParamStruct[] paramsValue = sqlPar.GetInstance(1);
               paramsValue[0].Name = "@NewPlatePattern";
               paramsValue[0].Value = plate;
               paramsValue[0].Type = SqlDbType.NVarChar;
               DataTable dt = DLGeneral.tbl_ExecuteSqlScalar("sp_GetCustomerNameByPlate", paramsValue);
               if (dt.Rows.Count > 0)
                   return dt.Rows[0]["CustomerFullName"].ToString();
           }
           catch
           {
           }
           // This placeholder text is returned both when no row matches and when the query throws,
           // so the two cases look the same to the caller.
           return "تعریف نشده";
       }

       /// <summary>
       /// Unlike the string lookups, this returns the whole table. null means the call threw, while
       /// an empty table means it ran but found nothing, so callers must check for both.
       /// </summary>
       public DataTable GetPlateByCard(string tagId)
       {
           try
           {
               SqlParamStruct[] paramsValue = sqlPar.GetInstance(1);
               paramsValue[0].Name = "@CardId";
               paramsValue[0].Value = tagId;
               paramsValue[0].Type = SqlDbType.NVarChar;
               return DLGeneral.tbl_ExecuteSqlScalar("sp_GetPlateByCardId", paramsValue);
           }
           catch
           {
               return null;
           }
       }
       public DataTable GetIOInfoByCard(string tagId)
       {
           try
           {
               SqlParamStruct[] paramsValue = sqlPar.GetInstance(1);
               paramsValue[0].Name = "@KartId";
               paramsValue[0].Value = tagId;
               paramsValue[0].Type = SqlDbType.NVarChar;
               return DLGeneral.tbl_ExecuteSqlScalar("sp_GetIOInfoByKartId", paramsValue);
           }
           catch
           {
               return null;
           }
       }

       public DataTable GetIOInfoByPlate(string tagId)
       {
           try
           {
               SqlParamStruct[] paramsValue = sqlPar.GetInstance(1);
               paramsValue[0].Name = "@Plate";
               paramsValue[0].Value = tagId;
               paramsValue[0].Type = SqlDbType.NVarChar;
               return DLGeneral.tbl_ExecuteSqlScalar("sp_GetIOInfoByPlate", paramsValue);
           }
           catch
           {
               return null;
           }
       }

       /// <summary>
       /// Reads the Code column of the first row with an unboxing cast. If the stored value is not
       /// a boxed int, for example DBNull or a long, the cast throws and the catch returns 0.
       /// </summary>
       public int IsExistsPlate(string plate)
       {
           try
           {
               SqlParamStruct[] paramsValue = sqlPar.GetInstance(1);
               paramsValue[0].Name = "@Plate";
               paramsValue[0].Value = plate;
               paramsValue[0].Type = SqlDbType.NVarChar;
               DataTable dt = DLGeneral.tbl_ExecuteSqlScalar("sp_IsExistsPlate", paramsValue);

               DataRowCollection rows = dt.Rows;
               if (rows.Count > 0)
                   return (int)rows[0]["Code"];
           }
           catch
           {
               return 0;
           }
           // Reached when the table has no rows, so 0 covers no row, an exception and a genuine
           // code of 0.
           return 0;
       }
       public bool UpdateCameraBaseIsAnpr(int id, bool isAnpr)
       {
           try
           {
               SqlParamStruct[] paramsValue = sqlPar.GetInstance(2);

               int i = 0;
               paramsValue[i].Name = "@Id";
               paramsValue[i].Value = id;
               paramsValue[i].Type = SqlDbType.Int;
               // Moves to the second slot. GetInstance(2) allocated exactly two, so a third
               // parameter would need a larger instance.
               i++;

               paramsValue[i].Name = "@IsAnpr";
               paramsValue[i].Value = isAnpr;
               paramsValue[i].Type = SqlDbType.Bit;

               return DLGeneral.UpdateCameraBaseIsAnpr(paramsValue);
           }
           catch { return false; }
       }

       /// <summary>
       /// On failure this returns 0, which a caller cannot tell apart from a camera id of 0.
       /// </summary>
       public int SelectCameraId(int id)
       {
           try
           {
               SqlParamStruct[] paramsValue = sqlPar.GetInstance(1);

               int i = 0;
               paramsValue[i].Name = "@clockTrtId";
               paramsValue[i].Value = id;
               paramsValue[i].Type = SqlDbType.Int;

               return DLGeneral.SelectCameraId(paramsValue);
           }
           catch { return 0; }
       }

       /// <summary>
       /// false here means an exception was thrown. Otherwise the result is whatever
       /// DLGeneral.DeleteCameraClockByClockTrtId reports.
       /// </summary>
       public bool DeleteCameraClockByClockTrtId(int clockTrtId)
       {
           try
           {
               SqlParamStruct[] paramsValue = sqlPar.GetInstance(1);

               paramsValue[0].Name = "@ClockTrtID";
               paramsValue[0].Value = clockTrtId;
               paramsValue[0].Type = SqlDbType.Int;

               return DLGeneral.DeleteCameraClockByClockTrtId(paramsValue);
           }
           catch
           {
               return false;
           }
       }
       public string SelectRollCode(string shortcutKey)
       {
           try
           {
               SqlParamStruct[] paramsValue = sqlPar.GetInstance(1);

               paramsValue[0].Name = "@ShortcutKey";
               paramsValue[0].Value = shortcutKey;
               // The shortcut key is typed as fixed-length Char rather than NVarChar like the
               // plate parameters.
               paramsValue[0].Type = SqlDbType.Char;

               return DLGeneral.SelectRollCode(paramsValue);
           }
           catch
           {
               return string.Empty;
           }
       }
       public int SelectRecognitionType(int id)
       {
           try
           {
               SqlParamStruct[] paramsValue = sqlPar.GetInstance(1);

               int i = 0;
               paramsValue[i].Name = "@Id";
               paramsValue[i].Value = id;
               paramsValue[i].Type = SqlDbType.Int;
               return DLGeneral.SelectRecognitionType(paramsValue);
           }
           catch
           {
               // The fallback is 1, not 0, so after a failure the caller proceeds as if
               // recognition type 1 had been read.
               return 1;
           }


       }
       public int SelectRecognitionTypeNonMember(int id)
       {
           try
           {
               SqlParamStruct[] paramsValue = sqlPar.GetInstance(1);

               int i = 0;
               paramsValue[i].Name = "@Id";
               paramsValue[i].Value = id;
               paramsValue[i].Type = SqlDbType.Int;

               return DLGeneral.SelectRecognitionTypeNonMember(paramsValue);
           }
           catch
           {
               return 1;
           }


       }
       /// <summary>
       /// Takes no parameters. A failure returns 0, the same value as an empty sum.
       /// </summary>
       public int GetAllMemberReservecPlaceSum()
       {
           try
           {
               return DLGeneral.GetAllMemberReservecPlaceSum();
           }
           catch
           {
               return 0;
           }
       }
       /// <summary>
       /// string.Empty is returned on exception. Otherwise the name comes straight from
       /// DLGeneral.SelectCameraName.
       /// </summary>
       public string SelectCameraName(int id)
       {
           try
           {
               SqlParamStruct[] paramsValue = sqlPar.GetInstance(1);

               int i = 0;
               paramsValue[i].Name = "@ClockTrtId";
               paramsValue[i].Value = id;
               paramsValue[i].Type = SqlDbType.Int;

               return DLGeneral.SelectCameraName(paramsValue);
           }
           catch
           {
               return string.Empty;
           }
       }
       /// <summary>
       /// Looks in the direction opposite to SelectCameraId: it takes a camera id and returns
       /// whatever int DLGeneral.SelectCameraClock gives, or 0 on exception.
       /// </summary>
       public int SelectCameraClock(int cameraId)
       {
           try
           {
               SqlParamStruct[] paramsValue = sqlPar.GetInstance(1);

               int i = 0;
               paramsValue[i].Name = "@cameraId";
               paramsValue[i].Value = cameraId;
               paramsValue[i].Type = SqlDbType.Int;

               return DLGeneral.SelectCameraClock(paramsValue);
           }
           catch
           {
               return 0;
           }
       }

       /// <summary>
       /// A failure is reported as 0, so it looks the same as an empty result.
       /// </summary>
       public int SelectRowCount()
       {
           try
           {
               return DLGeneral.SelectRowCount();
           }
           catch { return 0; }
       }
   }
}
