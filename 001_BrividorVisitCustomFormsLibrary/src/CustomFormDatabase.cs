/*
 * Keeps one SQL Server table of custom visit-form fields for each doctor profile in step with an
 * in-memory DataTable cache. The constructor makes sure the table exists: it creates the table,
 * its version property, its registration row and its triggers, or upgrades the table when the
 * stored Version extended property is older than the form's. It then builds an adapter that loads
 * one visit row at a time by VisitID. Loads fill the cache on demand, and saves and deletes push
 * the cached table back. Searches build a separate parameterised query whose rows go into a second
 * table. Values leave the class with DBNull turned into null and come back with null turned into
 * DBNull.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

using System.Windows.Forms;
using System.Data;

using System.Xml.Serialization;
using System.Web.UI;

namespace Brividor.VisitCustomFormsLibrary
{
    /// <summary>
    /// Richiamata quando viene selezionata una visita tramite doppio click su un risultato della ricerca
    /// </summary>
    /// <param name="VisitID"></param>
    public delegate void SelectVisitHandler(int VisitID);

    /// <summary>
    /// Legge le informazioni sulle visite nel database principale
    /// </summary>
    /// <returns></returns>
    public delegate MainDatabaseVisitInfo[] MainDBVisitInfoListHandler();

    /// <summary>
    /// Methods share one connection. The constructor, DeleteVisitFields and NumberOfVisits call
    /// Open without checking its state, so they fail if it is already open. The setup helpers open
    /// it only when it is closed and then leave it as they found it. The DataAdapter Fill and
    /// Update calls open and close a closed connection themselves.
    /// </summary>
    public class CustomFormDatabase
    {

        //
        // DATI
        //
        // il doctorIndex è indice di profilo
        // è 0 per i controlli di panoramica
        protected int doctorIndex;

        // nome completo della tabella
        protected string fullTableName;

        // connessione per la gestione visite
        protected SqlConnection connection;

        /// <summary>
        /// Supplies the base table name, the create and upgrade scripts, the table and form
        /// versions and the form name used by the setup code.
        /// </summary>
        protected VisitCustomFormBaseControl customForm;


        /// <summary>
        /// Runs the VisitID-filtered SELECT for loads and the builder-generated INSERT, UPDATE and
        /// DELETE commands for saves of the cache.
        /// </summary>
        protected SqlDataAdapter dataAdapter;
        /// <summary>
        /// Starts with the same SELECT as dataAdapter; FindRowFields replaces its SelectCommand on
        /// every search.
        /// </summary>
        protected SqlDataAdapter findDataAdapter;
        /// <summary>
        /// Receives the schema at construction; dataTable is its first table.
        /// </summary>
        protected DataSet dataSet;
        /// <summary>
        /// The visit cache: rows loaded or created so far, keyed by VisitID through the schema read
        /// from the database.
        /// </summary>
        protected DataTable dataTable;
        /// <summary>
        /// Has the same columns as dataTable but is cleared and refilled by each search, so search
        /// results never mix with the cache.
        /// </summary>
        protected DataTable findDataTable;

        // parametri della ricerca
        protected Dictionary<string, object> findParameters = new Dictionary<string, object>();


        #region Proprietà
        public int DoctorIndex
        {
            get { return doctorIndex; }
            set { doctorIndex = value; }
        }

        public string FullTableName
        {
            get { return fullTableName; }
            set { fullTableName = value; }
        }

        public SqlConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        public VisitCustomFormBaseControl CustomForm
        {
            get { return customForm; }
            set { customForm = value; }
        }
        #endregion


        #region Crea
        public CustomFormDatabase() { }
        public CustomFormDatabase(VisitCustomFormBaseControl customForm, int doctorIndex, SqlConnection connection)
        {
            this.doctorIndex = doctorIndex;
            this.connection = connection;
            this.customForm = customForm;

            // The per-profile table name is the form's base name, an underscore and the profile
            // number, e.g. base "Eye" with doctorIndex 3 gives "Eye_3".
            fullTableName = string.Format("{0}_{1}", customForm.BaseTableName, doctorIndex);

            // Looks the name up among user tables in sys.objects; ExecuteScalar returns null when
            // no row matches.
            SqlCommand doesTableExist = new SqlCommand(string.Format("SELECT * FROM sys.objects WHERE name = '{0}' AND type_desc = 'USER_TABLE'", fullTableName), connection);

            try
            {
                connection.Open();

                object tableExists = doesTableExist.ExecuteScalar();

                if (tableExists == null || tableExists == DBNull.Value)
                {
                    // A missing table is created with its triggers, version property and
                    // InstalledCustomForms row before the version check below.
                    CreateCustomFormTable();
                    doesTableExist.ExecuteNonQuery();
                }

                // GetTableVersion returns null when the Version property is missing or unreadable;
                // a null Version counts as lower than any version, so the update branch is then
                // taken.
                System.Version tableVersion = GetTableVersion();

                // A freshly created table already carries the form's TableVersion, so for it this
                // branch is normally skipped.
                if(tableVersion == null || tableVersion < customForm.TableVersion)
                {
                    UpdateTableVersion(customForm, doctorIndex, tableVersion);
                }

                // Loads at most the rows of one visit per Fill; LoadVisitFields sets @VisitID
                // before each call.
                SqlCommand tableCommand = new SqlCommand("SELECT * FROM " + fullTableName + " WHERE VisitID=@VisitID", this.connection);
                tableCommand.Parameters.Add(new SqlParameter("@VisitID", System.Data.SqlDbType.Int));
                dataAdapter = new SqlDataAdapter(tableCommand);
                dataSet = new DataSet();


                // SchemaType.Source reads the column types and key from the database.
                // SqlCommandBuilder needs that key to generate the UPDATE and DELETE commands
                // below.
                DataTable[] tables = dataAdapter.FillSchema(dataSet, System.Data.SchemaType.Source);

                //Assegno le tabelle al dataset
                dataTable = tables[0];

                //Questa classe serve per generare i comandi DELETE, UPDATE e INSERT per l'adattatore dati
                SqlCommandBuilder builder = new SqlCommandBuilder(dataAdapter);
                dataAdapter.DeleteCommand = builder.GetDeleteCommand();
                dataAdapter.UpdateCommand = builder.GetUpdateCommand();
                dataAdapter.InsertCommand = builder.GetInsertCommand();

                // findDataTable gets the same source schema, so search results come back with the
                // column order and types of the cache.
                findDataAdapter = new SqlDataAdapter(tableCommand);
                findDataTable = new DataTable();
                findDataTable = dataAdapter.FillSchema(findDataTable, SchemaType.Source);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on success and on failure, so the constructor always leaves the connection
                // closed.
                connection.Close();
            }
        }

        /// <summary>
        /// Asks the form for an upgrade script written against its base table name, starting from
        /// currentVersion (null when no version was readable). It then points every occurrence of
        /// that name at this profile's table, runs the script and records the form's TableVersion.
        /// </summary>
        private void UpdateTableVersion(VisitCustomFormBaseControl customForm, int doctorIndex, System.Version currentVersion)
        {
            // get update instructions
            string updateCommand = customForm.GetBaseUpdateCommand(currentVersion);

            // crea query
            updateCommand = updateCommand.Replace(customForm.BaseTableName, fullTableName);

            // exec commands;
            SqlCommand tableCommand = new SqlCommand(updateCommand, connection);

            // open
            bool weWereAlreadyConnected = false;
            // Remembers the incoming state so a caller that already opened the connection, such as
            // the constructor, still finds it open afterwards.
            if (connection.State == ConnectionState.Open) weWereAlreadyConnected = true;
            else
                connection.Open();

            // update table
            tableCommand.ExecuteNonQuery();
            
            // set new version
            SetTableVersion(customForm.TableVersion);

            // close
            if (!weWereAlreadyConnected) connection.Close();

        }

        /// <summary>
        /// The create script is written against the base table name; the Replace below retargets
        /// every occurrence of that name to this profile's table. Order matters: the table must
        /// exist before its version property, registration row and triggers are added.
        /// </summary>
        public virtual void CreateCustomFormTable()
        {
            // crea query
            string createCommand = customForm.BaseCreateCommand.Replace(customForm.BaseTableName, fullTableName);
            SqlCommand tableCommand = new SqlCommand(createCommand, this.connection);

            // apri connessione
            bool weWereAlreadyConnected = false;
            if (connection.State == ConnectionState.Open) weWereAlreadyConnected = true;
            else
                connection.Open();

            // crea tabella
            tableCommand.ExecuteNonQuery();

            // salva versione
            SetTableVersion(customForm.TableVersion);

            // aggiorna tabella elenco form di visita installati
            SqlCommand installCommand = new SqlCommand("INSERT INTO InstalledCustomForms (DoctorIndex, FormName, TableName, Version, Type) VALUES("
                                                         + string.Format("{0}, '{1}', '{2}', '{3}', {4})",
                                                         doctorIndex, customForm.FormName, fullTableName, customForm.FormVersion, 0)
                                                         , connection);
            // Records the profile, form name, table name and form version in InstalledCustomForms
            // with Type 0.
            installCommand.ExecuteNonQuery();

            // crea Trigger
            // INSERT
            string docIndex = "";
            // Profile 1 uses the unsuffixed dbo.Visits table and trigger names; any other profile
            // uses a suffix. For example, doctorIndex 3 with base "Eye" gives trigger
            // EyeTriggerInsert_3 on dbo.Visits_3.
            if(doctorIndex != 1)
            {
                docIndex = "_" + doctorIndex;
            }
            // Each new visit inserted into the profile's Visits table gets an empty form row whose
            // VisitID is the visit's ApptID, so LoadVisitFields usually finds a row to load.
            SqlCommand createTriggerInsertCommand = new SqlCommand(string.Format(
                "CREATE TRIGGER dbo.{2}TriggerInsert{0} ON dbo.Visits{0} "
                    + "AFTER INSERT "
                    + "AS BEGIN "
                    + "SET NOCOUNT ON; "
                    + "INSERT INTO {1} (VisitID) SELECT ApptID FROM Inserted; "
                    + "END", docIndex, fullTableName, customForm.BaseTableName)
                , connection);

            createTriggerInsertCommand.ExecuteNonQuery();

            // DELETE
            SqlCommand createTriggerDeleteCommand = new SqlCommand(string.Format(
                "CREATE TRIGGER dbo.{2}TriggerDelete{0} ON dbo.Visits{0} "
                    + "AFTER DELETE "
                    + "AS BEGIN "
                    + "SET NOCOUNT ON; "
                    + "DELETE FROM {1} WHERE VisitID IN (SELECT ApptID FROM Deleted); "
                    + "END", docIndex, fullTableName, customForm.BaseTableName)
                , connection);

            // Deleting visits from the Visits table removes their form rows here as well.
            createTriggerDeleteCommand.ExecuteNonQuery();
                    
            // chiudi connessione
            if (!weWereAlreadyConnected) connection.Close();
        }



        /// <summary>
        /// Reads the table's 'Version' extended property through fn_listextendedproperty. Any
        /// failure gives null: no property (new Version(null) throws), a value that is not a
        /// string, text that does not parse, or a connection error.
        /// </summary>
        public virtual System.Version GetTableVersion()
        {
            bool weWereAlreadyConnected = connection.State == ConnectionState.Open;
            System.Version version = null;
            SqlCommand cmdGetVersion = new SqlCommand(string.Format("SELECT value FROM ::fn_listextendedproperty(default, 'schema', 'dbo', 'table', '{0}', null, null) WHERE Name = 'Version'", fullTableName), connection);
            try
            {
                if (!weWereAlreadyConnected)
                    connection.Open();

                string v = (string)cmdGetVersion.ExecuteScalar();
                version = new Version(v);
            }
            catch { }
            finally { if (!weWereAlreadyConnected) connection.Close(); }
            return version;
        }

        /// <summary>
        /// Chooses between adding and updating the property by whether GetTableVersion can read one
        /// now. Returns false instead of throwing on any failure.
        /// </summary>
        public virtual bool SetTableVersion(System.Version newVersion)
        {
            SqlCommand cmdSetVersion;
            if (GetTableVersion() == null)
            {
                cmdSetVersion = new SqlCommand(string.Format("sp_addextendedproperty 'Version', '{0}', 'schema','dbo','table','{1}'", newVersion.ToString(), fullTableName));
            }
            else
            {
                cmdSetVersion = new SqlCommand(string.Format("sp_updateextendedproperty 'Version', '{0}', 'schema','dbo','table','{1}'", newVersion.ToString(), fullTableName));
            }
            cmdSetVersion.Connection = connection;
            bool weWereAlreadyConnected = connection.State == ConnectionState.Open;
            try
            {
                if (!weWereAlreadyConnected)
                    connection.Open();
                int affectedRows = cmdSetVersion.ExecuteNonQuery();
                // Zero affected rows is counted as a failure and turned into a false result by the
                // catch below.
                if (affectedRows == 0)
                {
                    throw new Exception("DB Version Not updated");
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                if (!weWereAlreadyConnected)
                    connection.Close();
            }

            return true;
        }

        #endregion


        #region Raccolta dati

        /// <summary>
        /// Carica i dati per la visita con indice visitID.
        /// Se reload == true, ricarica dal database
        /// </summary>
        /// <param name="visitID"></param>
        /// <param name="reload">Forza il ricaricamento dal database</param>
        /// <returns></returns>
        public virtual object[] LoadVisitFields(int visitID, bool reload, bool createIfMissing)
        {
            // Returns the visit's row as values in column order with DBNull mapped to null. It
            // returns null when the row is absent and createIfMissing is false.
            object[] v = null;
            DataRow[] ret = dataTable.Select("VisitID = " + visitID);

            // A cached row is reused unless reload is set; otherwise the database is queried even
            // if the row is already cached.
            if ((ret.Length > 0) && (!reload))
            {
                v = (object[])ret[0].ItemArray.Clone();
            }
            else
            {
                dataAdapter.SelectCommand.Parameters["@VisitID"].Value = visitID;
                // Fill merges the fetched row into the cache; with the key from the schema, an
                // already cached row is refreshed instead of duplicated.
                dataAdapter.Fill(dataTable);
                ret = dataTable.Select("VisitID = " + visitID);

                if (ret.Length > 0)
                {
                    v = (object[])ret[0].ItemArray.Clone();
                }
            }


            if (v == null)
            {
                if (!createIfMissing) return null;

                // Creates a row holding only VisitID, with the other columns left at their
                // defaults, and inserts it through the adapter's INSERT command.
                DataRow newRow = dataTable.NewRow();

                newRow["VisitID"] = visitID;
                dataTable.Rows.Add(newRow);
                dataAdapter.Update(dataTable);

                // The recursive call passes createIfMissing false and finds the just-added row in
                // the cache, so it cannot recurse again.
                v = LoadVisitFields(visitID, false, false);
            }

            if (v == null) return null;
            return GetSqlNullableFields(v);
        }

        // Carica gli oggetti visite nel dataset in massa
        public virtual bool LoadRangeOfVisitsInDataSet(int[] visitIDs, bool reload, bool createIfMissing)
        {
            // Ignores each load result and returns true even when some visits were not found or
            // could not be loaded.
            foreach (int visitID in visitIDs)
                LoadVisitFields(visitID, reload, createIfMissing);

            return true;
        }
        #endregion

        #region Salvataggio dati
        /// <summary>
        /// Saves only visits already in the cache (loaded or created through LoadVisitFields) and
        /// returns false for any other ID. fields must follow the table's column order.
        /// </summary>
        public virtual bool SaveVisitFields(int visitID, object[] fields)
        {
            DataRow[] ret = dataTable.Select("VisitID = " + visitID);
            if (ret.Length > 0)
            {
                object[] vals = new object[fields.Length];

                for (int i = 0; i < fields.Length; i++)
                {
                    // Reverses GetSqlNullableFields: null values become DBNull before they are
                    // written into the row.
                    if (fields[i] == null) vals[i] = DBNull.Value;
                    else
                        vals[i] = fields[i];
                }

                ret[0].ItemArray = vals;

                // Update sends every pending change in the cache, not only this visit's row.
                dataAdapter.Update(dataTable);

                return true;
            }

            return false;
        }
        #endregion


        #region Cancellazione
        public virtual bool DeleteVisit(int visitID)
        {
            return DeleteVisitFields(visitID);
        }

        public virtual bool DeleteVisitFields(int visitID)
        {
            // remove from array and table
            DataRow[] ret = dataTable.Select("VisitID = " + visitID);

            if (ret.Length > 0)
            {
                // Rows.Remove drops the row from the table instead of marking it deleted, so the
                // Update below does not delete it in the database. It only flushes other pending
                // changes; the explicit DELETE that follows removes the stored row.
                dataTable.Rows.Remove(ret[0]);
                dataAdapter.Update(dataTable);
            }


            // remove from database
            SqlCommand cmd = new SqlCommand(string.Format("DELETE FROM {0} WHERE VisitID = {1}", fullTableName, visitID), connection);
            try
            {
                // Returns false if the connection is already open, the Open fails or the DELETE
                // fails; the cached row is gone either way.
                connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch
            {
                return false;
            }
            finally
            {
                connection.Close();
            }

            return true;
        }

        // cancella le visite dalla cache in massa
        public virtual bool DeleteRangeOfVisitFields(int[] visitIDs)
        {
            // Results of the single deletes are ignored; the method always reports true.
            foreach (int visitID in visitIDs)
                DeleteVisitFields(visitID);

            return true;
        }
        #endregion

        #region Svuotamento
        public virtual bool ClearDataTableCache()
        {
            // cancella le visite dalla cache
            dataTable.Clear();

            // DANGER
            // WARNING!
            // VISITS ARE NOT DELETED IN THE DATABASE!
            return true;
        }
        #endregion


        #region Ricerca
        /// <summary>
        /// Selezione visita
        /// </summary>
        public virtual event SelectVisitHandler SelectVisit = null;


        /// <summary>
        /// Builds one WHERE condition per cache column. Entry i of searchPatternString applies to
        /// column i, so the array needs at least as many entries as the table has columns, and null
        /// entries skip their column.
        /// </summary>
        protected virtual object[][] FindRowFields(string[] searchPatternString)
        {
            //create the query
            string queryString = string.Format("SELECT * FROM {0} WHERE 1=1 AND ", fullTableName);
            int i = 0;
            foreach (DataColumn c in dataTable.Columns)
            {
                // A shorter array throws IndexOutOfRangeException here, outside the try below.
                if (searchPatternString[i] != null)
                {
                    // Each fragment is prefixed with the column name, and a second name is
                    // inserted after an inner " AND ". For example, "> @p0 AND < @p1" on column
                    // Age becomes "Age > @p0 AND Age < @p1". "IS NULL" also matches empty strings.
                    if (searchPatternString[i] != "IS NULL")
                        queryString += c.ColumnName + " " + searchPatternString[i].Replace(" AND ", " AND " + c.ColumnName + " ") + " AND ";
                    else
                        queryString += "(" + c.ColumnName + " IS NULL OR " + c.ColumnName + "='') AND ";
                }
                i++;
            }
            // The leading and trailing "1=1" keep the AND chain valid with any number of
            // conditions. For example, only column Notes with "LIKE '%' + @p0 + '%'" gives "...
            // WHERE 1=1 AND Notes LIKE '%' + @p0 + '%' AND 1=1".
            queryString += "1=1";

            // Parameter values come from findParameters, filled by FindVisits, so this method
            // relies on being called after those values are added.
            findDataAdapter.SelectCommand = new SqlCommand(queryString, connection);
            foreach (KeyValuePair<string, object> parameter in findParameters)
                findDataAdapter.SelectCommand.Parameters.AddWithValue(parameter.Key, parameter.Value);

            try
            {
                findDataTable.Clear();
                findDataAdapter.Fill(findDataTable);
                List<object[]> result = new List<object[]>();
                foreach (DataRow r in findDataTable.Rows)
                {
                    object[] itemArray = GetSqlNullableFields(r.ItemArray);
                    result.Add(itemArray);
                }
                return result.ToArray();
            }
            catch
            {
                // Any query failure gives null rather than an empty array.
                return null;
            }
        }

        // aggiunge un parametro della ricerca e ne ritorna il nome
        private string AddFindParameter(object value)
        {
            // Names follow the dictionary size (@p0, @p1, and so on); FindVisits clears the
            // dictionary first, so numbering restarts on every search.
            string name = "@p" + findParameters.Count;
            findParameters[name] = value ?? DBNull.Value;
            return name;
        }

        /// <summary>
        /// Turns each search field into a SQL fragment at the same position. Values go into
        /// findParameters rather than into the text, except for the NULL tests. FindRowFields then
        /// joins the fragments with the column names.
        /// </summary>
        public virtual object[][] FindVisits(SearchPatternField[] searchPatternFields)
        {
            //which field search pattern are saved in the custom form
            string[] searchPatternString = new string[searchPatternFields.Length];
            findParameters.Clear();

            //build the query 
            int i = 0;

            foreach (SearchPatternField searchPatternField in searchPatternFields)
            {
                // Skipped fields still advance i, keeping each fragment aligned with its column.
                if (searchPatternField == null || !searchPatternField.searchByThisField)
                {
                    searchPatternString[i] = null;
                    i++;
                    continue;
                }
                DateTime f1;
                DateTime f2;
                switch (searchPatternField.type)
                {
                    case SearchPatternType.StringContent:
                        // The value is formatted to text first; a null operator1 becomes "", so
                        // the pattern matches every non-null value.
                        searchPatternString[i] = String.Format("LIKE '%' + {0} + '%'", AddFindParameter(String.Format("{0}", searchPatternField.operator1)));
                        break;
                    case SearchPatternType.StringExact:
                        searchPatternString[i] = String.Format("={0}", AddFindParameter(String.Format("{0}", searchPatternField.operator1)));
                        break;
                    case SearchPatternType.StringBegins:
                        searchPatternString[i] = String.Format("LIKE {0} + '%'", AddFindParameter(String.Format("{0}", searchPatternField.operator1)));
                        break;
                    case SearchPatternType.StringEnds:
                        searchPatternString[i] = String.Format("LIKE '%' + {0}", AddFindParameter(String.Format("{0}", searchPatternField.operator1)));
                        break;
                    case SearchPatternType.StringEmptyOrNull:
                        // The format string has no placeholder, so the result is just "IS NULL";
                        // FindRowFields turns it into a null-or-empty test.
                        searchPatternString[i] = String.Format("IS NULL", searchPatternField.operator1);
                        break;
                    case SearchPatternType.Bool:
                        // The boolean is sent as its text form, "True" or "False", for comparison
                        // with the column.
                        searchPatternString[i] = String.Format("={0}", AddFindParameter(String.Format("{0}", searchPatternField.operator1)));
                        break;
                    case SearchPatternType.NumberEquals:
                        // The number is passed unformatted, so the parameter's SQL type follows
                        // the .NET type of operator1.
                        searchPatternString[i] = String.Format("={0}", AddFindParameter(searchPatternField.operator1));
                        break;
                    case SearchPatternType.NumberMoreThan:
                        searchPatternString[i] = String.Format("> {0}", AddFindParameter(searchPatternField.operator1));
                        break;
                    case SearchPatternType.NumberMoreOrEqualThan:
                        searchPatternString[i] = String.Format(">= {0}", AddFindParameter(searchPatternField.operator1));
                        break;
                    case SearchPatternType.NumberLessThan:
                        searchPatternString[i] = String.Format("< {0}", AddFindParameter(searchPatternField.operator1));
                        break;
                    case SearchPatternType.NumberLessOrEqualThan:
                        searchPatternString[i] = String.Format("<= {0}", AddFindParameter(searchPatternField.operator1));
                        break;
                    case SearchPatternType.NumberBetween:
                        // FindRowFields puts the column name in front of each side: "col > first AND col < second".
                        searchPatternString[i] = String.Format("> {0} AND < {1}", AddFindParameter(searchPatternField.operator1), AddFindParameter(searchPatternField.operator2));
                        break;
                    case SearchPatternType.NumberBetweenOrEqual:
                        searchPatternString[i] = String.Format(">= {0} AND <= {1}", AddFindParameter(searchPatternField.operator1), AddFindParameter(searchPatternField.operator2));
                        break;
                    case SearchPatternType.DateTimeEquals:
                        // Dates are sent as date parameters (the day, without its time), whatever the culture.
                        f1 = ((DateTime)searchPatternField.operator1).Date;
                        searchPatternString[i] = String.Format("= {0}", AddFindParameter(f1));
                        break;
                    case SearchPatternType.DateTimeAfter:
                        f1 = ((DateTime)searchPatternField.operator1).Date;
                        searchPatternString[i] = String.Format("> {0}", AddFindParameter(f1));
                        break;
                    case SearchPatternType.DateTimeAfterOrEqual:
                        f1 = ((DateTime)searchPatternField.operator1).Date;
                        searchPatternString[i] = String.Format(">= {0}", AddFindParameter(f1));
                        break;
                    case SearchPatternType.DateTimeBefore:
                        f1 = ((DateTime)searchPatternField.operator1).Date;
                        searchPatternString[i] = String.Format("< {0}", AddFindParameter(f1));
                        break;
                    case SearchPatternType.DateTimeBeforeOrEqual:
                        f1 = ((DateTime)searchPatternField.operator1).Date;
                        searchPatternString[i] = String.Format("<= {0}", AddFindParameter(f1));
                        break;
                    case SearchPatternType.DateTimeBetween:
                        f1 = ((DateTime)searchPatternField.operator1).Date;
                        f2 = ((DateTime)searchPatternField.operator2).Date;
                        // Both bounds are exclusive; the OrEqual variant below makes them
                        // inclusive.
                        searchPatternString[i] = String.Format("> {0} AND < {1}", AddFindParameter(f1), AddFindParameter(f2));
                        break;
                    case SearchPatternType.DateTimeBetweenOrEqual:
                        f1 = ((DateTime)searchPatternField.operator1).Date;
                        f2 = ((DateTime)searchPatternField.operator2).Date;
                        searchPatternString[i] = String.Format(">= {0} AND <= {1}", AddFindParameter(f1), AddFindParameter(f2));
                        break;
                    case SearchPatternType.IsNull:
                        // Gives the same "IS NULL" text as StringEmptyOrNull, so FindRowFields
                        // also matches empty strings for this type.
                        searchPatternString[i] = "IS NULL";
                        break;
                    case SearchPatternType.IsNotNull:
                        searchPatternString[i] = "IS NOT NULL";
                        break;
                    default:
                        //Non deve fare nulla!
                        searchPatternString[i] = null;
                        break;
                }
                i++;
            }

            //In base a tutto ciò che ha collezionato scorrendo la searchPatternList esegui la ricerca

            return FindRowFields(searchPatternString);
        }

        #endregion



        #region Funzioni varie sulla sotto-classe
        //
        // ritorna informazioni basilari sul database principale
        // usata solo dai table control per sapere l'ultima visita fatta dal paziente
        // se non li utilizzi, puoi mettere questo delegato a null
        //
        public virtual event MainDBVisitInfoListHandler FillMainDBVisitInfoList = null;
        #endregion


        #region Misc
        /// <summary>
        /// Returns a new array with each DBNull replaced by null and every other value kept as is.
        /// </summary>
        protected object[] GetSqlNullableFields(object[] itemArray)
        {
            object[] newItemArray = new object[itemArray.Length];
            for (int i = 0; i < itemArray.Length; i++)
            {
                if (itemArray[i] == DBNull.Value)
                    newItemArray[i] = null;
                else
                    newItemArray[i] = itemArray[i];
            }
            return newItemArray;
        }

        #endregion





        #region SUB-STUFF
        /// <summary>
        /// Salva settings in database
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public bool SaveSettings(object settings)
        {
            return false;
        }

        public object LoadSettings(Type settingsType)
        {
            return null;
        }




        #endregion



        #region Funzioni aggiuntive (non utili in tutte le personalizzazioni
        //
        // ritorna numero visite salvate
        // usata per informazioni
        // puoi mettere a una costante in caso non ti serva
        //
        public virtual int NumberOfVisits
        {
            get
            {
                // Counts every stored row in the profile's table, including rows the triggers
                // created for visits whose form was never filled in.
                SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM " + fullTableName, connection);
                try
                {
                    connection.Open();
                    return (int)cmd.ExecuteScalar();
                }
                catch
                {
                    // Any failure, including an already open connection, reports 0 visits.
                    return 0;
                }
                finally
                {
                    connection.Close();
                }
            }
        }
        //
        // ritorna la lista delle stringhe più comuni salvati in un campo della tabella
        // inserire field name esplicito senza schede piccole o altro errore sql
        //
        public List<string> GetMostUsedStringsInField(string field, int count, bool openCloseConnection)
        {
            // Groups the column's non-null, non-empty values and returns up to count of them, most
            // frequent first. field is inserted into the SQL text as given.
            SqlCommand getCmd = new SqlCommand(string.Format("SELECT TOP {0} {1}, COUNT({1}) AS N FROM {2} WHERE {1} IS NOT NULL AND {1} != '' GROUP BY {1} ORDER BY N DESC", count, field, fullTableName), connection);
            List<string> ret = new List<string>();
            SqlDataReader data = null;
            try
            {
                // With openCloseConnection false, the caller must already have opened the
                // connection and keeps it open afterwards.
                if (openCloseConnection)
                    connection.Open();
                data = getCmd.ExecuteReader();
                while (data.Read())
                {
                    ret.Add(data[0].ToString());
                }
            }
            catch (Exception e) { MessageBox.Show("ERRORE nella lettura campi: " + e.Message); }
            finally
            {
                if (data != null)
                {
                    data.Close();
                    data.Dispose();
                }

                if (openCloseConnection)
                    connection.Close();
            }
            return ret;
        }
        #endregion
    }



    #region Classe per dati ritornati per la panoramica
    //
    // classe COPIATA da visitsmanipulation
    // informazioni sintetiche da ritornare per la panoramica
    //
    public class MainDatabaseVisitInfo
    {
        // dettagli visita
        public int visitID;

        public DateTime visitDateTime;

        public int visitDurationMinutes;

        public string visitDescription;

        //dati anagrafici
        public int patientID;

        public string patientSurname;

        public string patientName;

        /// <summary>
        /// Turns a multi-line address into one line, e.g. "Via Roma 1\r\nScala B" becomes "Via Roma
        /// 1 - Scala B".
        /// </summary>
        public string PatientAddressOneLine { get { if (patientAddress == null) return null; return patientAddress.Replace("\r\n", " - "); } }

        public DateTime patientBirthDate;

        public string patientProfession;

        public string patientAddress;

        public string patientPostalCode;

        public string patientCity;

        public string patientProvince;

        public string patientTaxIDNumber;

        public string patientTaxIDNumber2;

        public string patientReferral;

        public string patientPhone;

        public string patientMobileNumber;

        public string patientOfficeNumber;

        public DateTime patientCreationDate;

        public string patientEmail;

        public string patientBirthPlace;

        public string patientSSNumber;

        public string patientOtherID;

        public bool patientIsMale;

        public string PatientNameSurname { get { return patientName + " " + patientSurname; } }

        public string PatientSurnameName { get { return patientSurname + " " + patientName; } }

        public int PatientAge
        {
            get
            {
                // Starts from the difference in years and removes one if this year's birthday has
                // not come yet. For example, born in June and checked in March thirty years later
                // gives 30 − 1 = 29.
                int age = DateTime.Now.Year - patientBirthDate.Year;

                if (DateTime.Now.Month < patientBirthDate.Month || (DateTime.Now.Month == patientBirthDate.Month && DateTime.Now.Day < patientBirthDate.Day))
                    age--;

                return age;
            }
        }
    }
    #endregion
}
