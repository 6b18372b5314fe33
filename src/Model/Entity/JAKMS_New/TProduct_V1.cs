/*
 * A row of an integer ID and a MainCategoryId.
 */
namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    public class TProduct_V1
    {
        public int ID { get; set; }

        public int MainCategoryId { get; set; }
    }
}
