// Replaces SqlSugar, which this project's NuGet registry does not serve: the client and tenant
// contracts.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SqlSugar
{
    /// <summary>
    /// One database's client: queries, writes and raw SQL on its connection config.
    /// </summary>
    public interface ISqlSugarClient
    {
        AdoProvider Ado { get; }

        ITenant AsTenant();

        ISugarQueryable<T> Queryable<T>() where T : class, new();

        ISugarQueryable<T> UnionAll<T>(List<ISugarQueryable<T>> queryables) where T : class, new();

        InsertableProvider<T> Insertable<T>(T insertObj) where T : class, new();

        InsertableProvider<T> Insertable<T>(List<T> insertObjs) where T : class, new();

        UpdateableProvider<T> Updateable<T>() where T : class, new();

        UpdateableProvider<T> Updateable<T>(T updateObj) where T : class, new();

        UpdateableProvider<T> Updateable<T>(List<T> updateObjs) where T : class, new();

        DeleteableProvider<T> Deleteable<T>() where T : class, new();

        StorageableProvider<T> Storageable<T>(List<T> dataList) where T : class, new();

        /// <summary>
        /// Ends the connections held open by a transaction, which discards its uncommitted work.
        /// </summary>
        void Close();
    }

    /// <summary>
    /// The connection configs of one client and the transaction that spans them.
    /// </summary>
    public interface ITenant
    {
        ISqlSugarClient GetConnection(string configId);

        ISqlSugarClient GetConnectionScope(string configId);

        /// <summary>
        /// The client of the config named by T's <see cref="TenantAttribute"/>.
        /// </summary>
        ISqlSugarClient GetConnectionScopeWithAttr<T>();

        void BeginTran();

        Task BeginTranAsync();

        void CommitTran();

        Task CommitTranAsync();

        void RollbackTran();

        Task RollbackTranAsync();
    }
}
