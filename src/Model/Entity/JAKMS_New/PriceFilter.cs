/*
 * A row of an integer ID and a ProductID.
 */
namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    public class PriceFilter
    {
        public int ID { get; set; }

        public int ProductID { get; set; }
    }
}
