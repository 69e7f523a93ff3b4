/*
 * Loads tables of MedicalCabinetDataSet from SQL Server. Each concrete adapter supplies a table
 * name and a fixed SELECT, and the generic base builds the SqlDataAdapter, the connection and the
 * single command lazily on first use. Fill binds that command to the current connection and clears
 * the typed table unless ClearBeforeFill is off. SqlDataAdapter.Fill then copies the result set
 * through a "Table" mapping into the typed table. Subclasses may add column renames through
 * MapColumns, as the clients adapter does for its key.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Brividor.DoctorsOffice.StatisticsAndReports.MedicalCabinetDataSetTableAdapters {

    /// <summary>
    /// What every TableAdapter of MedicalCabinetDataSet shares: a connection on the
    /// MedicalCabinetConnectionString setting (which StatisticsAndReportsForm points at the chosen
    /// user's connection), the command collection whose first command Fill runs, and the mapping
    /// of the query's columns onto the table's.
    /// </summary>
    [DesignerCategory("code")]
    public abstract class MedicalCabinetTableAdapter<TTable> : Component where TTable : DataTable {
        /// <summary>
        /// Built on the first read of Adapter, together with its table mapping, and reused by every
        /// later Fill.
        /// </summary>
        private SqlDataAdapter adapter;
        /// <summary>
        /// Null until Connection is first read or set. The getter reads the settings string only at
        /// that moment, so a later change to the setting does not reach an adapter that already
        /// holds a connection.
        /// </summary>
        private SqlConnection connection;
        private SqlCommand[] commandCollection;

        /// <summary>
        /// The default of true makes a repeated Fill replace the table's rows instead of adding to
        /// them.
        /// </summary>
        protected MedicalCabinetTableAdapter() {
            ClearBeforeFill = true;
        }

        /// <summary>
        /// Name of the table the query fills.
        /// </summary>
        protected abstract string TableName { get; }

        /// <summary>
        /// Read only once, when CommandCollection first builds its command, so a change in the
        /// returned text after that first Fill has no effect.
        /// </summary>
        protected abstract string SelectText { get; }

        /// <summary>
        /// Query column -> table column renames.
        /// </summary>
        protected virtual void MapColumns(DataTableMapping mapping) { }

        protected internal SqlDataAdapter Adapter {
            get {
                if (adapter == null) {
                    adapter = new SqlDataAdapter();
                    // "Table" is the name SqlDataAdapter gives the first result set. Mapping it to
                    // TableName makes Fill write into the typed table's columns, after MapColumns
                    // has added any renames.
                    DataTableMapping mapping = new DataTableMapping("Table", TableName);
                    MapColumns(mapping);
                    adapter.TableMappings.Add(mapping);
                }
                return adapter;
            }
        }

        internal SqlConnection Connection {
            get {
                if (connection == null)
                    connection = new SqlConnection(Properties.Settings.Default.MedicalCabinetConnectionString);
                return connection;
            }
            // The field is stored before CommandCollection is read. If the command is created
            // here, it therefore already receives the new connection, and the loop then rebinds
            // every existing command.
            set {
                connection = value;
                foreach (SqlCommand command in CommandCollection)
                    command.Connection = value;
            }
        }

        protected SqlCommand[] CommandCollection {
            get {
                if (commandCollection == null)
                    commandCollection = new SqlCommand[] { new SqlCommand(SelectText, Connection) };
                return commandCollection;
            }
        }

        public bool ClearBeforeFill { get; set; }

        public virtual int Fill(TTable dataTable) {
            // Reassigned on every call, so a connection swapped through the setter is the one
            // used.
            Adapter.SelectCommand = CommandCollection[0];
            Adapter.SelectCommand.Connection = Connection;
            // When ClearBeforeFill is false, rows from this query are added to the rows already in
            // the table.
            if (ClearBeforeFill)
                dataTable.Clear();
            // Returns the count SqlDataAdapter.Fill reports for rows added or refreshed.
            return Adapter.Fill(dataTable);
        }
    }

    public class BillsTableAdapter : MedicalCabinetTableAdapter<MedicalCabinetDataSet.BillsDataTable> {
        protected override string TableName { get { return "Bills"; } }

        protected override string SelectText {
            get {
                // ClientFullName is the surname, a space, then the name. Under SQL Server's
                // default null concatenation, a null in either part makes the whole value null.
                return "SELECT BillID, Number, Suffix, Date, Type, ClientID, ClientSurname + ' ' + ClientName AS ClientFullName, " +
                       "ClientTaxIDNumber, FinalTotal, PaymentMethod, AdvancePaymentMethod, Advance, Paid, DoctorIndex FROM Bills";
            }
        }
    }

    public class BillItemsTableAdapter : MedicalCabinetTableAdapter<MedicalCabinetDataSet.BillItemsDataTable> {
        protected override string TableName { get { return "BillItems"; } }

        protected override string SelectText {
            get {
                // BillItemID is aliased to ID with no column rename, so the typed table keeps ID.
                // The INNER JOIN drops items whose BillID matches no bill, and Bills.Date becomes
                // each item's date.
                return "SELECT BillItems.BillItemID AS ID, BillItems.BillID, BillItems.Code, BillItems.Description, BillItems.Quantity, " +
                       "BillItems.UnitPrice, BillItems.UnitName, BillItems.Amount, BillItems.VatPercent, BillItems.AmountPlusVat, " +
                       "Bills.Date, Bills.Number AS BillNumber, BillItems.DiscountedPriceID, BillItems.DoctorIndex " +
                       "FROM BillItems INNER JOIN Bills ON BillItems.BillID = Bills.BillID";
            }
        }
    }

    public class DiscountedPricesTableAdapter : MedicalCabinetTableAdapter<MedicalCabinetDataSet.DiscountedPricesDataTable> {
        protected override string TableName { get { return "DiscountedPrices"; } }

        protected override string SelectText {
            get {
                // The LEFT JOIN keeps prices whose list row is missing, and gives them a null
                // DiscountedPriceListName.
                return "SELECT DP.ID, DP.DiscountedPriceListID, DPL.Name AS DiscountedPriceListName, DP.PrestationID, DP.DoctorFee " +
                       "FROM DiscountedPrices DP LEFT JOIN DiscountedPriceLists DPL ON DPL.DiscountedPriceListID = DP.DiscountedPriceListID";
            }
        }
    }

    public class BillItemsByTaskListCodeTableAdapter : MedicalCabinetTableAdapter<MedicalCabinetDataSet.BillItemsByTaskListCodeDataTable> {
        protected override string TableName { get { return "BillItemsByTaskListCode"; } }

        protected override string SelectText {
            get {
                // One row per bill item, each carrying its bill's number, date, totals and client
                // data. An item whose BillID matches no bill is dropped.
                return "SELECT BillItems.BillItemID, BillItems.BillID, BillItems.Code, BillItems.UnitPrice, BillItems.Quantity, " +
                       "BillItems.Amount, BillItems.AmountPlusVat, BillItems.DiscountedPriceID, Bills.Number, Bills.Suffix, Bills.Date, " +
                       "Bills.ClientSurname + ' ' + Bills.ClientName AS ClientFullName, Bills.ClientTaxIDNumber, Bills.ClientBirthdate, " +
                       "Bills.FinalTotal, Bills.ClientCity, Bills.ClientID FROM BillItems INNER JOIN Bills ON BillItems.BillID = Bills.BillID";
            }
        }
    }

    public class CompleteTaskListTableAdapter : MedicalCabinetTableAdapter<MedicalCabinetDataSet.CompleteTaskListDataTable> {
        protected override string TableName { get { return "CompleteTaskList"; } }

        protected override string SelectText {
            get {
                // The INNER JOIN on Doctors drops prestations that have no matching doctor. The
                // LEFT JOIN keeps prestations without a category and gives them a null
                // CategoryName.
                return "SELECT PrestationID, P.[Name], Code, Description, Cost, DoctorFee, Time, (Doctors.Surname + ' ' + Doctors.Name) AS DoctorName, " +
                       "P.DoctorIndex, C.Name AS CategoryName FROM Prestations AS P INNER JOIN Doctors ON Doctors.DoctorIndex = P.DoctorIndex " +
                       "LEFT JOIN Categories C ON C.ID = P.Category";
            }
        }
    }

    public class ClientsTableAdapter : MedicalCabinetTableAdapter<MedicalCabinetDataSet.ClientsDataTable> {
        protected override string TableName { get { return "Clients"; } }

        protected override string SelectText {
            get {
                // Rows come back sorted by surname. The LEFT JOIN keeps clients without a referral
                // and gives them a null Referral.
                return "SELECT ClientID AS ID, Surname, Clients.Name, Sex, BirthDate, BirthPlace, Address, PostalCode, City, Province, " +
                       "PhoneNumber, MobileNumber, OfficeNumber, TaxIDNumber, TaxIDNumber2, SSNumber, Profile, PrivacyModule, DidNotCome, " +
                       "Email, Profession, CreationDate, R.Name AS Referral, OtherID, Category, ExtraXML " +
                       "FROM Clients LEFT JOIN Referrals R ON ReferralID=R.ID ORDER BY Surname";
            }
        }

        /// <summary>
        /// The queries name the client's key ID; the table keeps it as ClientID.
        /// </summary>
        protected override void MapColumns(DataTableMapping mapping) {
            mapping.ColumnMappings.Add("ID", "ClientID");
        }

        /// <summary>
        /// Fills with every client the command selects; includeAll (true, or null for the
        /// default) is the callers' way of asking for all of them.
        /// </summary>
        public virtual int Fill(MedicalCabinetDataSet.ClientsDataTable dataTable, bool? includeAll) {
            // Both overloads run the same query and return the same rows, whatever includeAll
            // holds.
            return Fill(dataTable);
        }
    }

    public class ContactLinksTableAdapter : MedicalCabinetTableAdapter<MedicalCabinetDataSet.ContactLinksDataTable> {
        protected override string TableName { get { return "ContactLinks"; } }

        protected override string SelectText {
            get { return "SELECT ID, FirstContactID, SecondContactID FROM ContactLinks"; }
        }
    }

    public class TasksTableAdapter : MedicalCabinetTableAdapter<MedicalCabinetDataSet.TasksDataTable> {
        protected override string TableName { get { return "Tasks"; } }

        protected override string SelectText {
            get {
                // Lists one row per prestation-to-appointment link, so a prestation booked in
                // three appointments appears three times. A prestation with no appointment does
                // not appear. ID is the link's key.
                return "SELECT PrestationsInAppointments.PrestationInAppointmentID AS ID, Prestations.Name, Prestations.Time, Prestations.Cost, " +
                       "Prestations.Code, Appointments.Description, Appointments.DateAndTime, Appointments.AppointmentID " +
                       "FROM PrestationsInAppointments INNER JOIN Appointments ON PrestationsInAppointments.AppointmentID = Appointments.AppointmentID " +
                       "INNER JOIN Prestations ON PrestationsInAppointments.PrestationID = Prestations.PrestationID";
            }
        }
    }
}
