/*
 * A row of string fields, three bool flags and an integer IsHotMfg. OwnSite is a string here,
 * unlike the integer OwnSite of ReferrerRecord.
 */
namespace Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New
{
    public class TProduct
    {
        public int ID { get; set; }

        public int IsHotMfg { get; set; }

        public string MFG { get; set; }

        public string PartNo { get; set; }

        public string Description { get; set; }

        public string Package { get; set; }

        public string ProductUrl { get; set; }

        public bool InOctopart { get; set; }

        public bool InOemstrade { get; set; }

        public bool InDigipart { get; set; }

        public string OwnSite { get; set; }
    }
}
