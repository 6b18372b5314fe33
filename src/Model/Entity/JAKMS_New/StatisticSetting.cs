/*
 * Holds a single integer ID, with no attributes.
 */
namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    public class StatisticSetting
    {
        public int ID { get; set; }
    }
}
