/*
 * Gives typed access to the phone book tables and runs their SQL. Each adapter method builds a
 * query with positional ? marks and hands its values to Fill, Execute or Scalar. All three go
 * through Run, which opens a fresh connection for the call, binds the values in order, runs the
 * command and disposes everything before returning. Fill loads the reader into a new typed table.
 * The table's overrides make every loaded row an instance of the matching row class, so callers
 * can cast rows and read columns through typed properties. No state is shared between calls.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace SpecterDB
{
    /// <summary>
    /// A row of one of the phone book tables; the typed rows below read their columns through it.
    /// A null text column reads as null.
    /// </summary>
    public class SpecterRow : DataRow
    {
        /// <summary>
        /// Rows are only built by a DataTable through its DataRowBuilder, which is why the
        /// constructor takes one and is not public.
        /// </summary>
        protected internal SpecterRow(DataRowBuilder builder) : base(builder) { }

        /// <summary>
        /// The as cast turns DBNull, or any non-string value, into null instead of throwing.
        /// </summary>
        protected string Text(string column) { return this[column] as string; }
        /// <summary>
        /// Convert.ToInt32 throws InvalidCastException on DBNull, so a null numeric column fails
        /// here rather than reading as 0.
        /// </summary>
        protected int Number(string column) { return Convert.ToInt32(this[column]); }
        /// <summary>
        /// Values outside -32768 to 32767 throw OverflowException.
        /// </summary>
        protected short Small(string column) { return Convert.ToInt16(this[column]); }
        /// <summary>
        /// Numeric values convert as non-zero is true, so a stored -1 and a stored 1 both read as
        /// true; DBNull throws.
        /// </summary>
        protected bool Flag(string column) { return Convert.ToBoolean(this[column]); }
    }

    public class TAPhoneNameDataTable : DataTable
    {
        /// <summary>
        /// These two overrides make Load create TAPhoneNameRow objects, so a row from Rows can be
        /// cast to that type; the other tables below repeat the pattern.
        /// </summary>
        protected override Type GetRowType() { return typeof(TAPhoneNameRow); }
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TAPhoneNameRow(builder); }
    }

    public class TAPhoneNameRow : SpecterRow
    {
        internal TAPhoneNameRow(DataRowBuilder builder) : base(builder) { }
        public string szUserName { get { return Text("szUserName"); } }
        public string szSoundFile { get { return Text("szSoundFile"); } }
        public string szUserID { get { return Text("szUserID"); } }
        public string szPassword { get { return Text("szPassword"); } }
    }

    public class TAPhoneNumberDataTable : DataTable
    {
        protected override Type GetRowType() { return typeof(TAPhoneNumberRow); }
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TAPhoneNumberRow(builder); }
    }

    public class TAPhoneNumberRow : SpecterRow
    {
        internal TAPhoneNumberRow(DataRowBuilder builder) : base(builder) { }
        /// <summary>
        /// Reads the key that the phone number adapter's update and delete methods take as
        /// Original_autoID.
        /// </summary>
        public int autoID { get { return Number("autoID"); } }
        public string szUserName { get { return Text("szUserName"); } }
        public string szNumber { get { return Text("szNumber"); } }
        public string szService { get { return Text("szService"); } }
        /// <summary>
        /// Holds a Connection ID; the adapter's join fills ConnectionType from it.
        /// </summary>
        public short sConnection { get { return Small("sConnection"); } }
        public string szSchedule { get { return Text("szSchedule"); } }
        public short sNumberOfRetries { get { return Small("sNumberOfRetries"); } }
        public int lDelayBeforeRetries { get { return Number("lDelayBeforeRetries"); } }
        public bool bRetriesSecs { get { return Flag("bRetriesSecs"); } }
        public int lDelayBeforeNextNumber { get { return Number("lDelayBeforeNextNumber"); } }
        public bool bNextNumberSecs { get { return Flag("bNextNumberSecs"); } }
        public int lCallOrder { get { return Number("lCallOrder"); } }
        /// <summary>
        /// Type of the connection whose ID is sConnection.
        /// </summary>
        public string ConnectionType { get { return Text("ConnectionType"); } }
    }

    public class TANameListDataTable : DataTable
    {
        protected override Type GetRowType() { return typeof(TANameListRow); }
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TANameListRow(builder); }
    }

    public class TANameListRow : SpecterRow
    {
        internal TANameListRow(DataRowBuilder builder) : base(builder) { }
        public int autoID { get { return Number("autoID"); } }
        public string szGroupName { get { return Text("szGroupName"); } }
        public string szUserName { get { return Text("szUserName"); } }
    }

    public class TAGroupDataTable : DataTable
    {
        protected override Type GetRowType() { return typeof(TAGroupRow); }
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TAGroupRow(builder); }
    }

    public class TAGroupRow : SpecterRow
    {
        internal TAGroupRow(DataRowBuilder builder) : base(builder) { }
        public string szGroupName { get { return Text("szGroupName"); } }
        public bool bEnableDiskLogging { get { return Flag("bEnableDiskLogging"); } }
        public bool bEnableHistory { get { return Flag("bEnableHistory"); } }
        public bool bEnablePrinter { get { return Flag("bEnablePrinter"); } }
        public bool bEnableSound { get { return Flag("bEnableSound"); } }
        public short sPopUpStyle { get { return Small("sPopUpStyle"); } }
    }

    public class TAScheduleDataTable : DataTable
    {
        protected override Type GetRowType() { return typeof(TAScheduleRow); }
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TAScheduleRow(builder); }
    }

    public class TAScheduleRow : SpecterRow
    {
        internal TAScheduleRow(DataRowBuilder builder) : base(builder) { }
        public string szSchedule { get { return Text("szSchedule"); } }
    }
}

namespace SpecterDBTableAdapters
{
    using SpecterDB;

    /// <summary>
    /// Runs the phone book's SQL on the connection string "911ConnectionString", through the
    /// ADO.NET provider whose invariant name the appSettings entry "SpecterDBProvider" gives
    /// (System.Data.OleDb for the Jet engine). Values are passed as positional ? parameters.
    /// </summary>
    public class SpecterTableAdapter
    {
        /// <summary>
        /// Resolves the provider and the connection string on every call, so a missing entry for
        /// either throws before any SQL runs.
        /// </summary>
        private static T Run<T>(string sql, object[] values, Func<DbCommand, T> action)
        {
            DbProviderFactory factory = DbProviderFactories.GetFactory(ConfigurationManager.AppSettings["SpecterDBProvider"]);
            using (DbConnection connection = factory.CreateConnection())
            {
                connection.ConnectionString = ConfigurationManager.ConnectionStrings["911ConnectionString"].ConnectionString;
                connection.Open();
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    // Parameters get no names and are bound by position, so the order of values
                    // must match the order of the ? marks in sql; an empty array adds none.
                    foreach (object value in values)
                    {
                        DbParameter parameter = command.CreateParameter();
                        // A C# null, such as an int? with no value, is sent as DBNull so the
                        // column is written as SQL NULL.
                        parameter.Value = value ?? DBNull.Value;
                        command.Parameters.Add(parameter);
                    }
                    // The action runs while the connection is open; its result is returned after
                    // the using blocks have disposed the command and the connection.
                    return action(command);
                }
            }
        }

        /// <summary>
        /// Loads into the table it is given and returns that same instance, so callers get back
        /// their typed table; each caller passes a new table, so the result holds only this query's
        /// rows.
        /// </summary>
        protected static T Fill<T>(T table, string sql, params object[] values) where T : DataTable
        {
            return Run(sql, values, command =>
            {
                // Load reads the whole result set, so the reader can be disposed before the table
                // is returned.
                using (DbDataReader reader = command.ExecuteReader())
                    table.Load(reader);
                return table;
            });
        }

        /// <summary>
        /// Returns the affected row count, 0 when the WHERE clause matches nothing.
        /// </summary>
        protected static int Execute(string sql, params object[] values)
        {
            return Run(sql, values, command => command.ExecuteNonQuery());
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the query returns no rows.
        /// </summary>
        protected static object Scalar(string sql, params object[] values)
        {
            return Run(sql, values, command => command.ExecuteScalar());
        }
    }

    public class TAPhoneNameTableAdapter : SpecterTableAdapter
    {
        /// <summary>
        /// Both readers append to this text, so they return the same columns that TAPhoneNameRow
        /// reads.
        /// </summary>
        private const string Select = "SELECT szUserName, szSoundFile, szUserID, szPassword FROM PhoneName";

        public TAPhoneNameDataTable GetPhoneNameData()
        {
            return Fill(new TAPhoneNameDataTable(), Select + " ORDER BY szUserName");
        }

        /// <summary>
        /// Returns an empty table when no such name exists; callers test Rows.Count.
        /// </summary>
        public TAPhoneNameDataTable VerifyIfRecordExists(string szUserName)
        {
            return Fill(new TAPhoneNameDataTable(), Select + " WHERE szUserName = ?", szUserName);
        }

        /// <summary>
        /// Always has a value: the count from COUNT(*), for example 2 when two rows share szUserID.
        /// </summary>
        public int? GetUserIDCount(string szUserID)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM PhoneName WHERE szUserID = ?", szUserID));
        }

        public int AddNewPhoneName(string szUserName, string szSoundFile, string szUserID, string szPassword)
        {
            return Execute("INSERT INTO PhoneName (szUserName, szSoundFile, szUserID, szPassword) VALUES (?, ?, ?, ?)",
                szUserName, szSoundFile, szUserID, szPassword);
        }

        /// <summary>
        /// Original_szUserName finds the row, so szUserName can change it to a new name; it is
        /// bound last to match the final ? mark.
        /// </summary>
        public int UpdatePhoneName(string szUserName, string szSoundFile, string szUserID, string szPassword, string Original_szUserName)
        {
            return Execute("UPDATE PhoneName SET szUserName = ?, szSoundFile = ?, szUserID = ?, szPassword = ? WHERE szUserName = ?",
                szUserName, szSoundFile, szUserID, szPassword, Original_szUserName);
        }

        public int DeletePhoneName(string Original_szUserName)
        {
            return Execute("DELETE FROM PhoneName WHERE szUserName = ?", Original_szUserName);
        }
    }

    public class TAPhoneNumberTableAdapter : SpecterTableAdapter
    {
        /// <summary>
        /// The LEFT JOIN keeps numbers whose sConnection matches no Connection row; for those,
        /// ConnectionType reads as null.
        /// </summary>
        private const string Select = "SELECT n.autoID, n.szUserName, n.szNumber, n.szService, n.sConnection, n.szSchedule,"
            + " n.sNumberOfRetries, n.lDelayBeforeRetries, n.bRetriesSecs, n.lDelayBeforeNextNumber, n.bNextNumberSecs,"
            + " n.lCallOrder, c.[Type] AS ConnectionType FROM PhoneNumber n LEFT JOIN [Connection] c ON c.ID = n.sConnection";

        public TAPhoneNumberDataTable GetPhoneNumberData()
        {
            // Groups each user's numbers together, ordered by lCallOrder within the user.
            return Fill(new TAPhoneNumberDataTable(), Select + " ORDER BY n.szUserName, n.lCallOrder");
        }

        public TAPhoneNumberDataTable GetPhoneNumberByUserName(string szUserName)
        {
            // Returns an empty table when the user has no numbers.
            return Fill(new TAPhoneNumberDataTable(), Select + " WHERE n.szUserName = ? ORDER BY n.lCallOrder", szUserName);
        }

        public TAPhoneNumberDataTable VerifyIfRecordExists(int autoID)
        {
            return Fill(new TAPhoneNumberDataTable(), Select + " WHERE n.autoID = ?", autoID);
        }

        /// <summary>
        /// The values follow the column list one for one; any argument left null is stored as NULL.
        /// </summary>
        public int AddNewPhoneNumber(string szUserName, string szNumber, string szService, int? sConnection, string szSchedule,
            int? sNumberOfRetries, int? lDelayBeforeRetries, bool? bRetriesSecs, int? lDelayBeforeNextNumber, bool? bNextNumberSecs,
            int? lCallOrder)
        {
            return Execute("INSERT INTO PhoneNumber (szUserName, szNumber, szService, sConnection, szSchedule, sNumberOfRetries,"
                + " lDelayBeforeRetries, bRetriesSecs, lDelayBeforeNextNumber, bNextNumberSecs, lCallOrder)"
                + " VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                szUserName, szNumber, szService, sConnection, szSchedule, sNumberOfRetries,
                lDelayBeforeRetries, bRetriesSecs, lDelayBeforeNextNumber, bNextNumberSecs, lCallOrder);
        }

        /// <summary>
        /// The eleven new values come first and Original_autoID last, matching the order of the ?
        /// marks.
        /// </summary>
        public int UpdatePhoneNumber(string szUserName, string szNumber, string szService, int? sConnection, string szSchedule,
            int? sNumberOfRetries, int? lDelayBeforeRetries, bool? bRetriesSecs, int? lDelayBeforeNextNumber, bool? bNextNumberSecs,
            int? lCallOrder, int Original_autoID)
        {
            return Execute("UPDATE PhoneNumber SET szUserName = ?, szNumber = ?, szService = ?, sConnection = ?, szSchedule = ?,"
                + " sNumberOfRetries = ?, lDelayBeforeRetries = ?, bRetriesSecs = ?, lDelayBeforeNextNumber = ?,"
                + " bNextNumberSecs = ?, lCallOrder = ? WHERE autoID = ?",
                szUserName, szNumber, szService, sConnection, szSchedule, sNumberOfRetries,
                lDelayBeforeRetries, bRetriesSecs, lDelayBeforeNextNumber, bNextNumberSecs, lCallOrder, Original_autoID);
        }

        /// <summary>
        /// Changes only szSchedule and leaves the other columns of the row as they are.
        /// </summary>
        public int UpdateSchedule(string szSchedule, int Original_autoID)
        {
            return Execute("UPDATE PhoneNumber SET szSchedule = ? WHERE autoID = ?", szSchedule, Original_autoID);
        }

        public int DeletePhoneNumber(int Original_autoID)
        {
            return Execute("DELETE FROM PhoneNumber WHERE autoID = ?", Original_autoID);
        }

        /// <summary>
        /// Removes every number of the user and returns how many went, for example 3 for a user
        /// with three numbers.
        /// </summary>
        public int DeletePhoneNumbersByUserName(string szUserName)
        {
            return Execute("DELETE FROM PhoneNumber WHERE szUserName = ?", szUserName);
        }
    }

    public class TANameListTableAdapter : SpecterTableAdapter
    {
        private const string Select = "SELECT autoID, szGroupName, szUserName FROM NameList";

        public TANameListDataTable GetNameListData()
        {
            return Fill(new TANameListDataTable(), Select + " ORDER BY szGroupName, szUserName");
        }

        public TANameListDataTable GetDataByGroupName(string szGroupName)
        {
            return Fill(new TANameListDataTable(), Select + " WHERE szGroupName = ? ORDER BY szUserName", szGroupName);
        }

        public TANameListDataTable GetNameListByID(int autoID)
        {
            return Fill(new TANameListDataTable(), Select + " WHERE autoID = ?", autoID);
        }

        /// <summary>
        /// Same query and result as GetNameListByID.
        /// </summary>
        public TANameListDataTable VerifyIfRecordExists(int autoID)
        {
            return GetNameListByID(autoID);
        }

        /// <summary>
        /// autoID is left out of the column list, so the insert does not supply it.
        /// </summary>
        public int InsertNameList(string szGroupName, string szUserName)
        {
            return Execute("INSERT INTO NameList (szGroupName, szUserName) VALUES (?, ?)", szGroupName, szUserName);
        }

        public int DeleteNameListByID(int Original_autoID)
        {
            return Execute("DELETE FROM NameList WHERE autoID = ?", Original_autoID);
        }
    }

    public class TAGroupTableAdapter : SpecterTableAdapter
    {
        public TAGroupDataTable GetGroupData()
        {
            // Group is written in brackets so the engine reads it as a table name.
            return Fill(new TAGroupDataTable(), "SELECT szGroupName, bEnableDiskLogging, bEnableHistory, bEnablePrinter,"
                + " bEnableSound, sPopUpStyle FROM [Group] ORDER BY szGroupName");
        }
    }

    public class TAScheduleTableAdapter : SpecterTableAdapter
    {
        public TAScheduleDataTable GetSchedule()
        {
            // There is no ORDER BY, so rows come back in whatever order the engine returns them.
            return Fill(new TAScheduleDataTable(), "SELECT szSchedule FROM Schedule");
        }
    }

    public class TAConnectionTableAdapter : SpecterTableAdapter
    {
        public DataTable GetConnectionData()
        {
            // An untyped table: its ID and Type columns come from the reader's schema, and rows
            // are read by column name.
            return Fill(new DataTable(), "SELECT ID, [Type] FROM [Connection] ORDER BY ID");
        }
    }
}
