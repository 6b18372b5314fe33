/*
 * Holds a single integer ID.
 */
namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    public class CrawlerList
    {
        public int ID { get; set; }
    }
}
