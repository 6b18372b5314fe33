/*
 * Reads the system settings row from the JAKMS_New connection of the injected client.
 */
using System.Linq;
using System.Threading.Tasks;
using SqlSugar;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository;

public class CommonRepository:ICommonRepository
{
    private readonly ISqlSugarClient _sqlSugarClient;
    public CommonRepository(ISqlSugarClient sqlSugarClient)
    {
        _sqlSugarClient = sqlSugarClient;
    }


    /// <summary>
    /// 获取系统设置配置信息
    /// </summary>
    /// <returns></returns>
    public async Task<Setting> GetSetting()
    {
        // Uses GetConnection on the tenant directly rather than a scope, and takes the first row
        // with no ordering.
        return await _sqlSugarClient.AsTenant().GetConnection("JAKMS_New").Queryable<Setting>().FirstAsync();
    }
}
