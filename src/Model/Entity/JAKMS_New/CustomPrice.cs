/*
 * A row keyed by a database-assigned identity ID, with two flags and an UpdateTime. CutoffTime is
 * nullable, so an absent value reads as null rather than DateTime.MinValue.
 */
using System;
using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    public class CustomPrice
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int ID { get; set; }

        public int ProductID { get; set; }

        public string PartNo { get; set; }

        public string MFG { get; set; }

        public bool EnabledPrice { get; set; }

        public bool IsExpired { get; set; }

        public DateTime UpdateTime { get; set; }

        public DateTime? CutoffTime { get; set; }
    }
}
