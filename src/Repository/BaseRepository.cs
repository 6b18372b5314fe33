/*
 * Gives each repository one tenant handle and three named connection scopes, all resolved once in
 * the constructor from the injected client. Subclasses query through the protected scope fields
 * chosen by database, and MainDbClient exposes the tenant itself for work that spans connections.
 */
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class BaseRepository:IBaseRepository
    {
        /// <summary>
        /// 租户管理数据库连接
        /// </summary>
        private ITenant _mainDbClient { get; }
        /// <summary>
        /// JAKMS_New数据库
        /// </summary>
        protected readonly ISqlSugarClient _valrelioMsNewDbClient;
        /// <summary>
        /// 定时任务管理数据库
        /// </summary>
        protected readonly ISqlSugarClient _scheduledTaskDbClient;
        /// <summary>
        /// PublicLib_New数据库
        /// </summary>
        protected readonly ISqlSugarClient _publicLibNewDbClient;

        public BaseRepository(ISqlSugarClient mainDbClient)
        {
            _mainDbClient = mainDbClient.AsTenant();
            // The scopes are looked up by configuration id, so each string must match a connection
            // id registered on the injected client.
            _valrelioMsNewDbClient = _mainDbClient.GetConnectionScope("JAKMS_New");
            _scheduledTaskDbClient = _mainDbClient.GetConnectionScope("ScheduledTask");
            _publicLibNewDbClient = _mainDbClient.GetConnectionScope("PublicLib_New");
        }
        public ITenant MainDbClient => _mainDbClient;
    }
}
