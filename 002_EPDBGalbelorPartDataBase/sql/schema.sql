-- Tables of the database DVPELEC: load once as MariaDB root, `mysql < schema.sql`, then `mysql < seed.sql` (server set up with epdb.cnf).
-- Names are the ones the program's SQL uses, case included. Booleans are TINYINT(1) (BOOLEAN); every secondary index is
-- a foreign key declared with a CONSTRAINT name fk_<RefTable><Table>, because the program reads indexes back as foreign keys.
SET NAMES utf8mb4;
CREATE DATABASE IF NOT EXISTS `DVPELEC` CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
USE `DVPELEC`;

-- Lookup tables behind the drop-down lists: primary key + one label column
CREATE TABLE `PartType`                (`ID` INT NOT NULL AUTO_INCREMENT, `Part Type` VARCHAR(64) NOT NULL, PRIMARY KEY (`ID`)) ENGINE=InnoDB;
CREATE TABLE `ECADStatus`              (`ID` INT NOT NULL, `ECAD status` VARCHAR(64) NOT NULL, PRIMARY KEY (`ID`)) ENGINE=InnoDB;
CREATE TABLE `MultiSourceStatus`       (`ID` INT NOT NULL, `Multi-source status` VARCHAR(64) NOT NULL, PRIMARY KEY (`ID`)) ENGINE=InnoDB;
CREATE TABLE `PurchasingQualityStatus` (`ID` INT NOT NULL, `Purchasing and quality status` VARCHAR(64) NOT NULL, PRIMARY KEY (`ID`)) ENGINE=InnoDB;
CREATE TABLE `MfrName`                 (`ID` INT NOT NULL AUTO_INCREMENT, `Manufacturer Name` VARCHAR(100) NOT NULL, PRIMARY KEY (`ID`)) ENGINE=InnoDB;
CREATE TABLE `Conditioning`            (`ID` INT NOT NULL AUTO_INCREMENT, `Conditioning` VARCHAR(64) NOT NULL, PRIMARY KEY (`ID`)) ENGINE=InnoDB;
CREATE TABLE `Projects`                (`ID` INT NOT NULL AUTO_INCREMENT, `Project` VARCHAR(100) NOT NULL, PRIMARY KEY (`ID`)) ENGINE=InnoDB;
CREATE TABLE `TypeMFGOrder`            (`ID` INT NOT NULL AUTO_INCREMENT, `Type` VARCHAR(64) NOT NULL, PRIMARY KEY (`ID`)) ENGINE=InnoDB;
CREATE TABLE `Manufacturer`            (`ID` INT NOT NULL AUTO_INCREMENT, `MFG Name` VARCHAR(100) NOT NULL, PRIMARY KEY (`ID`)) ENGINE=InnoDB;

-- Status codes written by the code itself (ECAD Status 1/2: MainActionTabPN.cs; Multi-Source Status 1..7:
-- RequestSimplifier.GetMultiSourceStatus; Purchasing & Quality Status 1..4: RequestSimplifier.UpdateMFRPurchAndQualityStatus);
-- the texts are tested for "Approved", "Restricted", "Forbidden".
INSERT INTO `ECADStatus` VALUES (1, 'Approved'), (2, 'Incomplete');
INSERT INTO `MultiSourceStatus` VALUES (1, 'Approved single source'), (2, 'Approved multi-source'), (3, 'Forbidden'),
  (4, 'No Info'), (5, 'No MPN'), (6, 'Restricted single source'), (7, 'Restricted multi-source');
INSERT INTO `PurchasingQualityStatus` VALUES (1, 'Approved'), (2, 'Forbidden'), (3, 'No Info'), (4, 'Restricted');

-- Parts
CREATE TABLE `Case` (`Case` VARCHAR(100) NOT NULL, `Allegro_PCB_Footprint` VARCHAR(255) NULL, `ALT_SYMBOLS` VARCHAR(255) NULL,
  `Jedec Name` VARCHAR(100) NULL, `Pin Number` VARCHAR(32) NULL, `Comment` TEXT NULL, `Image` VARCHAR(512) NULL, `Path` VARCHAR(512) NULL,
  `PDF` VARCHAR(512) NULL, `PDF2` VARCHAR(512) NULL, `PDF3` VARCHAR(512) NULL, PRIMARY KEY (`Case`)) ENGINE=InnoDB;
CREATE TABLE `PartNumber` (`Part Number` VARCHAR(64) NOT NULL, `Short Description` VARCHAR(255) NULL, `Part Type` INT NULL,
  `Case` VARCHAR(100) NULL, `Value` VARCHAR(64) NULL, `Schematic Part` VARCHAR(512) NULL, `Rating` VARCHAR(64) NULL,
  `Tolerance` VARCHAR(64) NULL, `PCB_Footprint` VARCHAR(255) NULL, `ALT_SYMBOLS` VARCHAR(255) NULL,
  `Multi-Source Status` INT NULL, `ECAD Status` INT NULL, PRIMARY KEY (`Part Number`),
  CONSTRAINT `fk_PartTypePartNumber` FOREIGN KEY (`Part Type`) REFERENCES `PartType` (`ID`) ON DELETE RESTRICT ON UPDATE CASCADE,
  CONSTRAINT `fk_CasePartNumber` FOREIGN KEY (`Case`) REFERENCES `Case` (`Case`) ON DELETE RESTRICT ON UPDATE CASCADE,
  CONSTRAINT `fk_MultiSourceStatusPartNumber` FOREIGN KEY (`Multi-Source Status`) REFERENCES `MultiSourceStatus` (`ID`) ON DELETE RESTRICT ON UPDATE CASCADE,
  CONSTRAINT `fk_ECADStatusPartNumber` FOREIGN KEY (`ECAD Status`) REFERENCES `ECADStatus` (`ID`) ON DELETE RESTRICT ON UPDATE CASCADE) ENGINE=InnoDB;
CREATE TABLE `MfrPartNumber` (`ID` INT NOT NULL AUTO_INCREMENT, `Mfr Item No` VARCHAR(100) NULL, `Manufacturer Name` INT NULL,
  `Comment` TEXT NULL, `PDF` VARCHAR(512) NULL, `PDF2` VARCHAR(512) NULL, `PDF3` VARCHAR(512) NULL,
  `Purchasing & Quality Status` INT NULL DEFAULT 3, `Quality Status 1` INT NULL, `Purchasing Status` INT NULL, PRIMARY KEY (`ID`),
  CONSTRAINT `fk_MfrNameMfrPartNumber` FOREIGN KEY (`Manufacturer Name`) REFERENCES `MfrName` (`ID`) ON DELETE RESTRICT ON UPDATE CASCADE,
  CONSTRAINT `fk_PurchasingQualityStatusMfrPartNumber` FOREIGN KEY (`Purchasing & Quality Status`) REFERENCES `PurchasingQualityStatus` (`ID`) ON DELETE RESTRICT ON UPDATE CASCADE) ENGINE=InnoDB;
CREATE TABLE `PartNumberAssembly` (`Part Number` VARCHAR(64) NOT NULL, `Mfr Part Number ID` INT NOT NULL, `Quantity` INT NULL,
  PRIMARY KEY (`Part Number`, `Mfr Part Number ID`),
  CONSTRAINT `fk_PartNumberPartNumberAssembly` FOREIGN KEY (`Part Number`) REFERENCES `PartNumber` (`Part Number`) ON DELETE RESTRICT ON UPDATE CASCADE,
  CONSTRAINT `fk_MfrPartNumberPartNumberAssembly` FOREIGN KEY (`Mfr Part Number ID`) REFERENCES `MfrPartNumber` (`ID`) ON DELETE RESTRICT ON UPDATE CASCADE) ENGINE=InnoDB;

-- Boards and their BOM
CREATE TABLE `PCBAssembly` (`PCB` VARCHAR(64) NOT NULL, `Revision` VARCHAR(8) NULL, `Description` VARCHAR(255) NULL, `Project` INT NULL,
  `Designer` VARCHAR(30) NULL, `User` VARCHAR(30) NULL, `Remarks` TEXT NULL, `Date Creation` DATE NULL, `Date Import` DATETIME NULL,
  `Import OK` TINYINT(1) NULL DEFAULT 0, `Path` VARCHAR(512) NULL, `Schematic PDF` VARCHAR(512) NULL, `Layout PDF` VARCHAR(512) NULL,
  `PCB tech file` VARCHAR(512) NULL, `Archived` TINYINT(1) NULL DEFAULT 0, `Protected` TINYINT(1) NULL DEFAULT 0, PRIMARY KEY (`PCB`),
  CONSTRAINT `fk_ProjectsPCBAssembly` FOREIGN KEY (`Project`) REFERENCES `Projects` (`ID`) ON DELETE RESTRICT ON UPDATE CASCADE) ENGINE=InnoDB;
CREATE TABLE `BOM` (`BOM ID` INT NOT NULL AUTO_INCREMENT, `PCB` VARCHAR(64) NOT NULL, `Item Number` INT NULL, `Quantity` INT NULL,
  `Part Reference` VARCHAR(32) NULL, `Part Number` VARCHAR(64) NULL, `Value` VARCHAR(64) NULL, `Short Description` VARCHAR(255) NULL,
  `PCB Footprint` VARCHAR(255) NULL, `ALT_SYMBOLS` VARCHAR(255) NULL, `Comment` TEXT NULL, `NoExport` TINYINT(1) NULL DEFAULT 0,
  `Modified` TINYINT(1) NULL DEFAULT 0, `Added` TINYINT(1) NULL DEFAULT 0, `SC_PN` VARCHAR(64) NULL, PRIMARY KEY (`BOM ID`),
  CONSTRAINT `fk_PCBAssemblyBOM` FOREIGN KEY (`PCB`) REFERENCES `PCBAssembly` (`PCB`) ON DELETE RESTRICT ON UPDATE CASCADE) ENGINE=InnoDB;

-- Stock, manufacturing orders, delivery notes (BL) and their lines (BOMorder)
CREATE TABLE `Stock` (`ID` INT NOT NULL AUTO_INCREMENT, `Part Number` VARCHAR(64) NULL, `Stock` INT NULL DEFAULT 0,
  `Cabinet/Shelf` VARCHAR(64) NULL, `Drawer` VARCHAR(64) NULL, `Box` VARCHAR(64) NULL, `Conditioning` INT NULL, PRIMARY KEY (`ID`),
  CONSTRAINT `fk_PartNumberStock` FOREIGN KEY (`Part Number`) REFERENCES `PartNumber` (`Part Number`) ON DELETE RESTRICT ON UPDATE CASCADE,
  CONSTRAINT `fk_ConditioningStock` FOREIGN KEY (`Conditioning`) REFERENCES `Conditioning` (`ID`) ON DELETE RESTRICT ON UPDATE CASCADE) ENGINE=InnoDB;
CREATE TABLE `MFGorder` (`MFG Order` VARCHAR(32) NOT NULL, `PCBA` VARCHAR(64) NULL, `Date` DATE NULL, `Batch` VARCHAR(64) NULL,
  `Boards Qty` INT NULL, `Offer link` VARCHAR(512) NULL, `Type` INT NULL, `MFG ID` INT NULL, PRIMARY KEY (`MFG Order`),
  CONSTRAINT `fk_PCBAssemblyMFGorder` FOREIGN KEY (`PCBA`) REFERENCES `PCBAssembly` (`PCB`) ON DELETE RESTRICT ON UPDATE CASCADE,
  CONSTRAINT `fk_TypeMFGOrderMFGorder` FOREIGN KEY (`Type`) REFERENCES `TypeMFGOrder` (`ID`) ON DELETE RESTRICT ON UPDATE CASCADE,
  CONSTRAINT `fk_ManufacturerMFGorder` FOREIGN KEY (`MFG ID`) REFERENCES `Manufacturer` (`ID`) ON DELETE RESTRICT ON UPDATE CASCADE) ENGINE=InnoDB;
CREATE TABLE `BL` (`DN N°` INT NOT NULL AUTO_INCREMENT, `MFG Order` VARCHAR(32) NULL, `Emission Date` DATETIME NULL,
  `Sent` TINYINT(1) NULL DEFAULT 0, PRIMARY KEY (`DN N°`),
  CONSTRAINT `fk_MFGorderBL` FOREIGN KEY (`MFG Order`) REFERENCES `MFGorder` (`MFG Order`) ON DELETE RESTRICT ON UPDATE CASCADE) ENGINE=InnoDB;
CREATE TABLE `BOMorder` (`N°` INT NOT NULL AUTO_INCREMENT, `DN N°` INT NULL, `PN` VARCHAR(64) NULL, `Unitary Qty` INT NULL,
  `Delivered Qty` INT NULL DEFAULT 0, `Stock ID` INT NULL, `Returned` TINYINT(1) NULL DEFAULT 0, `SuppliedMFR` TINYINT(1) NULL DEFAULT 0,
  PRIMARY KEY (`N°`),
  CONSTRAINT `fk_BLBOMorder` FOREIGN KEY (`DN N°`) REFERENCES `BL` (`DN N°`) ON DELETE RESTRICT ON UPDATE CASCADE,
  CONSTRAINT `fk_PartNumberBOMorder` FOREIGN KEY (`PN`) REFERENCES `PartNumber` (`Part Number`) ON DELETE RESTRICT ON UPDATE CASCADE) ENGINE=InnoDB;

-- Application users and their rights (Global.cs reads each flag by name)
CREATE TABLE `Users` (`Username` VARCHAR(30) NOT NULL, `Password` VARCHAR(128) NULL DEFAULT NULL, `WindowsName` VARCHAR(64) NULL DEFAULT NULL,
  `Select` BOOLEAN NULL DEFAULT TRUE, `Update` BOOLEAN NULL DEFAULT FALSE, `Insert` BOOLEAN NULL DEFAULT FALSE, `Delete` BOOLEAN NULL DEFAULT FALSE,
  `Alter` BOOLEAN NULL DEFAULT FALSE, `Drop` BOOLEAN NULL DEFAULT FALSE, `ExportFile` BOOLEAN NULL DEFAULT TRUE, `AdminPanel` BOOLEAN NULL DEFAULT FALSE,
  `UserTools` BOOLEAN NULL DEFAULT FALSE, `TableTools` BOOLEAN NULL DEFAULT FALSE, `CryptTools` BOOLEAN NULL DEFAULT FALSE,
  `ExportTable` BOOLEAN NULL DEFAULT FALSE, `ImportTable` BOOLEAN NULL DEFAULT FALSE, `ArchiveProtect` BOOLEAN NULL DEFAULT FALSE,
  `DeleteStock` BOOLEAN NULL DEFAULT FALSE, `UpdateStock` BOOLEAN NULL DEFAULT FALSE, `InsertStock` BOOLEAN NULL DEFAULT FALSE,
  `DeleteBOM` BOOLEAN NULL DEFAULT FALSE, `UpdateBOM` BOOLEAN NULL DEFAULT FALSE, `InsertBOM` BOOLEAN NULL DEFAULT FALSE,
  PRIMARY KEY (`Username`)) ENGINE=InnoDB;

-- Change log (ManageLog.cs); LogStock gets the rows about Stock, BOMorder, MFGorder and BL
CREATE TABLE `Log` (`N°` INT NOT NULL AUTO_INCREMENT, `DateLog` DATETIME NULL, `User` VARCHAR(30) NULL, `Action` TEXT NULL,
  `Comment1` TEXT NULL, `Comment2` TEXT NULL, `Comment3` TEXT NULL, `Comment4` TEXT NULL,
  `OldComment1` TEXT NULL, `OldComment2` TEXT NULL, `OldComment3` TEXT NULL, `OldComment4` TEXT NULL, PRIMARY KEY (`N°`)) ENGINE=InnoDB;
CREATE TABLE `LogStock` LIKE `Log`;
