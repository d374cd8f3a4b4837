-- Devices: clocks, lanes, cameras, camera-lane links, gates, users' clocks.
DROP TABLE IF EXISTS tbl_clock;
CREATE TABLE tbl_clock (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    ClockName VARCHAR(100),
    ConnectionType INT NOT NULL DEFAULT 0,
    IsActive BOOLEAN NOT NULL DEFAULT 1,
    ProtocolType INT NOT NULL DEFAULT 0,
    WaitBeforRead INT NOT NULL DEFAULT 0,
    WriteTimeOut INT NOT NULL DEFAULT 0,
    ReadTimeOut INT NOT NULL DEFAULT 0,
    IsPCCheck BOOLEAN NOT NULL DEFAULT 0,
    IsOpenCommand BOOLEAN NOT NULL DEFAULT 0,
    IP VARCHAR(50),
    PortNo INT NOT NULL DEFAULT 0,
    Parity INT NOT NULL DEFAULT 0,
    BaudRate INT NOT NULL DEFAULT 0
);

-- A lane; Place, IOT, OutKind and RollId are what Update_Clock writes (ClockNo = lane ID).
DROP TABLE IF EXISTS tbl_clocktrt;
CREATE TABLE tbl_clocktrt (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    ClockID INT NOT NULL,
    TRT INT NOT NULL DEFAULT 0,
    TRTName VARCHAR(100),
    IsActive BOOLEAN NOT NULL DEFAULT 1,
    IOType INT NOT NULL DEFAULT 0,
    CostType INT NOT NULL DEFAULT 0,
    AllowedCarType INT NOT NULL DEFAULT 0,
    DualID INT NOT NULL DEFAULT 0,
    RecognitionType INT NOT NULL DEFAULT 1,
    RecognitionTypeNonMember INT NOT NULL DEFAULT 1,
    AutoKhorouj BOOLEAN NOT NULL DEFAULT 0,
    IsRegOnWinKart BOOLEAN NOT NULL DEFAULT 0,
    WinKartCode INT NOT NULL DEFAULT 0,
    Place VARCHAR(100),
    IOT INT NOT NULL DEFAULT 0,
    OutKind INT NOT NULL DEFAULT 0,
    RollId INT NOT NULL DEFAULT 0
);

DROP TABLE IF EXISTS tbl_camera;
CREATE TABLE tbl_camera (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(100),
    IsActive BOOLEAN NOT NULL DEFAULT 1,
    CameraTypeID INT NOT NULL,
    IsAnpr BOOLEAN NOT NULL DEFAULT 0,
    IP VARCHAR(100),
    Username VARCHAR(100),
    Password VARCHAR(100),
    CameraName VARCHAR(100),
    DefaultSource VARCHAR(200),
    MachineName VARCHAR(100)
);

DROP TABLE IF EXISTS tbl_cameraclock;
CREATE TABLE tbl_cameraclock (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    CameraID INT NOT NULL,
    ClockTRTID INT NOT NULL
);

DROP TABLE IF EXISTS tbl_gate;
CREATE TABLE tbl_gate (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    GateName VARCHAR(100),
    ComputerName VARCHAR(100),
    ComputerMAC VARCHAR(50),
    IsInUse BOOLEAN NOT NULL DEFAULT 0
);

DROP TABLE IF EXISTS tbl_gateuser;
CREATE TABLE tbl_gateuser (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    GateID INT NOT NULL,
    UserID INT NOT NULL
);

DROP TABLE IF EXISTS tbl_clocktrtgate;
CREATE TABLE tbl_clocktrtgate (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    GateID INT NOT NULL,
    ClockTRTID INT NOT NULL
);

DROP TABLE IF EXISTS tbl_userclock;
CREATE TABLE tbl_userclock (
    UserID INT NOT NULL,
    ClockID INT NOT NULL
);

DELIMITER //

-- Clocks
CREATE OR REPLACE PROCEDURE sp_InsertClockTCP(ProtocolType INT, WaitBeforRead INT, ReadTimeOut INT,
    WriteTimeOut INT, IsActive BOOLEAN, ClockName VARCHAR(100), ConnectionType INT, IsPCCheck BOOLEAN,
    IsOpenCommand BOOLEAN, IP VARCHAR(50), PortNo INT)
BEGIN
    DECLARE v INT;
    INSERT INTO tbl_clock (ProtocolType, WaitBeforRead, ReadTimeOut, WriteTimeOut, IsActive, ClockName,
        ConnectionType, IsPCCheck, IsOpenCommand, IP, PortNo)
    VALUES (ProtocolType, WaitBeforRead, ReadTimeOut, WriteTimeOut, IsActive, ClockName,
        ConnectionType, IsPCCheck, IsOpenCommand, IP, PortNo);
    SET v = LAST_INSERT_ID();
    SELECT v;
END //

CREATE OR REPLACE PROCEDURE sp_InsertClockSerial(ProtocolType INT, WaitBeforRead INT, ReadTimeOut INT,
    WriteTimeOut INT, IsActive BOOLEAN, ClockName VARCHAR(100), ConnectionType INT, IsPCCheck BOOLEAN,
    IsOpenCommand BOOLEAN, Parity INT, BaudRate INT, PortNo INT)
BEGIN
    DECLARE v INT;
    INSERT INTO tbl_clock (ProtocolType, WaitBeforRead, ReadTimeOut, WriteTimeOut, IsActive, ClockName,
        ConnectionType, IsPCCheck, IsOpenCommand, Parity, BaudRate, PortNo)
    VALUES (ProtocolType, WaitBeforRead, ReadTimeOut, WriteTimeOut, IsActive, ClockName,
        ConnectionType, IsPCCheck, IsOpenCommand, Parity, BaudRate, PortNo);
    SET v = LAST_INSERT_ID();
    SELECT v;
END //

CREATE OR REPLACE PROCEDURE sp_UpdateClockTCP(ProtocolType INT, WaitBeforRead INT, ReadTimeOut INT,
    WriteTimeOut INT, IsActive BOOLEAN, ClockName VARCHAR(100), ID INT, IsPCCheck BOOLEAN,
    IsOpenCommand BOOLEAN, ConnectionType INT, IP VARCHAR(50), PortNo INT)
BEGIN
    UPDATE tbl_clock c SET c.ProtocolType = ProtocolType, c.WaitBeforRead = WaitBeforRead,
        c.ReadTimeOut = ReadTimeOut, c.WriteTimeOut = WriteTimeOut, c.IsActive = IsActive,
        c.ClockName = ClockName, c.IsPCCheck = IsPCCheck, c.IsOpenCommand = IsOpenCommand,
        c.ConnectionType = ConnectionType, c.IP = IP, c.PortNo = PortNo
    WHERE c.ID = ID;
END //

CREATE OR REPLACE PROCEDURE sp_UpdateClockSerial(ProtocolType INT, WaitBeforRead INT, ReadTimeOut INT,
    WriteTimeOut INT, IsActive BOOLEAN, ClockName VARCHAR(100), ID INT, IsPCCheck BOOLEAN,
    IsOpenCommand BOOLEAN, ConnectionType INT, Parity INT, BaudRate INT, PortNo INT)
BEGIN
    UPDATE tbl_clock c SET c.ProtocolType = ProtocolType, c.WaitBeforRead = WaitBeforRead,
        c.ReadTimeOut = ReadTimeOut, c.WriteTimeOut = WriteTimeOut, c.IsActive = IsActive,
        c.ClockName = ClockName, c.IsPCCheck = IsPCCheck, c.IsOpenCommand = IsOpenCommand,
        c.ConnectionType = ConnectionType, c.Parity = Parity, c.BaudRate = BaudRate, c.PortNo = PortNo
    WHERE c.ID = ID;
END //

CREATE OR REPLACE PROCEDURE sp_SelectClockBaseByID(ID INT)
BEGIN
    SELECT * FROM tbl_clock c WHERE c.ID = ID;
END //

CREATE OR REPLACE PROCEDURE sp_GetClockConnection(ClockID INT)
BEGIN
    SELECT c.IP, c.PortNo, c.Parity, c.BaudRate FROM tbl_clock c WHERE c.ID = ClockID;
END //

-- The clock's columns and, per lane, the lane's own: its ID as ID1, its IsActive as IsActive1.
CREATE OR REPLACE PROCEDURE sp_GetClockByID(ClockID INT)
BEGIN
    SELECT c.*, t.ID AS ID1, t.ClockID, t.TRT, t.TRTName, t.IsActive AS IsActive1, t.IOType, t.CostType,
        t.AllowedCarType, t.DualID, t.RecognitionType, t.RecognitionTypeNonMember, t.AutoKhorouj,
        t.IsRegOnWinKart, t.WinKartCode
    FROM tbl_clock c JOIN tbl_clocktrt t ON t.ClockID = c.ID
    WHERE c.ID = ClockID ORDER BY t.ID;
END //

-- Active clocks with their lanes: TCP clocks first, then serial ones.
CREATE OR REPLACE PROCEDURE sp_GetAllActiveClocks()
BEGIN
    CALL sp_GetAllActiveClocksByUser(NULL);
END //

-- The same, for the clocks of tbl_userclock of UserID (all clocks when UserID is null).
CREATE OR REPLACE PROCEDURE sp_GetAllActiveClocksByUser(UserID INT)
BEGIN
    DECLARE k INT DEFAULT 0;
    WHILE k < 2 DO
        SELECT c.*, t.ID AS ID1, t.ClockID, t.TRT, t.TRTName, t.IsActive AS IsActive1, t.IOType,
            t.CostType, t.AllowedCarType, t.DualID, t.RecognitionType, t.RecognitionTypeNonMember,
            t.AutoKhorouj, t.IsRegOnWinKart, t.WinKartCode
        FROM tbl_clock c JOIN tbl_clocktrt t ON t.ClockID = c.ID
        WHERE c.IsActive AND c.ConnectionType = k
            AND (UserID IS NULL OR c.ID IN (SELECT u.ClockID FROM tbl_userclock u WHERE u.UserID = UserID))
        ORDER BY c.ID, t.ID;
        SET k = k + 1;
    END WHILE;
END //

CREATE OR REPLACE PROCEDURE sp_DeleteClockBase(ClockNo INT)
BEGIN
    DELETE FROM tbl_clocktrt WHERE ClockID = ClockNo;
    DELETE FROM tbl_clock WHERE ID = ClockNo;
END //

-- Update_Clock, Select_Clock and Delete_Clock: ClockNo is the lane's ID.
CREATE OR REPLACE PROCEDURE sp_UpdateClock(ClockNo INT, Place VARCHAR(100), IOT INT, OutKind INT, RollId INT)
BEGIN
    UPDATE tbl_clocktrt t SET t.Place = Place, t.IOT = IOT, t.OutKind = OutKind, t.RollId = RollId
    WHERE t.ID = ClockNo;
END //

CREATE OR REPLACE PROCEDURE sp_SelectClock(ClockNo INT)
BEGIN
    SELECT * FROM tbl_clocktrt WHERE ID = ClockNo;
END //

CREATE OR REPLACE PROCEDURE sp_DeleteClock(ClockNo INT)
BEGIN
    DELETE FROM tbl_clocktrt WHERE ID = ClockNo;
END //

CREATE OR REPLACE PROCEDURE sp_InsertUserClock(UserID INT, ClockID INT)
BEGIN
    INSERT INTO tbl_userclock (UserID, ClockID) VALUES (UserID, ClockID);
END //

CREATE OR REPLACE PROCEDURE sp_DeleteUserClock(UserID INT, ClockID INT)
BEGIN
    DELETE FROM tbl_userclock WHERE tbl_userclock.UserID = UserID AND tbl_userclock.ClockID = ClockID;
END //

-- Lanes
CREATE OR REPLACE PROCEDURE sp_InsertClockTRT(ClockID INT, TRT INT, TRTName VARCHAR(100), IsActive BOOLEAN,
    IOType INT, CostType INT, AllowedCarType INT, DualID INT, AutoKhorouj BOOLEAN, IsRegOnWinKart BOOLEAN,
    WinKartCode INT)
BEGIN
    DECLARE v INT;
    INSERT INTO tbl_clocktrt (ClockID, TRT, TRTName, IsActive, IOType, CostType, AllowedCarType, DualID,
        AutoKhorouj, IsRegOnWinKart, WinKartCode)
    VALUES (ClockID, TRT, TRTName, IsActive, IOType, CostType, AllowedCarType, DualID,
        AutoKhorouj, IsRegOnWinKart, WinKartCode);
    SET v = LAST_INSERT_ID();
    SELECT v;
END //

CREATE OR REPLACE PROCEDURE sp_UpdateClockTRT(TRT INT, IsActive BOOLEAN, TRTName VARCHAR(100), IOType INT,
    CostType INT, AllowedCarType INT, ID INT, DualID INT, RecognitionType INT, RecognitionTypeNonMember INT,
    AutoKhorouj BOOLEAN, IsRegOnWinKart BOOLEAN, WinKartCode INT)
BEGIN
    UPDATE tbl_clocktrt t SET t.TRT = TRT, t.IsActive = IsActive, t.TRTName = TRTName, t.IOType = IOType,
        t.CostType = CostType, t.AllowedCarType = AllowedCarType, t.DualID = DualID,
        t.RecognitionType = RecognitionType, t.RecognitionTypeNonMember = RecognitionTypeNonMember,
        t.AutoKhorouj = AutoKhorouj, t.IsRegOnWinKart = IsRegOnWinKart, t.WinKartCode = WinKartCode
    WHERE t.ID = ID;
END //

CREATE OR REPLACE PROCEDURE sp_UpdateClockTrtRecognitionType(Id INT, RecognitionType INT, RecognitionTypeNonMember INT)
BEGIN
    UPDATE tbl_clocktrt t SET t.RecognitionType = RecognitionType,
        t.RecognitionTypeNonMember = RecognitionTypeNonMember
    WHERE t.ID = Id;
END //

CREATE OR REPLACE PROCEDURE sp_SelectRecognitionType(Id INT)
BEGIN
    SELECT t.RecognitionType FROM tbl_clocktrt t WHERE t.ID = Id;
END //

CREATE OR REPLACE PROCEDURE sp_SelectRecognitionTypeNonMember(Id INT)
BEGIN
    SELECT t.RecognitionTypeNonMember FROM tbl_clocktrt t WHERE t.ID = Id;
END //

CREATE OR REPLACE PROCEDURE sp_DeleteClockTRT(ClockID INT, TRT INT)
BEGIN
    DELETE FROM tbl_clocktrt WHERE tbl_clocktrt.ClockID = ClockID AND tbl_clocktrt.TRT = TRT;
END //

CREATE OR REPLACE PROCEDURE sp_Display_ClockTrt()
BEGIN
    SELECT t.*, c.ClockName FROM tbl_clocktrt t JOIN tbl_clock c ON c.ID = t.ClockID ORDER BY t.ClockID, t.ID;
END //

-- Cameras
-- A camera of either kind; the columns of the other kind stay null.
CREATE OR REPLACE PROCEDURE sp_InsertCamera(Name VARCHAR(100), IsActive BOOLEAN, CameraTypeID INT, IsAnpr BOOLEAN,
    IP VARCHAR(100), Username VARCHAR(100), Password VARCHAR(100), CameraName VARCHAR(100),
    DefaultSource VARCHAR(200), MachineName VARCHAR(100))
BEGIN
    DECLARE v INT;
    INSERT INTO tbl_camera (Name, IsActive, CameraTypeID, IsAnpr, IP, Username, Password, CameraName,
        DefaultSource, MachineName)
    VALUES (Name, IsActive, CameraTypeID, IsAnpr, IP, Username, Password, CameraName, DefaultSource, MachineName);
    SET v = LAST_INSERT_ID();
    SELECT v;
END //

CREATE OR REPLACE PROCEDURE sp_InsertCameraIP(Name VARCHAR(100), IsActive BOOLEAN, CameraTypeID INT,
    IsAnpr BOOLEAN, IP VARCHAR(100), Username VARCHAR(100), Password VARCHAR(100))
BEGIN
    CALL sp_InsertCamera(Name, IsActive, CameraTypeID, IsAnpr, IP, Username, Password, NULL, NULL, NULL);
END //

CREATE OR REPLACE PROCEDURE sp_InsertCameraLocal(Name VARCHAR(100), IsActive BOOLEAN, CameraTypeID INT,
    IsAnpr BOOLEAN, CameraName VARCHAR(100), DefaultSource VARCHAR(200), MachineName VARCHAR(100))
BEGIN
    CALL sp_InsertCamera(Name, IsActive, CameraTypeID, IsAnpr, NULL, NULL, NULL, CameraName, DefaultSource, MachineName);
END //

CREATE OR REPLACE PROCEDURE sp_UpdateCameraIP(Name VARCHAR(100), IsActive BOOLEAN, ID INT, IsAnpr BOOLEAN,
    IP VARCHAR(100), Username VARCHAR(100), Password VARCHAR(100))
BEGIN
    UPDATE tbl_camera c SET c.Name = Name, c.IsActive = IsActive, c.IsAnpr = IsAnpr, c.IP = IP,
        c.Username = Username, c.Password = Password
    WHERE c.ID = ID;
END //

CREATE OR REPLACE PROCEDURE sp_UpdateCameraLocal(Name VARCHAR(100), IsActive BOOLEAN, ID INT, IsAnpr BOOLEAN,
    CameraName VARCHAR(100), DefaultSource VARCHAR(200), MachineName VARCHAR(100))
BEGIN
    UPDATE tbl_camera c SET c.Name = Name, c.IsActive = IsActive, c.IsAnpr = IsAnpr, c.CameraName = CameraName,
        c.DefaultSource = DefaultSource, c.MachineName = MachineName
    WHERE c.ID = ID;
END //

CREATE OR REPLACE PROCEDURE sp_UpdateCameraBaseIsAnpr(Id INT, IsAnpr BOOLEAN)
BEGIN
    UPDATE tbl_camera c SET c.IsAnpr = IsAnpr WHERE c.ID = Id;
END //

CREATE OR REPLACE PROCEDURE sp_DeleteCamera(CameraID INT)
BEGIN
    DELETE FROM tbl_cameraclock WHERE tbl_cameraclock.CameraID = CameraID;
    DELETE FROM tbl_camera WHERE ID = CameraID;
END //

CREATE OR REPLACE PROCEDURE sp_ListCameras()
BEGIN
    SELECT * FROM tbl_camera ORDER BY ID;
END //

-- IP cameras and the local cameras of MachineName.
CREATE OR REPLACE PROCEDURE sp_GetCameraListWithLocal(MachineName VARCHAR(100))
BEGIN
    SELECT * FROM tbl_camera c WHERE c.CameraTypeID <> 1 OR c.MachineName = MachineName ORDER BY c.ID;
END //

CREATE OR REPLACE PROCEDURE sp_GetCameraByCloclTRTID(TRTID INT)
BEGIN
    SELECT c.*, l.ClockTRTID FROM tbl_camera c JOIN tbl_cameraclock l ON l.CameraID = c.ID
    WHERE l.ClockTRTID = TRTID ORDER BY l.ID;
END //

CREATE OR REPLACE PROCEDURE sp_GetCameraByUserTRTFullInfo(ClockTRTID INT)
BEGIN
    CALL sp_GetCameraByCloclTRTID(ClockTRTID);
END //

-- Cameras of the lanes of the user's gates, one row a lane.
CREATE OR REPLACE PROCEDURE sp_GetCameraByUserID(userID INT)
BEGIN
    SELECT DISTINCT c.*, l.ClockTRTID FROM tbl_camera c
        JOIN tbl_cameraclock l ON l.CameraID = c.ID
        JOIN tbl_clocktrtgate g ON g.ClockTRTID = l.ClockTRTID
        JOIN tbl_gateuser u ON u.GateID = g.GateID
    WHERE u.UserID = userID ORDER BY c.ID, l.ClockTRTID;
END //

-- Camera-lane links
CREATE OR REPLACE PROCEDURE sp_InsertCameraClock(CameraID INT, ClockTRTID INT)
BEGIN
    INSERT INTO tbl_cameraclock (CameraID, ClockTRTID) VALUES (CameraID, ClockTRTID);
    SELECT * FROM tbl_cameraclock WHERE ID = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE sp_DeleteCameraClock(ID INT)
BEGIN
    DELETE FROM tbl_cameraclock WHERE tbl_cameraclock.ID = ID;
END //

CREATE OR REPLACE PROCEDURE sp_DeleteCameraClockByCamera(ClockTrtId INT)
BEGIN
    DELETE FROM tbl_cameraclock WHERE tbl_cameraclock.ClockTRTID = ClockTrtId;
END //

-- Links of every lane of the clock.
CREATE OR REPLACE PROCEDURE sp_Delete_CameraClock(ClockID INT)
BEGIN
    DELETE l FROM tbl_cameraclock l JOIN tbl_clocktrt t ON t.ID = l.ClockTRTID WHERE t.ClockID = ClockID;
END //

CREATE OR REPLACE PROCEDURE sp_SelectCameraId(clockTrtId INT)
BEGIN
    SELECT l.CameraID FROM tbl_cameraclock l WHERE l.ClockTRTID = clockTrtId ORDER BY l.ID;
END //

CREATE OR REPLACE PROCEDURE sp_SelectCameraName(ClockTrtId INT)
BEGIN
    SELECT c.Name FROM tbl_camera c JOIN tbl_cameraclock l ON l.CameraID = c.ID
    WHERE l.ClockTRTID = ClockTrtId ORDER BY l.ID;
END //

CREATE OR REPLACE PROCEDURE sp_SelectCameraClock(cameraId INT)
BEGIN
    SELECT l.ClockTRTID FROM tbl_cameraclock l WHERE l.CameraID = cameraId ORDER BY l.ID;
END //

-- The number of camera-lane links.
CREATE OR REPLACE PROCEDURE sp_SelectRowCount()
BEGIN
    SELECT COUNT(*) FROM tbl_cameraclock;
END //

-- Gates
CREATE OR REPLACE PROCEDURE sp_InsertUpdateGate(ID INT, GateName VARCHAR(100), ComputerName VARCHAR(100),
    ComputerMAC VARCHAR(50), IsInUse BOOLEAN)
BEGIN
    DECLARE v INT DEFAULT ID;
    IF ID = 0 THEN
        INSERT INTO tbl_gate (GateName, ComputerName, ComputerMAC, IsInUse)
        VALUES (GateName, ComputerName, ComputerMAC, IsInUse);
        SET v = LAST_INSERT_ID();
    ELSE
        UPDATE tbl_gate g SET g.GateName = GateName, g.ComputerName = ComputerName,
            g.ComputerMAC = ComputerMAC, g.IsInUse = IsInUse
        WHERE g.ID = ID;
    END IF;
    SELECT v;
END //

CREATE OR REPLACE PROCEDURE sp_DeleteGate(GateID INT)
BEGIN
    DELETE FROM tbl_gateuser WHERE tbl_gateuser.GateID = GateID;
    DELETE FROM tbl_clocktrtgate WHERE tbl_clocktrtgate.GateID = GateID;
    DELETE FROM tbl_gate WHERE ID = GateID;
END //

CREATE OR REPLACE PROCEDURE sp_InsertGateUser(GateID INT, UserID INT)
BEGIN
    INSERT INTO tbl_gateuser (GateID, UserID) VALUES (GateID, UserID);
END //

CREATE OR REPLACE PROCEDURE sp_DeleteGateUser(ID INT)
BEGIN
    DELETE FROM tbl_gateuser WHERE tbl_gateuser.ID = ID;
END //

CREATE OR REPLACE PROCEDURE sp_InsertClockTRTGate(GateID INT, ClockTRTID INT)
BEGIN
    INSERT INTO tbl_clocktrtgate (GateID, ClockTRTID) VALUES (GateID, ClockTRTID);
END //

CREATE OR REPLACE PROCEDURE sp_DeleteClockTRTGate(ID INT)
BEGIN
    DELETE FROM tbl_clocktrtgate WHERE tbl_clocktrtgate.ID = ID;
END //

-- Every lane link of the gate ID (the facade's parameter is the gate's id).
CREATE OR REPLACE PROCEDURE sp_DeleteClockTRTGateByTrt(ID INT)
BEGIN
    DELETE FROM tbl_clocktrtgate WHERE GateID = ID;
END //

-- The user's gates; ID is the gate-user link's own.
CREATE OR REPLACE PROCEDURE sp_GetUserGateByUserID(UserID INT)
BEGIN
    SELECT u.ID, u.GateID, u.UserID, g.GateName, g.ComputerName, g.ComputerMAC, g.IsInUse
    FROM tbl_gateuser u JOIN tbl_gate g ON g.ID = u.GateID
    WHERE u.UserID = UserID ORDER BY u.ID;
END //

-- The lanes of the user's gates; ID is the lane-gate link's own.
CREATE OR REPLACE PROCEDURE sp_ListClockTRTByUserID(UserID INT)
BEGIN
    SELECT l.ID, l.GateID, g.GateName, g.ComputerMAC, l.ClockTRTID, t.DualID
    FROM tbl_gateuser u JOIN tbl_gate g ON g.ID = u.GateID
        JOIN tbl_clocktrtgate l ON l.GateID = g.ID
        JOIN tbl_clocktrt t ON t.ID = l.ClockTRTID
    WHERE u.UserID = UserID ORDER BY l.ID;
END //

DELIMITER ;
