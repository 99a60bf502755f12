namespace Solmetix.SqlServer.Contract
{
    /// <summary>
    /// Base of the data-access classes: each instance reaches the DBSolmetix connection.
    /// </summary>
    public abstract class DALBase
    {
        protected readonly SqlDatabaseWrapper DBSolmetix = new SqlDatabaseWrapper("DBSolmetix");
    }
}
