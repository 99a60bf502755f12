-- Devices, their delivery types and models, and the device features of each patient, with the
-- stored procedures that DeviceManagementDA calls. Written for MariaDB, the SQL Server stand-in.
CREATE DATABASE dbo;
USE dbo;

CREATE TABLE Device (DeviceID INT PRIMARY KEY, DeviceCode VARCHAR(50) NOT NULL);

CREATE TABLE DeviceDeliveryType (
    DeviceID INT NOT NULL REFERENCES Device (DeviceID),
    DeviceSupportTypeID INT NOT NULL, -- DeviceSupportType in the contract: 1 Cable, 2 Wireless
    PRIMARY KEY (DeviceID, DeviceSupportTypeID));

CREATE TABLE DeviceModel (
    DeviceID INT NOT NULL REFERENCES Device (DeviceID),
    UnitModel VARCHAR(50) NOT NULL,
    PRIMARY KEY (DeviceID, UnitModel));

CREATE TABLE PatientDevice (
    CompanyID SMALLINT NOT NULL,
    PatientID INT NOT NULL,
    DeviceID INT NOT NULL REFERENCES Device (DeviceID),
    UDFVersion SMALLINT NOT NULL,
    UDFFamilyVersion SMALLINT NOT NULL,
    UDFFamilyContentVersion SMALLINT NOT NULL,
    IsPatientMessagesSupported BOOLEAN NOT NULL,
    PRIMARY KEY (CompanyID, PatientID));

DELIMITER //

CREATE PROCEDURE GetDevicesWithSupportType()
BEGIN
    SELECT d.DeviceID, d.DeviceCode, t.DeviceSupportTypeID
    FROM Device d JOIN DeviceDeliveryType t ON t.DeviceID = d.DeviceID
    ORDER BY d.DeviceID, t.DeviceSupportTypeID;
END //

CREATE PROCEDURE GetDevicesWithModels()
BEGIN
    SELECT DeviceID, UnitModel FROM DeviceModel ORDER BY DeviceID, UnitModel;
END //

CREATE PROCEDURE GetDeviceFeatureInformation(CompanyID SMALLINT, PatientID INT)
BEGIN
    SELECT p.DeviceID, p.UDFVersion, p.UDFFamilyVersion, p.UDFFamilyContentVersion, p.IsPatientMessagesSupported
    FROM PatientDevice p
    WHERE p.CompanyID = CompanyID AND p.PatientID = PatientID;
END //

DELIMITER ;
