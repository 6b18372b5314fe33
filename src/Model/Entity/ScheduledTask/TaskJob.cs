/*
 * A row of ID, TaskJobName and an integer Status; no Tenant attribute routes it.
 */
namespace Valrelio.ScheduledTaskSystem.Model.Entity.ScheduledTask
{
    public class TaskJob
    {
        public int ID { get; set; }

        public string TaskJobName { get; set; }

        public int Status { get; set; }
    }
}
