/*
 * Puts the ten typed tables used by the reports into one DataSet. The constructor builds each
 * table with its columns and adds it. Only after that does it join Bills, BillItems,
 * DiscountedPrices and the payment modes with four named relations. Each XxxDataTable overrides
 * the row hooks, so NewRow, Fill and relation lookups all return its XxxRow. Each row property
 * reads through the shared Value helper and writes through the untyped indexer by column name. The
 * names in the constructors, the accessors and the adapters' SELECT lists must therefore agree, or
 * reads and fills land in the wrong cells.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;

namespace Brividor.DoctorsOffice.StatisticsAndReports {

/// <summary>
/// Typed DataSet of the reports, written by hand with just the tables, columns, relations and
/// TableAdapters the dialogs and the custom adapters use. Constraints are not created for the
/// relations, and the dialogs turn EnforceConstraints off before filling. A value read from a
/// DBNull cell gives null for strings and the type's default for other types; IsXxxNull tells them
/// apart where the code needs it.
/// </summary>
[DesignerCategory("code")]
[Serializable]
public partial class MedicalCabinetDataSet : DataSet {
    /// <summary>
    /// One field per table, assigned once in the constructor and returned unchanged by the matching
    /// property, so callers always get the same instance that Tables holds.
    /// </summary>
    private BillsDataTable tableBills;
    private BillItemsDataTable tableBillItems;
    private PaymentModeDataTableDataTable tablePaymentModeDataTable;
    private DiscountedPricesDataTable tableDiscountedPrices;
    private BillItemsByTaskListCodeDataTable tableBillItemsByTaskListCode;
    private BillsByTaskListCodeDataTable tableBillsByTaskListCode;
    private CompleteTaskListDataTable tableCompleteTaskList;
    private ClientsDataTable tableClients;
    private ContactLinksDataTable tableContactLinks;
    private TasksDataTable tableTasks;

    /// <summary>
    /// Tables are added before relations because Relations.Add accepts only columns of tables that
    /// already belong to this DataSet; adding a relation first throws an ArgumentException.
    /// </summary>
    public MedicalCabinetDataSet() {
        // DataSetName becomes the root element name when the set is written to or read from XML.
        DataSetName = "MedicalCabinetDataSet";
        tableBills = new BillsDataTable();
        Tables.Add(tableBills);
        tableBillItems = new BillItemsDataTable();
        Tables.Add(tableBillItems);
        tablePaymentModeDataTable = new PaymentModeDataTableDataTable();
        Tables.Add(tablePaymentModeDataTable);
        tableDiscountedPrices = new DiscountedPricesDataTable();
        Tables.Add(tableDiscountedPrices);
        tableBillItemsByTaskListCode = new BillItemsByTaskListCodeDataTable();
        Tables.Add(tableBillItemsByTaskListCode);
        tableBillsByTaskListCode = new BillsByTaskListCodeDataTable();
        Tables.Add(tableBillsByTaskListCode);
        tableCompleteTaskList = new CompleteTaskListDataTable();
        Tables.Add(tableCompleteTaskList);
        tableClients = new ClientsDataTable();
        Tables.Add(tableClients);
        tableContactLinks = new ContactLinksDataTable();
        Tables.Add(tableContactLinks);
        tableTasks = new TasksDataTable();
        Tables.Add(tableTasks);
        // Links bills to items by BillID. Because no constraints are created, a BillID repeated in
        // Bills, or an item whose bill was never loaded, is accepted during a fill instead of
        // raising a ConstraintException.
        Relations.Add(new DataRelation("Bills_BillItems", tableBills.Columns["BillID"], tableBillItems.Columns["BillID"], false));
        // Here the item is the parent and the price is the child, keyed from
        // BillItems.DiscountedPriceID to DiscountedPrices.ID. Many items share one
        // DiscountedPriceID, which a unique constraint on the parent column would refuse.
        Relations.Add(new DataRelation("BillItems_DiscountedPrices", tableBillItems.Columns["DiscountedPriceID"], tableDiscountedPrices.Columns["ID"], false));
        // Maps a bill's PaymentMethod to the mode row with the same number.
        // CustomBillsAdapter.Fill numbers the modes from 1, so PaymentMethod 2 reaches the second
        // non-empty line of PaymentMethodsString and 0 reaches no row.
        Relations.Add(new DataRelation("PaymentModeDataTable_Bills", tablePaymentModeDataTable.Columns["PaymentMode"], tableBills.Columns["PaymentMethod"], false));
        // The mode table is a parent a second time, here for AdvancePaymentMethod. The two
        // relations differ only by the trailing 1, and the row accessors look them up by those
        // exact names.
        Relations.Add(new DataRelation("PaymentModeDataTable_Bills1", tablePaymentModeDataTable.Columns["PaymentMode"], tableBills.Columns["AdvancePaymentMethod"], false));
    }

    /// <summary>
    /// Content visibility makes the designer serialize what is inside the table rather than the
    /// reference; the getter never returns null because the constructor always assigns the field.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public BillsDataTable Bills { get { return tableBills; } }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public BillItemsDataTable BillItems { get { return tableBillItems; } }

    /// <summary>
    /// CustomBillsAdapter.Fill clears and refills this table before it loads bills, so the table
    /// holds the modes from the latest bill fill.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public PaymentModeDataTableDataTable PaymentModeDataTable { get { return tablePaymentModeDataTable; } }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public DiscountedPricesDataTable DiscountedPrices { get { return tableDiscountedPrices; } }

    /// <summary>
    /// No relation reaches this table, BillsByTaskListCode, CompleteTaskList, Clients, ContactLinks
    /// or Tasks. Their rows are matched to other tables in code, by scanning or, for the keyed
    /// Clients table, with FindByClientID.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public BillItemsByTaskListCodeDataTable BillItemsByTaskListCode { get { return tableBillItemsByTaskListCode; } }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public BillsByTaskListCodeDataTable BillsByTaskListCode { get { return tableBillsByTaskListCode; } }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public CompleteTaskListDataTable CompleteTaskList { get { return tableCompleteTaskList; } }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ClientsDataTable Clients { get { return tableClients; } }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ContactLinksDataTable ContactLinks { get { return tableContactLinks; } }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public TasksDataTable Tasks { get { return tableTasks; } }

    /// <summary>
    /// Reads one cell by name and returns default(T) for DBNull; for the types used here that is 0,
    /// 0.0, false, '\0' or DateTime.MinValue. Any other value is unboxed with a plain cast, so T
    /// must be exactly the column's DataType. For example, Value&lt;double&gt; on an int column
    /// throws InvalidCastException even though the number would fit.
    /// </summary>
    internal static T Value<T>(DataRow row, string column) {
        // A name the table lacks makes the indexer throw ArgumentException, so a misspelt column
        // fails at once instead of reading as DBNull.
        object value = row[column];
        if (value == DBNull.Value)
            return default(T);
        return (T)value;
    }

    public partial class BillsDataTable : TypedTableBase<BillsRow> {
        /// <summary>
        /// The first fourteen columns use the names of CustomBillsAdapter's SELECT list, which the
        /// fill matches by name. PaymentMethodString, AdvancePaymentMethodString and DiscountNames
        /// are not in that query, so after a fill they stay DBNull and read as null until other
        /// code sets them.
        /// </summary>
        public BillsDataTable() {
            TableName = "Bills";
            Columns.Add("BillID", typeof(int));
            Columns.Add("Number", typeof(int));
            Columns.Add("Suffix", typeof(string));
            Columns.Add("Date", typeof(global::System.DateTime));
            Columns.Add("Type", typeof(int));
            Columns.Add("ClientID", typeof(int));
            Columns.Add("ClientFullName", typeof(string));
            Columns.Add("ClientTaxIDNumber", typeof(string));
            Columns.Add("FinalTotal", typeof(double));
            Columns.Add("PaymentMethod", typeof(int));
            Columns.Add("AdvancePaymentMethod", typeof(int));
            Columns.Add("Advance", typeof(double));
            Columns.Add("Paid", typeof(bool));
            Columns.Add("DoctorIndex", typeof(int));
            Columns.Add("PaymentMethodString", typeof(string));
            Columns.Add("AdvancePaymentMethodString", typeof(string));
            Columns.Add("DiscountNames", typeof(string));
        }

        /// <summary>
        /// The cast holds because NewRowFromBuilder below makes every row of this table a BillsRow;
        /// an index outside 0 to Count - 1 throws.
        /// </summary>
        public BillsRow this[int index] { get { return (BillsRow)Rows[index]; } }

        /// <summary>
        /// Returns a detached row whose columns are all DBNull, since no column sets a
        /// DefaultValue; the row joins the table only through AddBillsRow.
        /// </summary>
        public BillsRow NewBillsRow() { return (BillsRow)NewRow(); }

        /// <summary>
        /// Rows.Add refuses a row that already belongs to a table, so each row from NewBillsRow can
        /// be added only once.
        /// </summary>
        public void AddBillsRow(BillsRow row) { Rows.Add(row); }

        /// <summary>
        /// Clone and Copy call this, so copies are also BillsDataTable instances and the typed
        /// casts keep working on them.
        /// </summary>
        protected override DataTable CreateInstance() { return new BillsDataTable(); }

        /// <summary>
        /// NewRow, LoadDataRow and Fill all create their rows through this hook, which is what
        /// makes every cast to BillsRow in these classes valid.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BillsRow(builder); }

        /// <summary>
        /// GetChildRows and GetParentRows build their result arrays with this element type, which
        /// is why the BillsRow[] casts in PaymentModeDataTableRow succeed.
        /// </summary>
        protected override Type GetRowType() { return typeof(BillsRow); }
    }

    public partial class BillsRow : DataRow {
        /// <summary>
        /// Only the table's NewRowFromBuilder calls this; the builder binds the row to that table.
        /// </summary>
        internal BillsRow(DataRowBuilder builder) : base(builder) { }

        /// <summary>
        /// Reads go through Value, so a DBNull BillID reads as 0; writes store the value through
        /// the untyped indexer under the same column name.
        /// </summary>
        public int BillID {
            get { return Value<int>(this, "BillID"); }
            set { this["BillID"] = value; }
        }

        public int Number {
            get { return Value<int>(this, "Number"); }
            set { this["Number"] = value; }
        }

        /// <summary>
        /// A DBNull Suffix reads as null, so string operations on it need a null check first.
        /// </summary>
        public string Suffix {
            get { return Value<string>(this, "Suffix"); }
            set { this["Suffix"] = value; }
        }

        /// <summary>
        /// A DBNull Date reads as DateTime.MinValue, which sorts before every real date.
        /// </summary>
        public global::System.DateTime Date {
            get { return Value<global::System.DateTime>(this, "Date"); }
            set { this["Date"] = value; }
        }

        /// <summary>
        /// Only 0 and 1 arrive through CustomBillsAdapter: its WHERE clause keeps those two types,
        /// and the sign of FinalTotal depends on which one a bill has.
        /// </summary>
        public int Type {
            get { return Value<int>(this, "Type"); }
            set { this["Type"] = value; }
        }

        public int ClientID {
            get { return Value<int>(this, "ClientID"); }
            set { this["ClientID"] = value; }
        }

        public string ClientFullName {
            get { return Value<string>(this, "ClientFullName"); }
            set { this["ClientFullName"] = value; }
        }

        public string ClientTaxIDNumber {
            get { return Value<string>(this, "ClientTaxIDNumber"); }
            set { this["ClientTaxIDNumber"] = value; }
        }

        /// <summary>
        /// CustomBillsAdapter fills this already signed, as FinalTotal * (1 - Type * 2). A type 0
        /// bill of 100 reads 100 and a type 1 bill of 100 reads -100, so a plain sum nets the two
        /// types.
        /// </summary>
        public double FinalTotal {
            get { return Value<double>(this, "FinalTotal"); }
            set { this["FinalTotal"] = value; }
        }

        /// <summary>
        /// 0 means no payment method and matches no mode row; a DBNull cell also reads as 0, so
        /// this getter can't tell the two apart.
        /// </summary>
        public int PaymentMethod {
            get { return Value<int>(this, "PaymentMethod"); }
            set { this["PaymentMethod"] = value; }
        }

        public int AdvancePaymentMethod {
            get { return Value<int>(this, "AdvancePaymentMethod"); }
            set { this["AdvancePaymentMethod"] = value; }
        }

        public double Advance {
            get { return Value<double>(this, "Advance"); }
            set { this["Advance"] = value; }
        }

        /// <summary>
        /// A DBNull Paid reads as false, the same as a stored false.
        /// </summary>
        public bool Paid {
            get { return Value<bool>(this, "Paid"); }
            set { this["Paid"] = value; }
        }

        public int DoctorIndex {
            get { return Value<int>(this, "DoctorIndex"); }
            set { this["DoctorIndex"] = value; }
        }

        public string PaymentMethodString {
            get { return Value<string>(this, "PaymentMethodString"); }
            set { this["PaymentMethodString"] = value; }
        }

        public string AdvancePaymentMethodString {
            get { return Value<string>(this, "AdvancePaymentMethodString"); }
            set { this["AdvancePaymentMethodString"] = value; }
        }

        public string DiscountNames {
            get { return Value<string>(this, "DiscountNames"); }
            set { this["DiscountNames"] = value; }
        }

        /// <summary>
        /// Returns the items whose BillID equals this bill's; the array is empty, never null, when
        /// no items are loaded.
        /// </summary>
        public BillItemsRow[] GetBillItemsRows() { return (BillItemsRow[])GetChildRows(Table.ChildRelations["Bills_BillItems"]); }

        /// <summary>
        /// Returns null when PaymentMethod is DBNull or matches no mode row, for example 0 or a
        /// number past the last mode. GetParentRow throws a DataException if two mode rows share
        /// the number.
        /// </summary>
        public PaymentModeDataTableRow PaymentModeDataTableRow { get { return (PaymentModeDataTableRow)GetParentRow(Table.ParentRelations["PaymentModeDataTable_Bills"]); } }

        /// <summary>
        /// Does the same lookup through AdvancePaymentMethod and returns null in the same cases, so
        /// check the result before reading PaymentName.
        /// </summary>
        public PaymentModeDataTableRow PaymentModeDataTableRowByPaymentModeDataTable_Bills1 { get { return (PaymentModeDataTableRow)GetParentRow(Table.ParentRelations["PaymentModeDataTable_Bills1"]); } }
    }

    public partial class BillItemsDataTable : TypedTableBase<BillItemsRow> {
        /// <summary>
        /// BillItems has no primary key, so filling it twice without Clear appends a second copy of
        /// every item instead of updating the first.
        /// </summary>
        public BillItemsDataTable() {
            TableName = "BillItems";
            Columns.Add("ID", typeof(int));
            Columns.Add("BillID", typeof(int));
            Columns.Add("Code", typeof(string));
            Columns.Add("Description", typeof(string));
            Columns.Add("Quantity", typeof(double));
            Columns.Add("UnitPrice", typeof(double));
            Columns.Add("UnitName", typeof(string));
            Columns.Add("Amount", typeof(double));
            Columns.Add("VatPercent", typeof(int));
            Columns.Add("AmountPlusVat", typeof(double));
            Columns.Add("Date", typeof(global::System.DateTime));
            Columns.Add("BillNumber", typeof(int));
            // This is the parent side of BillItems_DiscountedPrices: GetDiscountedPricesRows
            // returns the price rows whose ID equals this value.
            Columns.Add("DiscountedPriceID", typeof(int));
            Columns.Add("DoctorIndex", typeof(int));
        }

        public BillItemsRow this[int index] { get { return (BillItemsRow)Rows[index]; } }

        public BillItemsRow NewBillItemsRow() { return (BillItemsRow)NewRow(); }

        public void AddBillItemsRow(BillItemsRow row) { Rows.Add(row); }

        protected override DataTable CreateInstance() { return new BillItemsDataTable(); }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BillItemsRow(builder); }

        /// <summary>
        /// As in BillsDataTable, this element type is what lets GetChildRows return a
        /// BillItemsRow[] for GetBillItemsRows.
        /// </summary>
        protected override Type GetRowType() { return typeof(BillItemsRow); }
    }

    public partial class BillItemsRow : DataRow {
        internal BillItemsRow(DataRowBuilder builder) : base(builder) { }

        public int ID {
            get { return Value<int>(this, "ID"); }
            set { this["ID"] = value; }
        }

        public int BillID {
            get { return Value<int>(this, "BillID"); }
            set { this["BillID"] = value; }
        }

        public string Code {
            get { return Value<string>(this, "Code"); }
            set { this["Code"] = value; }
        }

        public string Description {
            get { return Value<string>(this, "Description"); }
            set { this["Description"] = value; }
        }

        public double Quantity {
            get { return Value<double>(this, "Quantity"); }
            set { this["Quantity"] = value; }
        }

        public double UnitPrice {
            get { return Value<double>(this, "UnitPrice"); }
            set { this["UnitPrice"] = value; }
        }

        public string UnitName {
            get { return Value<string>(this, "UnitName"); }
            set { this["UnitName"] = value; }
        }

        public double Amount {
            get { return Value<double>(this, "Amount"); }
            set { this["Amount"] = value; }
        }

        public int VatPercent {
            get { return Value<int>(this, "VatPercent"); }
            set { this["VatPercent"] = value; }
        }

        public double AmountPlusVat {
            get { return Value<double>(this, "AmountPlusVat"); }
            set { this["AmountPlusVat"] = value; }
        }

        public global::System.DateTime Date {
            get { return Value<global::System.DateTime>(this, "Date"); }
            set { this["Date"] = value; }
        }

        public int BillNumber {
            get { return Value<int>(this, "BillNumber"); }
            set { this["BillNumber"] = value; }
        }

        public int DiscountedPriceID {
            get { return Value<int>(this, "DiscountedPriceID"); }
            set { this["DiscountedPriceID"] = value; }
        }

        public int DoctorIndex {
            get { return Value<int>(this, "DoctorIndex"); }
            set { this["DoctorIndex"] = value; }
        }

        /// <summary>
        /// Returns the bill whose BillID matches, or null when that bill isn't in Bills. If two
        /// loaded bills share the BillID, GetParentRow throws a DataException for multiple parents.
        /// </summary>
        public BillsRow BillsRow { get { return (BillsRow)GetParentRow(Table.ParentRelations["Bills_BillItems"]); } }

        /// <summary>
        /// ID is the primary key of DiscountedPrices, so at most one row comes back; the array is
        /// empty when the item's price isn't loaded.
        /// </summary>
        public DiscountedPricesRow[] GetDiscountedPricesRows() { return (DiscountedPricesRow[])GetChildRows(Table.ChildRelations["BillItems_DiscountedPrices"]); }
    }

    public partial class PaymentModeDataTableDataTable : TypedTableBase<PaymentModeDataTableRow> {
        /// <summary>
        /// PaymentMode has no key. CustomBillsAdapter.Fill keeps one row per number by clearing the
        /// table before it numbers the lines, so repeated fills don't pile up duplicates.
        /// </summary>
        public PaymentModeDataTableDataTable() {
            TableName = "PaymentModeDataTable";
            Columns.Add("PaymentMode", typeof(int));
            Columns.Add("PaymentName", typeof(string));
        }

        public PaymentModeDataTableRow this[int index] { get { return (PaymentModeDataTableRow)Rows[index]; } }

        public PaymentModeDataTableRow NewPaymentModeDataTableRow() { return (PaymentModeDataTableRow)NewRow(); }

        public void AddPaymentModeDataTableRow(PaymentModeDataTableRow row) { Rows.Add(row); }

        protected override DataTable CreateInstance() { return new PaymentModeDataTableDataTable(); }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PaymentModeDataTableRow(builder); }

        protected override Type GetRowType() { return typeof(PaymentModeDataTableRow); }
    }

    public partial class PaymentModeDataTableRow : DataRow {
        internal PaymentModeDataTableRow(DataRowBuilder builder) : base(builder) { }

        /// <summary>
        /// This is a 1-based count of the non-empty lines when the table is filled by
        /// CustomBillsAdapter.Fill. For the lines Cash, blank, Card, Cash gets 1 and Card gets 2,
        /// because RemoveEmptyEntries drops the blank line before numbering.
        /// </summary>
        public int PaymentMode {
            get { return Value<int>(this, "PaymentMode"); }
            set { this["PaymentMode"] = value; }
        }

        public string PaymentName {
            get { return Value<string>(this, "PaymentName"); }
            set { this["PaymentName"] = value; }
        }

        /// <summary>
        /// Returns the bills whose PaymentMethod uses this mode; the next method lists the bills
        /// whose advance used it, and one bill can appear in both.
        /// </summary>
        public BillsRow[] GetBillsRows() { return (BillsRow[])GetChildRows(Table.ChildRelations["PaymentModeDataTable_Bills"]); }

        public BillsRow[] GetBillsRowsByPaymentModeDataTable_Bills1() { return (BillsRow[])GetChildRows(Table.ChildRelations["PaymentModeDataTable_Bills1"]); }
    }

    public partial class DiscountedPricesDataTable : TypedTableBase<DiscountedPricesRow> {
        /// <summary>
        /// The columns match the SELECT of CustomDiscountedPricesAdapter one to one, including
        /// DiscountedPriceListName from the joined price list.
        /// </summary>
        public DiscountedPricesDataTable() {
            TableName = "DiscountedPrices";
            Columns.Add("ID", typeof(int));
            Columns.Add("DiscountedPriceListID", typeof(int));
            Columns.Add("DiscountedPriceListName", typeof(string));
            Columns.Add("PrestationID", typeof(int));
            Columns.Add("DoctorFee", typeof(double));
            // The key adds a unique constraint and forbids DBNull IDs. It also enables FindByID
            // and makes a second Fill update rows with a known ID instead of adding copies.
            PrimaryKey = new DataColumn[] { Columns["ID"] };
        }

        public DiscountedPricesRow this[int index] { get { return (DiscountedPricesRow)Rows[index]; } }

        /// <summary>
        /// The new row's ID is DBNull, which the key column refuses, so ID must be set before
        /// AddDiscountedPricesRow.
        /// </summary>
        public DiscountedPricesRow NewDiscountedPricesRow() { return (DiscountedPricesRow)NewRow(); }

        public void AddDiscountedPricesRow(DiscountedPricesRow row) { Rows.Add(row); }

        /// <summary>
        /// Searches the key index and returns null, not an exception, when no price has that ID.
        /// </summary>
        public DiscountedPricesRow FindByID(int iD) { return (DiscountedPricesRow)Rows.Find(iD); }

        protected override DataTable CreateInstance() { return new DiscountedPricesDataTable(); }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DiscountedPricesRow(builder); }

        protected override Type GetRowType() { return typeof(DiscountedPricesRow); }
    }

    public partial class DiscountedPricesRow : DataRow {
        internal DiscountedPricesRow(DataRowBuilder builder) : base(builder) { }

        public int ID {
            get { return Value<int>(this, "ID"); }
            set { this["ID"] = value; }
        }

        public int DiscountedPriceListID {
            get { return Value<int>(this, "DiscountedPriceListID"); }
            set { this["DiscountedPriceListID"] = value; }
        }

        /// <summary>
        /// This value comes from a LEFT JOIN, so a price whose list row is missing still loads and
        /// reads null here.
        /// </summary>
        public string DiscountedPriceListName {
            get { return Value<string>(this, "DiscountedPriceListName"); }
            set { this["DiscountedPriceListName"] = value; }
        }

        public int PrestationID {
            get { return Value<int>(this, "PrestationID"); }
            set { this["PrestationID"] = value; }
        }

        public double DoctorFee {
            get { return Value<double>(this, "DoctorFee"); }
            set { this["DoctorFee"] = value; }
        }

        /// <summary>
        /// The item is the parent in this relation, so this finds the one loaded item that carries
        /// this price ID. It returns null when there is none, and GetParentRow throws a
        /// DataException when several loaded items share the ID.
        /// </summary>
        public BillItemsRow BillItemsRow { get { return (BillItemsRow)GetParentRow(Table.ParentRelations["BillItems_DiscountedPrices"]); } }
    }

    public partial class BillItemsByTaskListCodeDataTable : TypedTableBase<BillItemsByTaskListCodeRow> {
        /// <summary>
        /// Holds a flat report row that combines bill, item, client, doctor and discount fields.
        /// With no key and no relation, rows stay exactly as added, duplicates included.
        /// </summary>
        public BillItemsByTaskListCodeDataTable() {
            TableName = "BillItemsByTaskListCode";
            Columns.Add("BillID", typeof(int));
            Columns.Add("Code", typeof(string));
            Columns.Add("Number", typeof(int));
            Columns.Add("Date", typeof(global::System.DateTime));
            Columns.Add("ClientFullName", typeof(string));
            Columns.Add("ClientTaxIDNumber", typeof(string));
            Columns.Add("FinalTotal", typeof(double));
            Columns.Add("UnitPrice", typeof(double));
            Columns.Add("Quantity", typeof(double));
            Columns.Add("DoctorIndex", typeof(int));
            Columns.Add("DoctorName", typeof(string));
            Columns.Add("TaskName", typeof(string));
            Columns.Add("DoctorFee", typeof(double));
            Columns.Add("Amount", typeof(double));
            Columns.Add("AmountPlusVat", typeof(double));
            Columns.Add("DiscountedPriceID", typeof(int));
            Columns.Add("OnlyDoctorFee", typeof(bool));
            // BillAdvance and DoctorFeeVAT are float while the other amounts are double, and their
            // accessors read with Value<float>. Changing the type on only one side makes the
            // unboxing cast throw.
            Columns.Add("BillAdvance", typeof(float));
            Columns.Add("Paid", typeof(bool));
            Columns.Add("DiscountName", typeof(string));
            Columns.Add("ClientCity", typeof(string));
            Columns.Add("ClientID", typeof(int));
            Columns.Add("CategoryName", typeof(string));
            Columns.Add("DiscountedFee", typeof(double));
            Columns.Add("DiscountCompany", typeof(string));
            Columns.Add("Duration", typeof(int));
            Columns.Add("Suffix", typeof(string));
            Columns.Add("DoctorFeeVAT", typeof(float));
            // Gender is a single char and age is a byte, so an age must fit within 0 to 255. A
            // DBNull gender reads as '\0' and a DBNull age reads as 0.
            Columns.Add("ClientGender", typeof(char));
            Columns.Add("ClientAge", typeof(byte));
            Columns.Add("ClientBirthdate", typeof(global::System.DateTime));
            // This is the last column and the only one the long Add overload leaves out.
            Columns.Add("BillItemID", typeof(int));
        }

        public BillItemsByTaskListCodeRow this[int index] { get { return (BillItemsByTaskListCodeRow)Rows[index]; } }

        public BillItemsByTaskListCodeRow NewBillItemsByTaskListCodeRow() { return (BillItemsByTaskListCodeRow)NewRow(); }

        public void AddBillItemsByTaskListCodeRow(BillItemsByTaskListCodeRow row) { Rows.Add(row); }

        /// <summary>
        /// Builds a detached row, assigns each argument through the typed setters, adds the row and
        /// returns it. Every value-type argument becomes a stored value, so IsDoctorIndexNull and
        /// IsDiscountedFeeNull report false for rows made here. BillItemID is not among the
        /// arguments, so it stays DBNull and reads as 0.
        /// </summary>
        public BillItemsByTaskListCodeRow AddBillItemsByTaskListCodeRow(int billID, string code, int number, global::System.DateTime date, string clientFullName, string clientTaxIDNumber, double finalTotal, double unitPrice, double quantity, int doctorIndex, string doctorName, string taskName, double doctorFee, double amount, double amountPlusVat, int discountedPriceID, bool onlyDoctorFee, float billAdvance, bool paid, string discountName, string clientCity, int clientID, string categoryName, double discountedFee, string discountCompany, int duration, string suffix, float doctorFeeVAT, char clientGender, byte clientAge, global::System.DateTime clientBirthdate) {
            BillItemsByTaskListCodeRow row = NewBillItemsByTaskListCodeRow();
            row.BillID = billID;
            row.Code = code;
            row.Number = number;
            row.Date = date;
            row.ClientFullName = clientFullName;
            row.ClientTaxIDNumber = clientTaxIDNumber;
            row.FinalTotal = finalTotal;
            row.UnitPrice = unitPrice;
            row.Quantity = quantity;
            row.DoctorIndex = doctorIndex;
            row.DoctorName = doctorName;
            row.TaskName = taskName;
            row.DoctorFee = doctorFee;
            row.Amount = amount;
            row.AmountPlusVat = amountPlusVat;
            row.DiscountedPriceID = discountedPriceID;
            row.OnlyDoctorFee = onlyDoctorFee;
            row.BillAdvance = billAdvance;
            row.Paid = paid;
            row.DiscountName = discountName;
            row.ClientCity = clientCity;
            row.ClientID = clientID;
            row.CategoryName = categoryName;
            row.DiscountedFee = discountedFee;
            row.DiscountCompany = discountCompany;
            row.Duration = duration;
            row.Suffix = suffix;
            row.DoctorFeeVAT = doctorFeeVAT;
            row.ClientGender = clientGender;
            row.ClientAge = clientAge;
            row.ClientBirthdate = clientBirthdate;
            // Adding the row only after every assignment means it enters the table complete, so
            // RowChanged handlers and bound views see it once, with its final values.
            Rows.Add(row);
            return row;
        }

        protected override DataTable CreateInstance() { return new BillItemsByTaskListCodeDataTable(); }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BillItemsByTaskListCodeRow(builder); }

        protected override Type GetRowType() { return typeof(BillItemsByTaskListCodeRow); }
    }

    public partial class BillItemsByTaskListCodeRow : DataRow {
        internal BillItemsByTaskListCodeRow(DataRowBuilder builder) : base(builder) { }

        public int BillID {
            get { return Value<int>(this, "BillID"); }
            set { this["BillID"] = value; }
        }

        public string Code {
            get { return Value<string>(this, "Code"); }
            set { this["Code"] = value; }
        }

        public int Number {
            get { return Value<int>(this, "Number"); }
            set { this["Number"] = value; }
        }

        public global::System.DateTime Date {
            get { return Value<global::System.DateTime>(this, "Date"); }
            set { this["Date"] = value; }
        }

        public string ClientFullName {
            get { return Value<string>(this, "ClientFullName"); }
            set { this["ClientFullName"] = value; }
        }

        public string ClientTaxIDNumber {
            get { return Value<string>(this, "ClientTaxIDNumber"); }
            set { this["ClientTaxIDNumber"] = value; }
        }

        public double FinalTotal {
            get { return Value<double>(this, "FinalTotal"); }
            set { this["FinalTotal"] = value; }
        }

        public double UnitPrice {
            get { return Value<double>(this, "UnitPrice"); }
            set { this["UnitPrice"] = value; }
        }

        public double Quantity {
            get { return Value<double>(this, "Quantity"); }
            set { this["Quantity"] = value; }
        }

        public int DoctorIndex {
            get { return Value<int>(this, "DoctorIndex"); }
            set { this["DoctorIndex"] = value; }
        }

        /// <summary>
        /// DoctorIndex reads 0 both for DBNull and for a stored 0; this test separates a row with
        /// no doctor index from a row whose index is 0.
        /// </summary>
        public bool IsDoctorIndexNull() { return IsNull("DoctorIndex"); }

        public string DoctorName {
            get { return Value<string>(this, "DoctorName"); }
            set { this["DoctorName"] = value; }
        }

        public string TaskName {
            get { return Value<string>(this, "TaskName"); }
            set { this["TaskName"] = value; }
        }

        public double DoctorFee {
            get { return Value<double>(this, "DoctorFee"); }
            set { this["DoctorFee"] = value; }
        }

        public double Amount {
            get { return Value<double>(this, "Amount"); }
            set { this["Amount"] = value; }
        }

        public double AmountPlusVat {
            get { return Value<double>(this, "AmountPlusVat"); }
            set { this["AmountPlusVat"] = value; }
        }

        public int DiscountedPriceID {
            get { return Value<int>(this, "DiscountedPriceID"); }
            set { this["DiscountedPriceID"] = value; }
        }

        /// <summary>
        /// A DBNull OnlyDoctorFee reads as false, the same as a stored false.
        /// </summary>
        public bool OnlyDoctorFee {
            get { return Value<bool>(this, "OnlyDoctorFee"); }
            set { this["OnlyDoctorFee"] = value; }
        }

        public float BillAdvance {
            get { return Value<float>(this, "BillAdvance"); }
            set { this["BillAdvance"] = value; }
        }

        public bool Paid {
            get { return Value<bool>(this, "Paid"); }
            set { this["Paid"] = value; }
        }

        public string DiscountName {
            get { return Value<string>(this, "DiscountName"); }
            set { this["DiscountName"] = value; }
        }

        public string ClientCity {
            get { return Value<string>(this, "ClientCity"); }
            set { this["ClientCity"] = value; }
        }

        public int ClientID {
            get { return Value<int>(this, "ClientID"); }
            set { this["ClientID"] = value; }
        }

        public string CategoryName {
            get { return Value<string>(this, "CategoryName"); }
            set { this["CategoryName"] = value; }
        }

        public double DiscountedFee {
            get { return Value<double>(this, "DiscountedFee"); }
            set { this["DiscountedFee"] = value; }
        }

        /// <summary>
        /// DiscountedFee reads 0.0 when DBNull, which is also a possible fee, so test this first to
        /// know whether a discounted fee exists at all.
        /// </summary>
        public bool IsDiscountedFeeNull() { return IsNull("DiscountedFee"); }

        public string DiscountCompany {
            get { return Value<string>(this, "DiscountCompany"); }
            set { this["DiscountCompany"] = value; }
        }

        public int Duration {
            get { return Value<int>(this, "Duration"); }
            set { this["Duration"] = value; }
        }

        public string Suffix {
            get { return Value<string>(this, "Suffix"); }
            set { this["Suffix"] = value; }
        }

        public float DoctorFeeVAT {
            get { return Value<float>(this, "DoctorFeeVAT"); }
            set { this["DoctorFeeVAT"] = value; }
        }

        public char ClientGender {
            get { return Value<char>(this, "ClientGender"); }
            set { this["ClientGender"] = value; }
        }

        public byte ClientAge {
            get { return Value<byte>(this, "ClientAge"); }
            set { this["ClientAge"] = value; }
        }

        /// <summary>
        /// A DBNull ClientBirthdate reads as DateTime.MinValue; ClientAge is a separate column and
        /// is not computed from this one.
        /// </summary>
        public global::System.DateTime ClientBirthdate {
            get { return Value<global::System.DateTime>(this, "ClientBirthdate"); }
            set { this["ClientBirthdate"] = value; }
        }

        public int BillItemID {
            get { return Value<int>(this, "BillItemID"); }
            set { this["BillItemID"] = value; }
        }
    }

    public partial class BillsByTaskListCodeDataTable : TypedTableBase<BillsByTaskListCodeRow> {
        /// <summary>
        /// This bill-level companion of BillItemsByTaskListCode reuses its names for shared fields
        /// such as BillID, Number, FinalTotal and DoctorName. No relation links the two tables, so
        /// any match between their rows has to be made by BillID in code.
        /// </summary>
        public BillsByTaskListCodeDataTable() {
            TableName = "BillsByTaskListCode";
            Columns.Add("BillID", typeof(int));
            Columns.Add("Number", typeof(int));
            Columns.Add("Date", typeof(global::System.DateTime));
            Columns.Add("ClientFullName", typeof(string));
            Columns.Add("ClientTaxIDNumber", typeof(string));
            Columns.Add("FinalTotal", typeof(double));
            Columns.Add("DoctorIndex", typeof(int));
            Columns.Add("DoctorName", typeof(string));
            Columns.Add("ClientCity", typeof(string));
            Columns.Add("Suffix", typeof(string));
        }

        public BillsByTaskListCodeRow this[int index] { get { return (BillsByTaskListCodeRow)Rows[index]; } }

        public BillsByTaskListCodeRow NewBillsByTaskListCodeRow() { return (BillsByTaskListCodeRow)NewRow(); }

        public void AddBillsByTaskListCodeRow(BillsByTaskListCodeRow row) { Rows.Add(row); }

        /// <summary>
        /// Sets all ten columns from the arguments, so none of the value-type columns of a row
        /// added here is left DBNull.
        /// </summary>
        public BillsByTaskListCodeRow AddBillsByTaskListCodeRow(int billID, int number, global::System.DateTime date, string clientFullName, string clientTaxIDNumber, double finalTotal, int doctorIndex, string doctorName, string clientCity, string suffix) {
            BillsByTaskListCodeRow row = NewBillsByTaskListCodeRow();
            row.BillID = billID;
            row.Number = number;
            row.Date = date;
            row.ClientFullName = clientFullName;
            row.ClientTaxIDNumber = clientTaxIDNumber;
            row.FinalTotal = finalTotal;
            row.DoctorIndex = doctorIndex;
            row.DoctorName = doctorName;
            row.ClientCity = clientCity;
            row.Suffix = suffix;
            Rows.Add(row);
            return row;
        }

        protected override DataTable CreateInstance() { return new BillsByTaskListCodeDataTable(); }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BillsByTaskListCodeRow(builder); }

        protected override Type GetRowType() { return typeof(BillsByTaskListCodeRow); }
    }

    public partial class BillsByTaskListCodeRow : DataRow {
        internal BillsByTaskListCodeRow(DataRowBuilder builder) : base(builder) { }

        public int BillID {
            get { return Value<int>(this, "BillID"); }
            set { this["BillID"] = value; }
        }

        public int Number {
            get { return Value<int>(this, "Number"); }
            set { this["Number"] = value; }
        }

        public global::System.DateTime Date {
            get { return Value<global::System.DateTime>(this, "Date"); }
            set { this["Date"] = value; }
        }

        public string ClientFullName {
            get { return Value<string>(this, "ClientFullName"); }
            set { this["ClientFullName"] = value; }
        }

        public string ClientTaxIDNumber {
            get { return Value<string>(this, "ClientTaxIDNumber"); }
            set { this["ClientTaxIDNumber"] = value; }
        }

        public double FinalTotal {
            get { return Value<double>(this, "FinalTotal"); }
            set { this["FinalTotal"] = value; }
        }

        public int DoctorIndex {
            get { return Value<int>(this, "DoctorIndex"); }
            set { this["DoctorIndex"] = value; }
        }

        public string DoctorName {
            get { return Value<string>(this, "DoctorName"); }
            set { this["DoctorName"] = value; }
        }

        public string ClientCity {
            get { return Value<string>(this, "ClientCity"); }
            set { this["ClientCity"] = value; }
        }

        public string Suffix {
            get { return Value<string>(this, "Suffix"); }
            set { this["Suffix"] = value; }
        }
    }

    public partial class CompleteTaskListDataTable : TypedTableBase<CompleteTaskListRow> {
        /// <summary>
        /// DiscountedPrices and CustomDiscountedPricesAdapter also refer to a PrestationID column,
        /// yet no key or relation ties this table to them.
        /// </summary>
        public CompleteTaskListDataTable() {
            TableName = "CompleteTaskList";
            Columns.Add("PrestationID", typeof(int));
            Columns.Add("Name", typeof(string));
            Columns.Add("Code", typeof(string));
            Columns.Add("Description", typeof(string));
            Columns.Add("Cost", typeof(double));
            Columns.Add("DoctorFee", typeof(double));
            Columns.Add("Time", typeof(int));
            Columns.Add("DoctorName", typeof(string));
            Columns.Add("DoctorIndex", typeof(int));
            Columns.Add("CategoryName", typeof(string));
        }

        public CompleteTaskListRow this[int index] { get { return (CompleteTaskListRow)Rows[index]; } }

        public CompleteTaskListRow NewCompleteTaskListRow() { return (CompleteTaskListRow)NewRow(); }

        public void AddCompleteTaskListRow(CompleteTaskListRow row) { Rows.Add(row); }

        protected override DataTable CreateInstance() { return new CompleteTaskListDataTable(); }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CompleteTaskListRow(builder); }

        protected override Type GetRowType() { return typeof(CompleteTaskListRow); }
    }

    public partial class CompleteTaskListRow : DataRow {
        internal CompleteTaskListRow(DataRowBuilder builder) : base(builder) { }

        public int PrestationID {
            get { return Value<int>(this, "PrestationID"); }
            set { this["PrestationID"] = value; }
        }

        public string Name {
            get { return Value<string>(this, "Name"); }
            set { this["Name"] = value; }
        }

        public string Code {
            get { return Value<string>(this, "Code"); }
            set { this["Code"] = value; }
        }

        public string Description {
            get { return Value<string>(this, "Description"); }
            set { this["Description"] = value; }
        }

        public double Cost {
            get { return Value<double>(this, "Cost"); }
            set { this["Cost"] = value; }
        }

        public double DoctorFee {
            get { return Value<double>(this, "DoctorFee"); }
            set { this["DoctorFee"] = value; }
        }

        public int Time {
            get { return Value<int>(this, "Time"); }
            set { this["Time"] = value; }
        }

        public string DoctorName {
            get { return Value<string>(this, "DoctorName"); }
            set { this["DoctorName"] = value; }
        }

        public int DoctorIndex {
            get { return Value<int>(this, "DoctorIndex"); }
            set { this["DoctorIndex"] = value; }
        }

        public string CategoryName {
            get { return Value<string>(this, "CategoryName"); }
            set { this["CategoryName"] = value; }
        }
    }

    public partial class ClientsDataTable : TypedTableBase<ClientsRow> {
        /// <summary>
        /// ClientID is the primary key. It refuses DBNull, rejects a second row with the same ID
        /// while constraints are enforced, and supports FindByClientID.
        /// </summary>
        public ClientsDataTable() {
            TableName = "Clients";
            Columns.Add("ClientID", typeof(int));
            Columns.Add("Surname", typeof(string));
            Columns.Add("Name", typeof(string));
            Columns.Add("Sex", typeof(bool));
            Columns.Add("BirthDate", typeof(global::System.DateTime));
            Columns.Add("BirthPlace", typeof(string));
            Columns.Add("Address", typeof(string));
            Columns.Add("PostalCode", typeof(string));
            Columns.Add("City", typeof(string));
            Columns.Add("Province", typeof(string));
            Columns.Add("PhoneNumber", typeof(string));
            Columns.Add("MobileNumber", typeof(string));
            Columns.Add("OfficeNumber", typeof(string));
            Columns.Add("TaxIDNumber", typeof(string));
            Columns.Add("TaxIDNumber2", typeof(string));
            Columns.Add("SSNumber", typeof(string));
            Columns.Add("Profile", typeof(string));
            Columns.Add("PrivacyModule", typeof(bool));
            Columns.Add("DidNotCome", typeof(int));
            Columns.Add("Email", typeof(string));
            Columns.Add("Profession", typeof(string));
            Columns.Add("CreationDate", typeof(global::System.DateTime));
            Columns.Add("Referral", typeof(string));
            Columns.Add("OtherID", typeof(string));
            Columns.Add("Category", typeof(string));
            Columns.Add("ExtraXML", typeof(string));
            PrimaryKey = new DataColumn[] { Columns["ClientID"] };
        }

        public ClientsRow this[int index] { get { return (ClientsRow)Rows[index]; } }

        /// <summary>
        /// The new row's ClientID is DBNull, which the key column refuses, so ClientID must be set
        /// before AddClientsRow.
        /// </summary>
        public ClientsRow NewClientsRow() { return (ClientsRow)NewRow(); }

        public void AddClientsRow(ClientsRow row) { Rows.Add(row); }

        /// <summary>
        /// Key lookup that returns null when the client isn't loaded; it is how a ClientID from
        /// Bills or the report tables is resolved, since no relation does it.
        /// </summary>
        public ClientsRow FindByClientID(int clientID) { return (ClientsRow)Rows.Find(clientID); }

        protected override DataTable CreateInstance() { return new ClientsDataTable(); }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ClientsRow(builder); }

        protected override Type GetRowType() { return typeof(ClientsRow); }
    }

    public partial class ClientsRow : DataRow {
        internal ClientsRow(DataRowBuilder builder) : base(builder) { }

        public int ClientID {
            get { return Value<int>(this, "ClientID"); }
            set { this["ClientID"] = value; }
        }

        public string Surname {
            get { return Value<string>(this, "Surname"); }
            set { this["Surname"] = value; }
        }

        public string Name {
            get { return Value<string>(this, "Name"); }
            set { this["Name"] = value; }
        }

        /// <summary>
        /// A DBNull Sex reads as false, the same as a stored false, and no IsSexNull test exists to
        /// tell them apart.
        /// </summary>
        public bool Sex {
            get { return Value<bool>(this, "Sex"); }
            set { this["Sex"] = value; }
        }

        public global::System.DateTime BirthDate {
            get { return Value<global::System.DateTime>(this, "BirthDate"); }
            set { this["BirthDate"] = value; }
        }

        public string BirthPlace {
            get { return Value<string>(this, "BirthPlace"); }
            set { this["BirthPlace"] = value; }
        }

        public string Address {
            get { return Value<string>(this, "Address"); }
            set { this["Address"] = value; }
        }

        public string PostalCode {
            get { return Value<string>(this, "PostalCode"); }
            set { this["PostalCode"] = value; }
        }

        public string City {
            get { return Value<string>(this, "City"); }
            set { this["City"] = value; }
        }

        public string Province {
            get { return Value<string>(this, "Province"); }
            set { this["Province"] = value; }
        }

        public string PhoneNumber {
            get { return Value<string>(this, "PhoneNumber"); }
            set { this["PhoneNumber"] = value; }
        }

        public string MobileNumber {
            get { return Value<string>(this, "MobileNumber"); }
            set { this["MobileNumber"] = value; }
        }

        public string OfficeNumber {
            get { return Value<string>(this, "OfficeNumber"); }
            set { this["OfficeNumber"] = value; }
        }

        public string TaxIDNumber {
            get { return Value<string>(this, "TaxIDNumber"); }
            set { this["TaxIDNumber"] = value; }
        }

        public string TaxIDNumber2 {
            get { return Value<string>(this, "TaxIDNumber2"); }
            set { this["TaxIDNumber2"] = value; }
        }

        public string SSNumber {
            get { return Value<string>(this, "SSNumber"); }
            set { this["SSNumber"] = value; }
        }

        public string Profile {
            get { return Value<string>(this, "Profile"); }
            set { this["Profile"] = value; }
        }

        public bool PrivacyModule {
            get { return Value<bool>(this, "PrivacyModule"); }
            set { this["PrivacyModule"] = value; }
        }

        public int DidNotCome {
            get { return Value<int>(this, "DidNotCome"); }
            set { this["DidNotCome"] = value; }
        }

        public string Email {
            get { return Value<string>(this, "Email"); }
            set { this["Email"] = value; }
        }

        public string Profession {
            get { return Value<string>(this, "Profession"); }
            set { this["Profession"] = value; }
        }

        public global::System.DateTime CreationDate {
            get { return Value<global::System.DateTime>(this, "CreationDate"); }
            set { this["CreationDate"] = value; }
        }

        public string Referral {
            get { return Value<string>(this, "Referral"); }
            set { this["Referral"] = value; }
        }

        public string OtherID {
            get { return Value<string>(this, "OtherID"); }
            set { this["OtherID"] = value; }
        }

        public string Category {
            get { return Value<string>(this, "Category"); }
            set { this["Category"] = value; }
        }

        /// <summary>
        /// The value is kept as raw text; nothing in this class parses it.
        /// </summary>
        public string ExtraXML {
            get { return Value<string>(this, "ExtraXML"); }
            set { this["ExtraXML"] = value; }
        }
    }

    public partial class ContactLinksDataTable : TypedTableBase<ContactLinksRow> {
        /// <summary>
        /// Pairs of contact IDs with no key or relation, so the same pair stored twice, or in both
        /// orders, remains as separate rows.
        /// </summary>
        public ContactLinksDataTable() {
            TableName = "ContactLinks";
            Columns.Add("ID", typeof(int));
            Columns.Add("FirstContactID", typeof(int));
            Columns.Add("SecondContactID", typeof(int));
        }

        public ContactLinksRow this[int index] { get { return (ContactLinksRow)Rows[index]; } }

        public ContactLinksRow NewContactLinksRow() { return (ContactLinksRow)NewRow(); }

        public void AddContactLinksRow(ContactLinksRow row) { Rows.Add(row); }

        protected override DataTable CreateInstance() { return new ContactLinksDataTable(); }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ContactLinksRow(builder); }

        protected override Type GetRowType() { return typeof(ContactLinksRow); }
    }

    public partial class ContactLinksRow : DataRow {
        internal ContactLinksRow(DataRowBuilder builder) : base(builder) { }

        public int ID {
            get { return Value<int>(this, "ID"); }
            set { this["ID"] = value; }
        }

        public int FirstContactID {
            get { return Value<int>(this, "FirstContactID"); }
            set { this["FirstContactID"] = value; }
        }

        public int SecondContactID {
            get { return Value<int>(this, "SecondContactID"); }
            set { this["SecondContactID"] = value; }
        }
    }

    public partial class TasksDataTable : TypedTableBase<TasksRow> {
        /// <summary>
        /// Tasks has no key and no relation. CATEGORY is spelled in capitals here and in the row's
        /// accessor; renaming it beyond a change of case breaks the accessor's lookup.
        /// </summary>
        public TasksDataTable() {
            TableName = "Tasks";
            Columns.Add("ID", typeof(int));
            Columns.Add("Name", typeof(string));
            Columns.Add("Time", typeof(int));
            Columns.Add("Cost", typeof(double));
            Columns.Add("Code", typeof(string));
            Columns.Add("Description", typeof(string));
            Columns.Add("DateAndTime", typeof(global::System.DateTime));
            Columns.Add("AppointmentID", typeof(int));
            Columns.Add("CATEGORY", typeof(string));
            Columns.Add("DoctorName", typeof(string));
        }

        public TasksRow this[int index] { get { return (TasksRow)Rows[index]; } }

        public TasksRow NewTasksRow() { return (TasksRow)NewRow(); }

        public void AddTasksRow(TasksRow row) { Rows.Add(row); }

        protected override DataTable CreateInstance() { return new TasksDataTable(); }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TasksRow(builder); }

        protected override Type GetRowType() { return typeof(TasksRow); }
    }

    public partial class TasksRow : DataRow {
        internal TasksRow(DataRowBuilder builder) : base(builder) { }

        public int ID {
            get { return Value<int>(this, "ID"); }
            set { this["ID"] = value; }
        }

        public string Name {
            get { return Value<string>(this, "Name"); }
            set { this["Name"] = value; }
        }

        public int Time {
            get { return Value<int>(this, "Time"); }
            set { this["Time"] = value; }
        }

        public double Cost {
            get { return Value<double>(this, "Cost"); }
            set { this["Cost"] = value; }
        }

        public string Code {
            get { return Value<string>(this, "Code"); }
            set { this["Code"] = value; }
        }

        public string Description {
            get { return Value<string>(this, "Description"); }
            set { this["Description"] = value; }
        }

        /// <summary>
        /// A DBNull DateAndTime reads as DateTime.MinValue and a DBNull AppointmentID reads as 0,
        /// so telling a missing value from a real one needs DataRow.IsNull.
        /// </summary>
        public global::System.DateTime DateAndTime {
            get { return Value<global::System.DateTime>(this, "DateAndTime"); }
            set { this["DateAndTime"] = value; }
        }

        public int AppointmentID {
            get { return Value<int>(this, "AppointmentID"); }
            set { this["AppointmentID"] = value; }
        }

        public string CATEGORY {
            get { return Value<string>(this, "CATEGORY"); }
            set { this["CATEGORY"] = value; }
        }

        /// <summary>
        /// DoctorName is text only: Tasks has no DoctorIndex column to match it against the other
        /// tables.
        /// </summary>
        public string DoctorName {
            get { return Value<string>(this, "DoctorName"); }
            set { this["DoctorName"] = value; }
        }
    }
}
}
