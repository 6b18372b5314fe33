/*
 * A row of integer SiteMapID, SiteMapType, FileNo and UrlCount, plus a CreateTime, with no mapping
 * attributes.
 */
using System;

namespace Valrelio.ScheduledTaskSystem.Model.Entity.PublicLib_New
{
    public class SiteMap
    {
        public int SiteMapID { get; set; }

        public int SiteMapType { get; set; }

        public int FileNo { get; set; }

        public int UrlCount { get; set; }

        public DateTime CreateTime { get; set; }
    }
}
