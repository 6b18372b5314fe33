/*
 * The database assigns the integer ID as an identity, so inserts leave it out; also holds an
 * UpdateTime.
 */
using System;
using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    public class CategoryAttributeData
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int ID { get; set; }

        public DateTime UpdateTime { get; set; }
    }
}
