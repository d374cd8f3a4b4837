-- Customers, their cars, cards, card subscriptions and stolen cars.
DROP TABLE IF EXISTS tbl_customer;
CREATE TABLE tbl_customer (
    Code INT AUTO_INCREMENT PRIMARY KEY,
    PersonName VARCHAR(100),
    PersonFamily VARCHAR(100),
    PersonTell VARCHAR(50),
    PersonAddress VARCHAR(250),
    Address2 VARCHAR(250),
    ParkingPos VARCHAR(100),
    KindCust INT NOT NULL DEFAULT 0,
    ReservedPlace INT NOT NULL DEFAULT 0,
    CarKindId INT
);

DROP TABLE IF EXISTS tbl_carprinfo;
CREATE TABLE tbl_carprinfo (
    Code INT AUTO_INCREMENT PRIMARY KEY,
    PelakNo VARCHAR(20),
    CityId INT,
    PelakSerial VARCHAR(20),
    CarNameId INT,
    CarkindId INT,
    CarColorId INT,
    CustomerId INT,
    Enabled BOOLEAN NOT NULL DEFAULT 1,
    `Default` BOOLEAN NOT NULL DEFAULT 0,
    InCus INT NOT NULL DEFAULT 0,
    NewPelakPattern VARCHAR(50),
    ValidPlate BOOLEAN NOT NULL DEFAULT 1
);

DROP TABLE IF EXISTS tbl_kart;
CREATE TABLE tbl_kart (
    Code CHAR(8) PRIMARY KEY,
    BeginDate CHAR(10),
    EndDate CHAR(10),
    InterBeginTime CHAR(5),
    InterEndTime CHAR(5),
    KartkindId INT,
    Enabled BOOLEAN NOT NULL DEFAULT 1,
    Reserved BOOLEAN NOT NULL DEFAULT 0
);

DROP TABLE IF EXISTS tbl_kartdateroll;
CREATE TABLE tbl_kartdateroll (
    Code INT AUTO_INCREMENT PRIMARY KEY,
    KartId CHAR(8),
    BeginDate CHAR(10),
    EndDate CHAR(10),
    TotalValue INT NOT NULL DEFAULT 0,
    RemainValue INT NOT NULL DEFAULT 0,
    CustomerId INT,
    RollId INT,
    Enabled BOOLEAN NOT NULL DEFAULT 1
);

DROP TABLE IF EXISTS tbl_stolencar;
CREATE TABLE tbl_stolencar (
    Code INT AUTO_INCREMENT PRIMARY KEY,
    PelakNo VARCHAR(20),
    Serial VARCHAR(20),
    CityId INT,
    ColorId INT,
    CarNameId INT,
    CarKindId INT,
    NezamYegan VARCHAR(50),
    Description VARCHAR(250)
);

DELIMITER //

-- Customers: the short form (five fields) and the full form (nine fields).
CREATE OR REPLACE PROCEDURE sp_InsertCustomer(Code INT, PersonName VARCHAR(100), PersonFamily VARCHAR(100),
    PersonTell VARCHAR(50), PersonAddress VARCHAR(250))
BEGIN
    DECLARE v INT;
    INSERT INTO tbl_customer (PersonName, PersonFamily, PersonTell, PersonAddress)
    VALUES (PersonName, PersonFamily, PersonTell, PersonAddress);
    SET v = LAST_INSERT_ID();
    SELECT v;
END //

CREATE OR REPLACE PROCEDURE sp_UpdateCustomer(Code INT, PersonName VARCHAR(100), PersonFamily VARCHAR(100),
    PersonTell VARCHAR(50), PersonAddress VARCHAR(250))
BEGIN
    UPDATE tbl_customer c SET c.PersonName = PersonName, c.PersonFamily = PersonFamily,
        c.PersonTell = PersonTell, c.PersonAddress = PersonAddress
    WHERE c.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_InsertCustomerFull(Code INT, PAd VARCHAR(250), PAd2 VARCHAR(250), ParkP VARCHAR(100),
    PFam VARCHAR(100), Ptel VARCHAR(50), Pname VARCHAR(100), KindCust INT, ReservedPlace INT)
BEGIN
    DECLARE v INT;
    INSERT INTO tbl_customer (PersonName, PersonFamily, PersonTell, PersonAddress, Address2, ParkingPos, KindCust, ReservedPlace)
    VALUES (Pname, PFam, Ptel, PAd, PAd2, ParkP, KindCust, ReservedPlace);
    SET v = LAST_INSERT_ID();
    SELECT v;
END //

CREATE OR REPLACE PROCEDURE sp_UpdateCustomerFull(Code INT, PAd VARCHAR(250), PAd2 VARCHAR(250), ParkP VARCHAR(100),
    PFam VARCHAR(100), Ptel VARCHAR(50), Pname VARCHAR(100), KindCust INT, ReservedPlace INT)
BEGIN
    UPDATE tbl_customer c SET c.PersonName = Pname, c.PersonFamily = PFam, c.PersonTell = Ptel,
        c.PersonAddress = PAd, c.Address2 = PAd2, c.ParkingPos = ParkP, c.KindCust = KindCust,
        c.ReservedPlace = ReservedPlace
    WHERE c.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_DeleteCustomer(Code INT)
BEGIN
    DELETE FROM tbl_customer WHERE tbl_customer.Code = Code;
END //

-- Other customers with this name and family.
CREATE OR REPLACE PROCEDURE sp_Check_NameCust_key(Name VARCHAR(100), Family VARCHAR(100), Code INT)
BEGIN
    SELECT c.Code FROM tbl_customer c
    WHERE c.PersonName = Name AND c.PersonFamily = Family AND c.Code <> Code;
END //

-- The cars that use this customer.
CREATE OR REPLACE PROCEDURE sp_Check_Use_carperinfo(Code INT)
BEGIN
    SELECT * FROM tbl_carprinfo WHERE CustomerId = Code;
END //

CREATE OR REPLACE PROCEDURE sp_GetAllMemberReservecPlaceSum()
BEGIN
    SELECT COALESCE(SUM(ReservedPlace), 0) FROM tbl_customer;
END //

CREATE OR REPLACE PROCEDURE sp_GetCustomerNameByPlate(NewPlatePattern VARCHAR(50))
BEGIN
    SELECT CONCAT_WS(' ', c.PersonName, c.PersonFamily) AS CustomerFullName
    FROM tbl_carprinfo p JOIN tbl_customer c ON c.Code = p.CustomerId
    WHERE p.NewPelakPattern = NewPlatePattern
    LIMIT 1;
END //

-- Cars.
CREATE OR REPLACE PROCEDURE sp_InsertCarPrInfo(Code INT, PelakNo VARCHAR(20), CityId INT, Pelakserial VARCHAR(20),
    CarNameId INT, CarkindId INT, CarColorId INT, CustomerId INT, Enabled BOOLEAN, `Default` BOOLEAN, InCus INT,
    NewPelakPattern VARCHAR(50), ValidPlate BOOLEAN)
BEGIN
    DECLARE v INT;
    INSERT INTO tbl_carprinfo (PelakNo, CityId, PelakSerial, CarNameId, CarkindId, CarColorId, CustomerId, Enabled,
        `Default`, InCus, NewPelakPattern, ValidPlate)
    VALUES (PelakNo, CityId, Pelakserial, CarNameId, CarkindId, CarColorId, CustomerId, Enabled,
        `Default`, InCus, NewPelakPattern, ValidPlate);
    SET v = LAST_INSERT_ID();
    SELECT v;
END //

CREATE OR REPLACE PROCEDURE sp_UpdateCarPrInfo(Code INT, PelakNo VARCHAR(20), CityId INT, Pelakserial VARCHAR(20),
    CarNameId INT, CarkindId INT, CarColorId INT, CustomerId INT, Enabled BOOLEAN, `Default` BOOLEAN, InCus INT,
    NewPelakPattern VARCHAR(50), ValidPlate BOOLEAN)
BEGIN
    UPDATE tbl_carprinfo p SET p.PelakNo = PelakNo, p.CityId = CityId, p.PelakSerial = Pelakserial,
        p.CarNameId = CarNameId, p.CarkindId = CarkindId, p.CarColorId = CarColorId, p.CustomerId = CustomerId,
        p.Enabled = Enabled, p.`Default` = `Default`, p.InCus = InCus, p.NewPelakPattern = NewPelakPattern,
        p.ValidPlate = ValidPlate
    WHERE p.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_DeleteCarPrInfo(Code INT)
BEGIN
    DELETE FROM tbl_carprinfo WHERE tbl_carprinfo.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_SelectCarPrInfo(Code INT)
BEGIN
    SELECT * FROM tbl_carprinfo WHERE tbl_carprinfo.Code = Code;
END //

-- Other cars with this plate.
CREATE OR REPLACE PROCEDURE sp_Check_carprinfo_pelakKey(PelakNo VARCHAR(20), CityId INT, PelakSerial VARCHAR(20), Code INT)
BEGIN
    SELECT p.Code FROM tbl_carprinfo p
    WHERE p.PelakNo = PelakNo AND p.CityId = CityId AND p.PelakSerial = PelakSerial AND p.Code <> Code;
END //

CREATE OR REPLACE PROCEDURE sp_Check_Carprinfo_Who(CustomerId INT)
BEGIN
    SELECT * FROM tbl_carprinfo p WHERE p.CustomerId = CustomerId ORDER BY p.Code;
END //

-- A customer's cars with the names of their city, car name, kind and colour.
CREATE OR REPLACE PROCEDURE sp_Display_carperinfo_4customer(CustomerId INT)
BEGIN
    SELECT p.*, ci.Name AS CityName, n.Name AS CarName, k.Name AS CarKindName, co.Name AS ColorName
    FROM tbl_carprinfo p
    LEFT JOIN tbl_city ci ON ci.Code = p.CityId
    LEFT JOIN tbl_carname n ON n.Code = p.CarNameId
    LEFT JOIN tbl_carkind k ON k.Code = p.CarkindId
    LEFT JOIN tbl_color co ON co.Code = p.CarColorId
    WHERE p.CustomerId = CustomerId
    ORDER BY p.Code;
END //

CREATE OR REPLACE PROCEDURE sp_All_Carper_Defualtfalse(CustomerId INT)
BEGIN
    UPDATE tbl_carprinfo p SET p.`Default` = 0 WHERE p.CustomerId = CustomerId;
END //

-- Makes the customer's first car the default one when none is.
CREATE OR REPLACE PROCEDURE sp_Update_Defult_carprinfo_yes(CustomerId INT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM tbl_carprinfo p WHERE p.CustomerId = CustomerId AND p.`Default`) THEN
        UPDATE tbl_carprinfo p SET p.`Default` = 1 WHERE p.CustomerId = CustomerId ORDER BY p.Code LIMIT 1;
    END IF;
END //

-- The car with its customer, when it is a customer's car.
CREATE OR REPLACE PROCEDURE sp_Display_CarPrinfo_ChangPlak_Isuser(CarPrInfoId INT)
BEGIN
    SELECT p.*, c.PersonName, c.PersonFamily
    FROM tbl_carprinfo p JOIN tbl_customer c ON c.Code = p.CustomerId
    WHERE p.Code = CarPrInfoId;
END //

CREATE OR REPLACE PROCEDURE sp_IsExistsPlate(Plate VARCHAR(50))
BEGIN
    SELECT Code FROM tbl_carprinfo WHERE NewPelakPattern = Plate ORDER BY Code LIMIT 1;
END //

-- Cards.
CREATE OR REPLACE PROCEDURE sp_InsertKart(Code CHAR(8), BeginDate CHAR(10), EndDate CHAR(10), InterBeginTime CHAR(5),
    InterEndTime CHAR(5), KartkindId INT, Enabled BOOLEAN, Reserved BOOLEAN)
BEGIN
    INSERT INTO tbl_kart VALUES (Code, BeginDate, EndDate, InterBeginTime, InterEndTime, KartkindId, Enabled, Reserved);
END //

CREATE OR REPLACE PROCEDURE sp_UpdateKart(Code CHAR(8), BeginDate CHAR(10), EndDate CHAR(10), InterBeginTime CHAR(5),
    InterEndTime CHAR(5), KartkindId INT, Enabled BOOLEAN, Reserved BOOLEAN)
BEGIN
    UPDATE tbl_kart k SET k.BeginDate = BeginDate, k.EndDate = EndDate, k.InterBeginTime = InterBeginTime,
        k.InterEndTime = InterEndTime, k.KartkindId = KartkindId, k.Enabled = Enabled, k.Reserved = Reserved
    WHERE k.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_DeleteKart(Code CHAR(8))
BEGIN
    DELETE FROM tbl_kart WHERE tbl_kart.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_SelectKart(Code CHAR(8))
BEGIN
    SELECT * FROM tbl_kart WHERE tbl_kart.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_KartDisplay()
BEGIN
    SELECT * FROM tbl_kart ORDER BY Code;
END //

CREATE OR REPLACE PROCEDURE sp_checkKartvalid(Code CHAR(8))
BEGIN
    SELECT * FROM tbl_kart WHERE tbl_kart.Code = Code;
END //

-- The card's subscriptions: a card that has one is a customer's card.
CREATE OR REPLACE PROCEDURE sp_Check_Index_Kart(KartId CHAR(8))
BEGIN
    SELECT * FROM tbl_kartdateroll r WHERE r.KartId = KartId;
END //

-- The card when it is enabled and may enter at this date and time.
CREATE OR REPLACE PROCEDURE sp_check_kartTime_Valid_now(Code CHAR(8), `time` CHAR(5), `date` CHAR(10))
BEGIN
    SELECT k.Code FROM tbl_kart k
    WHERE k.Code = Code AND k.Enabled AND `date` BETWEEN k.BeginDate AND k.EndDate
        AND `time` BETWEEN k.InterBeginTime AND k.InterEndTime;
END //

-- Subscriptions.
CREATE OR REPLACE PROCEDURE sp_InsertKartDateRoll(Code INT, KartId CHAR(8), BeginDate CHAR(10), EndDate CHAR(10),
    TotalValue INT, RemainValue INT, CustomerId INT, RollId INT, Enabled BOOLEAN)
BEGIN
    DECLARE v INT;
    INSERT INTO tbl_kartdateroll (KartId, BeginDate, EndDate, TotalValue, RemainValue, CustomerId, RollId, Enabled)
    VALUES (KartId, BeginDate, EndDate, TotalValue, RemainValue, CustomerId, RollId, Enabled);
    SET v = LAST_INSERT_ID();
    SELECT v;
END //

CREATE OR REPLACE PROCEDURE sp_UpdateKartDateRoll(Code INT, KartId CHAR(8), BeginDate CHAR(10), EndDate CHAR(10),
    TotalValue INT, RemainValue INT, CustomerId INT, RollId INT, Enabled BOOLEAN)
BEGIN
    UPDATE tbl_kartdateroll r SET r.KartId = KartId, r.BeginDate = BeginDate, r.EndDate = EndDate,
        r.TotalValue = TotalValue, r.RemainValue = RemainValue, r.CustomerId = CustomerId, r.RollId = RollId,
        r.Enabled = Enabled
    WHERE r.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_DeleteKartDateRoll(Code INT)
BEGIN
    DELETE FROM tbl_kartdateroll WHERE tbl_kartdateroll.Code = Code;
END //

-- The card when its validity covers the period.
CREATE OR REPLACE PROCEDURE sp_Check_Vali_Kartdate(Code CHAR(8), Begindate CHAR(10), Enddate CHAR(10))
BEGIN
    SELECT k.Code FROM tbl_kart k
    WHERE k.Code = Code AND k.BeginDate <= Begindate AND k.EndDate >= Enddate;
END //

-- The card's other subscription periods.
CREATE OR REPLACE PROCEDURE sp_Check_KartDate_4Else(Code INT, KartID CHAR(8))
BEGIN
    SELECT r.BeginDate, r.EndDate FROM tbl_kartdateroll r WHERE r.KartId = KartID AND r.Code <> Code;
END //

-- The customer whose subscription of the card covers the date.
CREATE OR REPLACE PROCEDURE sp_Check_kartdateroll_JustUser(KartId CHAR(8), `Date` CHAR(10))
BEGIN
    SELECT c.*, r.Code AS KartDateRollId
    FROM tbl_kartdateroll r JOIN tbl_customer c ON c.Code = r.CustomerId
    WHERE r.KartId = KartId AND r.Enabled AND `Date` BETWEEN r.BeginDate AND r.EndDate;
END //

-- Passed by callers of Check_kartdateroll_who: the card's enabled subscriptions that cover the date.
CREATE OR REPLACE PROCEDURE sp_Check_kartdateroll_who(KartId CHAR(8), `Date` CHAR(10))
BEGIN
    SELECT * FROM tbl_kartdateroll r
    WHERE r.KartId = KartId AND r.Enabled AND `Date` BETWEEN r.BeginDate AND r.EndDate;
END //

-- Passed by callers of Check_isCustomer: the customers that the card was given to.
CREATE OR REPLACE PROCEDURE sp_Check_isCustomer(KartId CHAR(8))
BEGIN
    SELECT DISTINCT c.* FROM tbl_kartdateroll r JOIN tbl_customer c ON c.Code = r.CustomerId
    WHERE r.KartId = KartId;
END //

CREATE OR REPLACE PROCEDURE sp_Check_kartdateroll_infocust(CustomerId INT)
BEGIN
    SELECT * FROM tbl_kartdateroll r WHERE r.CustomerId = CustomerId ORDER BY r.BeginDate;
END //

CREATE OR REPLACE PROCEDURE sp_Update_kartdateroll_reminV(Code INT, R INT)
BEGIN
    UPDATE tbl_kartdateroll r SET r.RemainValue = R WHERE r.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_GetCustomerIdByCard(CardId CHAR(8))
BEGIN
    SELECT CustomerId FROM tbl_kartdateroll WHERE KartId = CardId ORDER BY Code DESC LIMIT 1;
END //

-- The card of the customer whose car has this plate.
CREATE OR REPLACE PROCEDURE sp_GetCardIdByPlate(Plate VARCHAR(50))
BEGIN
    SELECT r.KartId FROM tbl_carprinfo p JOIN tbl_kartdateroll r ON r.CustomerId = p.CustomerId
    WHERE p.NewPelakPattern = Plate
    ORDER BY r.Enabled DESC, r.Code DESC;
END //

-- The plates of the cars of the customer the card was given to.
CREATE OR REPLACE PROCEDURE sp_GetPlateByCardId(CardId CHAR(8))
BEGIN
    SELECT DISTINCT p.* FROM tbl_kartdateroll r JOIN tbl_carprinfo p ON p.CustomerId = r.CustomerId
    WHERE r.KartId = CardId
    ORDER BY p.`Default` DESC, p.Code;
END //

-- Stolen cars.
CREATE OR REPLACE PROCEDURE sp_InsertStolenCar(PelakNo VARCHAR(20), Serial VARCHAR(20), CityId INT, ColorId INT,
    CarNameId INT, CarKindId INT, NezamYegan VARCHAR(50), Description VARCHAR(250), Code INT)
BEGIN
    DECLARE v INT;
    INSERT INTO tbl_stolencar (PelakNo, Serial, CityId, ColorId, CarNameId, CarKindId, NezamYegan, Description)
    VALUES (PelakNo, Serial, CityId, ColorId, CarNameId, CarKindId, NezamYegan, Description);
    SET v = LAST_INSERT_ID();
    SELECT v;
END //

CREATE OR REPLACE PROCEDURE sp_UpdateStolenCar(PelakNo VARCHAR(20), Serial VARCHAR(20), CityId INT, ColorId INT,
    CarNameId INT, CarKindId INT, NezamYegan VARCHAR(50), Description VARCHAR(250), Code INT)
BEGIN
    UPDATE tbl_stolencar s SET s.PelakNo = PelakNo, s.Serial = Serial, s.CityId = CityId, s.ColorId = ColorId,
        s.CarNameId = CarNameId, s.CarKindId = CarKindId, s.NezamYegan = NezamYegan, s.Description = Description
    WHERE s.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_DeleteStolenCar(Code INT)
BEGIN
    DELETE FROM tbl_stolencar WHERE tbl_stolencar.Code = Code;
END //

-- The stolen-car rows with this car's plate.
CREATE OR REPLACE PROCEDURE sp_Check_StolenCar(PelakNo VARCHAR(20), PelakSerial VARCHAR(20), CityId INT)
BEGIN
    SELECT s.Code FROM tbl_stolencar s
    WHERE s.PelakNo = PelakNo AND s.Serial = PelakSerial AND s.CityId = CityId;
END //

DELIMITER ;
