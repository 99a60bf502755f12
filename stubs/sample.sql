-- Sample rows for the MariaDB stand-in: a device with one delivery type and no model, one with two
-- delivery types and two models, and two patients, the second with a UDF version above 255.
INSERT INTO Device VALUES (1, 'GX-100'), (2, 'GX-200');
INSERT INTO DeviceDeliveryType VALUES (1, 1), (2, 1), (2, 2);
INSERT INTO DeviceModel VALUES (2, 'A1'), (2, 'B2');
INSERT INTO PatientDevice VALUES (1, 10, 2, 3, 1, 4, TRUE), (1, 11, 1, 300, 1, 1, FALSE);
