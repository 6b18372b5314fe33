/*
 * A row of an integer ID and an IsCommited flag, with no Tenant attribute.
 */
namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    public class GoogleIndexApiUrl
    {
        public int ID { get; set; }

        public bool IsCommited { get; set; }
    }
}
