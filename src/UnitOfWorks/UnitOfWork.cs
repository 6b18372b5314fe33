/*
 * Wraps a SqlSugar tenant transaction with two flags, IsTran and IsCommit, that disposal reads to
 * roll back work begun but never committed. The expected order is BeginTran or BeginTranAsync,
 * then the work, then Commit or CommitAsync, then Dispose, which always closes the connection.
 */
using SqlSugar;
using System;
using System.Threading.Tasks;

namespace Valrelio.ScheduledTaskSystem.Repository.UnitOfWorks;

public class UnitOfWork : IUnitOfWork
{
    public ITenant Tenant { get; }

    public ISqlSugarClient Db { get; }

    /// <summary>
    ///是否已经开启事务
    /// </summary>
    public bool IsTran { get; set; }
    /// <summary>
    /// 是否已经提交
    /// </summary>
    public bool IsCommit { get; set; }

    public UnitOfWork(ISqlSugarClient db)
    {
        Tenant = db.AsTenant();
        Db = db;
    }

    public void Commit()
    {
        try
        {
            // If the commit throws, the transaction is rolled back and the exception rethrown,
            // leaving IsTran true and IsCommit false.
            Tenant.CommitTran();
            IsTran = false;
            IsCommit = true;
        }
        catch (Exception)
        {
            Tenant.RollbackTran();
            throw;
        }
    }
    public async Task CommitAsync()
    {
        try
        {
            await Tenant.CommitTranAsync();
            IsTran = false;
            IsCommit = true;
        }
        catch (Exception)
        {
            await Tenant.RollbackTranAsync();
            throw;
        }
    }
    public void BeginTran()
    {
        Tenant.BeginTran();
        IsTran = true;
    }
    public async Task BeginTranAsync()
    {
        await Tenant.BeginTranAsync();
        IsTran = true;
    }

    /// <summary>
    /// Does not clear IsTran, so a later Dispose with IsCommit false calls rollback again.
    /// </summary>
    public void RollbackTran()
    {
        Tenant.RollbackTran();
    }
    public async Task RollbackTranAsync()
    {
        await Tenant.RollbackTranAsync();
    }

    public void Dispose()
    {
        // A transaction begun and not committed is rolled back here; after a successful commit
        // only the connection is closed.
        if (IsTran && !IsCommit)
        {
            this.Tenant.RollbackTran();
        }

        Db.Close();
    }

    public async ValueTask DisposeAsync()
    {
        if (IsTran && !IsCommit)
        {
            await this.Tenant.RollbackTranAsync();
        }

        Db.Close();
    }
}
