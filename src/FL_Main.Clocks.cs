/*
 * Maps clock, clock TRT, camera and guest data to named, typed stored-procedure parameters and
 * passes them to DLGeneral, and rebuilds clock and camera objects from the tables it returns. Most
 * methods catch every exception and report false or null. A few catch only EOS_Exception and throw
 * a new one with the same message and condition. Update_ClockObject first checks whether the
 * controller exists and, if it does not, hands off to InsertClockObject, which writes the new key
 * back into the object. The GetAllActiveClocks overloads group consecutive rows that share a clock
 * ID into one ClockTCP or ClockSerial with its TRT list, and they fold paired TRT rows into a
 * single entry.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using CommonLayer.Classes.Clock;
using DataAccessLayer;
using System.Data;
using CommonLayer.Enums;
using CommonLayer;
using Eos.Camera;
using Eos.Camera.IP;
using Eos.Camera.Local;

namespace FacadeLayer
{
    public partial class FL_Main
    {
        /// <summary>
        /// Saves a camera's common fields plus the fields of its concrete type. The Type value
        /// picks both the extra parameters and the procedure. If the object's runtime class does
        /// not match Type, the cast throws and the method returns false.
        /// </summary>
        public bool Update_CameraObject(CameraBase cameraBase)
        {
            try
            {
                var spName = "";
                var counter = 0;
                // The array starts with room for the four common parameters only. counter tracks
                // the last filled index, so it ends at 3 before any type-specific parameters are
                // added.
                var pars = sqlPar.GetInstance(4);
                pars[counter].Name = "@Name";
                pars[counter].Value = cameraBase.Name;
                pars[counter].Type = SqlDbType.NVarChar;

                counter++;
                pars[counter].Name = "@IsActive";
                pars[counter].Value = cameraBase.IsActive;
                pars[counter].Type = SqlDbType.Bit;

                counter++;
                pars[counter].Name = "@ID";
                pars[counter].Value = cameraBase.Id;
                pars[counter].Type = SqlDbType.Int;

                counter++;
                pars[counter].Name = "@IsAnpr";
                pars[counter].Value = cameraBase.IsAnpr;
                pars[counter].Type = SqlDbType.Bit;


                if (cameraBase.Type == CameraType.IP)
                {
                    counter++;
                    // AddOne is called before each extra index is written because the array was
                    // sized for the common parameters only. An IP camera ends with seven
                    // parameters, at indexes 0 through 6.
                    sqlPar.AddOne(ref pars);
                    pars[counter].Name = "@IP";
                    pars[counter].Value = ((CameraIP)cameraBase).Ip;
                    pars[counter].Type = SqlDbType.NVarChar;

                    counter++;
                    sqlPar.AddOne(ref pars);
                    pars[counter].Name = "@Username";
                    pars[counter].Value = ((CameraIP)cameraBase).Username;
                    pars[counter].Type = SqlDbType.NVarChar;

                    counter++;
                    sqlPar.AddOne(ref pars);
                    pars[counter].Name = "@Password";
                    pars[counter].Value = ((CameraIP)cameraBase).Password;
                    pars[counter].Type = SqlDbType.NVarChar;

                    spName = "sp_UpdateCameraIP";
                }
                // A local camera also adds three parameters on top of the four common ones, for
                // seven in all, and it targets its own update procedure.
                if (cameraBase.Type == CameraType.Local)
                {
                    counter++;
                    sqlPar.AddOne(ref pars);
                    pars[counter].Name = "@CameraName";
                    pars[counter].Value = ((CameraLocal)cameraBase).CameraName;
                    pars[counter].Type = SqlDbType.NVarChar;

                    counter++;
                    sqlPar.AddOne(ref pars);
                    pars[counter].Name = "@DefaultSource";
                    pars[counter].Value = ((CameraLocal)cameraBase).DefaultSource;
                    pars[counter].Type = SqlDbType.NVarChar;

                    counter++;
                    sqlPar.AddOne(ref pars);
                    pars[counter].Name = "@MachineName";
                    pars[counter].Value = ((CameraLocal)cameraBase).MachineName;
                    pars[counter].Type = SqlDbType.NVarChar;

                    spName = "sp_UpdateCameraLocal";
                }
                // The result comes straight from the data layer. The catch below also turns a
                // failed cast or a failing call into false.
                return DLGeneral.sp_ExecuteSqlNonQuery(spName, pars);
            }
            catch (Exception)
            {
                return false;
            }

        }



        /// <summary>
        /// Records a guest's entry. The date and time arrive as already formatted strings and are
        /// sent as NVarChar, so the procedure receives them exactly as the caller wrote them.
        /// </summary>
        public bool Insert_GuestInput(string InDate, string InTime, string Title)
        {
            try
            {
                var pars = sqlPar.GetInstance(3);

                pars[0].Name = "@InDate";
                pars[0].Value = InDate;
                pars[0].Type = SqlDbType.NVarChar;

                pars[1].Name = "@InTime";
                pars[1].Value = InTime;
                pars[1].Type = SqlDbType.NVarChar;

                pars[2].Name = "@Title";
                pars[2].Value = Title;
                pars[2].Type = SqlDbType.NVarChar;


                return DLGeneral.sp_ExecuteSqlNonQuery("sp_InsertGuest", pars);

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Completes an existing guest record, picked by its integer ID, with the exit date and
        /// time, again passed as strings.
        /// </summary>
        public bool Update_GuestOutput(string OutDate, string OutTime, int ID)
        {
            try
            {
                var pars = sqlPar.GetInstance(3);

                pars[0].Name = "@OutDate";
                pars[0].Value = OutDate;
                pars[0].Type = SqlDbType.NVarChar;

                pars[1].Name = "@OutTime";
                pars[1].Value = OutTime;
                pars[1].Type = SqlDbType.NVarChar;

                pars[2].Name = "@ID";
                pars[2].Value = ID;
                pars[2].Type = SqlDbType.Int;



                return DLGeneral.sp_ExecuteSqlNonQuery("sp_UpdateGuest", pars);

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Callers must handle a null return, because any exception while filling the table is
        /// swallowed and reported as null rather than as an empty table.
        /// </summary>
        public DataTable Get_InputGuestList()
        {
            try
            {
                return DLGeneral.Fill("sp_GetInputGuestList");
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Both IDs are parsed to int before they are put into the SQL text. Non-numeric input
        /// quietly does nothing; a failure while running is rethrown.
        /// </summary>
        public void Update_IOInfoClockID(string OldID, string NewID)
        {
            try
            {
                int oldId, newId;
                // Because both values pass through int.TryParse, only integers are appended to the
                // SQL text. For example, OldID "12" and NewID "7" produce "update tbl_ioinfo set
                // clockno=7 where clockno=12".
                if (!int.TryParse(OldID, out oldId) || !int.TryParse(NewID, out newId))
                    return;
                StringBuilder sb = new StringBuilder();
                sb.Append("update tbl_ioinfo set clockno=").Append(newId).Append(" where clockno=").Append(oldId);
                DLGeneral.ExecuteSqlNonQuery(sb.ToString());
            }
            catch (CommonLayer.EOS_Exception.EOS_Exception ex)
            {
                // Only EOS_Exception is caught here. Any other exception type leaves the method
                // unchanged.
                throw new CommonLayer.EOS_Exception.EOS_Exception(ex.Message, ex.OprCondition);
            }
        }

        /// <summary>
        /// Updates a clock's place, IOT, out kind and role fields by clock number. All five
        /// parameters are fixed, so the array is sized once to five and never grown.
        /// </summary>
        public bool Update_Clock(string ClockNo, string Place, int IOT, int Outkind, string RollId)
        {
            try
            {
                SqlParamStruct[] pars = sqlPar.GetInstance(5);

                pars[0].Name = "@ClockNo";
                pars[0].Value = ClockNo;
                pars[0].Type = SqlDbType.Int;

                pars[1].Name = "@Place";
                pars[1].Value = Place;
                pars[1].Type = SqlDbType.NVarChar;

                pars[2].Name = "@IOT";
                pars[2].Value = IOT;
                pars[2].Type = SqlDbType.Int;

                pars[3].Name = "@OutKind";
                pars[3].Value = Outkind;
                pars[3].Type = SqlDbType.Int;

                pars[4].Name = "@RollId";
                pars[4].Value = RollId;
                pars[4].Type = SqlDbType.NVarChar;

                return DLGeneral.Update_Clock(pars);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Saves a controller's common settings plus its TCP or serial connection settings. It
        /// picks the procedure from ConnectionType and casts the object to the matching subclass.
        /// </summary>
        public bool Update_ClockObject(CommonLayer.Classes.Clock.ClockBase newClock)
        {
            try
            {
                // An ID with no stored controller is inserted instead, and the method returns what
                // the insert reports. The insert sets newClock.Id to the new key.
                if (!Select_ClockBaseByID(newClock.Id))
                {
                    return InsertClockObject(newClock);
                }
                var counter = 0;
                var spName = "";
                // Ten common parameters fill indexes 0 through 9. A TCP controller then grows the
                // array to 12 and a serial one to 13.
                var pars = sqlPar.GetInstance(10);

                pars[counter].Name = "@ProtocolType";
                pars[counter].Value = (int)newClock.ProtocolType;
                pars[counter].Type = SqlDbType.Int;

                counter++;
                pars[counter].Name = "@WaitBeforRead";
                pars[counter].Value = newClock.WaitBeforRead;
                pars[counter].Type = SqlDbType.Int;

                counter++;
                pars[counter].Name = "@ReadTimeOut";
                pars[counter].Value = newClock.ReadTimeOut;
                pars[counter].Type = SqlDbType.Int;

                counter++;
                pars[counter].Name = "@WriteTimeOut";
                pars[counter].Value = newClock.WriteTimeOut;
                pars[counter].Type = SqlDbType.Int;

                counter++;
                pars[counter].Name = "@IsActive";
                pars[counter].Value = newClock.IsActive;
                pars[counter].Type = SqlDbType.Bit;

                counter++;
                pars[counter].Name = "@ClockName";
                pars[counter].Value = newClock.ClockName;
                pars[counter].Type = SqlDbType.NVarChar;

                counter++;
                pars[counter].Name = "@ID";
                pars[counter].Value = newClock.Id;
                pars[counter].Type = SqlDbType.NVarChar;

                counter++;
                pars[counter].Name = "@IsPCCheck";
                pars[counter].Value = newClock.IsPCCheck;
                pars[counter].Type = SqlDbType.Bit;

                counter++;
                pars[counter].Name = "@IsOpenCommand";
                pars[counter].Value = newClock.IsOpenCommand;
                pars[counter].Type = SqlDbType.Bit;

                counter++;
                pars[counter].Name = "@ConnectionType";
                pars[counter].Value = (int)newClock.ConnectionType;
                pars[counter].Type = SqlDbType.Int;


                if (newClock.ConnectionType == CL_Enums.ClockConnectionType.TCP)
                {
                    // Here AddOne runs before counter is advanced, unlike in the camera update.
                    // Either order works, because both steps finish before the new index is
                    // written.
                    sqlPar.AddOne(ref pars);
                    counter++;
                    pars[counter].Name = "@IP";
                    pars[counter].Value = ((ClockTCP)newClock).IP;
                    pars[counter].Type = SqlDbType.NVarChar;

                    sqlPar.AddOne(ref pars);
                    counter++;
                    pars[counter].Name = "@PortNo";
                    pars[counter].Value = ((ClockTCP)newClock).PortNo;
                    pars[counter].Type = SqlDbType.Int;

                    spName = "sp_UpdateClockTCP";
                }

                // A serial controller sends Parity as its integer enum value, along with the baud
                // rate and port number.
                if (newClock.ConnectionType == CL_Enums.ClockConnectionType.Serial)
                {
                    sqlPar.AddOne(ref pars);
                    counter++;
                    pars[counter].Name = "@Parity";
                    pars[counter].Value = (int)((ClockSerial)newClock).Parity;
                    pars[counter].Type = SqlDbType.Int;

                    sqlPar.AddOne(ref pars);
                    counter++;
                    pars[counter].Name = "@BaudRate";
                    pars[counter].Value = ((ClockSerial)newClock).BuadRate;
                    pars[counter].Type = SqlDbType.Int;


                    sqlPar.AddOne(ref pars);
                    counter++;
                    pars[counter].Name = "@PortNo";
                    pars[counter].Value = ((ClockSerial)newClock).PortNo;
                    pars[counter].Type = SqlDbType.Int;

                    spName = "sp_UpdateClockSerial";
                }

                // A mismatched cast, or a connection type that is neither TCP nor Serial reaching
                // the data layer, ends in the catch below and returns false.
                return DLGeneral.Update_ClockBase(spName, pars);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes every editable field of one TRT in a single call. Enum fields are cast to int so
        /// that they match the Int parameter type.
        /// </summary>
        public bool UpdateClockTrt(ClockTRT newDetail)
        {
            try
            {
                // All thirteen parameters are fixed, so the array is sized once and indexed
                // directly instead of using a running counter.
                SqlParamStruct[] pars = sqlPar.GetInstance(13);

                pars[0].Name = "@TRT";
                pars[0].Value = newDetail.TRT;
                pars[0].Type = SqlDbType.Int;

                pars[1].Name = "@IsActive";
                pars[1].Value = newDetail.IsActive;
                pars[1].Type = SqlDbType.Bit;

                pars[2].Name = "@TRTName";
                pars[2].Value = newDetail.TRTName;
                pars[2].Type = SqlDbType.NVarChar;

                pars[3].Name = "@IOType";
                pars[3].Value = (int)newDetail.IOType;
                pars[3].Type = SqlDbType.Int;

                pars[4].Name = "@CostType";
                pars[4].Value = (int)newDetail.CostType;
                pars[4].Type = SqlDbType.Int;

                pars[5].Name = "@AllowedCarType";
                pars[5].Value = (int)newDetail.AllowedCarType;
                pars[5].Type = SqlDbType.Int;

                pars[6].Name = "@ID";
                pars[6].Value = newDetail.ID;
                pars[6].Type = SqlDbType.Int;

                pars[7].Name = "@DualID";
                pars[7].Value = newDetail.DualID;
                pars[7].Type = SqlDbType.Int;

                pars[8].Name = "@RecognitionType";
                pars[8].Value = newDetail.Recognitiontype;
                pars[8].Type = SqlDbType.Int;

                pars[9].Name = "@RecognitionTypeNonMember";
                pars[9].Value = newDetail.RecognitionTypeForNonMember;
                pars[9].Type = SqlDbType.Int;

                pars[10].Name = "@AutoKhorouj";
                pars[10].Value = newDetail.AutoKhorouj;
                pars[10].Type = SqlDbType.Bit;

                pars[11].Name = "@IsRegOnWinKart";
                pars[11].Value = newDetail.IsRegOnWinKart;
                pars[11].Type = SqlDbType.Bit;

                pars[12].Name = "@WinKartCode";
                pars[12].Value = newDetail.WinKartCode;
                pars[12].Type = SqlDbType.Int;

                return DLGeneral.Update_ClockTCPDetail(pars);

            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Changes only the two recognition-type values of the TRT identified by id and leaves its
        /// other columns to the procedure.
        /// </summary>
        public bool UpdateClockTrtRecognitionType(int id,int recognition ,int recognitionForNonMember)
        {
            try
            {
                SqlParamStruct[] pars = sqlPar.GetInstance(3);
                pars[0].Name = "@Id";
                pars[0].Value = id;
                pars[0].Type = SqlDbType.Int;
                
                pars[1].Name = "@RecognitionType";
                pars[1].Value = recognition;
                pars[1].Type = SqlDbType.Int;


                pars[2].Name = "@RecognitionTypeNonMember";
                pars[2].Value = recognitionForNonMember;
                pars[2].Type = SqlDbType.Int;

                return DLGeneral.UpdateClockTrtRecognitionType(pars);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reports whether a controller with this ID exists, based on the data layer's answer. Any
        /// exception is reported as false, the same as not found.
        /// </summary>
        public bool Select_ClockBaseByID(int ID)
        {
            try
            {
                SqlParamStruct[] pars = sqlPar.GetInstance(1);

                pars[0].Name = "@ID";
                pars[0].Value = ID;
                pars[0].Type = SqlDbType.Int;

                return DLGeneral.Select_ClockBaseByID(pars);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true when any TRT row linked to the user has a ComputerMAC equal to MAC and has
        /// TRTID as either its ClockTRTID or its DualID. It runs GetClockTRTByUserID again on every
        /// call, so each row checked costs one query.
        /// </summary>
        private bool CheckForMAC(int UserID, int TRTID, string MAC)
        {
            var trtIDs = GetClockTRTByUserID(UserID);
            foreach (DataRow row in trtIDs.Rows)
                if ((row["ComputerMAC"].ToString() == MAC) &&
                    ((int)row["ClockTRTID"] == TRTID || (int)row["DualID"] == TRTID))
                    return true;
            return false;
        }

        /// <summary>
        /// Builds the active controllers, each with its TRT list. When a permission check is
        /// requested, the user ID is passed to the data layer. Every row is also kept only if
        /// CheckForMAC accepts it for this machine's MAC, and each kept TRT gets its related
        /// camera.
        /// </summary>
        public List<ClockBase> GetAllActiveClocks(bool checkUserPermission, int UserID)
        {
            var ClockList = new List<ClockBase>();
            // This starting object is never added to the list. It is replaced as soon as the first
            // row with a non-zero clock ID starts a new controller.
            var clock = new ClockBase();

            DataSet clockData;

            if (checkUserPermission)
            {
                SqlParamStruct[] pars = sqlPar.GetInstance(1);
                pars[0].Name = "@UserID";
                pars[0].Value = UserID;
                pars[0].Type = SqlDbType.Int;

               
                clockData = DLGeneral.GetAllActiveClocks(checkUserPermission, pars);
            }
            else
                clockData = DLGeneral.GetAllActiveClocks(checkUserPermission);

            // A null DataSet yields an empty list rather than null, so callers can always iterate
            // the result.
            if (clockData == null)
                return ClockList;

            //***Get TCP Clock
            var currID = 0;
            // The rows must come ordered by clock ID. currID holds the ID of the controller being
            // built, and a change in ID starts a new controller object.
            foreach (DataRow row in clockData.Tables["ClockTCP"].Rows)
            {
                // This check runs before grouping, so a rejected row neither starts a controller
                // nor adds a TRT.
                if (CheckForMAC(UserID, (int)row["ID1"], CommonLayer.Variables.CL_Variable.thisMAC))
                {

                    // With rows whose IDs are 3, 3 and 8, only two controllers are created. The
                    // second row with ID 3 just adds another TRT to the first one.
                    if (currID != (int)row["ID"])
                    {
                        clock = new ClockTCP();
                        FillBaseClass(clock, row);
                        ((ClockTCP)clock).IP = row["IP"].ToString();
                        ((ClockTCP)clock).PortNo = (int)row["PortNo"];
                        currID = (int)row["ID"];
                        ClockList.Add(clock);
                    }

                    var trt = new ClockTRT();
                    FillTRTClass(trt, row);
                    trt.RelatedCamera = GetRelatedCameraByTrt(trt.ID);

                    // A row whose DualID is one less than its own ID, and whose ID is not 1, is
                    // treated as the exit half of a pair. For example, TRT 5 with DualID 4 is not
                    // added. Instead, the last TRT already in the list, expected to be TRT 4,
                    // becomes an Exit and takes this row's AllowedCarType.
                    if (trt.ID - 1 == trt.DualID && trt.ID != 1)
                    {
                        // This reaches the entry through ClockList's last controller rather than
                        // through clock. In this branch the two are the same object, because a new
                        // controller is always appended as soon as it is made.
                        ClockList[ClockList.Count - 1].TRTs[ClockList[ClockList.Count - 1].TRTs.Count - 1].CurrentIOType =
                            CL_Enums.IOType.Exit;
                        ClockList[ClockList.Count - 1].TRTs[ClockList[ClockList.Count - 1].TRTs.Count - 1].AllowedCarType =
                            (CL_Enums.AllowedCarType)row["AllowedCarType"];
                    }
                    else
                        clock.TRTs.Add(trt);
                }
            }

            // currID is reset so that the first serial row always starts a new controller, even if
            // its ID equals the last TCP controller's ID.
            currID = 0;
            foreach (DataRow row in clockData.Tables["ClockSerial"].Rows)
            {
                if (CheckForMAC(UserID, (int)row["ID1"], CommonLayer.Variables.CL_Variable.thisMAC))
                {
                    if (currID != (int)row["ID"])
                    {
                        clock = new ClockSerial();
                        FillBaseClass(clock, row);
                        ((ClockSerial)clock).BuadRate = (int)row["BaudRate"];
                        ((ClockSerial)clock).Parity = (Parity)row["Parity"];
                        ((ClockSerial)clock).PortNo = (int)row["PortNo"];
                        currID = (int)row["ID"];
                        ClockList.Add(clock);
                    }

                    var trt = new ClockTRT();
                    FillTRTClass(trt, row);
                    trt.RelatedCamera = GetRelatedCameraByTrt(trt.ID);

                    // The same pairing rule as for TCP rows applies here, and only within the
                    // current controller's TRT list.
                    if (trt.ID - 1 == trt.DualID && trt.ID != 1)
                    {
                        ClockList[ClockList.Count - 1].TRTs[ClockList[ClockList.Count - 1].TRTs.Count - 1].CurrentIOType =
                            CL_Enums.IOType.Exit;
                        ClockList[ClockList.Count - 1].TRTs[ClockList[ClockList.Count - 1].TRTs.Count - 1].AllowedCarType =
                            (CL_Enums.AllowedCarType)row["AllowedCarType"];
                    }
                    else
                        clock.TRTs.Add(trt);
                }
            }

            return ClockList;
        }

        /// <summary>
        /// Builds the camera linked to a TRT. It returns null when no row comes back or when
        /// anything fails, including a null column that the string casts cannot handle.
        /// </summary>
        private CameraBase GetRelatedCameraByTrt(int id)
        {
            try
            {
                SqlParamStruct[] pars = sqlPar.GetInstance(1);
                pars[0].Name = "@ClockTRTID";
                pars[0].Value = id;
                pars[0].Type = SqlDbType.Int;
                var dt = DLGeneral.sp_ExecuteSqlScalar("sp_GetCameraByUserTRTFullInfo", pars);

                CameraBase camera = null;
                // When several rows come back, each one builds a new object and the last row's
                // camera is the one returned.
                foreach (DataRow row in dt.Rows)
                {
                    // A local CameraTypeID means a local camera. Every other ID is built as an IP
                    // camera.
                    if ((CameraType)row["CameraTypeID"] == CameraType.Local)
                    {
                        camera = new CameraLocal();
                        FillBaseObject(row, camera);
                        ((CameraLocal)camera).CameraName = (string)row["CameraName"];
                        ((CameraLocal)camera).DefaultSource = (string)row["DefaultSource"];
                    }
                    else
                    {
                        camera = new CameraIP((string)row["Username"], (string)row["Password"], (string)row["IP"]);
                        FillBaseObject(row, camera);
                    }
                }
                return camera;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Works like the permission overload but applies no MAC filter and looks up no cameras.
        /// Every row is grouped by clock ID, and paired TRT rows are merged the same way.
        /// </summary>
        public List<ClockBase> GetAllActiveClocks(bool checkUserPermission)
        {
            var ClockList = new List<ClockBase>();
            var clock = new ClockBase();
            var clockData = DLGeneral.GetAllActiveClocks(checkUserPermission);
            if (clockData == null)
                return ClockList;

            //***Get TCP Clock
            var currID = 0;
            foreach (DataRow row in clockData.Tables["ClockTCP"].Rows)
            {
                if (currID != (int)row["ID"])
                {
                    clock = new ClockTCP();
                    FillBaseClass(clock, row);
                    ((ClockTCP)clock).IP = row["IP"].ToString();
                    ((ClockTCP)clock).PortNo = (int)row["PortNo"];
                    currID = (int)row["ID"];
                    ClockList.Add(clock);
                }

                var trt = new ClockTRT();
                FillTRTClass(trt, row);

                // Same pairing rule: when ID minus 1 equals DualID and ID is not 1, the row
                // updates the previous TRT to Exit instead of adding a new one.
                if (trt.ID - 1 == trt.DualID && trt.ID != 1)
                {
                    ClockList[ClockList.Count - 1].TRTs[ClockList[ClockList.Count - 1].TRTs.Count - 1].CurrentIOType =
                        CL_Enums.IOType.Exit;
                    ClockList[ClockList.Count - 1].TRTs[ClockList[ClockList.Count - 1].TRTs.Count - 1].AllowedCarType =
                        (CL_Enums.AllowedCarType)row["AllowedCarType"];
                }
                else
                   clock.TRTs.Add(trt);
            }

            currID = 0;
            foreach (DataRow row in clockData.Tables["ClockSerial"].Rows)
            {
                if (currID != (int)row["ID"])
                {
                    clock = new ClockSerial();
                    FillBaseClass(clock, row);
                    ((ClockSerial)clock).BuadRate = (int)row["BaudRate"];
                    ((ClockSerial)clock).Parity = (Parity)row["Parity"];
                    ((ClockSerial)clock).PortNo = (int)row["PortNo"];
                    currID = (int)row["ID"];
                    ClockList.Add(clock);
                }

                var trt = new ClockTRT();
                FillTRTClass(trt, row);

                if (trt.ID - 1 == trt.DualID && trt.ID != 1)
                {
                    ClockList[ClockList.Count - 1].TRTs[ClockList[ClockList.Count - 1].TRTs.Count - 1].CurrentIOType =
                        CL_Enums.IOType.Exit;
                    ClockList[ClockList.Count - 1].TRTs[ClockList[ClockList.Count - 1].TRTs.Count - 1].AllowedCarType =
                        (CL_Enums.AllowedCarType)row["AllowedCarType"];
                }
                else
                  clock.TRTs.Add(trt);
            }

            return ClockList;
        }

        /// <summary>
        /// Returns a bare ClockBase rather than a TCP or serial subclass, so connection fields have
        /// to be loaded separately, for example through GetClockConnection.
        /// </summary>
        public ClockBase GetClockByID(int ClockID)
        {
            var clock = new ClockBase();

            var data = DLGeneral.GetClockByID(ClockID);
            // A null table returns a new, empty ClockBase rather than null.
            if (data == null)
                return clock;

            // The first row supplies the controller's base fields. Every row, including the first,
            // then becomes its own TRT, and no dual-pair merging is applied.
            FillBaseClass(clock, data.Rows[0]);
            foreach (DataRow row in data.Rows)
            {
                var trt = new ClockTRT();
                FillTRTClass(trt, row);
                clock.TRTs.Add(trt);
            }

            return clock;
        }

        /// <summary>
        /// Lists the gates linked to a user. Only EOS_Exception is caught and rethrown as a new
        /// EOS_Exception. Every other exception reaches the caller unchanged.
        /// </summary>
        public DataTable GetUserGateByUserID(int UserID)
        {
            try
            {
                var param = sqlPar.GetInstance(1);
                param[0].Name = "@UserID";
                param[0].Value = UserID;
                param[0].Type = SqlDbType.Int;

                return DLGeneral.tbl_ExecuteSqlScalar("sp_GetUserGateByUserID", param);
            }
            catch (CommonLayer.EOS_Exception.EOS_Exception ex)
            {
                throw new CommonLayer.EOS_Exception.EOS_Exception(ex.Message, ex.OprCondition);
            }
        }

        /// <summary>
        /// Also serves as CheckForMAC's data source, so its rows must include the ComputerMAC,
        /// ClockTRTID and DualID columns.
        /// </summary>
        public DataTable GetClockTRTByUserID(int UserID)
        {
            try
            {
                var param = sqlPar.GetInstance(1);
                param[0].Name = "@UserID";
                param[0].Value = UserID;
                param[0].Type = SqlDbType.Int;

                return DLGeneral.tbl_ExecuteSqlScalar("sp_ListClockTRTByUserID", param);
            }
            catch (CommonLayer.EOS_Exception.EOS_Exception ex)
            {
                throw new CommonLayer.EOS_Exception.EOS_Exception(ex.Message, ex.OprCondition);
            }
        }


        /// <summary>
        /// This method has no try block, so any failure in the data layer reaches the caller
        /// directly.
        /// </summary>
        public DataTable Display_ClockTRT()
        {
            return DLGeneral.sp_tblSelectSqlSrvRows("sp_Display_ClockTrt");
        }

        /// <summary>
        /// Inserts a new controller and writes the generated key into newClock.Id.
        /// Update_ClockObject relies on this when it falls back to inserting.
        /// </summary>
        public bool InsertClockObject(CommonLayer.Classes.Clock.ClockBase newClock)
        {
            try
            {
                var spName = "";
                var counter = 0;
                // Nine common parameters fill indexes 0 through 8. TCP grows the array to 11 and
                // Serial to 12, each growth happening through AddOne just before its index is
                // written.
                var pars = sqlPar.GetInstance(9);
                pars[counter].Name = "@ProtocolType";
                pars[counter].Value = (int)newClock.ProtocolType;
                pars[counter].Type = SqlDbType.Int;

                counter++;
                pars[counter].Name = "@WaitBeforRead";
                pars[counter].Value = newClock.WaitBeforRead;
                pars[counter].Type = SqlDbType.Int;

                counter++;
                pars[counter].Name = "@ReadTimeOut";
                pars[counter].Value = newClock.ReadTimeOut;
                pars[counter].Type = SqlDbType.Int;

                counter++;
                pars[counter].Name = "@WriteTimeOut";
                pars[counter].Value = newClock.WriteTimeOut;
                pars[counter].Type = SqlDbType.Int;

                counter++;
                pars[counter].Name = "@IsActive";
                pars[counter].Value = newClock.IsActive;
                pars[counter].Type = SqlDbType.Bit;

                counter++;
                pars[counter].Name = "@ClockName";
                pars[counter].Value = newClock.ClockName;
                pars[counter].Type = SqlDbType.NVarChar;

                counter++;
                pars[counter].Name = "@ConnectionType";
                pars[counter].Value = (int)newClock.ConnectionType;
                pars[counter].Type = SqlDbType.Int;

                counter++;
                pars[counter].Name = "@IsPCCheck";
                pars[counter].Value = newClock.IsPCCheck;
                pars[counter].Type = SqlDbType.Bit;

                counter++;
                pars[counter].Name = "@IsOpenCommand";
                pars[counter].Value = newClock.IsOpenCommand;
                pars[counter].Type = SqlDbType.Bit;


                // As in the update, the connection type decides both the extra parameters and
                // which insert procedure runs.
                if (newClock.ConnectionType == CL_Enums.ClockConnectionType.TCP)
                {
                    counter++;
                    sqlPar.AddOne(ref pars);
                    pars[counter].Name = "@IP";
                    pars[counter].Value = ((ClockTCP)newClock).IP;
                    pars[counter].Type = SqlDbType.NVarChar;

                    counter++;
                    sqlPar.AddOne(ref pars);
                    pars[counter].Name = "@PortNo";
                    pars[counter].Value = ((ClockTCP)newClock).PortNo;
                    pars[counter].Type = SqlDbType.Int;

                    spName = "sp_InsertClockTCP";
                }

                if (newClock.ConnectionType == CL_Enums.ClockConnectionType.Serial)
                {
                    counter++;
                    sqlPar.AddOne(ref pars);
                    pars[counter].Name = "@Parity";
                    pars[counter].Value = (int)((ClockSerial)newClock).Parity;
                    pars[counter].Type = SqlDbType.Int;

                    counter++;
                    sqlPar.AddOne(ref pars);
                    pars[counter].Name = "@BaudRate";
                    pars[counter].Value = ((ClockSerial)newClock).BuadRate;
                    pars[counter].Type = SqlDbType.Int;


                    counter++;
                    sqlPar.AddOne(ref pars);
                    pars[counter].Name = "@PortNo";
                    pars[counter].Value = ((ClockSerial)newClock).PortNo;
                    pars[counter].Type = SqlDbType.Int;

                    spName = "sp_InsertClockSerial";
                }

                // The scalar result must be a boxed int. Otherwise the cast throws, the catch
                // returns false, and Id keeps its previous value.
                newClock.Id = (int)DLGeneral.sp_ExecuteSqlScalar(spName, pars, true);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Loads the stored connection settings into an existing controller object in place. It
        /// returns false when no table or no row comes back, or when anything throws.
        /// </summary>
        public bool GetClockConnection(CommonLayer.Classes.Clock.ClockBase newClock)
        {
            try
            {
                var data = DLGeneral.GetClockConnection(newClock.Id);
                if (data == null)
                    return false;
                // Only the first row is read, even if the query returns more than one.
                if (data.Rows.Count < 1)
                    return false;
                // The object must already be the matching subclass, because ConnectionType picks
                // the cast. A mismatch throws and is reported as false. Any other connection type
                // leaves the object as it was and still returns true.
                if (newClock.ConnectionType == CL_Enums.ClockConnectionType.Serial)
                {
                    ((ClockSerial)newClock).Parity = (Parity)data.Rows[0]["Parity"];
                    ((ClockSerial)newClock).BuadRate = (int)data.Rows[0]["BaudRate"];
                    ((ClockSerial)newClock).PortNo = (int)data.Rows[0]["PortNo"];
                }
                if (newClock.ConnectionType == CL_Enums.ClockConnectionType.TCP)
                {
                    ((ClockTCP)newClock).IP = data.Rows[0]["IP"].ToString();
                    ((ClockTCP)newClock).PortNo = (int)data.Rows[0]["PortNo"];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
