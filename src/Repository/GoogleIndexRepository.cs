/*
 * Reads and marks GoogleIndexApiUrl rows in batches. UnCommitUrlsList hands out uncommitted URLs,
 * and UpdateGoogleIndexUrls writes back their IsCommited flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Extension;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class GoogleIndexRepository : BaseRepository, IGoogleIndexRepository
    {
        public GoogleIndexRepository(ISqlSugarClient mainDbClient) : base(mainDbClient)
        {
        }

        public async Task<List<GoogleIndexApiUrl>> UnCommitUrlsList(int count = 200)
        {
            // Returns at most count rows, lowest ID first, so the same rows come back on every
            // call until their IsCommited flag is set through UpdateGoogleIndexUrls.
            return await _valrelioMsNewDbClient.Queryable<GoogleIndexApiUrl>().Where(a => a.IsCommited == false)
                .OrderBy(a => a.ID).Take(count).ToListAsync();
        }

        public async Task<int> UpdateGoogleIndexUrls(List<GoogleIndexApiUrl> googleIndexApiUrls)
        {
            // Writes only IsCommited and matches each row by ID, so other changed fields in the
            // list are not saved; returns the number of affected rows.
            return await _valrelioMsNewDbClient.Updateable(googleIndexApiUrls)
                .UpdateColumns(g => new { IsCommited = g.IsCommited }).WhereColumns(g => new { ID = g.ID }).ExecuteCommandAsync();
        }
    }
}
