/*
 * A parent row in JAKMS_New keyed by BMID. BomDetailList is a one-to-many navigation, not a
 * column, and is loaded with the BomDetail rows sharing its BMID.
 */
using System;
using System.Collections.Generic;
using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    [Tenant("JAKMS_New")]
    public class BomMaster
    {
        [SugarColumn(IsPrimaryKey = true)]
        public Guid BMID { get; set; }

        public int Status { get; set; }

        public int OrderSource { get; set; }

        public DateTime CreateTime { get; set; }

        [Navigate(NavigateType.OneToMany, nameof(BomDetail.BMID))]
        public List<BomDetail> BomDetailList { get; set; }
    }
}
