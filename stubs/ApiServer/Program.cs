// Stand-in for the club's HTTP API server (not available here): every endpoint that the models
// library and the Gate program call, answered from the data in memory. See README.
using Api.Models;
using Api.Models.Linking;
using Koko.ClassLib;
using Microsoft.Extensions.FileProviders;
using Newtonsoft.Json;

namespace ApiServer;

public static class Program
{
    public static void Main(string[] args) => Create(args).Run();

    /// <summary>Builds the server with its own copy of seed.json; the caller runs or starts it.</summary>
    public static WebApplication Create(string[] args)
    {
        var app = WebApplication.CreateBuilder(args).Build();
        var store = Store.Load();
        var one = new SemaphoreSlim(1, 1);

        // The installer that CheckAppVersion points at: the files of the content root's downloads folder, with no token.
        app.Map("/downloads", downloads => downloads.UseStaticFiles(new StaticFileOptions
        {
            FileProvider = new PhysicalFileProvider(Directory.CreateDirectory(Path.Combine(app.Environment.ContentRootPath, "downloads")).FullName)
        }));

        // One request at a time; all but Authentication need a token from Authentication/Login.
        app.Use(async (context, next) =>
        {
            var path = context.Request.Path.Value ?? "";
            var bearer = context.Request.Headers.Authorization.ToString().Replace("Bearer ", "");
            if (!path.StartsWith("/api/Authentication/", StringComparison.OrdinalIgnoreCase) && !store.Tokens.Contains(bearer))
            {
                context.Response.StatusCode = 401;
                await context.Response.WriteAsJsonAsync(Fail("Unauthorized"));
                return;
            }
            await one.WaitAsync();
            try { await next(); } finally { one.Release(); }
        });
        var api = app.MapGroup("/api");

        api.MapPost("Authentication/Login", (string Key, Credentials body) =>
        {
            if (Key != store.ApiKey || body.UserName != store.ApiUserName || body.Password != store.ApiPassword)
                return Fail("Wrong key, user name or password");
            var token = Guid.NewGuid().ToString("N");
            store.Tokens.Add(token);
            return Ok(token);
        });
        api.MapPost("Authentication/CheckAppVersion", (string Key, AppVersionModel body) =>
        {
            if (Key != store.ApiKey)
                return new ResponseModel { Success = 2, Message = "Unknown application key" };
            if (Version.TryParse(body.AppVersion, out var version) && version >= Version.Parse(store.AppVersion))
                return Ok(null, "The application is up to date");
            return new ResponseModel { Success = 0, Message = "A new version is available", Data = new { url = store.InstallerUrl } };
        });

        api.MapPost("User/Login", (UserModel body) =>
        {
            var user = store.Users.FirstOrDefault(u => string.Equals(u.Uid, body.Uid, StringComparison.OrdinalIgnoreCase) && u.Password == body.Password && u.Status);
            if (user == null) return Fail("Wrong user id or password");
            user.Organization = store.Organization(user.OrganizationId);
            return Ok(user);
        });
        api.MapGet("UserPrivilege/GetByUserId", (Guid UserId) =>
            store.UserPrivileges.FirstOrDefault(p => p.UserId == UserId) is { } privilege ? Ok(privilege) : Fail("No privileges for this user"));

        api.MapGet("Organization/GetAll", (int? Page, int? PageSize) => Ok(Paged(store.Organizations, Page, PageSize)));

        api.MapGet("Gate/GetAll", (Guid OrganizationId, string? SearchText, int? Page, int? PageSize) =>
            Ok(Paged(store.Gates.Where(g => g.OrganizationId == OrganizationId && Matches(SearchText, g.Name, g.Ip)), Page, PageSize)));
        api.MapPost("Gate/Delete", (Guid Id) =>
            store.Gates.RemoveAll(g => g.Id == Id) > 0 ? Ok(null, "Gate deleted") : Fail("Gate not found"));

        api.MapGet("Member/GetAll", (Guid OrganizationId, string? SearchText, int? Page, int? PageSize) =>
            Ok(Paged(store.Members.Where(m => m.OrganizationId == OrganizationId && Matches(SearchText, m.Name, m.Phone, m.Membership)).Select(store.WithOrganization), Page, PageSize)));
        api.MapGet("Member/GetById", (Guid Id) =>
            store.Members.FirstOrDefault(m => m.Id == Id) is { } member ? Ok(store.WithOrganization(member)) : Fail("Member not found"));
        api.MapPost("Member/Add", async (HttpRequest request) =>
        {
            var member = await ReadModel<MemberModel>(request);
            if (string.IsNullOrWhiteSpace(member.Phone)) return Fail("The phone is required");
            if (store.Organization(member.OrganizationId) == null) return Fail("Organization not found");
            store.Members.Add(member);
            return Ok(store.WithOrganization(member), "Member added");
        });
        api.MapPost("Member/Update", async (HttpRequest request) =>
        {
            var member = await ReadModel<MemberModel>(request);
            var index = store.Members.FindIndex(m => m.Id == member.Id);
            if (index < 0) return Fail("Member not found");
            if (string.IsNullOrWhiteSpace(member.Phone)) return Fail("The phone is required");
            store.Members[index] = member;
            return Ok(store.WithOrganization(member), "Member updated");
        });

        api.MapGet("Fingerprint/GetAll", (Guid OrganizationId, int? Page, int? PageSize) =>
            Ok(Paged(store.Fingerprints.Select(store.WithGate).Where(f => f.Gate?.OrganizationId == OrganizationId), Page, PageSize)));
        api.MapGet("Fingerprint/GetByMemberId", (Guid MemberId, int? Page, int? PageSize) =>
            Ok(Paged(store.Fingerprints.Where(f => f.MemberId == MemberId).Select(store.WithGate), Page, PageSize)));
        api.MapGet("Fingerprint/GetById", (Guid Id) =>
            store.Fingerprints.FirstOrDefault(f => f.Id == Id) is { } fingerprint ? Ok(store.WithGate(fingerprint)) : Fail("Fingerprint not found"));
        api.MapPost("Fingerprint/Add", (FingerprintModel body) =>
        {
            if (!store.Members.Any(m => m.Id == body.MemberId) || !store.Gates.Any(g => g.Id == body.GateId))
                return Fail("Member or gate not found");
            store.Fingerprints.Add(body);
            return Ok(store.WithGate(body), "Fingerprint added");
        });
        api.MapPost("Fingerprint/Delete", (Guid Id) =>
            store.Fingerprints.RemoveAll(f => f.Id == Id) > 0 ? Ok(null, "Fingerprint deleted") : Fail("Fingerprint not found"));

        api.MapGet("SubscriptionGroup/GetRunning", (Guid OrganizationId, int? Page, int? PageSize) =>
        {
            var running = store.SubscriptionGroups.Where(g => g.StartDate.Date <= DateTime.Today && DateTime.Today <= g.EndDate.Date).ToList();
            foreach (var group in running)
            {
                group.Subscription = store.Subscriptions.FirstOrDefault(s => s.Id == group.SubscriptionId);
                if (group.Subscription != null)
                    group.Subscription.Member = store.Members.FirstOrDefault(m => m.Id == group.Subscription.MemberId);
            }
            return Ok(Paged(running.Where(g => g.Subscription?.Member?.OrganizationId == OrganizationId), Page, PageSize));
        });

        api.MapGet("Linking/GetTaxTypes", (Guid OrganizationId) =>
            store.Organization(OrganizationId) == null ? Fail("Organization not found") : Ok(store.TaxTypes));
        api.MapGet("Linking/GetChartOfAccounts", (Guid OrganizationId) =>
            store.Organization(OrganizationId) == null ? Fail("Organization not found") : Ok(store.ChartOfAccounts));
        api.MapPost("Linking/PosDeporting", (Guid OrganizationId, PosDeporting body) =>
        {
            if (store.Organization(OrganizationId) == null) return Fail("Organization not found");
            var deports = body.PosDeports ?? new();
            if (deports.Any(d => store.PosDeports.Any(s => s.Id == d.Id))) return Fail("Already deported");
            if (deports.Any(d => !store.TaxTypes.Any(t => t.Id == d.TaxTypeId))) return Fail("Tax type not found");
            store.PosDeports.AddRange(deports);
            return Ok(deports.Select(d => d.Id), $"{deports.Count} records deported");
        });
        api.MapPost("Linking/PosUnDeporting", (Guid PosDeportId) =>
            store.PosDeports.RemoveAll(d => d.Id == PosDeportId) > 0 ? Ok(null, "Record un-deported") : Fail("Deported record not found"));

        return app;
    }

    private static ResponseModel Ok(object? data, string message = "Done") => new() { Success = 1, Message = message, Data = data };

    private static ResponseModel Fail(string message) => new() { Success = 0, Message = message };

    private static PagedResult<T> Paged<T>(IEnumerable<T> items, int? page, int? pageSize)
    {
        int size = pageSize ?? int.MaxValue;
        return new PagedResult<T> { Results = items.Skip((int)Math.Min(int.MaxValue, ((long)(page ?? 1) - 1) * size)).Take(size).ToList() };
    }

    private static bool Matches(string? searchText, params string?[] fields) =>
        string.IsNullOrEmpty(searchText) || fields.Any(f => f?.Contains(searchText, StringComparison.OrdinalIgnoreCase) == true);

    /// <summary>Multipart posts carry the model as JSON in the form field "Model".</summary>
    private static async Task<T> ReadModel<T>(HttpRequest request) =>
        JsonConvert.DeserializeObject<T>((await request.ReadFormAsync())["Model"].ToString())!;

    public record Credentials(string? UserName, string? Password, string? MachineCode);

    public record AppVersionModel(string? DeviceType, string? AppType, string? AppVersion);
}
