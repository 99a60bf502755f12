/*
 * Wraps a DbCommand so callers add input parameters by SqlDbType, each translated to the
 * provider-neutral DbType that the registered ADO.NET provider understands. Disposing the wrapper
 * disposes the command.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Solmetix.SqlServer.Contract
{
    public interface ISqlCommandWrapper : IDisposable
    {
        DbCommand Command { get; }

        void AddInParameter(string name, SqlDbType sqlDbType, object value);
    }

    public class SqlCommandWrapper : ISqlCommandWrapper
    {
        public SqlCommandWrapper(DbCommand command)
        {
            // The command is kept as given, with no null check.
            Command = command;
        }

        public DbCommand Command { get; private set; }

        public void AddInParameter(string name, SqlDbType sqlDbType, object value)
        {
            DbParameter parameter = Command.CreateParameter();

            parameter.ParameterName = name;
            // The conversion throws before Parameters.Add runs, so an unsupported type leaves the
            // command's parameter list unchanged.
            parameter.DbType = ToDbType(sqlDbType);
            parameter.Value = value;
            Command.Parameters.Add(parameter);
        }

        public void Dispose()
        {
            // Only the command is disposed; the connection it came from stays with
            // SqlDatabaseWrapper.
            Command.Dispose();
        }

        private static DbType ToDbType(SqlDbType sqlDbType)
        {
            // For example, SqlDbType.Int gives DbType.Int32, while SqlDbType.Bit or any type other
            // than SmallInt and Int throws NotSupportedException.
            switch (sqlDbType)
            {
                case SqlDbType.SmallInt:
                    return DbType.Int16;
                case SqlDbType.Int:
                    return DbType.Int32;
                default:
                    throw new NotSupportedException("No DbType for SqlDbType " + sqlDbType);
            }
        }
    }
}
