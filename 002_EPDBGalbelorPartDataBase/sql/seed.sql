-- First start on a fresh machine: load as MariaDB root after schema.sql, `mysql < seed.sql`. Database user of Parameters.JSON + first application user.
-- Database user named in Parameters.JSON (LogInInformation: Database DVPELEC, User epdb, Password epdb)
CREATE USER IF NOT EXISTS 'epdb'@'localhost' IDENTIFIED BY 'epdb';
CREATE USER IF NOT EXISTS 'epdb'@'127.0.0.1' IDENTIFIED BY 'epdb';
GRANT ALL PRIVILEGES ON `DVPELEC`.* TO 'epdb'@'localhost';
GRANT ALL PRIVILEGES ON `DVPELEC`.* TO 'epdb'@'127.0.0.1';

-- Application user admin / password admin with every right.
-- Password = LogIn.CryptPassword("admin", "admin") (003_Tools/src/LogIn.cs)
USE `DVPELEC`;
INSERT INTO `Users` (`Username`, `Password`, `Select`, `Update`, `Insert`, `Delete`, `Alter`, `Drop`, `ExportFile`, `AdminPanel`,
  `UserTools`, `TableTools`, `CryptTools`, `ExportTable`, `ImportTable`, `ArchiveProtect`,
  `DeleteStock`, `UpdateStock`, `InsertStock`, `DeleteBOM`, `UpdateBOM`, `InsertBOM`)
VALUES ('admin', '5b7e64c43a21af50d49149bf527b57a3c9b7adf522d5cde3c89913b1c70b14e9d0b534b2cc0d45f56f219bba89ad3d8d7e512f1df1a5902d76450ee4d667b5c4',
  1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
