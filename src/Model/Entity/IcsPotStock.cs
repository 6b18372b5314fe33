/*
 * Holds a single integer ID and nothing else.
 */
namespace Valrelio.ScheduledTaskSystem.Model.Entity
{
    public class IcsPotStock
    {
        public int ID { get; set; }
    }
}
