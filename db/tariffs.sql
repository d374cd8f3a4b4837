-- Tariffs: rules, their prices (per car kind and time span) and durations (day, week, month).
DROP TABLE IF EXISTS tbl_rollprice;
DROP TABLE IF EXISTS tbl_rollduration;
DROP TABLE IF EXISTS tbl_roll;

CREATE TABLE tbl_roll (
    Code INT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(100),
    TopPrice INT NOT NULL DEFAULT 0,
    Deleted BOOLEAN NOT NULL DEFAULT 0,
    Description VARCHAR(500),
    Kind INT NOT NULL DEFAULT 0,
    LessPrice INT NOT NULL DEFAULT 0,
    Raiegan INT NOT NULL DEFAULT 0,
    ShortcutKey VARCHAR(20)
);

CREATE TABLE tbl_rollprice (
    Code INT AUTO_INCREMENT PRIMARY KEY,
    RollId INT NOT NULL,
    CarkindId INT NOT NULL,
    FirstPrice INT NOT NULL DEFAULT 0,
    FromTime CHAR(5),
    HourePrice INT NOT NULL DEFAULT 0,
    InputPrice INT NOT NULL DEFAULT 0,
    ToTime CHAR(5),
    DisTime INT NOT NULL DEFAULT 0,
    KEY (RollId, CarkindId)
);

CREATE TABLE tbl_rollduration (
    Code INT AUTO_INCREMENT PRIMARY KEY,
    RollId INT NOT NULL,
    DayPrice INT NOT NULL DEFAULT 0,
    WeekPrice INT NOT NULL DEFAULT 0,
    MounthPrice INT NOT NULL DEFAULT 0,
    CarKindId INT NOT NULL,
    KEY (RollId, CarKindId)
);

DELIMITER //

-- Rules
CREATE OR REPLACE PROCEDURE sp_InsertRoll(Code INT, Name VARCHAR(100), TopPrice INT, Deleted BOOLEAN,
    Description VARCHAR(500), Kind INT, LessPrice INT, Raiegan INT, ShortcutKey VARCHAR(20))
BEGIN
    DECLARE v INT;
    INSERT INTO tbl_roll (Name, TopPrice, Deleted, Description, Kind, LessPrice, Raiegan, ShortcutKey)
    VALUES (Name, TopPrice, Deleted, Description, Kind, LessPrice, Raiegan, ShortcutKey);
    SET v = LAST_INSERT_ID();
    SELECT v AS Code;
END //

CREATE OR REPLACE PROCEDURE sp_UpdateRoll(Code INT, Name VARCHAR(100), TopPrice INT, Deleted BOOLEAN,
    Description VARCHAR(500), Kind INT, LessPrice INT, Raiegan INT, ShortcutKey VARCHAR(20))
BEGIN
    UPDATE tbl_roll r SET r.Name = Name, r.TopPrice = TopPrice, r.Deleted = Deleted, r.Description = Description,
        r.Kind = Kind, r.LessPrice = LessPrice, r.Raiegan = Raiegan, r.ShortcutKey = ShortcutKey
    WHERE r.Code = Code;
END //

-- A rule goes with its price and duration rows.
CREATE OR REPLACE PROCEDURE sp_DeleteRoll(Code INT)
BEGIN
    DELETE FROM tbl_rollprice WHERE tbl_rollprice.RollId = Code;
    DELETE FROM tbl_rollduration WHERE tbl_rollduration.RollId = Code;
    DELETE FROM tbl_roll WHERE tbl_roll.Code = Code;
END //

-- The rule, its prices and its durations (three result sets).
CREATE OR REPLACE PROCEDURE sp_GetRoll(Code INT)
BEGIN
    SELECT * FROM tbl_roll r WHERE r.Code = Code;
    SELECT * FROM tbl_rollprice p WHERE p.RollId = Code ORDER BY p.CarkindId, p.FromTime;
    SELECT * FROM tbl_rollduration d WHERE d.RollId = Code ORDER BY d.CarKindId;
END //

-- The figures of a rule: kind (fixed or not), longest and shortest stay, grace time.
CREATE OR REPLACE PROCEDURE sp_RollFigures(RollId INT)
BEGIN
    SELECT r.Kind, r.TopPrice, r.LessPrice, r.Raiegan FROM tbl_roll r WHERE r.Code = RollId;
END //

CREATE OR REPLACE PROCEDURE sp_SelectRollCode(ShortcutKey VARCHAR(20))
BEGIN
    SELECT r.Code FROM tbl_roll r WHERE r.ShortcutKey = ShortcutKey ORDER BY r.Code LIMIT 1;
END //

-- Usage of a rule: its price rows, traffic records, card subscriptions.
CREATE OR REPLACE PROCEDURE sp_Check_roll_hasprice(RollId INT)
BEGIN
    SELECT p.Code FROM tbl_rollprice p WHERE p.RollId = RollId LIMIT 1;
END //

CREATE OR REPLACE PROCEDURE sp_SelectRollIOinfo(Code INT)
BEGIN
    SELECT i.Code FROM tbl_ioinfo i WHERE i.RollId = Code LIMIT 1;
END //

CREATE OR REPLACE PROCEDURE sp_SelectRollKartDateRoll(Code INT)
BEGIN
    SELECT k.Code FROM tbl_kartdateroll k WHERE k.RollId = Code LIMIT 1;
END //

-- Traffic records of cars, or card subscriptions of customers, of that car kind under the rule.
CREATE OR REPLACE PROCEDURE sp_Check_RollDetailUsage(RollID INT, CarKindID INT)
BEGIN
    SELECT i.Code FROM tbl_ioinfo i JOIN tbl_carprinfo c ON c.Code = i.CarPrInfoId
    WHERE i.RollId = RollID AND c.CarkindId = CarKindID
    UNION ALL
    SELECT k.Code FROM tbl_kartdateroll k JOIN tbl_customer c ON c.Code = k.CustomerId
    WHERE k.RollId = RollID AND c.CarKindId = CarKindID
    LIMIT 1;
END //

-- Prices
CREATE OR REPLACE PROCEDURE sp_InsertRollPrice(Code INT, RollId INT, CarkindId INT, FirstPrice INT, FromTime CHAR(5),
    HourePrice INT, InputPrice INT, ToTime CHAR(5), DisTime INT)
BEGIN
    DECLARE v INT;
    INSERT INTO tbl_rollprice (RollId, CarkindId, FirstPrice, FromTime, HourePrice, InputPrice, ToTime, DisTime)
    VALUES (RollId, CarkindId, FirstPrice, FromTime, HourePrice, InputPrice, ToTime, DisTime);
    SET v = LAST_INSERT_ID();
    SELECT v AS Code;
END //

CREATE OR REPLACE PROCEDURE sp_UpdateRollPrice(Code INT, RollId INT, CarkindId INT, FirstPrice INT,
    FromTime CHAR(5), HourePrice INT, InputPrice INT, ToTime CHAR(5), DisTime INT)
BEGIN
    UPDATE tbl_rollprice p SET p.RollId = RollId, p.CarkindId = CarkindId, p.FirstPrice = FirstPrice,
        p.FromTime = FromTime, p.HourePrice = HourePrice, p.InputPrice = InputPrice, p.ToTime = ToTime,
        p.DisTime = DisTime
    WHERE p.Code = Code;
END //

-- Takes every price parameter, as the DataSet save sends them; only the code counts.
CREATE OR REPLACE PROCEDURE sp_DeleteRollPrice(Code INT, RollId INT, CarkindId INT, FirstPrice INT,
    FromTime CHAR(5), HourePrice INT, InputPrice INT, ToTime CHAR(5), DisTime INT)
BEGIN
    DELETE FROM tbl_rollprice WHERE tbl_rollprice.Code = Code;
END //

-- The price rows of a rule for a car kind, in time order; the edit form leaves out its own row.
CREATE OR REPLACE PROCEDURE sp_RollPrice_ForKind(RollId INT, CarkindId INT)
BEGIN
    SELECT * FROM tbl_rollprice p WHERE p.RollId = RollId AND p.CarkindId = CarkindId ORDER BY p.FromTime;
END //

CREATE OR REPLACE PROCEDURE sp_RollPrice_ForKindEdit(RollId INT, CarkindId INT, Code INT)
BEGIN
    SELECT * FROM tbl_rollprice p WHERE p.RollId = RollId AND p.CarkindId = CarkindId AND p.Code <> Code
    ORDER BY p.FromTime;
END //

-- Durations
CREATE OR REPLACE PROCEDURE sp_InsertRollDiuration(Code INT, RollId INT, DayPrice INT, WeekPrice INT,
    MounthPrice INT, CarkindId INT)
BEGIN
    DECLARE v INT;
    INSERT INTO tbl_rollduration (RollId, DayPrice, WeekPrice, MounthPrice, CarKindId)
    VALUES (RollId, DayPrice, WeekPrice, MounthPrice, CarkindId);
    SET v = LAST_INSERT_ID();
    SELECT v AS Code;
END //

CREATE OR REPLACE PROCEDURE sp_UpdateRollDiuration(Code INT, RollId INT, DayPrice INT, WeekPrice INT,
    MounthPrice INT, CarkindId INT)
BEGIN
    UPDATE tbl_rollduration d SET d.RollId = RollId, d.DayPrice = DayPrice, d.WeekPrice = WeekPrice,
        d.MounthPrice = MounthPrice, d.CarKindId = CarkindId
    WHERE d.Code = Code;
END //

-- Takes every duration parameter, as the DataSet save sends them; only the code counts.
CREATE OR REPLACE PROCEDURE sp_DeleteRollDiuration(Code INT, RollId INT, DayPrice INT, WeekPrice INT,
    MounthPrice INT, CarkindId INT)
BEGIN
    DELETE FROM tbl_rollduration WHERE tbl_rollduration.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_RollDuration_ForKind(RollId INT, CarkindId INT)
BEGIN
    SELECT * FROM tbl_rollduration d WHERE d.RollId = RollId AND d.CarKindId = CarkindId;
END //

CREATE OR REPLACE PROCEDURE sp_RollDuration_ForKindEdit(RollId INT, CarkindId INT, Code INT)
BEGIN
    SELECT * FROM tbl_rollduration d WHERE d.RollId = RollId AND d.CarKindId = CarkindId AND d.Code <> Code;
END //

-- Car kinds with a price or duration row in a rule, or in the rules of a customer's card subscriptions.
CREATE OR REPLACE PROCEDURE sp_CarKindDisplay_ForRoll(RollId INT)
BEGIN
    SELECT k.Code, k.Name FROM tbl_carkind k
    WHERE k.Code IN (SELECT p.CarkindId FROM tbl_rollprice p WHERE p.RollId = RollId)
       OR k.Code IN (SELECT d.CarKindId FROM tbl_rollduration d WHERE d.RollId = RollId)
    ORDER BY k.Name;
END //

CREATE OR REPLACE PROCEDURE sp_CarKindDisplay_ForCustRoll(Code INT)
BEGIN
    SELECT k.Code, k.Name FROM tbl_carkind k
    WHERE k.Code IN (SELECT p.CarkindId FROM tbl_rollprice p JOIN tbl_kartdateroll d ON d.RollId = p.RollId
                     WHERE d.CustomerId = Code)
       OR k.Code IN (SELECT r.CarKindId FROM tbl_rollduration r JOIN tbl_kartdateroll d ON d.RollId = r.RollId
                     WHERE d.CustomerId = Code)
    ORDER BY k.Name;
END //

-- The customer's car kind, and that of the customer's cars.
CREATE OR REPLACE PROCEDURE sp_update_Carprinfo_carkind(CustId INT, CarKindId INT)
BEGIN
    UPDATE tbl_customer c SET c.CarKindId = CarKindId WHERE c.Code = CustId;
    UPDATE tbl_carprinfo c SET c.CarkindId = CarKindId WHERE c.CustomerId = CustId;
END //

DELIMITER ;
