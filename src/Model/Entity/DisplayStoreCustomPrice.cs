/*
 * A plain row of a Guid Id, an integer State and an UpdateTime, with no mapping attributes.
 */
using System;

namespace Valrelio.ScheduledTaskSystem.Model.Entity
{
    public class DisplayStoreCustomPrice
    {
        public Guid Id { get; set; }

        public int State { get; set; }

        public DateTime UpdateTime { get; set; }
    }
}
