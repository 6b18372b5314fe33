/*
 * A child row whose BMID holds a BomMaster key; it is matched on that key to fill the master's
 * BomDetailList, and Tenant routes it to JAKMS_New.
 */
using System;
using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    [Tenant("JAKMS_New")]
    public class BomDetail
    {
        public Guid BDID { get; set; }

        public Guid BMID { get; set; }

        public string PartNo { get; set; }

        public string MFG { get; set; }
    }
}
