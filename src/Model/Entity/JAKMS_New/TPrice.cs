using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    public class TPrice
    {
        /// <summary>
        /// The ID of the TProduct this price belongs to.
        /// </summary>
        [SugarColumn(IsPrimaryKey = true)]
        public int ID { get; set; }

        public int Qty { get; set; }

        public decimal PriceUSD1 { get; set; }

        public decimal PriceUSD2 { get; set; }

        public decimal PriceUSD3 { get; set; }

        public decimal PriceUSD4 { get; set; }

        public decimal PriceUSD5 { get; set; }
    }
}
