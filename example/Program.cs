// The library's example: one client with the three configs, a unit of work whose repositories
// write in one transaction across two databases, then the rows read back through repositories.
using SqlSugar;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Model.Entity.ScheduledTask;
using Valrelio.ScheduledTaskSystem.Repository;
using Valrelio.ScheduledTaskSystem.Repository.Repository;

// Holds only the server and login settings; each config below appends its own Database part.
var server = Environment.GetEnvironmentVariable("VALRELIO_DB") ?? "Server=localhost;User ID=valrelio;Password=valrelio";
// There is one config per database, and its ConfigId equals the database name: ConfigId
// ScheduledTask gets a string ending ";Database=ScheduledTask". The tenant lookups by name below
// rely on these IDs.
var client = new SqlSugarClient(new[] { "JAKMS_New", "ScheduledTask", "PublicLib_New" }
    .Select(id => new ConnectionConfig { ConfigId = id, ConnectionString = $"{server};Database={id}" }).ToList());

await using (var context = new StoreDbContext(client)
{
    BingSubmissionRepository = new BingSubmissionRepository(client),
    TaskJobLog = new BaseRepository<TaskJobLog>(client)
})
{
    await context.BeginTranAsync();
    await context.BingSubmissionRepository.Context.Insertable(new BingSubmission { State = 0, UpdateTime = DateTime.Now }).ExecuteCommandAsync();
    await context.TaskJobLog.Context.Insertable(new TaskJobLog()).ExecuteCommandAsync();
    // TaskJob carries no Tenant attribute, so its database is picked here by ConfigId.
    await context.Db.AsTenant().GetConnection("ScheduledTask").Insertable(new TaskJob { TaskJobName = "GoogleIndex", Status = 1 }).ExecuteCommandAsync();
    // GoogleIndexApiUrl has no Tenant attribute either, so it is also routed by name; one
    // Insertable call writes both default-valued rows to JAKMS_New.
    await context.Db.AsTenant().GetConnection("JAKMS_New").Insertable(new List<GoogleIndexApiUrl> { new(), new() }).ExecuteCommandAsync();
    // Reached only if every insert above completed; an exception skips the commit and leaves the
    // block.
    await context.CommitAsync();
}

var submissions = await new BingSubmissionRepository(client).GetNotUploadBingSubmissions();
Console.WriteLine($"Unsent Bing submissions: {submissions.Count}");
var googleIndex = new GoogleIndexRepository(client);
var urls = await googleIndex.UnCommitUrlsList();
Console.WriteLine($"Uncommitted URLs: {string.Join(", ", urls.Select(u => u.ID))}");
// Changes only the loaded objects; the flags reach storage only when the list is passed to
// UpdateGoogleIndexUrls next.
urls.ForEach(u => u.IsCommited = true);
Console.WriteLine($"URLs marked committed: {await googleIndex.UpdateGoogleIndexUrls(urls)}");
var job = await new TaskJobRepository(client).GetTaskJobByName("GoogleIndex");
Console.WriteLine($"Job {job.TaskJobName}: ID {job.ID}, Status {job.Status}");
