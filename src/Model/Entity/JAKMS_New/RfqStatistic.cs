/*
 * A row holding the same two integer counts as RfqStatisticSummaryDto, plus an ID and a
 * CreateTime.
 */
using System;

namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    public class RfqStatistic
    {
        public int ID { get; set; }

        public DateTime CreateTime { get; set; }

        public int RfqOrderCount { get; set; }

        public int RfqDetailCount { get; set; }
    }
}
