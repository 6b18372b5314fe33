/*
 * A row of State and UpdateTime whose Tenant attribute routes it to the JAKMS_New config.
 */
using System;
using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    [Tenant("JAKMS_New")]
    public class BingSubmission
    {
        public int ID { get; set; }

        public int State { get; set; }

        public DateTime UpdateTime { get; set; }
    }
}
