// Example: does a host's part for the models library against the server address given as the
// first argument (the stand-in server by default), then prints what the library's calls return.
using Api.Models;
using Api.Models.Linking;
using Koko.ClassLib;
using Newtonsoft.Json;

// A first command-line argument replaces the loopback address used by default.
var server = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/api/";
HttpHelper.SetConfigration(server, "Authentication/Login?Key=<API_KEY>", "Admin", "<API_PASSWORD>", Environment.MachineName, "ApiModels.Example/1.0");

// StartAsync is awaited before AppInfo.Organizations is read. The lines after it take the first
// organization, so at least one must come back.
await new AppInfoHostedService().StartAsync(CancellationToken.None);
foreach (var organization in AppInfo.Organizations)
    Console.WriteLine($"Organization: {organization.Name} ({organization.ShortName})");
var first = AppInfo.Organizations[0];

// Convert.ToString turns a missing Data into an empty string, which deserializes to null, so the
// ForEach below then throws.
var taxTypes = JsonConvert.DeserializeObject<List<TaxType>>(Convert.ToString((await LinkingEndPoints.GetTaxTypes("en", first.Id)).Data)!)!;
taxTypes.ForEach(t => Console.WriteLine($"Tax type: {t.Title}"));
var accounts = JsonConvert.DeserializeObject<List<ChartOfAccount>>(Convert.ToString((await LinkingEndPoints.GetChartOfAccounts("en", first.Id)).Data)!)!;
accounts.ForEach(a => Console.WriteLine($"Account: {a.Name}"));

// Uses the first tax type returned, so that list must not be empty. The Id is generated here so
// the same value can be passed to PosUnDeporting.
var deport = new PosDeport { Id = Guid.NewGuid(), TaxTypeId = taxTypes[0].Id, Kind = PosDeportKind.Money.ToString(), Num = "1", Total = 115, TaxPer = 15, CustomDate = DateTime.Today, CreatedDate = DateTime.Now };
var deported = await LinkingEndPoints.PosDeporting("en", first.Id, new PosDeporting { PosDeports = new() { deport }, JournalEntries = new() });
Console.WriteLine($"Deport: {deported.Success} {deported.Message}");
var undeported = await LinkingEndPoints.PosUnDeporting("en", deport.Id);
Console.WriteLine($"Un-deport: {undeported.Success} {undeported.Message}");

Console.WriteLine(TempHelper.GetNotification(new AlertModel { Name = "Renewal", NotifyDate = DateTime.Today.AddDays(3) }));
Console.WriteLine(TempHelper.TranslateMoney(MoneyKind.Deposit));
// The member is built locally, so its Organization is set by hand from the first organization.
Console.WriteLine(TempHelper.GetSmsMessage(new MemberModel { Organization = first, Phone = "0551234567", Password = "4821" }));
