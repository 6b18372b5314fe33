/*
 * Holds only an integer ID; the Tenant attribute routes it to JAKMS_New.
 */
using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    [Tenant("JAKMS_New")]
    public class DailyNoStockProduct
    {
        public int ID { get; set; }
    }
}
