// Stand-in for the club's API server: the data it keeps in memory, read from seed.json.
using Api.Models;
using Api.Models.Linking;

namespace ApiServer;

public class Store
{
    public string ApiKey { get; set; } = "";
    public string ApiUserName { get; set; } = "";
    public string ApiPassword { get; set; } = "";
    public string AppVersion { get; set; } = "";
    public string InstallerUrl { get; set; } = "";
    public List<OrganizationModel> Organizations { get; set; } = new();
    public List<UserModel> Users { get; set; } = new();
    public List<UserPrivilegeModel> UserPrivileges { get; set; } = new();
    public List<GateModel> Gates { get; set; } = new();
    public List<MemberModel> Members { get; set; } = new();
    public List<SubscriptionModel> Subscriptions { get; set; } = new();
    public List<SubscriptionGroupModel> SubscriptionGroups { get; set; } = new();
    public List<FingerprintModel> Fingerprints { get; set; } = new();
    public List<TaxType> TaxTypes { get; set; } = new();
    public List<ChartOfAccount> ChartOfAccounts { get; set; } = new();
    public List<PosDeport> PosDeports { get; set; } = new();
    public HashSet<string> Tokens { get; } = new();

    public static Store Load() =>
        Newtonsoft.Json.JsonConvert.DeserializeObject<Store>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")))!;

    public OrganizationModel? Organization(Guid id) => Organizations.FirstOrDefault(o => o.Id == id);

    public MemberModel WithOrganization(MemberModel member)
    {
        member.Organization = Organization(member.OrganizationId);
        return member;
    }

    public FingerprintModel WithGate(FingerprintModel fingerprint)
    {
        fingerprint.Gate = Gates.FirstOrDefault(g => g.Id == fingerprint.GateId);
        return fingerprint;
    }
}
