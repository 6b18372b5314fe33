/*
 * A row whose primary key, ProductID, is supplied by the caller rather than generated, plus two
 * flags and an UpdateTime.
 */
using System;
using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    public class CustomProduct
    {
        [SugarColumn(IsPrimaryKey = true)]
        public int ProductID { get; set; }

        public bool IsFeatured { get; set; }

        public bool IsHot { get; set; }

        public DateTime UpdateTime { get; set; }
    }
}
