/*
 * Unit of work that also carries typed repository properties for JAKMS_New and ScheduledTask
 * entities, so callers open a transaction through the inherited methods and reach repositories on
 * the same object. The properties are not set in the constructor, so they stay null until
 * something outside assigns them.
 */
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Model.Entity.ScheduledTask;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using Valrelio.ScheduledTaskSystem.Repository.UnitOfWorks;
using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Repository
{
    public class StoreDbContext : UnitOfWork
    {
        /// <summary>
        /// The only property typed to a specific repository interface; the rest use the generic
        /// IBaseRepository of an entity.
        /// </summary>
        public IBingSubmissionRepository BingSubmissionRepository { get; set; }
        public IBaseRepository<TaskJobLog> TaskJobLog { get; set; }
        //JAKMS_New

        public IBaseRepository<DailyNoStockProduct> DailyNoStockProduct { get; set; }
        public IBaseRepository<StockFilter> StockFilter { get; set; }
        public IBaseRepository<ExceptionLog> ExceptionLog { get; set; }
        public IBaseRepository<DataCenterErrorStatistic> DataCenterErrorStatistic { get; set; }
        public IBaseRepository<BomMaster> BomMaster { get; set; }
        public IBaseRepository<BomDetail> BomDetail { get; set; }
        public IBaseRepository<MessageTemplate> MessageTemplate { get; set; }
        public IBaseRepository<TemplateModel> TemplateModel { get; set; }
        public IBaseRepository<Mailbox> Mailbox { get; set; }
        public StoreDbContext(ISqlSugarClient dbClient) : base(dbClient)
        {
        }
    }
}
