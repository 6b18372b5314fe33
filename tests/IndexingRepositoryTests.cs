/*
 * Integration tests for the indexing repositories. Each test seeds a table of the JAKMS_New or
 * PublicLib_New database through Db.Seed, which empties it first, then calls a repository and
 * checks the result, often by rereading rows with All. Ids the database assigns are read back
 * after seeding rather than set, and times use Db.Now so that stored values compare equal.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SqlSugar;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Model.Entity.PublicLib_New;
using Valrelio.ScheduledTaskSystem.Repository.Repository;
using Xunit;

namespace Valrelio.ScheduledTaskSystem.Repository.Tests
{
    /// <summary>
    /// Search-engine submissions, the URL queue, site maps, crawler records and settings.
    /// </summary>
    public class IndexingRepositoryTests
    {
        private readonly SqlSugarClient _db = Db.Client();

        [Fact]
        public async Task BingSubmissions_OnlyUnsentComeBack_AndOnlyStateAndUpdateTimeAreSaved()
        {
            // Two of three rows are unsent (State 0), all a day old, so a saved UpdateTime of
            // Db.Now marks which rows were written.
            await _db.Jakms().Seed(new BingSubmission { State = 0, UpdateTime = Db.Now.AddDays(-1) },
                new BingSubmission { State = 1, UpdateTime = Db.Now.AddDays(-1) }, new BingSubmission { State = 0, UpdateTime = Db.Now.AddDays(-1) });
            var repository = new BingSubmissionRepository(_db);

            var unsent = await repository.GetNotUploadBingSubmissions();
            Assert.Equal(2, unsent.Count);
            Assert.All(unsent, b => Assert.Equal(0, b.State));

            unsent.ForEach(b => { b.State = 1; b.UpdateTime = Db.Now; });
            // Saving both as sent should count 2, empty the unsent list and leave both rows
            // stamped with Db.Now.
            Assert.Equal(2, await repository.UpdateBingSubmissionsState(unsent));
            Assert.Empty(await repository.GetNotUploadBingSubmissions());
            Assert.Equal(2, (await _db.Jakms().All<BingSubmission>()).Count(b => b.UpdateTime == Db.Now));
        }

        [Fact]
        public async Task GoogleIndexUrls_OldestUncommittedFirst_AtMostCount_ThenMarkedCommitted()
        {
            // Four URLs, one of them committed; the three uncommitted ids are read back in
            // ascending order, since the database assigns them.
            await _db.Jakms().Seed(new GoogleIndexApiUrl(), new GoogleIndexApiUrl { IsCommited = true }, new GoogleIndexApiUrl(), new GoogleIndexApiUrl());
            var ids = (await _db.Jakms().All<GoogleIndexApiUrl>()).Where(u => !u.IsCommited).Select(u => u.ID).OrderBy(i => i).ToList();
            var repository = new GoogleIndexRepository(_db);

            // With 2, the two lowest uncommitted ids come back in order; after they are marked
            // committed, the call without a count returns just the third.
            var urls = await repository.UnCommitUrlsList(2);
            Assert.Equal(ids.Take(2), urls.Select(u => u.ID));

            urls.ForEach(u => u.IsCommited = true);
            Assert.Equal(2, await repository.UpdateGoogleIndexUrls(urls));
            Assert.Equal(ids.Skip(2), (await repository.UnCommitUrlsList()).Select(u => u.ID));
        }

        [Fact]
        public async Task SiteMaps_ByTypeInOrder_LatestOfAType_UpdateAndAdd_AndNewProductDescriptions()
        {
            // By creation time the order is type 1 file 1, then type 2, then type 1 file 2, so the
            // expected order (1,1), (1,2), (2,1) shows sorting by type and then file number, not
            // by creation; type 3 is left out by the filter.
            await _db.PublicLib().Seed(new SiteMap { SiteMapType = 2, FileNo = 1, CreateTime = Db.Now.AddDays(-2) },
                new SiteMap { SiteMapType = 1, FileNo = 2, CreateTime = Db.Now.AddDays(-1) }, new SiteMap { SiteMapType = 1, FileNo = 1, CreateTime = Db.Now.AddDays(-3) },
                new SiteMap { SiteMapType = 3, FileNo = 1, CreateTime = Db.Now });
            var repository = new GenerateSiteMapRepository(_db);

            var maps = await repository.GetSiteMapListByType(new List<int> { 1, 2 });
            Assert.Equal(new[] { (1, 1), (1, 2), (2, 1) }, maps.Select(m => (m.SiteMapType, m.FileNo)));
            // An empty type list gives an empty list.
            Assert.Empty(await repository.GetSiteMapListByType(new List<int>()));

            // Of the two type-1 maps, file 2, made a day ago, is newer than file 1, made three
            // days ago; a type with no maps gives null.
            var latest = await repository.GetLatestSiteMapByType(1);
            Assert.Equal(2, latest.FileNo);
            Assert.Null(await repository.GetLatestSiteMapByType(9));

            // Three fields change, but the reread row has the new count and time with FileNo still
            // 2, so the update is expected to leave FileNo as stored.
            latest.UrlCount = 500;
            latest.FileNo = 7;
            latest.CreateTime = Db.Now;
            Assert.Equal(1, await repository.UpdateSiteMap(latest));
            var saved = (await _db.PublicLib().All<SiteMap>()).Single(m => m.SiteMapID == latest.SiteMapID);
            Assert.Equal((500, 2, Db.Now), (saved.UrlCount, saved.FileNo, saved.CreateTime));

            // Adding a third type-1 map makes the type filter return three rows.
            Assert.Equal(1, await repository.AddSiteMap(new SiteMap { SiteMapType = 1, FileNo = 3, CreateTime = Db.Now.AddDays(-5) }));
            Assert.Equal(3, (await repository.GetSiteMapListByType(new List<int> { 1 })).Count);

            // Rows are 1, 3 and 5 hours old plus one an hour ahead; from 4 hours back only the 3-
            // and 1-hour-old rows come back, oldest first, so the older row and the future row
            // both fall outside the range.
            await _db.Jakms().Seed(new ProductDescription { CreateTime = Db.Now.AddHours(-1) }, new ProductDescription { CreateTime = Db.Now.AddHours(-3) },
                new ProductDescription { CreateTime = Db.Now.AddHours(-5) }, new ProductDescription { CreateTime = Db.Now.AddHours(1) });
            var descriptions = await repository.GetProductDescriptionListInTimeRange(Db.Now.AddHours(-4));
            Assert.Equal(new[] { Db.Now.AddHours(-3), Db.Now.AddHours(-1) }, descriptions.Select(d => d.CreateTime));
        }

        [Fact]
        public async Task Crawlers_FirstMatch_ListAllWhenNoFilter_AndAdd()
        {
            await _db.Jakms().Seed<CrawlerList>();
            var repository = new CrawlerRepository(_db);
            // Each Add reports one inserted row; the database assigns the ids, so the newest is
            // found as the maximum.
            Assert.Equal(1, await repository.Add(new CrawlerList()));
            Assert.Equal(1, await repository.Add(new CrawlerList()));

            // A null filter lists every row.
            var all = await repository.GetCrawlerList(null);
            Assert.Equal(2, all.Count);
            var id = all.Max(c => c.ID);
            Assert.Equal(id, (await repository.GetCrawlerList(c => c.ID == id)).Single().ID);
            // Ids are whole numbers and id is the largest, so ID > id - 1 matches only that row,
            // and ID > id matches nothing and gives null.
            Assert.Equal(id, (await repository.GetFirstCrawler(c => c.ID > id - 1)).ID);
            Assert.Null(await repository.GetFirstCrawler(c => c.ID > id));
        }

        [Fact]
        public async Task Setting_IsTheSettingsRow_OrNullWhenThereIsNone()
        {
            var repository = new CommonRepository(_db);
            // An empty settings table gives null; with one row, that row is the setting.
            await _db.Jakms().Seed<Setting>();
            Assert.Null(await repository.GetSetting());

            await _db.Jakms().Seed(new Setting());
            Assert.Equal((await _db.Jakms().All<Setting>()).Single().ID, (await repository.GetSetting()).ID);
        }
    }
}
