using System;
using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    /// <summary>
    /// A row with a database-assigned identity ID and a CreateTime.
    /// </summary>
    public class ProductDescription
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int ID { get; set; }

        public DateTime CreateTime { get; set; }
    }
}
