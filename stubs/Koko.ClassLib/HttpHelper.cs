// Stand-in for the maker's HttpHelper (not served): real HTTP over HttpClient and Newtonsoft.Json,
// with only the members that the project's code calls.
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;

namespace Koko.ClassLib;

public static class HttpHelper
{
    private static readonly HttpClient Client = new();
    private static readonly SemaphoreSlim LoginLock = new(1, 1);
    private static string baseUrl = "", loginUrl = "", userName = "", password = "", machineCode = "", userAgent = "";
    private static string? token;

    /// <summary>Keeps the settings; the log-in happens before the first request.</summary>
    public static void SetConfigration(string BaseUrl, string LoginUrl, string UserName, string Password, string MachineCode, string UserAgent)
    {
        baseUrl = BaseUrl;
        loginUrl = LoginUrl;
        userName = UserName;
        password = Password;
        machineCode = MachineCode;
        userAgent = UserAgent;
        token = null;
    }

    public static Task<T> Get<T>(string url) => Send<T>(HttpMethod.Get, url, null);

    public static Task<T> Post<T>(string url, object? body) =>
        Send<T>(HttpMethod.Post, url, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"));

    /// <summary>Multipart form data: the body as JSON in the field "Model".</summary>
    public static Task<T> Post<T>(string url, object? body, List<PostFilesModel> files) =>
        Send<T>(HttpMethod.Post, url, new MultipartFormDataContent { { new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8), "Model" } });

    private static async Task<T> Send<T>(HttpMethod method, string url, HttpContent? content)
    {
        await LogIn();
        return await Request<T>(method, url, content, token);
    }

    private static async Task LogIn()
    {
        await LoginLock.WaitAsync();
        try
        {
            if (token != null) return;
            var body = new StringContent(JsonConvert.SerializeObject(new { UserName = userName, Password = password, MachineCode = machineCode }), Encoding.UTF8, "application/json");
            var response = await Request<ResponseModel>(HttpMethod.Post, loginUrl, body, null);
            if (response.Success == 1) token = Convert.ToString(response.Data);
        }
        finally
        {
            LoginLock.Release();
        }
    }

    private static async Task<T> Request<T>(HttpMethod method, string url, HttpContent? content, string? bearer)
    {
        using var request = new HttpRequestMessage(method, baseUrl + url) { Content = content };
        request.Headers.TryAddWithoutValidation("User-Agent", userAgent);
        if (bearer != null) request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", bearer);
        using var response = await Client.SendAsync(request);
        return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync())!;
    }
}
