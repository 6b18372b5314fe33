using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    /// <summary>
    /// Gives repositories access to the main database client.
    /// </summary>
    public interface IBaseRepository
    {
        ITenant MainDbClient { get; }
    }

    /// <summary>
    /// Repository of one entity, bound to the database named by the entity's tenant attribute.
    /// </summary>
    public interface IBaseRepository<TEntity> : ISimpleClient<TEntity> where TEntity : class, new()
    {
    }
}
