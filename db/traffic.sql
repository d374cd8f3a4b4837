-- Traffic: car entries and exits, exits without an entry, guests and tag read errors.
DROP TABLE IF EXISTS tbl_ioinfo;
CREATE TABLE tbl_ioinfo (
    Code INT AUTO_INCREMENT PRIMARY KEY,
    ComIp VARCHAR(50),
    ClockNo INT,
    EnterDate CHAR(10),
    EnterTime CHAR(5),
    KartDateRollId INT,
    ExitDate CHAR(10),
    ExitTime CHAR(5),
    IsExit BOOLEAN NOT NULL DEFAULT 0,
    StopTime INT,
    TotalPrice INT,
    CarPrInfoId INT,
    Description VARCHAR(500),
    CanExit BOOLEAN,
    UserIdIn INT,
    UserIdOut INT,
    RollId INT,
    KartId VARCHAR(50),
    DoorIn INT,
    DoorOut INT,
    EnterRecognitionType INT,
    ExitRecognitionType INT,
    CarPic LONGBLOB,
    CarPicOut LONGBLOB,
    EditTime VARCHAR(20),
    KEY (KartId, IsExit)
);

DROP TABLE IF EXISTS tbl_ioinfotemp;
CREATE TABLE tbl_ioinfotemp (
    Code INT AUTO_INCREMENT PRIMARY KEY,
    KartID VARCHAR(50),
    ExitDate CHAR(10),
    ExitTime CHAR(5),
    UserIDOut INT,
    FixPrice INT,
    ClockTRTOut INT,
    OutPic LONGBLOB
);

DROP TABLE IF EXISTS tbl_guest;
CREATE TABLE tbl_guest (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    Title VARCHAR(200),
    InDate CHAR(10),
    InTime CHAR(5),
    OutDate CHAR(10),
    OutTime CHAR(5)
);

DROP TABLE IF EXISTS tbl_errorlog;
CREATE TABLE tbl_errorlog (
    Code INT AUTO_INCREMENT PRIMARY KEY,
    Message VARCHAR(1000),
    TagId VARCHAR(50),
    Plate VARCHAR(50),
    TagDate VARCHAR(20),
    TagTime VARCHAR(20)
);

DELIMITER //

-- Parameters carry the callers' names, so columns are written with their table's alias.
-- Entry records: insert gives the new code; the "1" variants send no recognition type nor picture.
CREATE OR REPLACE PROCEDURE sp_InsertIoInfo(Code INT, ComIp VARCHAR(50), ClockNo INT, EnterDate VARCHAR(20),
    EnterTime VARCHAR(20), KartDateRollId INT, ExitDate VARCHAR(20), ExitTime VARCHAR(20), IsExit BOOLEAN,
    Stoptime INT, TotalPrice INT, CarPrInfoId INT, Description VARCHAR(500), CanExit BOOLEAN, UserIdIn INT,
    UserIdOut INT, RollId INT, KartId VARCHAR(50), DoorIn INT, Doorout INT, EnterRecognitionType INT, CarPic LONGBLOB)
BEGIN
    DECLARE v INT;
    INSERT INTO tbl_ioinfo (ComIp, ClockNo, EnterDate, EnterTime, KartDateRollId, ExitDate, ExitTime, IsExit,
        StopTime, TotalPrice, CarPrInfoId, Description, CanExit, UserIdIn, UserIdOut, RollId, KartId, DoorIn,
        DoorOut, EnterRecognitionType, CarPic)
    VALUES (ComIp, ClockNo, EnterDate, EnterTime, KartDateRollId, ExitDate, ExitTime, IFNULL(IsExit, 0),
        Stoptime, TotalPrice, CarPrInfoId, Description, CanExit, UserIdIn, UserIdOut, RollId, KartId, DoorIn,
        Doorout, EnterRecognitionType, CarPic);
    SET v = LAST_INSERT_ID();
    SELECT v;
END //

CREATE OR REPLACE PROCEDURE sp_InsertIoInfo1(Code INT, ComIp VARCHAR(50), ClockNo INT, EnterDate VARCHAR(20),
    EnterTime VARCHAR(20), KartDateRollId INT, ExitDate VARCHAR(20), ExitTime VARCHAR(20), IsExit BOOLEAN,
    Stoptime INT, TotalPrice INT, CarPrInfoId INT, Description VARCHAR(500), CanExit BOOLEAN, UserIdIn INT,
    UserIdOut INT, RollId INT, KartId VARCHAR(50), DoorIn INT, DoorOut INT)
BEGIN
    CALL sp_InsertIoInfo(Code, ComIp, ClockNo, EnterDate, EnterTime, KartDateRollId, ExitDate, ExitTime, IsExit,
        Stoptime, TotalPrice, CarPrInfoId, Description, CanExit, UserIdIn, UserIdOut, RollId, KartId, DoorIn,
        DoorOut, NULL, NULL);
END //

CREATE OR REPLACE PROCEDURE sp_UpdateIoInfo1(Code INT, ComIp VARCHAR(50), ClockNo INT, EnterDate VARCHAR(20),
    EnterTime VARCHAR(20), KartDateRollId INT, ExitDate VARCHAR(20), ExitTime VARCHAR(20), IsExit BOOLEAN,
    Stoptime INT, TotalPrice INT, CarPrInfoId INT, Description VARCHAR(500), CanExit BOOLEAN, UserIdIn INT,
    UserIdOut INT, RollId INT, KartId VARCHAR(50), DoorIn INT, DoorOut INT)
BEGIN
    UPDATE tbl_ioinfo io SET io.ComIp = ComIp, io.ClockNo = ClockNo, io.EnterDate = EnterDate,
        io.EnterTime = EnterTime, io.KartDateRollId = KartDateRollId, io.ExitDate = ExitDate,
        io.ExitTime = ExitTime, io.IsExit = IFNULL(IsExit, 0), io.StopTime = Stoptime, io.TotalPrice = TotalPrice,
        io.CarPrInfoId = CarPrInfoId, io.Description = Description, io.CanExit = CanExit, io.UserIdIn = UserIdIn,
        io.UserIdOut = UserIdOut, io.RollId = RollId, io.KartId = KartId, io.DoorIn = DoorIn, io.DoorOut = DoorOut
    WHERE io.Code = Code;
END //

-- An administrator's edit: every field but the picture.
CREATE OR REPLACE PROCEDURE sp_UpdateIoInfoAdmin(Code INT, ComIp VARCHAR(50), ClockNo INT, EnterDate VARCHAR(20),
    EnterTime VARCHAR(20), KartDateRollId INT, ExitDate VARCHAR(20), ExitTime VARCHAR(20), IsExit BOOLEAN,
    Stoptime INT, TotalPrice INT, CarPrInfoId INT, Description VARCHAR(500), CanExit BOOLEAN, UserIdIn INT,
    UserIdOut INT, RollId INT, KartId VARCHAR(50), DoorIn INT, Doorout INT, EnterRecognitionType INT)
BEGIN
    CALL sp_UpdateIoInfo1(Code, ComIp, ClockNo, EnterDate, EnterTime, KartDateRollId, ExitDate, ExitTime, IsExit,
        Stoptime, TotalPrice, CarPrInfoId, Description, CanExit, UserIdIn, UserIdOut, RollId, KartId, DoorIn,
        Doorout);
    UPDATE tbl_ioinfo io SET io.EnterRecognitionType = EnterRecognitionType WHERE io.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_UpdateIoInfo(Code INT, ComIp VARCHAR(50), ClockNo INT, EnterDate VARCHAR(20),
    EnterTime VARCHAR(20), KartDateRollId INT, ExitDate VARCHAR(20), ExitTime VARCHAR(20), IsExit BOOLEAN,
    Stoptime INT, TotalPrice INT, CarPrInfoId INT, Description VARCHAR(500), CanExit BOOLEAN, UserIdIn INT,
    UserIdOut INT, RollId INT, KartId VARCHAR(50), DoorIn INT, Doorout INT, EnterRecognitionType INT, CarPic LONGBLOB)
BEGIN
    CALL sp_UpdateIoInfoAdmin(Code, ComIp, ClockNo, EnterDate, EnterTime, KartDateRollId, ExitDate, ExitTime,
        IsExit, Stoptime, TotalPrice, CarPrInfoId, Description, CanExit, UserIdIn, UserIdOut, RollId, KartId,
        DoorIn, Doorout, EnterRecognitionType);
    UPDATE tbl_ioinfo io SET io.CarPic = CarPic WHERE io.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_DeleteIoInfo(Code INT)
BEGIN
    DELETE io FROM tbl_ioinfo io WHERE io.Code = Code;
END //

-- Time: when the administrator made the change.
CREATE OR REPLACE PROCEDURE sp_Update_Iorecord(TimeIn VARCHAR(20), Code INT, TimeOut VARCHAR(20),
    dateIn VARCHAR(20), DateOut VARCHAR(20), DoorIn INT, DoorOut INT, `Time` VARCHAR(20))
BEGIN
    UPDATE tbl_ioinfo io SET io.EnterTime = TimeIn, io.ExitTime = TimeOut, io.EnterDate = dateIn,
        io.ExitDate = DateOut, io.DoorIn = DoorIn, io.DoorOut = DoorOut, io.EditTime = `Time`
    WHERE io.Code = Code;
END //

-- How many other records of the card overlap the given span (an open record runs on).
CREATE OR REPLACE PROCEDURE sp_check_IOInthisTime(DateIn VARCHAR(20), DateOut VARCHAR(20), TimeIn VARCHAR(20),
    timeOut VARCHAR(20), KartId VARCHAR(50), CodeIo INT)
BEGIN
    SELECT COUNT(*) FROM tbl_ioinfo io
    WHERE io.KartId = KartId AND io.Code <> CodeIo
        AND CONCAT(io.EnterDate, ' ', io.EnterTime) <= CONCAT(DateOut, ' ', timeOut)
        AND (io.IsExit = 0 OR CONCAT(io.ExitDate, ' ', io.ExitTime) >= CONCAT(DateIn, ' ', TimeIn));
END //

-- 1 when the lane has traffic records; no row otherwise.
CREATE OR REPLACE PROCEDURE sp_Check_IO_Clock(ClockNo INT)
BEGIN
    SELECT 1 FROM tbl_ioinfo io WHERE io.ClockNo = ClockNo LIMIT 1;
END //

CREATE OR REPLACE PROCEDURE sp_Update_IoInfo_Pic(Code INT, CarPic LONGBLOB)
BEGIN
    UPDATE tbl_ioinfo io SET io.CarPic = CarPic WHERE io.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_UpdateCarPrInfoCode(Code INT, CarPrInfoId INT)
BEGIN
    UPDATE tbl_ioinfo io SET io.CarPrInfoId = CarPrInfoId WHERE io.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_ReturnCountCarIn()
BEGIN
    SELECT COUNT(*) FROM tbl_ioinfo WHERE IsExit = 0;
END //

-- Cars inside whose card is not a reserved one.
CREATE OR REPLACE PROCEDURE sp_ReturnCountCarInNotReserved()
BEGIN
    SELECT COUNT(*) FROM tbl_ioinfo io LEFT JOIN tbl_kart k ON k.Code = io.KartId
    WHERE io.IsExit = 0 AND IFNULL(k.Reserved, 0) = 0;
END //

-- The car of the customer of the card's current subscription (enabled, newest), the default one first.
CREATE OR REPLACE PROCEDURE sp_File_CarPrinf(KartId VARCHAR(50))
BEGIN
    SELECT cp.Code FROM tbl_kartdateroll kd JOIN tbl_carprinfo cp ON cp.CustomerId = kd.CustomerId
    WHERE kd.KartId = KartId ORDER BY kd.Enabled DESC, kd.Code DESC, cp.`Default` DESC, cp.Code LIMIT 1;
END //

-- The card's records with the given IsExit: with 0, its open entry.
CREATE OR REPLACE PROCEDURE sp_Check_Kart_Out(KartId VARCHAR(50), isExit INT)
BEGIN
    SELECT * FROM tbl_ioinfo io WHERE io.KartId = KartId AND io.IsExit = isExit ORDER BY io.Code DESC;
END //

-- As sp_Check_Kart_Out, found through the plate of the record's car.
CREATE OR REPLACE PROCEDURE sp_Check_Kart_OutByPlate(KartId VARCHAR(50), isExit INT)
BEGIN
    SELECT io.* FROM tbl_ioinfo io JOIN tbl_carprinfo cp ON cp.Code = io.CarPrInfoId
    WHERE cp.NewPelakPattern = KartId AND io.IsExit = isExit ORDER BY io.Code DESC;
END //

-- The cars registered for the customer who holds the card.
CREATE OR REPLACE PROCEDURE sp_Check_MemberPlate(KartId VARCHAR(50))
BEGIN
    SELECT DISTINCT cp.* FROM tbl_kartdateroll kd JOIN tbl_carprinfo cp ON cp.CustomerId = kd.CustomerId
    WHERE kd.KartId = KartId;
END //

CREATE OR REPLACE PROCEDURE sp_FindINterForOut(KartId VARCHAR(50))
BEGIN
    SELECT MAX(io.Code) FROM tbl_ioinfo io WHERE io.KartId = KartId AND io.IsExit = 0;
END //

CREATE OR REPLACE PROCEDURE sp_Give_date_time_inter(Code INT)
BEGIN
    SELECT io.EnterDate, io.EnterTime FROM tbl_ioinfo io WHERE io.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_GetCardExitInfo(KartId VARCHAR(50), `Date` VARCHAR(20), `Time` VARCHAR(20))
BEGIN
    SELECT * FROM tbl_ioinfo io WHERE io.KartId = KartId AND io.EnterDate = `Date` AND io.EnterTime = `Time`;
END //

CREATE OR REPLACE PROCEDURE sp_GetIOInfoCode(KartId VARCHAR(50), `Date` VARCHAR(20), `Time` VARCHAR(20))
BEGIN
    SELECT io.Code FROM tbl_ioinfo io WHERE io.KartId = KartId AND io.EnterDate = `Date` AND io.EnterTime = `Time`
    ORDER BY io.Code DESC LIMIT 1;
END //

-- The card's open entry, with the plate of its car (any plate when Plate is null).
CREATE OR REPLACE PROCEDURE sp_IoinfoOut_kartno(KartId VARCHAR(50), Plate VARCHAR(50))
BEGIN
    SELECT io.*, cp.PelakNo FROM tbl_ioinfo io LEFT JOIN tbl_carprinfo cp ON cp.Code = io.CarPrInfoId
    WHERE io.KartId = KartId AND io.IsExit = 0 AND (Plate IS NULL OR cp.NewPelakPattern = Plate)
    ORDER BY io.Code DESC;
END //

CREATE OR REPLACE PROCEDURE sp_check_OutKind(trt INT)
BEGIN
    SELECT t.OutKind FROM tbl_clocktrt t WHERE t.ID = trt;
END //

-- The tariff of an entry lane.
CREATE OR REPLACE PROCEDURE sp_RollForClockIn(trt INT)
BEGIN
    SELECT t.RollId FROM tbl_clocktrt t WHERE t.ID = trt;
END //

CREATE OR REPLACE PROCEDURE sp_Update_Ioinfo_CarOut(Code INT, `Exit` BOOLEAN, `Date` VARCHAR(20),
    `Time` VARCHAR(20), TotalPrice INT, StopTime INT, DoorOut INT, UserIdOut INT, picOut LONGBLOB,
    ExitRecognitionType INT)
BEGIN
    UPDATE tbl_ioinfo io SET io.IsExit = `Exit`, io.ExitDate = `Date`, io.ExitTime = `Time`,
        io.TotalPrice = TotalPrice, io.StopTime = StopTime, io.DoorOut = DoorOut, io.UserIdOut = UserIdOut,
        io.CarPicOut = picOut, io.ExitRecognitionType = ExitRecognitionType
    WHERE io.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_Update_exitCar(Code INT)
BEGIN
    UPDATE tbl_ioinfo io SET io.IsExit = 1 WHERE io.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_GetIOInfoPics(ID INT)
BEGIN
    SELECT io.CarPic, io.CarPicOut FROM tbl_ioinfo io WHERE io.Code = ID;
END //

-- An exit that found no entry to complete.
CREATE OR REPLACE PROCEDURE sp_IOInfoTempInsert(KartID VARCHAR(50), ExitDate VARCHAR(20), ExitTime VARCHAR(20),
    UserIDOut INT, FixPrice INT, ClockTRTOut INT, OutPic LONGBLOB)
BEGIN
    INSERT INTO tbl_ioinfotemp (KartID, ExitDate, ExitTime, UserIDOut, FixPrice, ClockTRTOut, OutPic)
    VALUES (KartID, ExitDate, ExitTime, UserIDOut, FixPrice, ClockTRTOut, OutPic);
END //

-- The traffic records of a car.
CREATE OR REPLACE PROCEDURE sp_ioinfo_changpelak(CarPrInfoId INT)
BEGIN
    SELECT * FROM tbl_ioinfo io WHERE io.CarPrInfoId = CarPrInfoId ORDER BY io.Code DESC;
END //

CREATE OR REPLACE PROCEDURE sp_GetIOInfoByKartId(KartId VARCHAR(50))
BEGIN
    SELECT * FROM tbl_ioinfo io WHERE io.KartId = KartId ORDER BY io.Code DESC;
END //

CREATE OR REPLACE PROCEDURE sp_GetIOInfoByPlate(Plate VARCHAR(50))
BEGIN
    SELECT io.* FROM tbl_ioinfo io JOIN tbl_carprinfo cp ON cp.Code = io.CarPrInfoId
    WHERE cp.NewPelakPattern = Plate ORDER BY io.Code DESC;
END //

CREATE OR REPLACE PROCEDURE sp_InsertGuest(InDate VARCHAR(20), InTime VARCHAR(20), Title VARCHAR(200))
BEGIN
    INSERT INTO tbl_guest (InDate, InTime, Title) VALUES (InDate, InTime, Title);
END //

CREATE OR REPLACE PROCEDURE sp_UpdateGuest(OutDate VARCHAR(20), OutTime VARCHAR(20), ID INT)
BEGIN
    UPDATE tbl_guest g SET g.OutDate = OutDate, g.OutTime = OutTime WHERE g.ID = ID;
END //

-- Guests still inside.
CREATE OR REPLACE PROCEDURE sp_GetInputGuestList()
BEGIN
    SELECT * FROM tbl_guest WHERE OutDate IS NULL ORDER BY ID;
END //

CREATE OR REPLACE PROCEDURE sp_InsertErrorLog(Message VARCHAR(1000), TagId VARCHAR(50), Plate VARCHAR(50),
    TagDate VARCHAR(20), TagTime VARCHAR(20))
BEGIN
    INSERT INTO tbl_errorlog (Message, TagId, Plate, TagDate, TagTime) VALUES (Message, TagId, Plate, TagDate, TagTime);
END //

CREATE OR REPLACE PROCEDURE sp_GetErrorLogs(StartDate VARCHAR(20), EndDate VARCHAR(20))
BEGIN
    SELECT * FROM tbl_errorlog e WHERE e.TagDate BETWEEN StartDate AND EndDate ORDER BY e.Code;
END //

DELIMITER ;
