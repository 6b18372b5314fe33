/*
 * Wraps a SqlSugar client and tenant behind transaction calls, with sync and async forms of begin,
 * commit and rollback.
 */
using System;
using System.Threading.Tasks;
using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Repository.UnitOfWorks
{
    public interface IUnitOfWork : IDisposable, IAsyncDisposable
    {
        ITenant Tenant { get; }

        ISqlSugarClient Db { get; }
        
        void Commit();

        Task CommitAsync();

        void BeginTran();

        Task BeginTranAsync();

        void RollbackTran();

        Task RollbackTranAsync();
    }
}
