/*
 * A row of an integer OrderID and an integer OrderStatus.
 */
namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    public class SalesOrder
    {
        public int OrderID { get; set; }

        public int OrderStatus { get; set; }
    }
}
