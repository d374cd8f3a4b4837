/*
 * Connects the forms to the data access layer of a parking system. Most public methods build an
 * array of SqlParamStruct entries from their arguments and pass it, with a stored procedure name,
 * to DL_General, DL_Main or DL_Security. They then turn the outcome into a return value. The three
 * data access objects and the current Event sit in static fields that are created lazily on first
 * read and shared by every instance and static call. Error handling differs by group: general, car
 * load and camera methods swallow errors and return null, false or a default, while most security
 * methods rethrow as EOS_Exception. Clock and camera rows are mapped onto object models by casting
 * named DataRow columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommonLayer;
using CommonLayer.Classes.Clock;
using CommonLayer.Enums;
using CommonLayer.Variables;
using CommonLayer.EOS_Exception;
using CommonLayer.UserAccount;
using EosClocks;
using Eos.Camera;
using Eos.Camera.Local;
using Eos.Camera.IP;
using CommonLayer.Classes.CarLoad;
 






namespace FacadeLayer
{


	
	
	
	/// <summary>
	/// Main object for layer business
	/// </summary>
	public partial class FL_Main
	{
		#region variables
		/// <summary>
		/// Object of Main data access layer 
		/// </summary>
		private static DataAccessLayer.DL_Main _dlMain;

		/// <summary>
		/// Object of DataAccess Security
		/// </summary>
		private static DataAccessLayer.DL_Security _dlSec;

		/// <summary>
		/// Object of DataAccess General
		/// </summary>
		private static DataAccessLayer.DL_General _dlG;

		/// <summary>
		/// Event Object for logging queryies that Insert,delete or update
		/// </summary>
		private static CommonLayer.Event _e;

		//sql parametry
		private readonly SqlParamStruct sqlPar;

		/// <summary>
		/// Backing field for SavedUserName; because it is static, one value is shared across the
		/// whole process, and it stays null until something assigns it.
		/// </summary>
		private static string savedusername;
		/// <summary>
		/// Use for first login time
		/// </summary>
		public static string SavedUserName
		{
			get { return savedusername; }
			set { savedusername = value; }
		}

		#endregion

		#region properties
		/// <summary>
		/// Settee and getter for information of event.Use for saving information of trader in databse
		/// </summary>
		public static CommonLayer.Event Event
		{
			// Creates a default Event on first read, so this getter never returns null unless null
			// was just assigned; Login and UpdateLogin replace it with a described event after
			// their operation succeeds.
			get
			{
				if (_e == null)
				{
					_e = new CommonLayer.Event();
				}

				return _e;
			}
			set
			{
				_e = value;
			}
		}

		/// <summary>
		/// Object of Main data access layer 
		/// </summary>
		public static DataAccessLayer.DL_Main DlMain
		{

			// Lazily creates the shared DL_Main on first read; the setter lets code swap in
			// another instance, and assigning null makes the next read create a fresh one.
			get
			{
				if (_dlMain == null)
				{
					_dlMain = new DataAccessLayer.DL_Main();
				}
				return _dlMain;
			}
			set
			{
				_dlMain = value;
			}

		}

		/// <summary>
		/// Object of DataAccess Security
		/// </summary>
		public static DataAccessLayer.DL_Security DLSecurity
		{
			// Same lazy creation as DlMain, for the shared security data access object.
			get
			{
				if (_dlSec == null)
				{
					_dlSec = new DataAccessLayer.DL_Security();
				}
				return _dlSec;
			}
			set
			{
				_dlSec = value;
			}
		}


		/// <summary>
		/// Object of DataAccess General
		/// </summary>
		public static DataAccessLayer.DL_General DLGeneral
		{
			// Same lazy pattern, but every FL_Main constructor call overwrites this shared
			// instance, so the object returned is the one from the most recent construction unless
			// it was reassigned since.
			get
			{
				if (_dlG == null)
				{
					_dlG = new DataAccessLayer.DL_General();
				}
				return _dlG;
			}
			set
			{
				_dlG = value;
			}
		}

		#endregion

		#region ctor
		/// <summary>
		/// Constructor for FL_Main
		/// </summary>
		public FL_Main()
		{
			// Replaces the static DL_General for all callers each time an instance is built, not
			// only on the first construction.
			DLGeneral = new DataAccessLayer.DL_General();
			// sqlPar serves as a factory: GetInstance(n) hands out n-entry parameter arrays, and
			// AddOne grows one by reference.
			sqlPar = new SqlParamStruct();
		}
		#endregion

		#region General


		/// <summary>
		/// Get current programm calender
		/// </summary>
		/// <param name="s">sql paramter for procedue sp_GetCurrentProgramCalender</param>
		/// <returns></returns>
		public DataTable GetCurrentProgramCalender(SqlParamStruct[] s)
		{
			// Any exception from the data layer becomes a null return, so callers must check for
			// null rather than catch.
			try
			{
				return DLGeneral.GetCurrentProgramCalender(s);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Get databases on sql-server
		/// </summary>
		/// <returns>list db on sql-server</returns>
		public DataTable GetDatabase()
		{
			// Same null-on-error contract as GetCurrentProgramCalender.
			try
			{
				return DLGeneral.GetDatabase();
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Get sub program properties
		/// </summary>
		/// <param name="spCode"></param>
		/// <returns></returns>
		public DataTable GetCurrentProgramProperty(int spCode)
		{
			try
			{
				// The sub program code goes as a single Int parameter; an exception while building
				// it or querying yields null.
				SqlParamStruct[] s = sqlPar.GetInstance(1);
				s[0].Name = "SubProgramCode";
				s[0].Value = spCode;
				s[0].Type = SqlDbType.Int;

				return DLGeneral.GetCurrentProgramProperty(s);
			}
			catch
			{
				return null;
			}
		}
		#endregion

		#region EOSSecurity

		/// <summary>
		///This function check username and password for sql-server that get valid or not
		/// </summary>
		/// <param name="myUserAccount"></param>
		/// <returns></returns>
		public static bool Login(CL_UserAccount myUserAccount)
		{
			try
			{
				// Permissions are set first; only if that returns without throwing is the shared
				// Event replaced with a login event of insert type and true returned.
				FL_EOSSecurity.SetPermission(myUserAccount);

				Event = new CommonLayer.Event(" ورود به سیستم مدیریت پارکینگ ", CL_Enums.NameForm.frmMain, CL_Enums.DescTypeOperation.INSERT);
				return true;
			}

			catch (EOS_Exception e)
			{
				// EOS_Exception is rethrown with its message and the Message operator condition;
				// exceptions of other types pass through this method unchanged.
				throw new EOS_Exception(e.Message, CL_Enums.OperatorCondition.Message);
			}
		}

		/// <summary>
		/// Fill ds with speicific command in sql server
		/// </summary>
		/// <param name="mySp">specific command</param>
		/// <returns></returns>
		public DataTable Fill(string mySp)
		{
			// Unlike most methods here, exceptions from DLGeneral propagate straight to the
			// caller.
			return DLGeneral.Fill(mySp);
		}

		public DataTable Fill(string mySp, SqlParamStruct[] parameters)
		{
			return DLGeneral.Fill(mySp, parameters);
		}

		public bool UpdateDataTableRollPrice(DataSet ds)
		{
			try
			{
				// Nine parameters map stored procedure parameters to RollPrice columns through
				// ColName; no Value is set here, so values are left to UpdateDataSet, which is
				// given the table name and the insert, update and delete procedure names.
				SqlParamStruct[] p = sqlPar.GetInstance(9);

				p[0].Name = "@Code";
				p[0].ColName = "Code";
				p[0].Type = SqlDbType.Int;

				p[1].Name = "@RollId";
				p[1].ColName = "RollId";
				p[1].Type = SqlDbType.Int;

				p[2].Name = "@CarkindId";
				p[2].ColName = "CarkindId";
				p[2].Type = SqlDbType.Int;

				p[3].Name = "@FirstPrice";
				p[3].ColName = "FirstPrice";
				p[3].Type = SqlDbType.Int;

				p[4].Name = "@FromTime";
				p[4].ColName = "FromTime";
				p[4].Type = SqlDbType.Char;

				p[5].Name = "@HourePrice";
				p[5].ColName = "HourePrice";
				p[5].Type = SqlDbType.Int;

				p[6].Name = "@InputPrice";
				p[6].ColName = "InputPrice";
				p[6].Type = SqlDbType.Int;

				p[7].Name = "@ToTime";
				p[7].ColName = "ToTime";
				p[7].Type = SqlDbType.Char;

				p[8].Name = "@DisTime";
				p[8].ColName = "DisTime";
				p[8].Type = SqlDbType.Int;

				// If the set has no RollPrice table, the indexer yields null and TableName throws
				// NullReferenceException; the catch rethrows it unchanged, so UpdateRollInfo sees
				// it.
				return DLGeneral.UpdateDataSet(ds, ds.Tables["RollPrice"].TableName, p, "sp_InsertRollPrice", "sp_UpdateRollPrice", "sp_DeleteRollPrice");
			}
			catch (Exception)
			{
				throw;
			}
		}

		public bool UpdateRollInfo(DataSet ds)
		{
			try
			{
				// Price rows are sent before duration rows; the bool results are not checked, so
				// only an exception from either call leads to the false return.
				UpdateDataTableRollPrice(ds);
				UpdateDataTableRollDuration(ds);

				// Reached only when both updates returned without throwing; it marks every row
				// unchanged, so a failure before this point leaves row states pending for another
				// attempt.
				ds.AcceptChanges();


				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool UpdateDataTableRollDuration(DataSet ds)
		{
			try
			{
				// Six parameters mapped to RollDuration columns; the @CarkindId parameter is bound
				// to the CarKindId column, with a capital K.
				SqlParamStruct[] p = sqlPar.GetInstance(6);

				p[0].Name = "@Code";
				p[0].ColName = "Code";
				p[0].Type = SqlDbType.Int;

				p[1].Name = "@RollId";
				p[1].ColName = "RollId";
				p[1].Type = SqlDbType.Int;

				p[2].Name = "@DayPrice";
				p[2].ColName = "DayPrice";
				p[2].Type = SqlDbType.Int;

				p[3].Name = "@WeekPrice";
				p[3].ColName = "WeekPrice";
				p[3].Type = SqlDbType.Int;

				p[4].Name = "@MounthPrice";
				p[4].ColName = "MounthPrice";
				p[4].Type = SqlDbType.Int;

				p[5].Name = "@CarkindId";
				p[5].ColName = "CarKindId";
				p[5].Type = SqlDbType.Int;


				// The same missing-table behaviour as in the price update applies here to
				// RollDuration.
				return DLGeneral.UpdateDataSet(ds, ds.Tables["RollDuration"].TableName, p, "sp_InsertRollDiuration", "sp_UpdateRollDiuration", "sp_DeleteRollDiuration");
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Get information of roll tables
		/// </summary>
		/// <param name="Code">code for getting roll</param>
		/// <returns></returns>
		public DataSet GetRoll(int Code)
		{
			try
			{
				// A single @Code parameter; any failure, including the data layer throwing,
				// returns null instead of a DataSet.
				SqlParamStruct[] p = sqlPar.GetInstance(1);

				p[0].Name = "@Code";
				p[0].Value = Code;
				p[0].Type = SqlDbType.Int;

				return DLGeneral.GetRoll(p);
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// Get list user and groups
		/// </summary>
		/// <returns>list user and groups</returns>
		public static DataTable GetListGroupUser()
		{
			try
			{
				// An existing EOS_Exception keeps its operator condition; any other exception is
				// wrapped with the Message condition, so callers need only catch EOS_Exception.
				return FL_EOSSecurity.GetListGroupUser();
			}
			catch (EOS_Exception eec)
			{
				throw new EOS_Exception(eec.Message, eec.OprCondition);
			}
			catch (Exception ec)
			{
				throw new EOS_Exception(ec.Message, CL_Enums.OperatorCondition.Message);
			}
		}

		/// <summary>
		/// Get date of server
		/// </summary>
		/// <returns>date of server</returns>
		public DateTime GetServerDate()
		{
			// Starts at default(DateTime), midnight of 1 January of year 1, which is what callers
			// get back when the server query fails.
			DateTime d = default(DateTime);
			try
			{
				d = DlMain.GetServerDateTime();
				return d;
			}
			catch
			{
				return d;
			}
		}
		/// <summary>
		/// Static counterpart of GetServerDate that reports failure by throwing EOS_Exception
		/// instead of returning a default value.
		/// </summary>
		public static DateTime GetServerDateTime()
		{
			try
			{
				return DlMain.GetServerDateTime();
			}
			catch (EOS_Exception ec)
			{
				throw new EOS_Exception(ec.Message, ec.OprCondition);
			}
			catch (Exception ec)
			{
				throw new EOS_Exception(ec.Message, CL_Enums.OperatorCondition.Message);
			}
		}

		public static bool UpdateLogin(CL_UserAccount myUserAccount, string Applicationpath, string oldpass)
		{
			try
			{
				// Both the new and the old password pass through SetCodedPassword before logging;
				// logging comes before the account update, and because LogPasswordInFile swallows
				// its own errors, a failed log never stops the update.
				string newpass = FL_EOSSecurity.SetCodedPassword(myUserAccount.NewPassword);
				string oldC = FL_EOSSecurity.SetCodedPassword(oldpass);
				LogPasswordInFile(myUserAccount.Username, newpass, Applicationpath, oldC);
				FL_EOSSecurity.UpdateLogin(myUserAccount);

				// Recorded only after FL_EOSSecurity.UpdateLogin returns; an EOS_Exception from it
				// skips this line and is rethrown with the Message condition.
				Event = new CommonLayer.Event("عوض کردن پسورد با اسم لاگین", CL_Enums.NameForm.frmMain, CL_Enums.DescTypeOperation.UPDATE);
				return true;
			}
			catch (EOS_Exception eec)
			{
				throw new EOS_Exception(eec.Message, CL_Enums.OperatorCondition.Message);
			}
		}

		public static string GetServerDateFarsi()
		{
			try
			{
				// Returns an empty string on any error instead of throwing.
				return DlMain.GetDateFarsi();
			}
			catch
			{
				return String.Empty;
			}

		}

		public static bool GetUserName(CL_UserAccount myUserAccount)
		{
			try
			{
				// The result comes straight from DLSecurity; only EOS_Exception is caught and
				// rewrapped, and other exception types reach the caller as they are.
				return DLSecurity.GetUserName(myUserAccount);
			}
			catch (EOS_Exception ec)
			{
				throw new EOS_Exception(ec.Message, ec.OprCondition);
			}
		}

		private static void LogPasswordInFile(string username, string newPass, string applicationpath, string oldpass)
		{
			try
			{
				// Uses local machine time formatted with the current culture, not server time.
				string datepass = System.DateTime.Now.ToString();

				// Records the logged-in MainUser, the time and the target username; if MainUser is
				// null, the resulting exception is swallowed below and nothing is written.
				string content = "User: " + CommonLayer.Variables.CL_Variable.MainUser.Username + " , date: " + datepass + " For User: " + username;

				// The file sits directly under applicationpath; any I/O error falls into the empty
				// catch, so logging never interrupts the caller.
				BusinessLayer.BL_General.InsertDataToFile(content, applicationpath + "\\LogPassword.txt");
			}
			catch
			{
			}

		}

		public static bool AddUser(CL_UserAccount myUserAccount, string Applicationpath)
		{
			// Runs outside the try, but LogPasswordInFile cannot throw, so the line is written
			// even when adding the user later fails.
			LogPasswordInFile(myUserAccount.Username, myUserAccount.Password, Applicationpath, "");

			try
			{
				// EOS_Exception is rewrapped with the Message condition, dropping its original
				// one.
				return FL_EOSSecurity.AddUser(myUserAccount);
			}
			catch (EOS_Exception ec)
			{
				throw new EOS_Exception(ec.Message, CL_Enums.OperatorCondition.Message);
			}
		}

		public static bool DeleteUser(long myId)
		{
			try
			{
				return DLSecurity.DeleteUser(myId);
			}
			catch (EOS_Exception ec)
			{
				throw new EOS_Exception(ec.Message, ec.OprCondition);
			}
		}

		public static bool UpdateUserAccount(CL_UserAccount myUserAccount, string Applicationpath, string oldpass)
		{
			// As in AddUser, the log line is written before the database call and regardless of
			// its outcome.
			LogPasswordInFile(myUserAccount.Username, myUserAccount.Password, Applicationpath, oldpass);

			try
			{
				return DLSecurity.UpdateUserAccount(myUserAccount);
			}
			catch (EOS_Exception ec)
			{
				throw new EOS_Exception(ec.Message, ec.OprCondition);
			}
		}

		public static DataTable GetListCity()
		{
			try
			{
				// Wraps both EOS_Exception and any other exception, as GetListGroupUser does.
				return DLSecurity.GetListCity();
			}
			catch (EOS_Exception ec)
			{
				throw new EOS_Exception(ec.Message, ec.OprCondition);
			}
			catch (Exception ec)
			{
				throw new EOS_Exception(ec.Message, CL_Enums.OperatorCondition.Message);
			}
		}


		public static DataTable GetOnlyListUser()
		{
			try
			{
				// Same wrapping as GetListCity, so only EOS_Exception leaves this method.
				return FL_EOSSecurity.GetOnlyListUser();
			}
			catch (EOS_Exception ec)
			{
				throw new EOS_Exception(ec.Message, ec.OprCondition);
			}
			catch (Exception ec)
			{
				throw new EOS_Exception(ec.Message, CL_Enums.OperatorCondition.Message);
			}
		}

		public static DataTable GetOnlyGroup()
		{
			try
			{
				return FL_EOSSecurity.GetOnlyGroup();
			}
			catch (EOS_Exception ec)
			{
				throw new EOS_Exception(ec.Message, ec.OprCondition);
			}
			catch (Exception ec)
			{
				throw new EOS_Exception(ec.Message, CL_Enums.OperatorCondition.Message);
			}
		}

		public static DataTable GetListGroup()
		{
			try
			{
				// Only EOS_Exception is rewrapped here; other exceptions propagate unchanged.
				return DLSecurity.GetListGroup();
			}
			catch (EOS_Exception ec)
			{
				throw new EOS_Exception(ec.Message, ec.OprCondition);
			}
		}

		public static bool UpdatePermissionGroup(DataTable myDataTable)
		{
			try
			{
				// Passes the whole edited permission table to the data layer in one call.
				return DLSecurity.UpdatePermissionGroup(myDataTable);
			}
			catch (EOS_Exception ec)
			{
				throw new EOS_Exception(ec.Message, ec.OprCondition);
			}
		}

		public static bool UpdatePermissionUser(DataTable myDataTable)
		{
			try
			{
				return DLSecurity.UpdatePermissionUser(myDataTable);
			}
			catch (EOS_Exception ec)
			{
				throw new EOS_Exception(ec.Message, ec.OprCondition);
			}
		}

		public static DataTable GetPermissionUser(long myId)
		{
			try
			{
				// Only EOS_Exception is caught, keeping its operator condition.
				return DLSecurity.GetPermissionUser(myId);
			}
			catch (EOS_Exception ec)
			{
				throw new EOS_Exception(ec.Message, ec.OprCondition);
			}
		}
		public static DataTable GetPermissionGroup(long myId)
		{
			try
			{
				return DLSecurity.GetPermissionGroup(myId);
			}
			catch (EOS_Exception ec)
			{
				throw new EOS_Exception(ec.Message, ec.OprCondition);
			}
		}

		public static bool AddGroup(CL_UserGroup myGroup)
		{
			try
			{
				// The group object goes to DLSecurity as is; the bool comes back unchanged.
				return DLSecurity.AddGroup(myGroup);
			}
			catch (EOS_Exception ec)
			{
				throw new EOS_Exception(ec.Message, ec.OprCondition);
			}
		}

		public static bool UpdateGroup(CL_UserGroup myGroup)
		{
			try
			{
				return DLSecurity.UpdateGroup(myGroup);
			}
			catch (EOS_Exception ec)
			{
				throw new EOS_Exception(ec.Message, ec.OprCondition);
			}
		}

		public static bool DeleteGroup(long myId)
		{
			try
			{
				// Same pass-through with EOS_Exception rewrapping as DeleteUser.
				return DLSecurity.DeleteGroup(myId);
			}
			catch (EOS_Exception ec)
			{
				throw new EOS_Exception(ec.Message, ec.OprCondition);
			}
		}
		#endregion







		#region Clocks
		/// <summary>
		/// Copies clock columns from a row into cb; each cast unboxes, so a DBNull, or a numeric
		/// type other than the cast (for example a long read with (int)), throws
		/// InvalidCastException.
		/// </summary>
		private static void FillBaseClass(ClockBase cb, DataRow data)
		{
			cb.Id = (int)data["ID"];
			cb.ClockName = data["ClockName"].ToString();
			// The boxed column value is unboxed straight to the enum, which works when it holds a
			// value of the enum's underlying type.
			cb.ConnectionType = (CL_Enums.ClockConnectionType)data["ConnectionType"];
			cb.IsActive = (Boolean)data["IsActive"];
			cb.ProtocolType = (ProtocolType)data["ProtocolType"];
			cb.WaitBeforRead = (int)data["WaitBeforRead"];
			cb.WriteTimeOut = (int)data["WriteTimeOut"];
			cb.ReadTimeOut = (int)data["ReadTimeOut"];
			cb.IsPCCheck = (Boolean)data["IsPCCheck"];
			cb.IsOpenCommand = (Boolean)data["IsOpenCommand"];
		}
		private static void FillTRTClass(ClockTRT clockTRT, DataRow row)
		{
			clockTRT.IOType = (CL_Enums.IOType)row["IOType"];
			// CurrentIOType starts equal to the configured IOType.
			clockTRT.CurrentIOType = clockTRT.IOType;
			// ID1 and IsActive1 fill the TRT's ID and IsActive, separate from the ID and IsActive
			// columns that FillBaseClass reads into the clock.
			clockTRT.ID = (int)row["ID1"];
			clockTRT.ClockID = (int)row["ClockID"];
			clockTRT.AllowedCarType = (CL_Enums.AllowedCarType)row["AllowedCarType"];
			// CostType is assigned the raw column object with no cast.
			clockTRT.CostType = row["CostType"];
			clockTRT.IsActive = (Boolean)row["IsActive1"];
			// ToString on a DBNull value gives an empty string rather than throwing, unlike the
			// cast columns.
			clockTRT.TRTName = row["TRTname"].ToString();
			clockTRT.TRT = (int)row["TRT"];
			clockTRT.DualID = (int)row["DualID"];
			clockTRT.Recognitiontype = (CL_Enums.RecogintionType)row["RecognitionType"];
			clockTRT.AutoKhorouj = (Boolean)row["AutoKhorouj"];
			clockTRT.IsRegOnWinKart = (Boolean)row["IsRegOnWinKart"];
			clockTRT.WinKartCode = (int)row["WinKartCode"];
			clockTRT.RecognitionTypeForNonMember = (CL_Enums.RecogintionType)row["RecognitionTypeNonMember"];
		} 
		#endregion
		#region CarLoad

        public bool CarLoadObjectInsert(CarLoad carLoad)
        {
            try
            {
                // count walks the six slots 0 to 5 in order; it is not advanced after Capacity,
                // which fills the last slot.
                int count = 0;
                var p = sqlPar.GetInstance(6);
                p[count].Name = "@CarprinfoID";
                p[count].Value = carLoad.CarprinfoID;
                p[count].Type = SqlDbType.Int;
                count++;

                p[count].Name = "@LoadTypeID";
                p[count].Value = carLoad.LoadTypeID;
                p[count].Type = SqlDbType.Int;
                count++;

                p[count].Name = "@LoadSourceID";
                p[count].Value = carLoad.LoadSourceID;
                p[count].Type = SqlDbType.Int;
                count++;

                p[count].Name = "@LoadDestID";
                p[count].Value = carLoad.LoadDestID;
                p[count].Type = SqlDbType.Int;
                count++;

                p[count].Name = "@LoadUnitID";
                // LoadUnit is sent as its enum's integer value.
                p[count].Value = (int)carLoad.LoadUnit;
                p[count].Type = SqlDbType.Int;
                count++;

                p[count].Name = "@Capacity";
                p[count].Value = carLoad.Capacity;
                p[count].Type = SqlDbType.Int;

                // Returns the data layer's bool; any exception, including one from reading
                // carLoad, becomes false.
                return DLGeneral.sp_ExecuteSqlNonQuery("sp_CarLoadInsert", p);
            }
            catch
            {
                return false;
            }
        }

        public bool CarLoadTypeInsert(string name)
        {
            try
            {
                int count = 0;
                var p = sqlPar.GetInstance(1);
                p[count].Name = "@Name";
                p[count].Value = name;
                p[count].Type = SqlDbType.NVarChar;


                // One NVarChar name parameter; failure returns false rather than throwing.
                return DLGeneral.sp_ExecuteSqlNonQuery("sp_LoadTypeInsert", p);
            }
            catch
            {
                return false;
            }
        }

        public bool CarLoadTypeEdit(string name,int ID)
        {
            try
            {
                int count = 0;
                var p = sqlPar.GetInstance(2);
                // Name fills slot 0 and ID slot 1, in that order.
                p[count].Name = "@Name";
                p[count].Value = name;
                p[count].Type = SqlDbType.NVarChar;
                count++;
                p[count].Name = "@ID";
                p[count].Value = ID;
                p[count].Type = SqlDbType.NVarChar;

                return DLGeneral.sp_ExecuteSqlNonQuery("sp_LoadTypeEdit", p);
            }
            catch
            {
                return false;
            }
        }

        public bool CarLoadTypeDelete(int ID)
        {
            try
            {
                int count = 0;
                var p = sqlPar.GetInstance(1);
                // Deletes by ID alone; failure returns false.
                p[count].Name = "@ID";
                p[count].Value = ID;
                p[count].Type = SqlDbType.NVarChar;

                return DLGeneral.sp_ExecuteSqlNonQuery("sp_LoadTypeDelete", p);
            }
            catch
            {
                return false;
            }
        }

        public bool CarLoadDestInsert(string name)
        {
            try
            {
                // Destination methods mirror the load type methods, using the sp_LoadDest
                // procedures with the same parameter layout.
                int count = 0;
                var p = sqlPar.GetInstance(1);
                p[count].Name = "@Name";
                p[count].Value = name;
                p[count].Type = SqlDbType.NVarChar;

                return DLGeneral.sp_ExecuteSqlNonQuery("sp_LoadDestInsert", p);
            }
            catch
            {
                return false;
            }
        }

        public bool CarLoadDestEdit(string name, int ID)
        {
            try
            {
                int count = 0;
                var p = sqlPar.GetInstance(2);
                p[count].Name = "@Name";
                p[count].Value = name;
                p[count].Type = SqlDbType.NVarChar;
                count++;
                p[count].Name = "@ID";
                p[count].Value = ID;
                p[count].Type = SqlDbType.NVarChar;


                return DLGeneral.sp_ExecuteSqlNonQuery("sp_LoadDestEdit", p);
            }
            catch
            {
                return false;
            }
        }

        public bool CarLoadDestDelete(int ID)
        {
            try
            {
                int count = 0;
                var p = sqlPar.GetInstance(1);
                p[count].Name = "@ID";
                p[count].Value = ID;
                p[count].Type = SqlDbType.NVarChar;

                return DLGeneral.sp_ExecuteSqlNonQuery("sp_LoadDestDelete", p);
            }
            catch
            {
                return false;
            }
        }

        public DataTable CarLoadTypeList()
        {
            try
            {
                // Runs the list procedure with no parameters and returns its table, or null on any
                // error.
                return DLGeneral.tbl_ExecuteSqlScalar("sp_LoadTypeList");
                
            }
            catch
            {
                return null;
            }
        }

        public DataTable CarLoadDestList()
        {
            try
            {
                return DLGeneral.tbl_ExecuteSqlScalar("sp_LoadDestList");

            }
            catch
            {
                return null;
            }
        }

		#endregion
		#region cameras
		public DataTable InsertCameraClock(int cameraId,int trtId)
		{
			try
			{
				int count = 0;
				// Links a camera to a clock TRT and returns whatever table sp_InsertCameraClock
				// yields, or null on error.
				var p = sqlPar.GetInstance(2);
				p[count].Name = "@CameraID";
				p[count].Value = cameraId;
				p[count].Type = SqlDbType.Int;
				count++;
				p[count].Name = "@ClockTRTID";
				p[count].Value = trtId;
				p[count].Type = SqlDbType.Int;
				return DLGeneral.tbl_ExecuteSqlScalar("sp_InsertCameraClock",p);
			}
			catch
			{
				return null;
			}
			
		}
		public bool DeleteCameraClock(int id)
		{
			try
			{
				int count = 0;
				var p = sqlPar.GetInstance(1);
				p[count].Name = "@ID";
				p[count].Value = id;
				p[count].Type = SqlDbType.Int;
				// Deletes a single link by its ID; false on error.
				return DLGeneral.sp_ExecuteSqlNonQuery("sp_DeleteCameraClock", p);
			}
			catch
			{
				return false;
			}
			
		}
		public bool DeleteCameraClockByCamera(int clockTrtId)
		{
			try
			{
				int count = 0;
				var p = sqlPar.GetInstance(1);
				// Sends the clock TRT id as @ClockTrtId, so the delete is keyed by TRT, whatever
				// the method name says.
				p[count].Name = "@ClockTrtId";
				p[count].Value = clockTrtId;
				p[count].Type = SqlDbType.Int;
				return DLGeneral.sp_ExecuteSqlNonQuery("sp_DeleteCameraClockByCamera", p);
			}
			catch
			{
				return false;
			}

		}
		public bool DeleteCameraBaseById(int cameraId)
		{
			try
			{
				var p = sqlPar.GetInstance(1);
				p[0].Name = "@CameraID";
				p[0].Value = cameraId;
				p[0].Type = SqlDbType.Int;

				// Removes the camera record by @CameraID; false on error.
				return DLGeneral.sp_ExecuteSqlNonQuery("sp_DeleteCamera", p);
			}
			catch
			{
				return false;
			}
			
		}
		public DataTable Get_CamerasListWithLocal(string machineName)
		{
			try
			{
				int count = 0;
				var parameter = sqlPar.GetInstance(1);
				// Filters by machine name sent as NVarChar; null on error.
				parameter[count].Name = "@MachineName";
				parameter[count].Value = machineName;
				parameter[count].Type = SqlDbType.NVarChar;
				return DLGeneral.tbl_ExecuteSqlScalar("sp_GetCameraListWithLocal", parameter);
			}
			catch
			{
				return null;
			}
			

		}
		public DataTable Get_CamerasByClockTRT(int trtId)
		{
			try
			{
				int count = 0;
				var parameter = sqlPar.GetInstance(1);
				// Filters by TRT id; null on error.
				parameter[count].Name = "@TRTID";
				parameter[count].Value = trtId;
				parameter[count].Type = SqlDbType.Int;
				return DLGeneral.tbl_ExecuteSqlScalar("sp_GetCameraByCloclTRTID", parameter);
			}
			catch
			{
				return null;
			}
			
			
			
		}
		public List<CameraBase> Get_CameraListByUserID(int userId)
		{
			try
			{
				int count = 0;
				// Any failure, including a bad cast in one row, discards the whole list and
				// returns null, so callers never get a partial list.
				SqlParamStruct[] p = sqlPar.GetInstance(1);
				p[count].Name = "@userID";
				p[count].Value = userId;
				p[count].Type = SqlDbType.Int;
				// A null dtCamera also ends in the null return, through the catch.
				DataTable dtCamera = DLGeneral.sp_ExecuteSqlScalar("sp_GetCameraByUserID", p);



				// Cameras are added in the order the rows come back.
				List<CameraBase> list = new List<CameraBase>();



				foreach (DataRow dataRow in dtCamera.Rows)
				{
					CameraBase cameraBase;



					// A local CameraTypeID builds a local camera. Every other value builds an IP
					// camera, which needs the Username, Password and IP columns as non-null
					// strings, or the cast throws.
					if ((CameraType)dataRow["CameraTypeID"] == CameraType.Local)
					{
						// FillBaseObject sets the shared fields, then the two local-only columns
						// are cast onto the object.
						cameraBase = new CameraLocal();
						FillBaseObject(dataRow, cameraBase);
						((CameraLocal)cameraBase).CameraName = (string)dataRow["CameraName"];
						((CameraLocal)cameraBase).DefaultSource = (string)dataRow["DefaultSource"];
					}
					else
					{
						// IP credentials and address are constructor arguments, so they are read
						// before the base fields are filled.
						cameraBase = new CameraIP((string)dataRow["Username"], (string)dataRow["Password"], (string)dataRow["IP"]);
						FillBaseObject(dataRow, cameraBase);


					}
					list.Add(cameraBase);
				}



				return list;
			}
			catch
			{
				return null;
			}
			
		}

		/// <summary>
		/// Used for both camera kinds; Type is read from CameraTypeID, the same column the caller
		/// branched on, and each cast throws on DBNull.
		/// </summary>
		private void FillBaseObject(DataRow row,CameraBase baseObject)
		{
			baseObject.Id = (int)row["ID"];
			baseObject.IsActive = (bool)row["IsActive"];
			baseObject.Name = (string)row["Name"];
			baseObject.Type = (CameraType)row["CameraTypeID"];
			baseObject.ClockTrtId = (int)row["ClockTRTID"];
		}
		public DataSet Get_CamerasList()
		{
			try
			{
				// Returns the DataSet from sp_ListCameras, or null on error.
				return DLGeneral.GetCameraList("sp_ListCameras");
			}
			catch
			{
				return null;
			}
			

		}
		public bool InsertCameraObject(CameraBase cameraBase)
		{
			try
			{
				string storedProcedure = string.Empty;
				int count = 0;
				// Starts with four common parameters; each AddOne call below grows the array by
				// one, by reference, before the next slot is filled.
				var parameter = sqlPar.GetInstance(4);
				parameter[count].Name = "@Name";
				parameter[count].Value = cameraBase.Name;
				parameter[count].Type = SqlDbType.NVarChar;
				count++;
				parameter[count].Name = "@IsActive";
				parameter[count].Value = cameraBase.IsActive;
				parameter[count].Type = SqlDbType.Bit;
				count++;
				parameter[count].Name = "@CameraTypeID";
				parameter[count].Value = (int)cameraBase.Type;
				parameter[count].Type = SqlDbType.Int;
				count++;
				parameter[count].Name = "@IsAnpr";
				parameter[count].Value = cameraBase.IsAnpr;
				parameter[count].Type = SqlDbType.Bit;
				// An IP camera adds IP, Username and Password, giving seven parameters in slots 0
				// to 6, and selects sp_InsertCameraIP.
				if (cameraBase.Type == CameraType.IP)
				{
					count++;
					sqlPar.AddOne(ref parameter);
					parameter[count].Name = "@IP";
					parameter[count].Value = ((CameraIP)cameraBase).Ip;
					parameter[count].Type = SqlDbType.NVarChar;
					count++;
					sqlPar.AddOne(ref parameter);
					parameter[count].Name = "@Username";
					parameter[count].Value = ((CameraIP)cameraBase).Username;
					parameter[count].Type = SqlDbType.NVarChar;
					count++;
					sqlPar.AddOne(ref parameter);
					parameter[count].Name = "@Password";
					parameter[count].Value = ((CameraIP)cameraBase).Password;
					parameter[count].Type = SqlDbType.NVarChar;
					storedProcedure = "sp_InsertCameraIP";
				}
				// A local camera adds CameraName, DefaultSource and MachineName, also seven in
				// total, and selects sp_InsertCameraLocal.
				if (cameraBase.Type == CameraType.Local)
				{
					count++;
					sqlPar.AddOne(ref parameter);
					parameter[count].Name = "@CameraName";
					parameter[count].Value = ((CameraLocal)cameraBase).CameraName;
					parameter[count].Type = SqlDbType.NVarChar;
					count++;
					sqlPar.AddOne(ref parameter);
					parameter[count].Name = "@DefaultSource";
					parameter[count].Value = ((CameraLocal)cameraBase).DefaultSource;
					parameter[count].Type = SqlDbType.NVarChar;
					count++;
					sqlPar.AddOne(ref parameter);
					parameter[count].Name = "@MachineName";
					parameter[count].Value = ((CameraLocal)cameraBase).MachineName;
					parameter[count].Type = SqlDbType.NVarChar;
					storedProcedure = "sp_InsertCameraLocal";
				}
				// The scalar result is unboxed to int and written back as the camera's Id; if the
				// call or the cast fails, Id is left as it was and false is returned.
				cameraBase.Id = (int)DLGeneral.sp_ExecuteSqlScalar(storedProcedure, parameter, true);
				return true;
			}
			catch
			{
				return false;
			}
			
		}


		#endregion
	}



}
