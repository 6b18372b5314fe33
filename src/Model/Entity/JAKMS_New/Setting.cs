/*
 * Holds a single integer ID, with no mapping attributes.
 */
namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    public class Setting
    {
        public int ID { get; set; }
    }
}
