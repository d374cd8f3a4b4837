-- General procedures.
DELIMITER //

CREATE OR REPLACE PROCEDURE sp_GetServerDateTime()
BEGIN
    SELECT NOW();
END //

DELIMITER ;
