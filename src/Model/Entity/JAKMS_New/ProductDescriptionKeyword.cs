/*
 * Holds a single integer ID and nothing more.
 */
namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    public class ProductDescriptionKeyword
    {
        public int ID { get; set; }
    }
}
