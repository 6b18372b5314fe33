using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Repository.Reposity.Data.Model;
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
}
