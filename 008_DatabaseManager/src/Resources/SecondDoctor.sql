-- Medico aggiuntivo numero °DoctorIndex°: login del medico e della sua segretaria, tabelle del
-- medico con il suffisso °SecondaryObject°, ruoli DoctorRole_°DoctorIndex° e SecretaryRole_°DoctorIndex°
-- con i loro permessi, righe della tabella Users. Il chiamante aggiunge in coda gli UPDATE Users
-- delle tabelle condivise e la riga del medico nella tabella Doctors.
USE master
GO
IF NOT EXISTS (SELECT * FROM sys.server_principals WHERE name = N'°SecondDoctorLogin°') CREATE LOGIN [°SecondDoctorLogin°] WITH PASSWORD=N'°D_Password°', DEFAULT_DATABASE=[MedicalCabinet], DEFAULT_LANGUAGE=[us_english], CHECK_EXPIRATION=OFF, CHECK_POLICY=OFF
GO
IF NOT EXISTS (SELECT * FROM sys.server_principals WHERE name = N'°SecondSecretaryLogin°') CREATE LOGIN [°SecondSecretaryLogin°] WITH PASSWORD=N'°S_Password°', DEFAULT_DATABASE=[MedicalCabinet], DEFAULT_LANGUAGE=[us_english], CHECK_EXPIRATION=OFF, CHECK_POLICY=OFF
GO
USE MedicalCabinet
GO

-- Tabelle del medico

CREATE TABLE [dbo].[Visits°SecondaryObject°] (
	[ApptID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[VisitVisualExam] [text] NULL,
	[VisitStrumentalExams] [text] NULL,
	[VisitDrugs] [text] NULL,
	[VisitTherapies] [text] NULL,
	[VisitProposedOperation] [text] NULL,
	[ChartPrecedentDiseases] [text] NULL,
	[ChartPrecedentOperations] [text] NULL,
	[ChartAnamnesis] [text] NULL,
	[ChartAllergies] [text] NULL,
	[ChartVisualExam] [text] NULL,
	[ChartStrumentalExams] [text] NULL,
	[ChartNotes] [text] NULL,
	[OperationPathology] [text] NULL,
	[OperationOperation] [text] NULL,
	[OperationDescription] [text] NULL,
	[OperationPathologyCode] [text] NULL,
	[OperationOperationCode] [text] NULL,
	[OperationGeneratedDRG] [text] NULL,
	[DismissionPathology] [text] NULL,
	[DismissionOperation] [text] NULL,
	[DismissionDrugs] [text] NULL,
	[DismissionTherapies] [text] NULL,
	[DismissionNextCheckup] [text] NULL,
	[DismissionSignature] [text] NULL,
	[HelperC] [int] NULL
)
GO
CREATE TABLE [dbo].[Appointments°SecondaryObject°] (
	[AppointmentID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[DoctorIndex] [int] NOT NULL DEFAULT (°DoctorIndex°),
	[ClientID] [int] NULL,
	[DateAndTime] [datetime] NOT NULL,
	[Description] [text] NULL,
	[DurationMinutes] [int] NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [dbo].[PrestationsInAppointments°SecondaryObject°] (
	[PrestationInAppointmentID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[AppointmentID] [int] NOT NULL,
	[PrestationID] [int] NOT NULL
)
GO
CREATE TABLE [dbo].[Bills°SecondaryObject°] (
	[BillID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[DoctorIndex] [int] NOT NULL DEFAULT (°DoctorIndex°),
	[Number] [int] NOT NULL,
	[Suffix] [nvarchar](20) NULL,
	[Date] [datetime] NOT NULL,
	[Type] [int] NOT NULL DEFAULT (0),
	[ClientID] [int] NULL,
	[ClientSurname] [nvarchar](100) NULL,
	[ClientName] [nvarchar](100) NULL,
	[ClientTaxIDNumber] [nvarchar](50) NULL,
	[ClientBirthdate] [datetime] NULL,
	[ClientCity] [nvarchar](100) NULL,
	[FinalTotal] [float] NOT NULL DEFAULT (0),
	[PaymentMethod] [int] NOT NULL DEFAULT (0),
	[AdvancePaymentMethod] [int] NULL,
	[Advance] [float] NOT NULL DEFAULT (0),
	[Paid] [bit] NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [dbo].[BillItems°SecondaryObject°] (
	[BillItemID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[BillID] [int] NOT NULL,
	[DoctorIndex] [int] NOT NULL DEFAULT (°DoctorIndex°),
	[Code] [nvarchar](50) NULL,
	[Description] [nvarchar](500) NULL,
	[Quantity] [float] NOT NULL DEFAULT (1),
	[UnitName] [nvarchar](50) NULL,
	[UnitPrice] [float] NOT NULL DEFAULT (0),
	[Amount] [float] NOT NULL DEFAULT (0),
	[VatPercent] [int] NOT NULL DEFAULT (0),
	[AmountPlusVat] [float] NOT NULL DEFAULT (0),
	[DiscountedPriceID] [int] NOT NULL DEFAULT (0),
	[DiscountedPriceCompanyID] [int] NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [dbo].[Prestations°SecondaryObject°] (
	[PrestationID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[DoctorIndex] [int] NOT NULL DEFAULT (°DoctorIndex°),
	[Code] [nvarchar](50) NOT NULL DEFAULT (N''),
	[Name] [nvarchar](200) NOT NULL,
	[Description] [nvarchar](500) NULL,
	[Category] [int] NOT NULL DEFAULT (0),
	[Cost] [float] NOT NULL DEFAULT (0),
	[DoctorFee] [float] NOT NULL DEFAULT (0),
	[DoctorFeePercentage] [int] NOT NULL DEFAULT (0),
	[Time] [int] NOT NULL DEFAULT (0),
	[Disabled] [bit] NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [dbo].[DiscountedPrices°SecondaryObject°] (
	[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[DiscountedPriceListID] [int] NOT NULL,
	[PrestationID] [int] NOT NULL,
	[DoctorFee] [float] NOT NULL DEFAULT (-1)
)
GO
CREATE TABLE [dbo].[Locations°SecondaryObject°] (
	[LocationIndex] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] [nvarchar](100) NOT NULL
)
GO
CREATE TABLE [dbo].[ScheduleCustomColours°SecondaryObject°] (
	[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] [nvarchar](100) NOT NULL,
	[Colour] [int] NOT NULL
)
GO

-- Utenti del database, ruoli e permessi. Con le prestazioni condivise il codice che esegue lo
-- script sposta i GRANT su Prestations e DiscountedPrices alle tabelle comuni, cercandoli
-- nella forma "ON  [dbo].[...]" con due spazi: qui sono scritti in quella forma.

CREATE USER [°SecondDoctorLogin°] FOR LOGIN [°SecondDoctorLogin°] WITH DEFAULT_SCHEMA=[dbo]
GO
CREATE USER [°SecondSecretaryLogin°] FOR LOGIN [°SecondSecretaryLogin°] WITH DEFAULT_SCHEMA=[dbo]
GO
CREATE ROLE [DoctorRole_°DoctorIndex°]
GO
CREATE ROLE [SecretaryRole_°DoctorIndex°]
GO
EXEC sp_addrolemember N'DoctorRole_°DoctorIndex°', N'°SecondDoctorLogin°'
GO
EXEC sp_addrolemember N'SecretaryRole_°DoctorIndex°', N'°SecondSecretaryLogin°'
GO
GRANT SELECT ON [dbo].[Doctors] TO [DoctorRole_°DoctorIndex°]
GRANT SELECT, UPDATE ON [dbo].[Users] TO [DoctorRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Clients] TO [DoctorRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Referrals] TO [DoctorRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[ContactLinks] TO [DoctorRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Categories] TO [DoctorRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[DiscountedPriceLists] TO [DoctorRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[DoctorFees] TO [DoctorRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[LabTests] TO [DoctorRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[WarehouseItems] TO [DoctorRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[InstalledCustomForms] TO [DoctorRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Visits°SecondaryObject°] TO [DoctorRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Appointments°SecondaryObject°] TO [DoctorRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[PrestationsInAppointments°SecondaryObject°] TO [DoctorRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Bills°SecondaryObject°] TO [DoctorRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[BillItems°SecondaryObject°] TO [DoctorRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON  [dbo].[Prestations°SecondaryObject°] TO [DoctorRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON  [dbo].[DiscountedPrices°SecondaryObject°] TO [DoctorRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Locations°SecondaryObject°] TO [DoctorRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[ScheduleCustomColours°SecondaryObject°] TO [DoctorRole_°DoctorIndex°]
GO
GRANT SELECT ON [dbo].[Doctors] TO [SecretaryRole_°DoctorIndex°]
GRANT SELECT, UPDATE ON [dbo].[Users] TO [SecretaryRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Clients] TO [SecretaryRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Referrals] TO [SecretaryRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[ContactLinks] TO [SecretaryRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Categories] TO [SecretaryRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[DiscountedPriceLists] TO [SecretaryRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[DoctorFees] TO [SecretaryRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[LabTests] TO [SecretaryRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[WarehouseItems] TO [SecretaryRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[InstalledCustomForms] TO [SecretaryRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Appointments°SecondaryObject°] TO [SecretaryRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[PrestationsInAppointments°SecondaryObject°] TO [SecretaryRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Bills°SecondaryObject°] TO [SecretaryRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[BillItems°SecondaryObject°] TO [SecretaryRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON  [dbo].[Prestations°SecondaryObject°] TO [SecretaryRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON  [dbo].[DiscountedPrices°SecondaryObject°] TO [SecretaryRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Locations°SecondaryObject°] TO [SecretaryRole_°DoctorIndex°]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[ScheduleCustomColours°SecondaryObject°] TO [SecretaryRole_°DoctorIndex°]
GO

-- Utenti del programma: UserType 1 medico, 0 segretaria

INSERT INTO [dbo].[Users] ([LoginName], [UserType], [DoctorIndex], [MediaPath], [VisitsPermission], [ClientProfilePermission], [ReportsPermission], [BillingPermission], [BillingRecapPermission], [PrestationsEditPermission], [FeesPermission], [ScheduleEditPermission], [GenericExportPermission], [DatabaseLogPermission], [AppointmentsTableName], [BillsTableName], [BillItemsTableName], [LocationsTableName], [PrestationsTableName], [DiscountedPricesTableName], [ColoursTableName])
	VALUES (N'°SecondDoctorLogin°', 1, °DoctorIndex°, N'°MedicalCabinetMediaPath°', 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, N'Appointments°SecondaryObject°', N'Bills°SecondaryObject°', N'BillItems°SecondaryObject°', N'Locations°SecondaryObject°', N'Prestations°SecondaryObject°', N'DiscountedPrices°SecondaryObject°', N'ScheduleCustomColours°SecondaryObject°')
INSERT INTO [dbo].[Users] ([LoginName], [UserType], [DoctorIndex], [MediaPath], [VisitsPermission], [ClientProfilePermission], [ReportsPermission], [BillingPermission], [BillingRecapPermission], [PrestationsEditPermission], [FeesPermission], [ScheduleEditPermission], [GenericExportPermission], [DatabaseLogPermission], [AppointmentsTableName], [BillsTableName], [BillItemsTableName], [LocationsTableName], [PrestationsTableName], [DiscountedPricesTableName], [ColoursTableName])
	VALUES (N'°SecondSecretaryLogin°', 0, °DoctorIndex°, N'°MedicalCabinetMediaPath°', 0, 1, 0, 1, 1, 0, 0, 1, 0, 0, N'Appointments°SecondaryObject°', N'Bills°SecondaryObject°', N'BillItems°SecondaryObject°', N'Locations°SecondaryObject°', N'Prestations°SecondaryObject°', N'DiscountedPrices°SecondaryObject°', N'ScheduleCustomColours°SecondaryObject°')
GO
