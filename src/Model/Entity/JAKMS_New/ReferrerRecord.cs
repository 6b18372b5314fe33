/*
 * A row whose ID, OwnSite and Type are plain integers, plus a Referrer string and a CreateTime.
 */
using System;

namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    public class ReferrerRecord
    {
        public int ID { get; set; }

        public int OwnSite { get; set; }

        public int Type { get; set; }

        public string Referrer { get; set; }

        public DateTime CreateTime { get; set; }
    }
}
