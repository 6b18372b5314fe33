/*
 * Generic repository with SqlSugar's SimpleClient CRUD, whose Context is swapped for the
 * connection scope that TEntity's tenant attribute selects.
 */
using SqlSugar;
using System.Linq.Expressions;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class BaseRepository<TEntity> : SimpleClient<TEntity>, IBaseRepository<TEntity> where TEntity : class, new()
    {
        public BaseRepository(ISqlSugarClient context)
        {
            Context = context.AsTenant().GetConnectionScopeWithAttr<TEntity>();
        }
    }
}
