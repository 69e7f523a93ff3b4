-- Creazione database MedicalCabinet: file del database, login del primo medico e della sua
-- segretaria, login UsersReader, tabelle comuni e tabelle del primo medico (senza suffisso),
-- ruoli DoctorRole_1 e SecretaryRole_1 con i loro permessi, righe della tabella Users.
-- DatabaseCreationForm aggiunge in coda la riga del medico 1 nella tabella Doctors.
USE master
GO
CREATE DATABASE [MedicalCabinet] ON PRIMARY
	( NAME = N'MedicalCabinet', FILENAME = N'°MedicalCabinetDatabasePath°\MedicalCabinet.mdf' )
	LOG ON
	( NAME = N'MedicalCabinet_log', FILENAME = N'°MedicalCabinetDatabasePath°\MedicalCabinet_log.ldf' )
GO
IF NOT EXISTS (SELECT * FROM sys.server_principals WHERE name = N'°FirstDoctorLogin°') CREATE LOGIN [°FirstDoctorLogin°] WITH PASSWORD=N'°D_Password°', DEFAULT_DATABASE=[MedicalCabinet], DEFAULT_LANGUAGE=[us_english], CHECK_EXPIRATION=OFF, CHECK_POLICY=OFF
GO
IF NOT EXISTS (SELECT * FROM sys.server_principals WHERE name = N'°FirstSecretaryLogin°') CREATE LOGIN [°FirstSecretaryLogin°] WITH PASSWORD=N'°S_Password°', DEFAULT_DATABASE=[MedicalCabinet], DEFAULT_LANGUAGE=[us_english], CHECK_EXPIRATION=OFF, CHECK_POLICY=OFF
GO
IF NOT EXISTS (SELECT * FROM sys.server_principals WHERE name = N'UsersReader') CREATE LOGIN [UsersReader] WITH PASSWORD=N'<USERS_READER_PASSWORD>', DEFAULT_DATABASE=[MedicalCabinet], DEFAULT_LANGUAGE=[us_english], CHECK_EXPIRATION=OFF, CHECK_POLICY=OFF
GO
IF NOT EXISTS (SELECT * FROM sys.server_principals WHERE name = SUSER_SNAME(0x01020000000000052000000020020000)) CREATE LOGIN [Builtin\Administrators] FROM WINDOWS WITH DEFAULT_DATABASE=[MedicalCabinet]
GO
USE MedicalCabinet
GO

-- Tabelle comuni a tutti i medici

CREATE TABLE [dbo].[Doctors] (
	[DoctorIndex] [int] NOT NULL PRIMARY KEY,
	[Title] [nvarchar](50) NOT NULL DEFAULT (N''),
	[Surname] [nvarchar](100) NOT NULL DEFAULT (N''),
	[Name] [nvarchar](100) NOT NULL DEFAULT (N''),
	[Profession] [nvarchar](100) NULL,
	[BirthPlace] [nvarchar](100) NULL,
	[BirthDate] [datetime] NULL,
	[TaxIDNumber] [nvarchar](50) NULL,
	[TaxIDNumber2] [nvarchar](50) NULL,
	[AddressStreet] [nvarchar](200) NULL,
	[AddressPostalCode] [nvarchar](20) NULL,
	[AddressCity] [nvarchar](100) NULL,
	[AddressProvince] [nvarchar](50) NULL,
	[HomePhone] [nvarchar](50) NULL,
	[MobilePhone] [nvarchar](50) NULL,
	[Email] [nvarchar](200) NULL,
	[Sex] [bit] NULL,
	[Notes] [ntext] NULL,
	[DoctorType] [int] NOT NULL DEFAULT (0),
	[Colour] [int] NULL,
	[Disabled] [bit] NULL DEFAULT (0),
	[BillsIndex] [int] NOT NULL DEFAULT (0),
	[DoctorFeeUsesVAT] [bit] NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [dbo].[Users] (
	[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[LoginName] [nvarchar](128) NOT NULL,
	[UserType] [int] NOT NULL,
	[DoctorIndex] [int] NOT NULL,
	[MediaPath] [nvarchar](260) NULL,
	[SharedOptions] [image] NULL,
	[OptionsTimeStamp] [datetime] NULL,
	[VisitsPermission] [bit] NOT NULL DEFAULT (0),
	[ClientProfilePermission] [bit] NOT NULL DEFAULT (0),
	[ReportsPermission] [bit] NOT NULL DEFAULT (0),
	[BillingPermission] [bit] NOT NULL DEFAULT (0),
	[BillingRecapPermission] [bit] NOT NULL DEFAULT (0),
	[PrestationsEditPermission] [bit] NOT NULL DEFAULT (0),
	[FeesPermission] [bit] NOT NULL DEFAULT (0),
	[ScheduleEditPermission] [bit] NOT NULL DEFAULT (0),
	[GenericExportPermission] [bit] NOT NULL DEFAULT (0),
	[DatabaseLogPermission] [bit] NOT NULL DEFAULT (0),
	[AppointmentsTableName] [nvarchar](128) NOT NULL,
	[BillsTableName] [nvarchar](128) NOT NULL,
	[BillItemsTableName] [nvarchar](128) NOT NULL,
	[LocationsTableName] [nvarchar](128) NOT NULL,
	[PrestationsTableName] [nvarchar](128) NOT NULL,
	[DiscountedPricesTableName] [nvarchar](128) NOT NULL,
	[ColoursTableName] [nvarchar](128) NOT NULL
)
GO
CREATE TABLE [dbo].[Clients] (
	[ClientID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Surname] [nvarchar](100) NOT NULL,
	[Name] [nvarchar](100) NOT NULL,
	[Sex] [bit] NULL,
	[BirthDate] [datetime] NOT NULL DEFAULT ('19500101'),
	[BirthPlace] [nvarchar](100) NULL,
	[Nationality] [nvarchar](100) NULL,
	[Address] [nvarchar](200) NULL,
	[PostalCode] [nvarchar](20) NULL,
	[City] [nvarchar](100) NULL,
	[Province] [nvarchar](50) NULL,
	[PhoneNumber] [nvarchar](50) NULL,
	[MobileNumber] [nvarchar](50) NULL,
	[OfficeNumber] [nvarchar](50) NULL,
	[Email] [nvarchar](200) NULL,
	[TaxIDNumber] [nvarchar](50) NULL,
	[TaxIDNumber2] [nvarchar](50) NULL,
	[SSNumber] [nvarchar](50) NULL,
	[OtherID] [nvarchar](50) NULL,
	[InsuranceAsl] [nvarchar](100) NULL,
	[InsuranceName] [nvarchar](100) NULL,
	[InsuranceType] [nvarchar](100) NULL,
	[Profession] [nvarchar](100) NULL,
	[Category] [nvarchar](100) NULL,
	[Referral] [nvarchar](200) NULL,
	[ReferralID] [int] NOT NULL DEFAULT (0),
	[Profile] [text] NULL,
	[PrivacyModule] [bit] NULL,
	[DidNotCome] [int] NULL,
	[ExtraXML] [ntext] NULL,
	[CreationDate] [datetime] NOT NULL DEFAULT (GETDATE())
)
GO
CREATE TABLE [dbo].[Referrals] (
	[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] [nvarchar](200) NOT NULL
)
GO
CREATE TABLE [dbo].[ContactLinks] (
	[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[FirstContactID] [int] NOT NULL,
	[SecondContactID] [int] NOT NULL
)
GO
CREATE TABLE [dbo].[Categories] (
	[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] [nvarchar](100) NOT NULL
)
GO
CREATE TABLE [dbo].[DiscountedPriceLists] (
	[DiscountedPriceListID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] [nvarchar](200) NOT NULL
)
GO
CREATE TABLE [dbo].[DoctorFees] (
	[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[DoctorIndex] [int] NOT NULL,
	[ReferenceType] [int] NOT NULL,
	[ReferenceID] [int] NOT NULL,
	[DiscountedPriceID] [int] NULL,
	[Amount] [float] NOT NULL DEFAULT (0),
	[VATPercent] [int] NOT NULL DEFAULT (0),
	[ExtraValue] [int] NULL
)
GO
CREATE TABLE [dbo].[LabTests] (
	[LabTestID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Code] [nvarchar](50) NULL,
	[OfficialDescription] [nvarchar](255) NULL,
	[Description] [nvarchar](255) NULL,
	[DefaultPrivatePrice] [float] NOT NULL DEFAULT (0),
	[DaysRequired] [int] NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [dbo].[WarehouseItems] (
	[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Code] [nvarchar](50) NULL,
	[Name] [nvarchar](200) NOT NULL,
	[Description] [nvarchar](255) NULL,
	[Category] [nvarchar](100) NULL,
	[CostRetail] [float] NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [dbo].[InstalledCustomForms] (
	[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[DoctorIndex] [int] NOT NULL,
	[FormName] [nvarchar](200) NOT NULL,
	[TableName] [nvarchar](128) NOT NULL,
	[Version] [nvarchar](50) NULL,
	[Type] [int] NOT NULL DEFAULT (0)
)
GO

-- Tabelle del primo medico (SecondDoctor crea le stesse con il suffisso _N)

CREATE TABLE [dbo].[Visits] (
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
CREATE TABLE [dbo].[Appointments] (
	[AppointmentID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[DoctorIndex] [int] NOT NULL DEFAULT (1),
	[ClientID] [int] NULL,
	[DateAndTime] [datetime] NOT NULL,
	[Description] [text] NULL,
	[DurationMinutes] [int] NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [dbo].[PrestationsInAppointments] (
	[PrestationInAppointmentID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[AppointmentID] [int] NOT NULL,
	[PrestationID] [int] NOT NULL
)
GO
CREATE TABLE [dbo].[Bills] (
	[BillID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[DoctorIndex] [int] NOT NULL DEFAULT (1),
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
CREATE TABLE [dbo].[BillItems] (
	[BillItemID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[BillID] [int] NOT NULL,
	[DoctorIndex] [int] NOT NULL DEFAULT (1),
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
CREATE TABLE [dbo].[Prestations] (
	[PrestationID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[DoctorIndex] [int] NOT NULL DEFAULT (1),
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
CREATE TABLE [dbo].[DiscountedPrices] (
	[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[DiscountedPriceListID] [int] NOT NULL,
	[PrestationID] [int] NOT NULL,
	[DoctorFee] [float] NOT NULL DEFAULT (-1)
)
GO
CREATE TABLE [dbo].[Locations] (
	[LocationIndex] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] [nvarchar](100) NOT NULL
)
GO
CREATE TABLE [dbo].[ScheduleCustomColours] (
	[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] [nvarchar](100) NOT NULL,
	[Colour] [int] NOT NULL
)
GO

-- Utenti del database, ruoli e permessi

CREATE USER [°FirstDoctorLogin°] FOR LOGIN [°FirstDoctorLogin°] WITH DEFAULT_SCHEMA=[dbo]
GO
CREATE USER [°FirstSecretaryLogin°] FOR LOGIN [°FirstSecretaryLogin°] WITH DEFAULT_SCHEMA=[dbo]
GO
CREATE USER [UsersReader] FOR LOGIN [UsersReader] WITH DEFAULT_SCHEMA=[dbo]
GO
CREATE USER [Builtin\Administrators] FOR LOGIN [Builtin\Administrators]
GO
CREATE ROLE [DoctorRole_1]
GO
CREATE ROLE [SecretaryRole_1]
GO
EXEC sp_addrolemember N'DoctorRole_1', N'°FirstDoctorLogin°'
GO
EXEC sp_addrolemember N'SecretaryRole_1', N'°FirstSecretaryLogin°'
GO
EXEC sp_addrolemember N'db_owner', [Builtin\Administrators]
GO
GRANT SELECT ON [dbo].[Users] TO [UsersReader]
GO
GRANT SELECT ON [dbo].[Doctors] TO [DoctorRole_1]
GRANT SELECT, UPDATE ON [dbo].[Users] TO [DoctorRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Clients] TO [DoctorRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Referrals] TO [DoctorRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[ContactLinks] TO [DoctorRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Categories] TO [DoctorRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[DiscountedPriceLists] TO [DoctorRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[DoctorFees] TO [DoctorRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[LabTests] TO [DoctorRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[WarehouseItems] TO [DoctorRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[InstalledCustomForms] TO [DoctorRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Visits] TO [DoctorRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Appointments] TO [DoctorRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[PrestationsInAppointments] TO [DoctorRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Bills] TO [DoctorRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[BillItems] TO [DoctorRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Prestations] TO [DoctorRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[DiscountedPrices] TO [DoctorRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Locations] TO [DoctorRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[ScheduleCustomColours] TO [DoctorRole_1]
GO
GRANT SELECT ON [dbo].[Doctors] TO [SecretaryRole_1]
GRANT SELECT, UPDATE ON [dbo].[Users] TO [SecretaryRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Clients] TO [SecretaryRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Referrals] TO [SecretaryRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[ContactLinks] TO [SecretaryRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Categories] TO [SecretaryRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[DiscountedPriceLists] TO [SecretaryRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[DoctorFees] TO [SecretaryRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[LabTests] TO [SecretaryRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[WarehouseItems] TO [SecretaryRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[InstalledCustomForms] TO [SecretaryRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Appointments] TO [SecretaryRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[PrestationsInAppointments] TO [SecretaryRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Bills] TO [SecretaryRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[BillItems] TO [SecretaryRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Prestations] TO [SecretaryRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[DiscountedPrices] TO [SecretaryRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[Locations] TO [SecretaryRole_1]
GRANT SELECT, INSERT, UPDATE, DELETE ON [dbo].[ScheduleCustomColours] TO [SecretaryRole_1]
GO

-- Utenti del programma: UserType 1 medico, 0 segretaria

INSERT INTO [dbo].[Users] ([LoginName], [UserType], [DoctorIndex], [MediaPath], [VisitsPermission], [ClientProfilePermission], [ReportsPermission], [BillingPermission], [BillingRecapPermission], [PrestationsEditPermission], [FeesPermission], [ScheduleEditPermission], [GenericExportPermission], [DatabaseLogPermission], [AppointmentsTableName], [BillsTableName], [BillItemsTableName], [LocationsTableName], [PrestationsTableName], [DiscountedPricesTableName], [ColoursTableName])
	VALUES (N'°FirstDoctorLogin°', 1, 1, N'°MedicalCabinetMediaPath°', 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, N'Appointments', N'Bills', N'BillItems', N'Locations', N'Prestations', N'DiscountedPrices', N'ScheduleCustomColours')
INSERT INTO [dbo].[Users] ([LoginName], [UserType], [DoctorIndex], [MediaPath], [VisitsPermission], [ClientProfilePermission], [ReportsPermission], [BillingPermission], [BillingRecapPermission], [PrestationsEditPermission], [FeesPermission], [ScheduleEditPermission], [GenericExportPermission], [DatabaseLogPermission], [AppointmentsTableName], [BillsTableName], [BillItemsTableName], [LocationsTableName], [PrestationsTableName], [DiscountedPricesTableName], [ColoursTableName])
	VALUES (N'°FirstSecretaryLogin°', 0, 1, N'°MedicalCabinetMediaPath°', 0, 1, 0, 1, 1, 0, 0, 1, 0, 0, N'Appointments', N'Bills', N'BillItems', N'Locations', N'Prestations', N'DiscountedPrices', N'ScheduleCustomColours')
GO
