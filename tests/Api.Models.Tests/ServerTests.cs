/*
 * Runs the linking and member endpoint helpers against the API server that ServerFixture starts
 * and every test in ServerTests shares. The fixture starts the server on a port the system picks,
 * points HttpHelper at it, and then runs AppInfoHostedService, which fills the
 * AppInfo.Organizations the tests read. Server state lasts across tests, so a test makes its own
 * ids or restores the login it changed.
 */
using Api.Models.Linking;
using Gate.Helpers;
using Koko.ClassLib;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using Xunit;

namespace Api.Models.Tests;

/// <summary>Starts the stand-in API server on a free loopback port and points HttpHelper at it.</summary>
public sealed class ServerFixture : IAsyncLifetime
{
    private static string apiUrl = null!;
    private WebApplication server = null!;

    /// <summary>Points HttpHelper at the server with the given API password.</summary>
    public static void LogInWith(string password) =>
        HttpHelper.SetConfigration(apiUrl, "Authentication/Login?Key=<API_KEY>", "Admin", password, "tests", "Api.Models.Tests");

    public async Task InitializeAsync()
    {
        // Port 0 lets the system choose a free port; the real address is read from server.Urls
        // only after StartAsync.
        server = ApiServer.Program.Create(new[] { "--urls", "http://127.0.0.1:0" });
        await server.StartAsync();
        apiUrl = server.Urls.First() + "/api/";
        LogInWith("<API_PASSWORD>");
        await new AppInfoHostedService().StartAsync(CancellationToken.None);
    }

    public Task DisposeAsync() => server.StopAsync();
}

public class ServerTests : IClassFixture<ServerFixture>
{
    private static Guid Organization => AppInfo.Organizations[0].Id;

    /// <summary>
    /// Data is turned into text with Convert.ToString and read back as T, so the response must
    /// carry the JSON of the value.
    /// </summary>
    private static T Data<T>(ResponseModel response) => JsonConvert.DeserializeObject<T>(Convert.ToString(response.Data)!)!;

    [Fact]
    public void AppInfoHostedService_LoadsEveryOrganization()
    {
        Assert.Equal(new[] { "Palm Fitness Club", "Dune Sports Club" }, AppInfo.Organizations.Select(o => o.Name));
    }

    [Fact]
    public async Task GetTaxTypes_ListsTheOrganizationsTaxTypes()
    {
        var response = await LinkingEndPoints.GetTaxTypes("en", Organization);

        Assert.Equal(1, response.Success);
        Assert.Contains(Data<List<TaxType>>(response), t => t.Title == "VAT 15%");
    }

    [Fact]
    public async Task GetChartOfAccounts_ListsTheAccounts()
    {
        var response = await LinkingEndPoints.GetChartOfAccounts("en", Organization);

        Assert.Equal(1, response.Success);
        Assert.Equal(new[] { "Cash", "Subscription revenue", "VAT payable" }, Data<List<ChartOfAccount>>(response).Select(a => a.Name));
    }

    [Fact]
    public async Task PosDeporting_ThenPosUnDeporting_OnlyOnce()
    {
        var taxType = Data<List<TaxType>>(await LinkingEndPoints.GetTaxTypes("en", Organization))[0];
        var deport = new PosDeport { Id = Guid.NewGuid(), TaxTypeId = taxType.Id, Kind = nameof(PosDeportKind.Subscription), Num = "7", Total = 230, TaxPer = 15 };

        var deported = await LinkingEndPoints.PosDeporting("en", Organization, new PosDeporting { PosDeports = new() { deport }, JournalEntries = new() });
        Assert.Equal(1, deported.Success);
        Assert.Equal(new[] { deport.Id }, Data<List<Guid>>(deported));

        Assert.Equal(1, (await LinkingEndPoints.PosUnDeporting("en", deport.Id)).Success);
        // Undeporting the same id a second time is refused: Success is 0 and a message is given.
        var again = await LinkingEndPoints.PosUnDeporting("en", deport.Id);
        Assert.Equal(0, again.Success);
        Assert.False(string.IsNullOrEmpty(again.Message));
    }
    [Fact]
    public async Task MemberGetAll_ShowsAFailedAnswerAndDoesNotKeepIt()
    {
        ServerFixture.LogInWith("wrong");
        Assert.Empty(await EndPoints.MemberGetAll("en", Organization, null));
        Assert.Contains("Unauthorized", Gate.App.Messages);

        // Restores the working password; the next call must reach the server again and return
        // members, showing the failed answer was not kept.
        ServerFixture.LogInWith("<API_PASSWORD>");
        Assert.NotEmpty(await EndPoints.MemberGetAll("en", Organization, null));
    }
}
