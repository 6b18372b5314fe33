/*
 * Holds only an ID; its Tenant attribute routes it to the ScheduledTask config.
 */
using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Model.Entity.ScheduledTask
{
    [Tenant("ScheduledTask")]
    public class TaskJobLog
    {
        public int ID { get; set; }
    }
}
