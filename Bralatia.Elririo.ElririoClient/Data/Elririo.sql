-- Schema of Data/Elririo.mdb (SQLite, reached through the OleDb replacement in stubs/OleDb).
-- Dates are text 'yyyy-MM-dd HH:mm:ss' (with .fffffff when not whole seconds), as Mono.Data.Sqlite writes a DateTime.
CREATE TABLE Elririo_Products (ProductId VARCHAR(20) PRIMARY KEY, ProductName VARCHAR(150), ProductAlias VARCHAR(150), Operator VARCHAR(10), OperationTime DATETIME);
CREATE TABLE Elririo_Colors (ColorId VARCHAR(20) PRIMARY KEY, ColorName VARCHAR(30), Operator VARCHAR(10), OperationTime DATETIME);
CREATE TABLE Elririo_Types (TypeId VARCHAR(20) PRIMARY KEY, TypeName VARCHAR(150), Operator VARCHAR(10), OperationTime DATETIME);
CREATE TABLE Elririo_Employees (EmployeeId VARCHAR(10) PRIMARY KEY, EmployeeName VARCHAR(8), EmployeePassword VARCHAR(50), EmployeeBackground VARCHAR(250), Operator VARCHAR(10), OperationTime DATETIME);
CREATE TABLE Elririo_Cards (CardId VARCHAR(13) PRIMARY KEY, ProductName VARCHAR(150), ColorName VARCHAR(30), TypeName VARCHAR(150), FrameId VARCHAR(50), EnginId VARCHAR(50), StartDate DATETIME, EmployeeId VARCHAR(10), Remark VARCHAR(250));
CREATE TABLE Elririo_Companys (CompanyId VARCHAR(10) PRIMARY KEY, CompanyName VARCHAR(100), CompanyEmail VARCHAR(50), CompanyPhone VARCHAR(30), CompanyFax VARCHAR(30), CompanyLinkman VARCHAR(30), CompanyLinkmanPhone VARCHAR(30), CompanyShortName VARCHAR(50), CompanyWebSite VARCHAR(50), CompanyAddress VARCHAR(150), CompanyRoportHeader VARCHAR(50), CompanyBank VARCHAR(100), CompanyBankAccounts VARCHAR(30), CompanyTaxAccounts VARCHAR(30), CompanyStartDate1 DATETIME, Remark VARCHAR(250), Operator VARCHAR(10), OperationTime DATETIME);
CREATE TABLE Elririo_Logs (LogId INTEGER PRIMARY KEY AUTOINCREMENT, LogName VARCHAR(100), Operator VARCHAR(10), OperationTime DATETIME);
CREATE TABLE Elririo_Prints (PrintId INTEGER PRIMARY KEY, PrintLeft1 INTEGER, PrintTop1 INTEGER, PrintLeft2 INTEGER, PrintTop2 INTEGER, PrintLeft3 INTEGER, PrintTop3 INTEGER, PrintLeft4 INTEGER, PrintTop4 INTEGER, PrintLeft5 INTEGER, PrintTop5 INTEGER, PrintLeft6 INTEGER, PrintTop6 INTEGER, PrintLeft7 INTEGER, PrintTop7 INTEGER, PrintLeft8 INTEGER, PrintTop8 INTEGER);
-- Saved queries, which Jet keeps in the .mdb: CommandType.StoredProcedure runs one by name, each ? taking the next parameter.
CREATE TABLE MSysQueries (Name VARCHAR(64) PRIMARY KEY, Sql TEXT);
INSERT INTO MSysQueries VALUES ('sp_Companys_UpdateStartDate1', 'UPDATE Elririo_Companys SET CompanyStartDate1 = ?');
INSERT INTO Elririo_Employees VALUES ('888888', '管理员', '1F82C942BEFDA29B6ED487A51DA199F78FCE7F05', '', '888888', '2026-01-01 00:00:00');
INSERT INTO Elririo_Companys (CompanyId, CompanyName, CompanyRoportHeader, CompanyStartDate1, Operator, OperationTime) VALUES ('0001', '祥云电动车有限公司', '祥云电动车', '2026-01-01 00:00:00', '888888', '2026-01-01 00:00:00');
INSERT INTO Elririo_Prints VALUES (1, 120, 60, 120, 100, 120, 140, 120, 180, 100, 220, 180, 220, 240, 220, 320, 260);
