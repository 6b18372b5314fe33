/*
 * Integration tests that seed tables through the Jakms() scope of a shared client and then check
 * what each repository returns when built on that same client. The assertions cover offset paging,
 * newest-first paging before a cutoff time, which products count as popular, and the column layout
 * of the three promotion feeds. The promotion test runs its steps in order on purpose: the delete
 * and the price changes decide which rows and quantities the feeds show afterwards.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using SqlSugar;
using Valrelio.ScheduledTaskSystem.Model.Entity;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Model.Enum;
using Valrelio.ScheduledTaskSystem.Repository.Repository;
using Xunit;

namespace Valrelio.ScheduledTaskSystem.Repository.Tests
{
    /// <summary>
    /// Stock rows, product descriptions and keywords, price filters and promotion products.
    /// </summary>
    public class ProductRepositoryTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own client from
        /// Db.Client().
        /// </summary>
        private readonly SqlSugarClient _db = Db.Client();

        [Fact]
        public async Task IcsPotStocks_ImportCountAndPageByOffset()
        {
            await _db.Jakms().Seed<IcsPotStock>();
            var repository = new IcsPotStocksRepository(_db);
            await repository.ImportIcsPotStock(Enumerable.Range(0, 5).Select(_ => new IcsPotStock()).ToList());

            Assert.Equal(5, await repository.GetIcsPotStockCount());
            Assert.Equal(2, (await repository.GetIcsPotStocks(2, 2)).Count);
            // The first argument is an offset, not a page number: with five rows, skipping four
            // leaves exactly one.
            Assert.Single(await repository.GetIcsPotStocks(4, 2));
        }

        [Fact]
        public async Task ProductDescriptions_BeforeATimeNewestFirstByPage_Updated_AndAllKeywords()
        {
            // The +1 hour row lies after Db.Now, so it must never appear in the pages that
            // BeforeDateTimePage returns.
            await _db.Jakms().Seed(new ProductDescription { CreateTime = Db.Now.AddHours(-3) }, new ProductDescription { CreateTime = Db.Now.AddHours(-1) },
                new ProductDescription { CreateTime = Db.Now.AddHours(1) }, new ProductDescription { CreateTime = Db.Now.AddHours(-2) });
            var repository = new ProductDescriptionRepository(_db);

            var first = await repository.BeforeDateTimePage(Db.Now, 1, 2);
            // Page 1 of size 2 holds the two newest rows before Db.Now, which are -1 and then -2.
            // Page 2 holds only -3, so pages here are numbered from 1.
            Assert.Equal(new[] { Db.Now.AddHours(-1), Db.Now.AddHours(-2) }, first.Select(d => d.CreateTime));
            Assert.Equal(Db.Now.AddHours(-3), (await repository.BeforeDateTimePage(Db.Now, 2, 2)).Single().CreateTime);

            // Adding 5 hours moves these rows to +4 and +3, past Db.Now, so only the -3 row is
            // left before the cutoff.
            first.ForEach(d => d.CreateTime = d.CreateTime.AddHours(5));
            Assert.Equal(2, await repository.UpdateList(first));
            Assert.Single(await repository.BeforeDateTimePage(Db.Now));

            await _db.Jakms().Seed(new ProductDescriptionKeyword(), new ProductDescriptionKeyword());
            Assert.Equal(2, (await new ProductDescriptionKeywordRepository(_db).GetAll()).Count);
        }

        [Fact]
        public async Task PriceFilters_OfTheGivenProducts()
        {
            await _db.Jakms().Seed(new PriceFilter { ProductID = 1 }, new PriceFilter { ProductID = 2 }, new PriceFilter { ProductID = 1 });
            var filters = await new ProductPriceRepository(_db).GetPriceFilterListByProductIds(new List<int> { 1, 3 });
            // Product 3 has no filters and product 2 was not asked for, so both rows come from
            // product 1.
            Assert.Equal(new[] { 1, 1 }, filters.Select(f => f.ProductID));
        }

        [Fact]
        public async Task PromotionProducts_DeletePageSampleAndPrices_AndTheThreeFeeds()
        {
            var popular = (int)VoteMfgEnum.OnPopularMfg;
            // Only D is seeded with IsHotMfg equal to the popular value. The feed checks below
            // show that D, a mall row in Octopart, is the row the delete removes.
            await _db.Jakms().Seed(new TProduct { IsHotMfg = popular + 1, PartNo = "A", MFG = "TI", Package = "SOP8", ProductUrl = "/a", OwnSite = "mall", InOctopart = true, InDigipart = true },
                new TProduct { IsHotMfg = popular + 1, PartNo = "B", OwnSite = "mall", InOemstrade = true, InOctopart = true },
                new TProduct { IsHotMfg = popular + 1, PartNo = "C", OwnSite = "other", InOctopart = true, InOemstrade = true, InDigipart = true },
                new TProduct { IsHotMfg = popular, PartNo = "D", OwnSite = "mall", InOctopart = true });
            // IDs are assigned when the rows are stored, so they are looked up by PartNo.
            var ids = (await _db.Jakms().All<TProduct>()).ToDictionary(p => p.PartNo, p => p.ID);
            await _db.Jakms().Seed(new TPrice { ID = ids["C"], Qty = 1 });
            var repository = new PromotionProductRepository(_db);

            Assert.Equal(1, await repository.DelUnPopularBrandProduct());
            // Only C has a TPrice row, and the first page returns C alone.
            Assert.Equal(new[] { "C" }, (await repository.GetListPage(1, 2)).Select(p => p.PartNo));
            // The one price row removed is the one seeded for C.
            Assert.Equal(1, await repository.DelAllPromotionProductPrice());
            Assert.Equal(3, await repository.AddPromotionProductPriceList(ids.Values.Take(3).Select(id => new TPrice { ID = id, Qty = 5, PriceUSD1 = 1.5m }).ToList()));
            Assert.Equal(2, await repository.AddPromotionProductPriceList(new List<TPrice> { new() { ID = ids["A"], Qty = 7 }, new() { ID = ids["B"], Qty = 9 } }));

            var octopart = await repository.GetOctopartPromotionData("mall");
            Assert.Equal(new[] { "distributor-url", "manufacturer", "mpn", "sku", "quantity", "price-break-1", "price-usd-1" },
                octopart.Columns.Cast<DataColumn>().Take(7).Select(c => c.ColumnName));
            // Row A is expected as url /a, manufacturer TI, mpn A, sku A and quantity 7. The
            // quantity comes from the second price batch, not the first, where it was 5.
            Assert.Equal(new object[] { "/a", "TI", "A", "A", 7 }, octopart.Rows.Cast<DataRow>().OrderBy(r => r["mpn"]).First().ItemArray.Take(5));
            // C belongs to another site and D was deleted, so the mall feed lists only A and B.
            Assert.Equal(new[] { "A", "B" }, octopart.Rows.Cast<DataRow>().Select(r => (string)r["mpn"]).OrderBy(p => p));
            // C also has the Oemstrade flag but belongs to another site, so B is the only mall
            // match.
            Assert.Equal(new[] { "B" }, (await repository.GetOemstradePromotionData("mall")).Rows.Cast<DataRow>().Select(r => r["manufacturer_part"]));
            var digipart = await repository.GetDigipartPromotionData("mall");
            // The Packaging column carries the product's Package value.
            Assert.Equal(("A", "SOP8"), ((string)digipart.Rows.Cast<DataRow>().Single()["SKU"], (string)digipart.Rows[0]["Packaging"]));

            // MainCategoryId cycles 0, 1, 2, giving three rows in each category.
            await _db.Jakms().Seed(Enumerable.Range(0, 9).Select(i => new TProduct_V1 { MainCategoryId = i % 3 }).ToArray());
            Assert.Equal(6, (await repository.GetRandomList()).Count);
            var sample = await repository.GetRandomListByMainCategoryIds(new List<int> { 0, 2 }, 2);
            // Two rows per requested category: categories 0 and 2 give four rows.
            Assert.Equal(new[] { 0, 0, 2, 2 }, sample.Select(p => p.MainCategoryId).OrderBy(i => i));
            // An empty category list returns no rows.
            Assert.Empty(await repository.GetRandomListByMainCategoryIds(new List<int>()));
        }
    }
}
