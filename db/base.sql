-- Base data and settings: cities, colours, car names and kinds, languages and translations,
-- settings, the program's calendar and properties, car loads.
DROP TABLE IF EXISTS tbl_city, tbl_color, tbl_carname, tbl_carkind, tbl_language, tbl_formlabel,
    tbl_translate, tbl_setting, tbl_settingobj, tbl_programcalender, tbl_programproperty,
    tbl_loadtype, tbl_loaddest, tbl_carload;

CREATE TABLE tbl_city (Code INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(100) NOT NULL);
CREATE TABLE tbl_color (Code INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(100) NOT NULL);
CREATE TABLE tbl_carname (Code INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(100) NOT NULL);
CREATE TABLE tbl_carkind (Code INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(100) NOT NULL);
CREATE TABLE tbl_language (Code INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(100) NOT NULL);
-- Text is the label as the form shows it before translation.
CREATE TABLE tbl_formlabel (
    Code INT AUTO_INCREMENT PRIMARY KEY,
    FormName VARCHAR(100) NOT NULL,
    LabelName VARCHAR(100) NOT NULL,
    Text VARCHAR(500)
);
CREATE TABLE tbl_translate (
    Code INT AUTO_INCREMENT PRIMARY KEY,
    LanCode INT NOT NULL,
    LabelCode INT NOT NULL,
    Trans VARCHAR(500),
    FromTrans VARCHAR(500),
    UNIQUE (LanCode, LabelCode)
);
-- The one settings row. BeginTime/EndTime bound the hours a card may be used; RollId is the
-- tariff the settings use; NeedPelak says a plate must be entered.
CREATE TABLE tbl_setting (
    BeginTime CHAR(5) NOT NULL,
    EndTime CHAR(5) NOT NULL,
    RollId INT NULL,
    NeedPelak BOOLEAN NOT NULL DEFAULT 0
);
INSERT INTO tbl_setting (BeginTime, EndTime, RollId, NeedPelak) VALUES ('06:00', '22:00', NULL, 0);
CREATE TABLE tbl_settingobj (Name VARCHAR(100) PRIMARY KEY, Value VARCHAR(1000));
CREATE TABLE tbl_programcalender (
    Code INT AUTO_INCREMENT PRIMARY KEY,
    SubProgramCode INT NOT NULL,
    BeginDate CHAR(10) NOT NULL,
    EndDate CHAR(10) NOT NULL,
    Description VARCHAR(500)
);
CREATE TABLE tbl_programproperty (
    Code INT AUTO_INCREMENT PRIMARY KEY,
    SubProgramCode INT NOT NULL,
    Name VARCHAR(100) NOT NULL,
    Value VARCHAR(1000)
);
CREATE TABLE tbl_loadtype (ID INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(100) NOT NULL);
CREATE TABLE tbl_loaddest (ID INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(100) NOT NULL);
CREATE TABLE tbl_carload (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    CarprinfoID INT NOT NULL,
    LoadTypeID INT NOT NULL,
    LoadSourceID INT NOT NULL,
    LoadDestID INT NOT NULL,
    LoadUnitID INT NOT NULL,
    Capacity INT NOT NULL
);

DELIMITER //

-- The databases the caller's user has rights on.
CREATE OR REPLACE PROCEDURE sp_GetDatabase() SQL SECURITY INVOKER
BEGIN
    SELECT SCHEMA_NAME AS name FROM information_schema.SCHEMATA ORDER BY SCHEMA_NAME;
END //

CREATE OR REPLACE PROCEDURE sp_InsertCity(Name VARCHAR(100))
BEGIN
    INSERT INTO tbl_city (Name) VALUES (Name);
END //
CREATE OR REPLACE PROCEDURE sp_UpdateCity(Name VARCHAR(100), Code INT)
BEGIN
    UPDATE tbl_city t SET t.Name = Name WHERE t.Code = Code;
END //
CREATE OR REPLACE PROCEDURE sp_SelectCity(Code INT)
BEGIN
    SELECT t.Code, t.Name FROM tbl_city t WHERE t.Code = Code;
END //
CREATE OR REPLACE PROCEDURE sp_DeleteCity(Code INT)
BEGIN
    DELETE t FROM tbl_city t WHERE t.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_InsertColor(Name VARCHAR(100))
BEGIN
    INSERT INTO tbl_color (Name) VALUES (Name);
END //
CREATE OR REPLACE PROCEDURE sp_UpdateColor(Name VARCHAR(100), Code INT)
BEGIN
    UPDATE tbl_color t SET t.Name = Name WHERE t.Code = Code;
END //
CREATE OR REPLACE PROCEDURE sp_SelectColor(Code INT)
BEGIN
    SELECT t.Code, t.Name FROM tbl_color t WHERE t.Code = Code;
END //
CREATE OR REPLACE PROCEDURE sp_DeleteColor(Code INT)
BEGIN
    DELETE t FROM tbl_color t WHERE t.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_InsertCar(Name VARCHAR(100))
BEGIN
    INSERT INTO tbl_carname (Name) VALUES (Name);
END //
CREATE OR REPLACE PROCEDURE sp_UpdateCar(Name VARCHAR(100), Code INT)
BEGIN
    UPDATE tbl_carname t SET t.Name = Name WHERE t.Code = Code;
END //
CREATE OR REPLACE PROCEDURE sp_SelectCar(Code INT)
BEGIN
    SELECT t.Code, t.Name FROM tbl_carname t WHERE t.Code = Code;
END //
CREATE OR REPLACE PROCEDURE sp_DeleteCar(Code INT)
BEGIN
    DELETE t FROM tbl_carname t WHERE t.Code = Code;
END //

CREATE OR REPLACE PROCEDURE sp_InsertCarKind(Name VARCHAR(100))
BEGIN
    INSERT INTO tbl_carkind (Name) VALUES (Name);
END //
CREATE OR REPLACE PROCEDURE sp_UpdateCarKind(Name VARCHAR(100), Code INT)
BEGIN
    UPDATE tbl_carkind t SET t.Name = Name WHERE t.Code = Code;
END //
CREATE OR REPLACE PROCEDURE sp_SelectCarKind(Code INT)
BEGIN
    SELECT t.Code, t.Name FROM tbl_carkind t WHERE t.Code = Code;
END //
CREATE OR REPLACE PROCEDURE sp_DeleteCarKind(Code INT)
BEGIN
    DELETE t FROM tbl_carkind t WHERE t.Code = Code;
END //

-- C is sent as 0 by the caller and not used.
CREATE OR REPLACE PROCEDURE sp_InsertLan(Name VARCHAR(100), C INT)
BEGIN
    INSERT INTO tbl_language (Name) VALUES (Name);
END //
CREATE OR REPLACE PROCEDURE sp_UpdateLan(Name VARCHAR(100), Code INT)
BEGIN
    UPDATE tbl_language t SET t.Name = Name WHERE t.Code = Code;
END //

-- Updates the translation with that code, or the one of that label into that language; adds it
-- when there is none.
CREATE OR REPLACE PROCEDURE sp_Insert_UpdateTrans(Code INT, LanCode INT, Trans VARCHAR(500),
    labelCode INT, fromTrans VARCHAR(500))
BEGIN
    IF EXISTS (SELECT 1 FROM tbl_translate t
               WHERE t.Code = Code OR (t.LanCode = LanCode AND t.LabelCode = labelCode)) THEN
        UPDATE tbl_translate t SET t.Trans = Trans, t.FromTrans = fromTrans
        WHERE t.Code = Code OR (t.LanCode = LanCode AND t.LabelCode = labelCode);
    ELSE
        INSERT INTO tbl_translate (LanCode, LabelCode, Trans, FromTrans)
        VALUES (LanCode, labelCode, Trans, fromTrans);
    END IF;
END //

-- The form's labels, each with its translation into the language (Code 0 and Trans null when
-- it has none).
CREATE OR REPLACE PROCEDURE sp_Dispaly_AllTranslat_FormLabel(LanCode INT, FormName VARCHAR(100))
BEGIN
    SELECT l.Code AS LabelCode, l.LabelName, l.Text, IFNULL(t.Code, 0) AS Code, t.Trans
    FROM tbl_formlabel l
    LEFT JOIN tbl_translate t ON t.LabelCode = l.Code AND t.LanCode = LanCode
    WHERE l.FormName = FormName
    ORDER BY l.Code;
END //

CREATE OR REPLACE PROCEDURE sp_GetDataBaseSetting()
BEGIN
    SELECT BeginTime, EndTime, RollId, NeedPelak FROM tbl_setting;
END //
CREATE OR REPLACE PROCEDURE sp_Update_DataBase_Setting(BeginTime CHAR(5), EndTime CHAR(5),
    RollId INT, NeedPelak BOOLEAN)
BEGIN
    UPDATE tbl_setting t
    SET t.BeginTime = BeginTime, t.EndTime = EndTime, t.RollId = RollId, t.NeedPelak = NeedPelak;
END //
-- Name is the settings column of the yes/no setting.
CREATE OR REPLACE PROCEDURE sp_UpdateSetting(Name VARCHAR(100), YN BOOLEAN)
BEGIN
    SET @sql = CONCAT('UPDATE tbl_setting SET `', REPLACE(TRIM(Name), '`', ''), '` = ?');
    PREPARE st FROM @sql;
    EXECUTE st USING YN;
    DEALLOCATE PREPARE st;
END //
CREATE OR REPLACE PROCEDURE sp_Need_Pelak()
BEGIN
    SELECT NeedPelak FROM tbl_setting;
END //
CREATE OR REPLACE PROCEDURE sp_SelectRollSetting(Code INT)
BEGIN
    SELECT t.RollId FROM tbl_setting t WHERE t.RollId = Code;
END //
CREATE OR REPLACE PROCEDURE sp_SelectSettingObj(Name VARCHAR(100))
BEGIN
    SELECT t.Value FROM tbl_settingobj t WHERE t.Name = Name;
END //
CREATE OR REPLACE PROCEDURE sp_UpdateSettingObj(Name VARCHAR(100), Value VARCHAR(1000))
BEGIN
    INSERT INTO tbl_settingobj (Name, Value) VALUES (Name, Value)
    ON DUPLICATE KEY UPDATE Value = VALUES(Value);
END //

-- Date is the caller's (Persian) date as 'yyyy/MM/dd'.
CREATE OR REPLACE PROCEDURE sp_GetCurrentProgramCalender(SubProgramCode INT, Date CHAR(10))
BEGIN
    SELECT t.Code, t.SubProgramCode, t.BeginDate, t.EndDate, t.Description
    FROM tbl_programcalender t
    WHERE t.SubProgramCode = SubProgramCode AND Date BETWEEN t.BeginDate AND t.EndDate;
END //
CREATE OR REPLACE PROCEDURE sp_GetCurrentProgramProperty(SubProgramCode INT)
BEGIN
    SELECT t.Code, t.SubProgramCode, t.Name, t.Value
    FROM tbl_programproperty t WHERE t.SubProgramCode = SubProgramCode;
END //

CREATE OR REPLACE PROCEDURE sp_LoadTypeInsert(Name VARCHAR(100))
BEGIN
    INSERT INTO tbl_loadtype (Name) VALUES (Name);
END //
CREATE OR REPLACE PROCEDURE sp_LoadTypeEdit(Name VARCHAR(100), ID INT)
BEGIN
    UPDATE tbl_loadtype t SET t.Name = Name WHERE t.ID = ID;
END //
CREATE OR REPLACE PROCEDURE sp_LoadTypeDelete(ID INT)
BEGIN
    DELETE t FROM tbl_loadtype t WHERE t.ID = ID;
END //
CREATE OR REPLACE PROCEDURE sp_LoadTypeList()
BEGIN
    SELECT ID, Name FROM tbl_loadtype ORDER BY ID;
END //

CREATE OR REPLACE PROCEDURE sp_LoadDestInsert(Name VARCHAR(100))
BEGIN
    INSERT INTO tbl_loaddest (Name) VALUES (Name);
END //
CREATE OR REPLACE PROCEDURE sp_LoadDestEdit(Name VARCHAR(100), ID INT)
BEGIN
    UPDATE tbl_loaddest t SET t.Name = Name WHERE t.ID = ID;
END //
CREATE OR REPLACE PROCEDURE sp_LoadDestDelete(ID INT)
BEGIN
    DELETE t FROM tbl_loaddest t WHERE t.ID = ID;
END //
CREATE OR REPLACE PROCEDURE sp_LoadDestList()
BEGIN
    SELECT ID, Name FROM tbl_loaddest ORDER BY ID;
END //

CREATE OR REPLACE PROCEDURE sp_CarLoadInsert(CarprinfoID INT, LoadTypeID INT, LoadSourceID INT,
    LoadDestID INT, LoadUnitID INT, Capacity INT)
BEGIN
    INSERT INTO tbl_carload (CarprinfoID, LoadTypeID, LoadSourceID, LoadDestID, LoadUnitID, Capacity)
    VALUES (CarprinfoID, LoadTypeID, LoadSourceID, LoadDestID, LoadUnitID, Capacity);
END //

DELIMITER ;
