-- Server mode ("TS"): the tables of the box's database, with every column the program reads or
-- writes (PIN.UserAccess.cs/PIN.Server.cs login, ClientRecordLoader, MainForm.Startup/Decrypt/DashboardLists/OneWayClients, ChangePin,
-- Freischaltung). Load it into the database named by System.DBNAME ("bloodbank" holds System and
-- Unused and is the one the program opens first; stubs/nas/start-db.sh loads it there).
-- Every column the program's INSERTs leave out has a default. Encrypted records are TEXT. TTL
-- is text: the program writes '' into it on exit.

-- The box: ID 1 names the box; BOXID is the box licence, SC its code; DBNAME and KDNR the
-- database and customer number of the box id typed as IMQID. No row is shipped.
CREATE TABLE IF NOT EXISTS `System` (
  `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `BOXID` VARCHAR(64) NOT NULL DEFAULT '',
  `SC` VARCHAR(255) NOT NULL DEFAULT '',
  `DBNAME` VARCHAR(64) NOT NULL DEFAULT '',
  `KDNR` VARCHAR(64) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- Windows users (LOGINNAME) and one-way recipients (LOGINNAME "last,first,2", DOMAIN 9).
-- CUST set = registered; CLIENTS = their Clients row; PIN = hash of the PIN (one-way: the
-- password); ERRLOG = wrong PIN tries; COMPUTER/TTL = the session lock (one-way: edit count);
-- FREEME = unlock seed.
CREATE TABLE IF NOT EXISTS `Users` (
  `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `LOGINNAME` VARCHAR(255) NOT NULL DEFAULT '',
  `DOMAIN` VARCHAR(8) NOT NULL DEFAULT '',
  `DOMGWNAME` VARCHAR(255) NOT NULL DEFAULT '',
  `SECTOKEN` VARCHAR(64) NOT NULL DEFAULT '',
  `CUST` TEXT NULL,
  `COMPANY` VARCHAR(64) NOT NULL DEFAULT '',
  `CLIENTS` VARCHAR(64) NOT NULL DEFAULT '',
  `PIN` VARCHAR(255) NOT NULL DEFAULT '',
  `ERRLOG` INT NULL DEFAULT 0,
  `FREEME` VARCHAR(16) NOT NULL DEFAULT '',
  `LANG` VARCHAR(8) NOT NULL DEFAULT '',
  `COMPUTER` VARCHAR(255) NOT NULL DEFAULT '',
  `TTL` VARCHAR(20) NOT NULL DEFAULT '',
  KEY `LOGINNAME` (`LOGINNAME`)
) DEFAULT CHARSET=utf8mb4;

-- Contact records: CLIENT = encrypted "last,first,version,stick id,customer no.,e-mail".
CREATE TABLE IF NOT EXISTS `Clients` (
  `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `CLIENT` TEXT NULL
) DEFAULT CHARSET=utf8mb4;

-- Which contacts (RECIPIENTID) a user's record (CLIENTID) may write to. The program joins
-- "Clients,Rechte_Clients" and reads ID as Clients.ID, so this table has no ID column.
CREATE TABLE IF NOT EXISTS `Rechte_Clients` (
  `CLIENTID` VARCHAR(64) NOT NULL DEFAULT '',
  `RECIPIENTID` VARCHAR(64) NOT NULL DEFAULT '',
  `ALLOW` VARCHAR(8) NOT NULL DEFAULT '0',
  KEY `CLIENTID` (`CLIENTID`)
) DEFAULT CHARSET=utf8mb4;

-- Groups: name, key (client), member records (clients, "1,2,3"), the record whose contacts the
-- group shares (clientid), secure = 1 when Secure_Groups decides.
CREATE TABLE IF NOT EXISTS `Groups` (
  `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` VARCHAR(255) NOT NULL DEFAULT '',
  `client` TEXT NULL,
  `clients` TEXT NULL,
  `clientid` VARCHAR(64) NOT NULL DEFAULT '',
  `secure` VARCHAR(8) NOT NULL DEFAULT '0'
) DEFAULT CHARSET=utf8mb4;

-- A user's right on a group (ALLOW 1..5). Joined as "Groups,Rechte_Groups" (ID = Groups.ID,
-- clientid = Groups.clientid), so no ID column here.
CREATE TABLE IF NOT EXISTS `Rechte_Groups` (
  `GROUPID` VARCHAR(64) NOT NULL DEFAULT '',
  `CLIENTID` VARCHAR(64) NOT NULL DEFAULT '',
  `ALLOW` VARCHAR(8) NOT NULL DEFAULT '0'
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `Secure_Groups` (
  `GROUPID` VARCHAR(64) NOT NULL DEFAULT '',
  `CLIENTID` VARCHAR(64) NOT NULL DEFAULT '',
  `ALLOW` VARCHAR(8) NULL
) DEFAULT CHARSET=utf8mb4;

-- Companies: FIRM = encrypted "name,customer no.,passphrase".
CREATE TABLE IF NOT EXISTS `Company` (
  `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `FIRM` TEXT NULL
) DEFAULT CHARSET=utf8mb4;

-- A user's record (CLIENTID) may use a company (FIRMID). Joined as "Rechte_Company,Company"
-- with ID read as Company.ID, so this table must have no ID column.
CREATE TABLE IF NOT EXISTS `Rechte_Company` (
  `FIRMID` VARCHAR(64) NOT NULL DEFAULT '',
  `CLIENTID` VARCHAR(64) NOT NULL DEFAULT '',
  `ALLOW` VARCHAR(8) NOT NULL DEFAULT '0'
) DEFAULT CHARSET=utf8mb4;

-- Former passphrases of a company.
CREATE TABLE IF NOT EXISTS `Pp_History` (
  `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `CompanyID` VARCHAR(64) NOT NULL DEFAULT '',
  `pp` TEXT NULL
) DEFAULT CHARSET=utf8mb4;

-- The box's stock of one-way stick ids ("AXO…"): FLAG 1 = taken, KDID = by which box.
CREATE TABLE IF NOT EXISTS `Unused` (
  `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `STICKS` VARCHAR(64) NOT NULL DEFAULT '',
  `FLAG` VARCHAR(8) NOT NULL DEFAULT '0',
  `KDID` VARCHAR(64) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- The program version on the box, its licence date (dd.mm.yyyy) and the update program.
CREATE TABLE IF NOT EXISTS `Updatefile` (
  `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Version` VARCHAR(32) NOT NULL DEFAULT '',
  `license` VARCHAR(32) NOT NULL DEFAULT '',
  `File` LONGBLOB NULL
) DEFAULT CHARSET=utf8mb4;

-- The NAS id read from /etc/config/qnapid (the program makes, fills and drops it itself).
CREATE TABLE IF NOT EXISTS qid (qid VARCHAR(50) NOT NULL DEFAULT '');
