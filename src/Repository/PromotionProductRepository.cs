/*
 * Maintains the promotion tables TProduct and TPrice and exports them as feeds. It can clear
 * products or prices, page through products, sample random products and upsert prices. Three raw
 * SQL reads join each product to its price row on ID for one site and return a DataTable. Each
 * DataTable's column aliases become its output headers. Each feed keeps only products whose flag
 * for that feed is 1.
 */
using Common.Extension;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Model.Enum;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class PromotionProductRepository : BaseRepository, IPromotionProductRepository
    {
        public PromotionProductRepository(ISqlSugarClient mainDbClient) : base(mainDbClient)
        {
        }
        /// <summary>
        /// 删除所有不热门品牌的产品
        /// </summary>
        /// <returns></returns>
        public async Task<int> DelUnPopularBrandProduct()
        {
            // Deletes the TProduct rows whose IsHotMfg equals VoteMfgEnum.OnPopularMfg, cast to
            // int for the column comparison, and returns the deleted count.
            return await _valrelioMsNewDbClient.Deleteable<TProduct>().Where(p => p.IsHotMfg == (int)VoteMfgEnum.OnPopularMfg).ExecuteCommandAsync();
        }
        public async Task<int> DelAllPromotionProductPrice()
        {
            // With no Where clause, this empties TPrice completely.
            return await _valrelioMsNewDbClient.Deleteable<TPrice>().ExecuteCommandAsync();
        }

        public async Task<List<TProduct>> GetListPage(int pageIndex, int pageSize)
        {
            // pageIndex is zero-based here, unlike ProductDescriptionRepository's 1-based paging.
            // For example, pageIndex 2 with pageSize 50 skips 100 rows and returns rows 101 to
            // 150.
            int skipNumber = pageIndex * pageSize;
            return await _valrelioMsNewDbClient.Queryable<TProduct>().Skip(skipNumber).Take(pageSize).ToListAsync();
        }
        /// <param name="num">产品数量</param>
        /// <returns></returns>
        public async Task<List<TProduct_V1>> GetRandomList(int num = 6)
        {
            // Returns at most num rows, or fewer when the table holds fewer.
            return await _valrelioMsNewDbClient.Queryable<TProduct_V1>().OrderBy(o => Guid.NewGuid()).Take(num).ToListAsync();
        }

        public async Task<List<TProduct_V1>> GetRandomListByMainCategoryIds(List<int> mainCategoryId, int num = 4)
        {
            // Builds one query per category ID, each limited to num rows. With 3 IDs and num 4,
            // the result holds at most 12 rows. A repeated ID adds its own separate subquery.
            List<ISugarQueryable<TProduct_V1>> queryables = mainCategoryId.Select(m =>
            {
                return _valrelioMsNewDbClient.Queryable<TProduct_V1>().Where(t => t.MainCategoryId == m).OrderBy(o => Guid.NewGuid()).Take(num);
            }).ToList();

            // UNION ALL keeps duplicate rows and runs all the per-category queries as a single
            // statement.
            return await _valrelioMsNewDbClient.UnionAll(queryables).ToListAsync();
        }

        public async Task<int> AddPromotionProductPriceList(List<TPrice> prices)
        {
            // Storageable sorts the list by primary key into rows to insert and rows to update,
            // then runs both.
            return await _valrelioMsNewDbClient.Storageable(prices).ExecuteCommandAsync();
        }

        public async Task<DataTable> GetOctopartPromotionData(string ownSite)
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                // Pairs fixed break quantities 1, 10, 100, 1000 and 10000 with PriceUSD1 to
                // PriceUSD5. The hyphenated aliases are back-quoted so that they remain valid
                // identifiers.
                strSql.Append("select a.ProductUrl as `distributor-url` ,a.MFG as manufacturer,a.PartNo as mpn,a.PartNo as sku,");
                strSql.Append("b.Qty as quantity,1 as `price-break-1`,PriceUSD1 as `price-usd-1`,10 as `price-break-2`,PriceUSD2 as `price-usd-2`,");
                strSql.Append("100 as `price-break-3`,PriceUSD3 as `price-usd-3`,1000 as `price-break-4`,PriceUSD4 as `price-usd-4`,");
                strSql.Append("10000 as `price-break-5`,PriceUSD5 as `price-usd-5`,a.`Description` as description");
                // The inner join leaves out products that have no TPrice row with the same ID.
                strSql.Append(" from TProduct a inner join TPrice b on a.ID=b.ID");
                strSql.Append(" where a.InOctopart=1  and a.OwnSite=@OwnSite");

                string sqlString = strSql.ToString();

                // OwnSite is bound as a parameter, not concatenated into the SQL text.
                List<SugarParameter> sugarParameterList = new List<SugarParameter>()
                {
                        new SugarParameter("@OwnSite",ownSite)
                };
                return await _valrelioMsNewDbClient.Ado.GetDataTableAsync(sqlString, sugarParameterList);

            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public async Task<DataTable> GetOemstradePromotionData(string ownSite)
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                // Uses the same join and break quantities as the Octopart feed but different
                // header names, and it names the quantity column Stock.
                strSql.Append("select a.MFG as `manufacturer_name`,a.PartNo as `manufacturer_part`,a.`Description` as description,");
                strSql.Append("a.`ProductUrl` as `buy_now_url`,b.Qty as Stock,1 as `qty1`,PriceUSD1 as `price1`,10 as `qty2`,PriceUSD2 as `price2`,");
                strSql.Append("100 as `qty3`,PriceUSD3 as `price3`,1000 as `qty4`,PriceUSD4 as `price4`,10000 as `qty5`,PriceUSD5 as `price5`");
                strSql.Append(" from TProduct a inner join TPrice b on a.ID=b.ID");
                strSql.Append(" where a.InOemstrade=1  and a.OwnSite=@OwnSite ");

                string sqlString = strSql.ToString();

                List<SugarParameter> sugarParameterList = new List<SugarParameter>()
                {
                        new SugarParameter("@OwnSite",ownSite)
                };
                return await _valrelioMsNewDbClient.Ado.GetDataTableAsync(sqlString, sugarParameterList);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public async Task<DataTable> GetDigipartPromotionData(string ownSite)
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                // Carries no price columns, only stock quantity, description and a.Package as
                // Packaging. The join to TPrice still drops products without a price row.
                strSql.Append("select a.MFG as `Manufacturer`,a.PartNo as `mpn`,a.PartNo as `SKU`,a.`ProductUrl` as `distributor-url`,");
                strSql.Append("b.Qty as quantity,a.`Description` as description,a.Package as Packaging");
                strSql.Append(" from TProduct a inner join TPrice b on a.ID=b.ID");
                strSql.Append(" where a.InDigipart=1  and a.OwnSite=@OwnSite ");

                string sqlString = strSql.ToString();

                List<SugarParameter> sugarParameterList = new List<SugarParameter>()
                {
                        new SugarParameter("@OwnSite",ownSite)
                };
                return await _valrelioMsNewDbClient.Ado.GetDataTableAsync(sqlString, sugarParameterList);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
