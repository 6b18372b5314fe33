/*
 * A row of an integer ID and an InPopular flag.
 */
namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    public class CustomCategory
    {
        public int ID { get; set; }

        public bool InPopular { get; set; }
    }
}
