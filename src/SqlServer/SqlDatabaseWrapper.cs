using System.Configuration;
using System.Data;
using System.Data.Common;

namespace Solmetix.SqlServer.Contract
{
    /// <summary>
    /// Runs stored procedures on a connection string named in the host's config file, whose
    /// providerName picks the registered ADO.NET provider factory.
    /// </summary>
    public class SqlDatabaseWrapper
    {
        private readonly DbProviderFactory factory;
        private readonly DbConnection connection;

        public SqlDatabaseWrapper(string connectionName)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[connectionName];

            factory = DbProviderFactories.GetFactory(settings.ProviderName);
            connection = factory.CreateConnection();
            connection.ConnectionString = settings.ConnectionString;
        }

        public ISqlCommandWrapper CreateCommand(string procedureName)
        {
            DbCommand command = connection.CreateCommand();

            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = procedureName;

            return new SqlCommandWrapper(command);
        }

        /// <summary>
        /// Fills a table through the provider's data adapter, which opens and closes the
        /// connection itself.
        /// </summary>
        public DataTable GetDataTable(ISqlCommandWrapper command)
        {
            DataTable table = new DataTable();

            using (DbDataAdapter adapter = factory.CreateDataAdapter())
            {
                adapter.SelectCommand = command.Command;
                adapter.Fill(table);
            }

            return table;
        }

        /// <summary>
        /// Opens the connection and leaves it open for the reader until Disconnect.
        /// </summary>
        public IDataReader GetDataReader(ISqlCommandWrapper command)
        {
            connection.Open();

            return command.Command.ExecuteReader();
        }

        public void Disconnect()
        {
            connection.Close();
        }
    }
}
