/*
 * Checks that a UnitOfWork transaction covers writes to two databases through one client. A
 * separate client only ever sees committed rows, so rolling back or disposing without a commit, in
 * both the sync and async forms, leaves nothing behind. UnitOfWork<T> and StoreDbContext are
 * checked the same way: their repositories must share the unit's client so that one transaction
 * covers them. A client with only the JAKMS_New config is expected to make repository construction
 * fail.
 */
using System;
using System.Threading.Tasks;
using SqlSugar;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Model.Entity.PublicLib_New;
using Valrelio.ScheduledTaskSystem.Model.Entity.ScheduledTask;
using Valrelio.ScheduledTaskSystem.Repository.Repository;
using Valrelio.ScheduledTaskSystem.Repository.UnitOfWorks;
using Xunit;

namespace Valrelio.ScheduledTaskSystem.Repository.Tests
{
    public class UnitOfWorkTests
    {
        /// <summary>
        /// A separate client used only to read from outside the unit's transaction, so counts show
        /// committed rows only.
        /// </summary>
        private readonly SqlSugarClient _db = Db.Client();

        /// <summary>
        /// Writes a crawler record in JAKMS_New and a site map in PublicLib_New.
        /// </summary>
        private static async Task Write(IUnitOfWork unit)
        {
            // Both repositories are built on unit.Db, so both writes join whatever transaction the
            // unit has open.
            await new CrawlerRepository(unit.Db).Add(new CrawlerList());
            await new GenerateSiteMapRepository(unit.Db).AddSiteMap(new SiteMap { SiteMapType = 1, CreateTime = Db.Now });
        }

        private async Task<(int, int)> Count() => ((await _db.Jakms().All<CrawlerList>()).Count, (await _db.PublicLib().All<SiteMap>()).Count);

        [Fact]
        public async Task UnitOfWork_CommitKeepsTheWritesOnBothDatabases_RollbackAndDisposeDiscardThem()
        {
            await _db.Jakms().Seed<CrawlerList>();
            await _db.PublicLib().Seed<SiteMap>();

            using (var unit = new UnitOfWork(Db.Client()))
            {
                unit.BeginTran();
                await Write(unit);
                // The writes are not yet committed, so the outside client still counts none in
                // either database.
                Assert.Equal((0, 0), await Count());
                unit.RollbackTran();
            }
            using (var unit = new UnitOfWork(Db.Client()))
            {
                unit.BeginTran();
                // The unit is disposed with no commit, and this must discard the writes just like
                // a rollback.
                await Write(unit);
            }
            await using (var unit = new UnitOfWork(Db.Client()))
            {
                await unit.BeginTranAsync();
                await Write(unit);
            }
            await using (var unit = new UnitOfWork(Db.Client()))
            {
                await unit.BeginTranAsync();
                await Write(unit);
                await unit.RollbackTranAsync();
            }
            // None of the four runs above committed, so both tables stay empty.
            Assert.Equal((0, 0), await Count());

            using (var unit = new UnitOfWork(Db.Client()))
            {
                unit.BeginTran();
                await Write(unit);
                unit.Commit();
            }
            await using (var unit = new UnitOfWork(Db.Client()))
            {
                await unit.BeginTranAsync();
                await Write(unit);
                await unit.CommitAsync();
            }
            // Only the sync commit and the async commit persisted, giving two rows in each
            // database.
            Assert.Equal((2, 2), await Count());
        }

        [Fact]
        public async Task GetMyRepository_IsBoundToTheUnitsClient_AndCommitReturnsTrue()
        {
            await _db.Jakms().Seed<Mailbox>();
            using var unit = new UnitOfWork<Mailbox>(Db.Client());
            var repository = unit.GetMyRepository<SimpleClient<Mailbox>>();
            // The repository must use the unit's own client, otherwise its inserts would fall
            // outside the unit's transaction.
            Assert.Same(unit.Db, repository.Context);

            unit.BeginTran();
            // GetConnectionScopeWithAttr picks the connection configured for Mailbox, on the same
            // client that holds the transaction.
            await repository.Context.AsTenant().GetConnectionScopeWithAttr<Mailbox>().Insertable(new Mailbox()).ExecuteCommandAsync();
            Assert.Empty(await _db.Jakms().All<Mailbox>());
            // Commit returns true on success.
            Assert.True(unit.Commit());
            Assert.Single(await _db.Jakms().All<Mailbox>());
        }

        [Fact]
        public async Task StoreDbContext_RepositoriesWriteInItsTransaction_EachInItsEntitysDatabase()
        {
            await _db.Jakms().Seed<BingSubmission>();
            await _db.Tasks().Seed<TaskJobLog>();
            async Task Write(StoreDbContext context)
            {
                await context.BingSubmissionRepository.Context.Insertable(new BingSubmission { UpdateTime = Db.Now }).ExecuteCommandAsync();
                // TaskJobLog lands in the Tasks database while BingSubmission lands in JAKMS, yet
                // both are inside the context's one transaction.
                await context.TaskJobLog.Context.Insertable(new TaskJobLog()).ExecuteCommandAsync();
            }
            StoreDbContext Create()
            {
                // The context and both repositories share this one client, which is what lets
                // BeginTran on the context cover both inserts.
                var client = Db.Client();
                return new StoreDbContext(client)
                {
                    BingSubmissionRepository = new BingSubmissionRepository(client),
                    TaskJobLog = new BaseRepository<TaskJobLog>(client)
                };
            }

            using (var context = Create())
            {
                context.BeginTran();
                await Write(context);
            }
            // The context was disposed without a commit, so neither database keeps its row.
            Assert.Empty(await _db.Jakms().All<BingSubmission>());
            Assert.Empty(await _db.Tasks().All<TaskJobLog>());

            using (var context = Create())
            {
                context.BeginTran();
                await Write(context);
                context.Commit();
            }
            Assert.Single(await _db.Jakms().All<BingSubmission>());
            Assert.Single(await _db.Tasks().All<TaskJobLog>());
        }

        [Fact]
        public void Repositories_NeedTheThreeConfigsOnTheClient()
        {
            // Only the JAKMS_New config is registered, so building CrawlerRepository is expected
            // to throw InvalidOperationException.
            var client = new SqlSugarClient(new() { new ConnectionConfig { ConfigId = "JAKMS_New", ConnectionString = Db.Server } });
            Assert.Throws<InvalidOperationException>(() => new CrawlerRepository(client));
        }
    }
}
