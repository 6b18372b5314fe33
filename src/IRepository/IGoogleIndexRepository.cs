/*
 * Declares the storage side of Google indexing URLs: fetch a batch of URLs not yet submitted, then
 * write back their updated records.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    public interface IGoogleIndexRepository
    {
        /// <summary>
        /// 获取没有提交过的URL集合
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        Task<List<GoogleIndexApiUrl>> UnCommitUrlsList(int count = 200);

        /// <summary>
        /// 更新Google索引urls
        /// </summary>
        /// <param name="googleIndexApiUrls"></param>
        /// <returns></returns>
        Task<int> UpdateGoogleIndexUrls(List<GoogleIndexApiUrl> googleIndexApiUrls);
    }
}
