/*
 * Carries two integer counts as a plain data object with no mapping attributes.
 */
namespace Valrelio.ScheduledTaskSystem.Model.Dto
{
    public class RfqStatisticSummaryDto
    {
        public int RfqOrderCount { get; set; }

        public int RfqDetailCount { get; set; }
    }
}
