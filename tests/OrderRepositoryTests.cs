/*
 * Integration tests for the order and scheduling repositories: rows are seeded into the JAKMS_New
 * or ScheduledTask database with Db.Seed, a repository is called, and its answer is checked. Most
 * seeded sets are built so that each left-out row breaks one condition. Date ranges run from a
 * start some days back to Db.Now, and rows stamped exactly Db.Now are expected to fall outside, so
 * the end of each range is exclusive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Extension;
using SqlSugar;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Model.Entity.ScheduledTask;
using Valrelio.ScheduledTaskSystem.Model.Enum;
using Valrelio.ScheduledTaskSystem.Repository.Repository;
using Xunit;

namespace Valrelio.ScheduledTaskSystem.Repository.Tests
{
    /// <summary>
    /// Quote orders and their statistics, referrer records, sales orders and the job schedule.
    /// </summary>
    public class OrderRepositoryTests
    {
        private readonly SqlSugarClient _db = Db.Client();

        [Fact]
        public async Task QuoteOrders_InRangeWithTheirLines_AndLinesByIdPartOrMaker()
        {
            // Besides the kept order, one is cancelled (Status -1), one comes from source 2 and
            // one is made at Db.Now, the end of the range; each of these is expected to drop out.
            var (kept, cancelled, other, late) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
            await _db.Jakms().Seed(new BomMaster { BMID = kept, OrderSource = 1, CreateTime = Db.Now.AddDays(-1) },
                new BomMaster { BMID = cancelled, Status = -1, OrderSource = 1, CreateTime = Db.Now.AddDays(-1) },
                new BomMaster { BMID = other, OrderSource = 2, CreateTime = Db.Now.AddDays(-1) }, new BomMaster { BMID = late, OrderSource = 1, CreateTime = Db.Now });
            // Two lines belong to the kept order and one to the late order, so the kept order must
            // carry exactly its own two lines.
            var line = new BomDetail { BDID = Guid.NewGuid(), BMID = kept, PartNo = "LM317", MFG = "TI" };
            await _db.Jakms().Seed(line, new BomDetail { BDID = Guid.NewGuid(), BMID = kept, PartNo = "NE555", MFG = "TI" },
                new BomDetail { BDID = Guid.NewGuid(), BMID = late, PartNo = "LM317", MFG = "ST" });
            var repository = new RFQOrderRepository(_db);

            var orders = await repository.GetRfqOrderWithDetailListInRangeOfDate(Db.Now.AddDays(-2), Db.Now);
            Assert.Equal(kept, orders.Single().BMID);
            Assert.Equal(new[] { "LM317", "NE555" }, orders[0].BomDetailList.Select(d => d.PartNo).OrderBy(p => p));

            // Lookup by line id gives a list holding that one line.
            Assert.Equal("LM317", (await repository.GetRfqOrderById(line.BDID)).Single().PartNo);
            // The given filters combine: id alone, or part with maker, finds a line, but the kept
            // line's id with the late line's maker matches nothing and gives null.
            Assert.Equal(line.BDID, (await repository.GetRfqOrderByParam(line.BDID)).BDID);
            Assert.Equal("ST", (await repository.GetRfqOrderByParam(null, "LM317", "ST")).MFG);
            Assert.Null(await repository.GetRfqOrderByParam(line.BDID, mfg: "ST"));
        }

        [Fact]
        public async Task PaymentSourceReferrers_OfTypeAndSiteInRange_EndingInCpcOrFromDigipart()
        {
            // Record builds a payment-source referrer for the mall site, a day old unless site or
            // days shift it.
            int mall = WebSiteEnum.ValreLioMall.ToInt(), type = ReferrerRecordTypeEnum.PaymentSource.ToInt();
            ReferrerRecord Record(string referrer, int site = 0, int days = -1) => new() { OwnSite = mall + site, Type = type, Referrer = referrer, CreateTime = Db.Now.AddDays(days) };
            // Only the first two survive: the third does not end in the CPC mark, the fourth is on
            // another site, the fifth sits at the range end Db.Now, and the last is three days
            // back, before the start; the mixed-case URL still matches.
            await _db.Jakms().Seed(Record("ad--CPC"), Record("https://WWW.DigiPart.com/x"), Record("ad--CPC-2"), Record("ad--CPC", site: 1),
                Record("ad--CPC", days: 0), Record("ad--CPC", days: -3));

            var records = await new ReferrerRecordRepository(_db).PaymentSourceReferrerListInDateRange(ReferrerRecordTypeEnum.PaymentSource, Db.Now.AddDays(-2), Db.Now, WebSiteEnum.ValreLioMall);
            Assert.Equal(new[] { "ad--CPC", "https://WWW.DigiPart.com/x" }, records.Select(r => r.Referrer).OrderBy(r => r));
        }

        [Fact]
        public async Task SalesOrders_ByFilter_AndSavingTheirStatus()
        {
            // Filtering on status 1 yields order 1; saving it as 3 touches one row, and a null
            // filter then lists both orders with statuses 3 and 2.
            await _db.Jakms().Seed(new SalesOrder { OrderID = 1, OrderStatus = 1 }, new SalesOrder { OrderID = 2, OrderStatus = 2 });
            var repository = new SalesOrderRepository(_db);

            var open = await repository.GetSalesOrderList(s => s.OrderStatus == 1);
            Assert.Equal(1, open.Single().OrderID);
            open[0].OrderStatus = 3;
            Assert.Equal(1, await repository.UpdateSalesOrdersStatus(open));
            Assert.Equal(new[] { 3, 2 }, (await repository.GetSalesOrderList(null)).OrderBy(s => s.OrderID).Select(s => s.OrderStatus));
        }

        [Fact]
        public async Task RfqStatistics_SettingsAddFirstRangeAndSummary()
        {
            // Seed empties each table first; the statistics table is left empty, so the four adds
            // below are its only rows.
            await _db.Jakms().Seed(new StatisticSetting());
            await _db.Jakms().Seed<RfqStatistic>();
            var repository = new StatisticRepository(_db);
            Assert.Single(await repository.GetStatisticSetting());

            // Days -3 to 0 hold order counts 1, 2, 4 and 8, with detail counts ten times those.
            foreach (var (days, orders) in new[] { (-3, 1), (-2, 2), (-1, 4), (0, 8) })
            {
                Assert.Equal(1, await repository.AddRfqStatistic(new RfqStatistic { CreateTime = Db.Now.AddDays(days), RfqOrderCount = orders, RfqDetailCount = orders * 10 }));
            }
            // Counts 4 and 8 both pass the filter, and the earlier row, 4, is expected; the call
            // without a filter must find some row.
            Assert.Equal(4, (await repository.GetRfqStatistic(r => r.RfqOrderCount > 2)).RfqOrderCount);
            Assert.NotNull(await repository.GetRfqStatistic());
            // From two days back to now the rows are day -2 and day -1 (counts 2 and 4); day -3 is
            // before the start, and day 0 is at the excluded end.
            Assert.Equal(new[] { 2, 4 }, (await repository.GetRfqStatisticListInRangeOfDate(Db.Now.AddDays(-2), Db.Now)).Select(r => r.RfqOrderCount).OrderBy(c => c));

            // Sums over those rows: orders 2 + 4 = 6 and details 20 + 40 = 60; a range with no
            // rows still gives a summary with 0 orders, not null.
            var summary = await repository.GetRfqStatisticSummary(Db.Now.AddDays(-2), Db.Now);
            Assert.Equal((6, 60), (summary.RfqOrderCount, summary.RfqDetailCount));
            Assert.Equal(0, (await repository.GetRfqStatisticSummary(Db.Now.AddDays(5), Db.Now.AddDays(6))).RfqOrderCount);
        }

        [Fact]
        public async Task TaskJobs_EnabledOnes_ByName_AndUpdatingChosenColumnsByName()
        {
            // The job with status Pause is left out of the enabled list, while the one with Pause
            // + 1 is in it.
            var pause = TaskJobStatusEnum.Pause.ToInt();
            await _db.Tasks().Seed(new TaskJob { TaskJobName = "sitemap", Status = pause + 1 }, new TaskJob { TaskJobName = "bing", Status = pause });
            var repository = new TaskJobRepository(_db);

            Assert.Equal("sitemap", (await repository.GetEnabledTaskJobList()).Single().TaskJobName);
            // bing's job is kept to compare ids later; a name with no job gives null.
            var job = await repository.GetTaskJobByName("bing");
            Assert.Null(await repository.GetTaskJobByName("google"));

            // The update matches by name, not by ID, since ID -1 still touches one row; bing
            // becomes enabled and keeps its original id.
            Assert.Equal(1, await repository.UpdateTaskJobByName(new TaskJob { ID = -1, TaskJobName = "bing", Status = pause + 1 }, t => t.Status));
            Assert.Equal(2, (await repository.GetEnabledTaskJobList()).Count);
            Assert.Equal(job.ID, (await repository.GetTaskJobByName("bing")).ID);
        }
    }
}
