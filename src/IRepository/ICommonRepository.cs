/*
 * Declares one asynchronous read that returns a single Setting entity.
 */
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using System.Threading.Tasks;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    public interface ICommonRepository
    {
        /// <summary>
        /// 获取setting账号
        /// </summary>
        /// <returns></returns>
        Task<Setting> GetSetting();
    }
}
