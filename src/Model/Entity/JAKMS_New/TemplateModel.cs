/*
 * Holds only an integer ID and is routed by Tenant to JAKMS_New.
 */
using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    [Tenant("JAKMS_New")]
    public class TemplateModel
    {
        public int ID { get; set; }
    }
}
