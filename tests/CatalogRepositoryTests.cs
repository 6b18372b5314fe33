/*
 * Integration tests that run the catalog repositories against live databases through
 * SqlSugarClient. Each test seeds JAKMS_New tables with Db.Seed, which empties a table before
 * inserting, then calls a repository and checks its answer, often against rows read back with All.
 * xUnit builds the class anew for every test, so each test gets its own client. Times come from
 * Db.Now, cut to whole seconds, so values read back from DATETIME columns compare equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SqlSugar;
using Valrelio.ScheduledTaskSystem.Model.Entity;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Repository.Repository;
using Xunit;

namespace Valrelio.ScheduledTaskSystem.Repository.Tests
{
    /// <summary>
    /// Categories, their attribute rows, custom prices and custom products.
    /// </summary>
    public class CatalogRepositoryTests
    {
        /// <summary>
        /// A new client per test, since xUnit makes a fresh instance of the class for each test;
        /// its three configs come from Db.Client.
        /// </summary>
        private readonly SqlSugarClient _db = Db.Client();

        [Fact]
        public async Task CategoryAttributeData_OverAMonthOldComeBack_AndUpdatingThemWritesTheWholeRow()
        {
            // Of these two rows only the first, two months old, is over a month; the one 20 days
            // old must stay out, so Single below shows the cutoff lies between them.
            await _db.Jakms().Seed(new CategoryAttributeData { UpdateTime = Db.Now.AddMonths(-2) }, new CategoryAttributeData { UpdateTime = Db.Now.AddDays(-20) });
            var repository = new CategoryAttributeDataRepository(_db);

            var old = await repository.GetOverMonthNotUpdatedList();
            Assert.Equal(Db.Now.AddMonths(-2), old.Single().UpdateTime);

            // Moving the row's time to now should make the update touch one row and take the row
            // out of the over-a-month list; reading it back shows the new time was stored.
            old[0].UpdateTime = Db.Now;
            Assert.Equal(1, await repository.UpdateByList(old));
            Assert.Empty(await repository.GetOverMonthNotUpdatedList());
            Assert.Contains(await _db.Jakms().All<CategoryAttributeData>(), c => c.ID == old[0].ID && c.UpdateTime == Db.Now);
        }

        [Fact]
        public async Task PopularList_HoldsOnlyPopularCategories()
        {
            // One popular and one not, so a query that let both through would fail Single.
            await _db.Jakms().Seed(new CustomCategory { InPopular = true }, new CustomCategory { InPopular = false });
            Assert.True((await new CustomCategoryRepository(_db).GetPopularList()).Single().InPopular);
        }

        [Fact]
        public async Task CustomPrices_DisabledAfter10DaysOrPastCutoff_FoundByProductOrPart_InsertedAndUpdated()
        {
            // Traced against the asserts below: product 1, untouched for 11 days, is the one row
            // the 10-day call disables, while 2 at 9 days stays on; product 3, cut off yesterday,
            // is the one the cutoff call disables and marks expired, while 4, cut off tomorrow,
            // stays on; 5 and 7 only serve the lookups, and 7 is never enabled.
            await _db.Jakms().Seed(new CustomPrice { ProductID = 1, EnabledPrice = true, UpdateTime = Db.Now.AddDays(-11) },
                new CustomPrice { ProductID = 2, EnabledPrice = true, UpdateTime = Db.Now.AddDays(-9) },
                new CustomPrice { ProductID = 3, EnabledPrice = true, UpdateTime = Db.Now, CutoffTime = Db.Now.AddDays(-1) },
                new CustomPrice { ProductID = 4, EnabledPrice = true, UpdateTime = Db.Now, CutoffTime = Db.Now.AddDays(1) },
                new CustomPrice { ProductID = 5, EnabledPrice = true, UpdateTime = Db.Now, PartNo = "LM317", MFG = "TI" },
                new CustomPrice { ProductID = 7, UpdateTime = Db.Now, PartNo = "LM358" });
            var repository = new CustomPriceRepository(_db);

            Assert.Equal(1, await repository.DisableCustomPriceOverLast10Day());
            Assert.Equal(1, await repository.DisableCustomPriceOverLastDay());
            var prices = await repository.GetByIds(new List<int> { 1, 2, 3, 4, 5 });
            // Tuples are (ProductID, EnabledPrice, IsExpired); only the cutoff call is expected to
            // set IsExpired, as product 1 ends disabled yet not expired.
            Assert.Equal(new[] { (1, false, false), (2, true, false), (3, false, true), (4, true, false), (5, true, false) },
                prices.OrderBy(p => p.ProductID).Select(p => (p.ProductID, p.EnabledPrice, p.IsExpired)));
            // An empty id list is expected to give an empty list rather than an error.
            Assert.Empty(await repository.GetByIds(new List<int>()));

            // Part and maker must both match, so the wrong maker gives null; with null as maker,
            // product 7, whose maker was never set, is still found.
            Assert.Equal(5, (await repository.GetByPartNoMFG("LM317", "TI")).ProductID);
            Assert.Null(await repository.GetByPartNoMFG("LM317", "ST"));
            Assert.Equal(7, (await repository.GetByPartNoMFG("LM358", null)).ProductID);

            // Insert and update report success as true; an update for ID -1, which no row has,
            // reports false.
            Assert.True(await repository.InsertCustomPrice(new CustomPrice { ProductID = 6, PartNo = "NE555", MFG = "ST", UpdateTime = Db.Now }));
            var added = await repository.GetByPartNoMFG("NE555", "ST");
            added.EnabledPrice = true;
            Assert.True(await repository.UpdateCustomPrice(added));
            Assert.False(await repository.UpdateCustomPrice(new CustomPrice { ID = -1, UpdateTime = Db.Now }));
            // prices still holds products 1 to 5 as read above; turning them all off and saving
            // leaves product 6, enabled just before, as the only enabled row, since 7 was never
            // on.
            prices.ForEach(p => p.EnabledPrice = false);
            Assert.True(await repository.UpdateCustomPrices(prices));
            Assert.Equal(new[] { 6 }, (await _db.Jakms().All<CustomPrice>()).Where(p => p.EnabledPrice).Select(p => p.ProductID));
        }

        [Fact]
        public async Task CustomProducts_ByIdsOrFeature_SetFeatured_ClearHot_Add_AddOrUpdate_FilteredList()
        {
            // Seed with no rows just empties the table, so AddList's count of 3 covers only these
            // inserts.
            await _db.Jakms().Seed<CustomProduct>();
            var repository = new CustomProductRepository(_db);
            Assert.Equal(3, await repository.AddList(new List<CustomProduct> { new() { ProductID = 1, IsHot = true, UpdateTime = Db.Now },
                new() { ProductID = 2, IsFeatured = true, UpdateTime = Db.Now }, new() { ProductID = 3, IsHot = true, UpdateTime = Db.Now } }));

            // Listing product 3 also brings back product 2, which is featured, while product 1 is
            // neither listed nor featured; the result is the listed ids plus the featured rows.
            var listed = await repository.GetListByIdsAndFeature(new List<int?> { 3 });
            Assert.Equal(new[] { 2, 3 }, listed.Select(p => p.ProductID).OrderBy(i => i));

            // Product 1 becomes featured; UpdateIsNotHot then reports two rows, and afterwards no
            // product is hot, as the tuples (ProductID, IsFeatured, IsHot) show.
            Assert.Equal(1, await repository.UpdateIsFeatured(new List<CustomProduct> { new() { ProductID = 1, IsFeatured = true, IsHot = false, UpdateTime = Db.Now } }));
            Assert.Equal(2, await repository.UpdateIsNotHot());
            Assert.Equal(new[] { (1, true, false), (2, true, false), (3, false, false) },
                (await repository.GetList()).OrderBy(p => p.ProductID).Select(p => (p.ProductID, p.IsFeatured, p.IsHot)));

            // Product 3 already exists and 4 does not; the count of 2 and the total of four rows
            // below show that 3 was updated in place and 4 was added.
            Assert.Equal(2, await repository.AddOrUpdateList(new List<CustomProduct> { new() { ProductID = 3, IsHot = true, UpdateTime = Db.Now },
                new() { ProductID = 4, IsHot = true, UpdateTime = Db.Now } }));
            var hot = await repository.GetList(p => p.IsHot == true);
            Assert.Equal(new[] { 3, 4 }, hot.Select(p => p.ProductID).OrderBy(i => i));
            // With 1 as the second argument only one of the two hot rows comes back.
            Assert.Single(await repository.GetList(p => p.IsHot == true, 1));
            Assert.Equal(4, (await repository.GetList()).Count);
        }

        [Fact]
        public async Task DisplayStoreCustomPrices_PendingList_SetState_Delete()
        {
            // The guids are made here so that rows can be named in the asserts; done has State 1,
            // and the others keep the default.
            var (first, second, done) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
            await _db.Jakms().Seed(new DisplayStoreCustomPrice { Id = first, UpdateTime = Db.Now.AddDays(-1) },
                new DisplayStoreCustomPrice { Id = second, UpdateTime = Db.Now.AddDays(-1) }, new DisplayStoreCustomPrice { Id = done, State = 1, UpdateTime = Db.Now.AddDays(-1) });
            var repository = new DisplayStoreCustomPriceRepository(_db);

            // Only the two rows without State 1 are pending; setting first to state 2 takes it out
            // of the list, and an empty id list reports false.
            Assert.Equal(new[] { first, second }.OrderBy(g => g), (await repository.GetDisplayStoreCustomPriceList()).Select(p => p.Id).OrderBy(g => g));
            Assert.True(await repository.UpdateDisplayStoreCustomPriceState(new List<Guid> { first }, 2));
            Assert.False(await repository.UpdateDisplayStoreCustomPriceState(new List<Guid>(), 2));
            Assert.Equal(second, (await repository.GetDisplayStoreCustomPriceList()).Single().Id);

            // Both listed ids are removed, done included, though its state is 1 and the argument
            // is 2, which leaves only second.
            Assert.True(await repository.DelDisplayStoreCustomPrices(new List<Guid> { first, done }, 2));
            Assert.Equal(second, (await _db.Jakms().All<DisplayStoreCustomPrice>()).Single().Id);
        }
    }
}
