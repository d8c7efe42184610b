/*
 * Wraps the server API calls the app makes; each one builds a relative URL with the language and
 * query values and sends it through HttpHelper. Every reply is a ResponseModel whose Success
 * equals 1 on success. Deserialize shows the server's Message on any other value and parses Data
 * into the wanted type. Member lists and running subscription groups go through GetFromCache,
 * which keeps successful Data per URL, while the other calls reach the server every time. List
 * calls ask for page 1 with int.MaxValue as the page size, so one page carries all rows.
 */
using Api.Models;
using Koko.ClassLib;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Web;

namespace Gate.Helpers;

public static class EndPoints
{
    /// <summary>
    /// Keyed by the full URL, including search text. Entries are only added, never removed, so a
    /// repeated URL returns the first successful response for the rest of the process.
    /// </summary>
    private static readonly Dictionary<string, object?> Cache = new();
    /// <summary>
    /// Returns the cached Data for an exact URL, fetching and storing it on a miss; either way Data
    /// is turned into its string form and parsed as JSON into T.
    /// </summary>
    private static async Task<T> GetFromCache<T>(string url)
    {
        // A search with no match yields the default pair, whose Key is null, and that null is the
        // miss signal.
        var data = Cache.FirstOrDefault(x => x.Key == url);
        if (data.Key == null)
        {
            var responseModel = await HttpHelper.Get<ResponseModel>(url);
            // A failure is shown and not kept, so the next call asks again.
            if (responseModel.Success != 1) { return Deserialize<T>(responseModel); }
            // Rebuilds the local pair so that the parse below reads the data just fetched.
            data = new(url, responseModel.Data);
            Cache[url] = responseModel.Data;
        }

        return JsonConvert.DeserializeObject<T>(Convert.ToString(data.Value)!)!;
    }

    /// <summary>
    /// Data is parsed even when Success is not 1, so on failure callers get whatever Data holds,
    /// possibly null; pass showMessage false to skip the message.
    /// </summary>
    private static T Deserialize<T>(ResponseModel response, bool showMessage = true)
    {
        if (showMessage && response.Success != 1) { App.ShowMessage(response.Message); }

        return JsonConvert.DeserializeObject<T>(Convert.ToString(response.Data)!)!;
    }

    #region AuthenticationController

    public static async Task<ResponseModel> AuthenticationCheckAppVersion()
    {
        var result = await HttpHelper.Post<ResponseModel>($"Authentication/CheckAppVersion?Key=" + App.ApiKey, new
        {
            DeviceType = "Desktop",
            AppType = "BerryGate",
            AppVersion = App.Version,
        });

        // Called only to show the message on failure; the parsed value is discarded and the raw
        // response is returned for the caller to check Success.
        Deserialize<object>(result);

        return result;
    }
    #endregion
    #region Users

    public static async Task<ResponseModel> UserLogin(string Lang, string Uid, string Password)
    {
        // Uid and Password travel in the request body, and only Lang and FromApp go in the query.
        var result = await HttpHelper.Post<ResponseModel>($"User/Login?Lang={Lang}&FromApp=True", new
        {
            Uid,
            Password
        });

        Deserialize<object>(result);

        return result;
    }

    public static async Task<UserPrivilegeModel> UserPrivilegeGetByUserId(string Lang, Guid UserId)
    {
        var responseModel = await HttpHelper.Get<ResponseModel>($"UserPrivilege/GetByUserId?Lang={Lang}&UserId={UserId}");

        return Deserialize<UserPrivilegeModel>(responseModel);
    }
    #endregion
    #region Gates

    public static async Task<List<GateModel>> GateGetAll(string Lang, Guid OrganizationId, string SearchText)
    {
        var response = await HttpHelper.Get<ResponseModel>($"Gate/GetAll?Lang={Lang}&OrganizationId={OrganizationId}&Page={1}&PageSize={int.MaxValue}&SearchText={HttpUtility.UrlEncode(SearchText)}");

        // The null-conditional steps give an empty list when the reply or its Results is null.
        return Deserialize<PagedResult<GateModel>>(response)?.Results?.ToList() ?? new();
    }

    public static async Task<ResponseModel> GateDelete(string Lang, Guid Id)
    {
        var result = await HttpHelper.Post<ResponseModel>($"Gate/Delete?Lang={Lang}&Id={Id}", null!);

        Deserialize<object>(result);

        return result;
    }
    #endregion
    #region Members

    public static async Task<List<MemberModel>> MemberGetAll(string Lang, Guid OrganizationId, string SearchText)
    {
        // Cached, with a key that includes Lang, OrganizationId and the encoded search text, so a
        // repeated identical search returns the first loaded list even after MemberAdd or
        // MemberUpdate.
        var response = await GetFromCache<PagedResult<MemberModel>>($"Member/GetAll?Lang={Lang}&OrganizationId={OrganizationId}&Page={1}&PageSize={int.MaxValue}&SearchText={HttpUtility.UrlEncode(SearchText)}");

        return response?.Results?.ToList() ?? new();
    }

    public static async Task<ResponseModel> MemberAdd(string Lang, MemberModel model)
    {
        // Sent with an empty file list; the parse into MemberModel is kept only for its failure
        // message.
        var result = await HttpHelper.Post<ResponseModel>($"Member/Add?Lang={Lang}", model, new List<PostFilesModel>());

        Deserialize<MemberModel>(result);

        return result;
    }

    public static async Task<ResponseModel> MemberUpdate(string Lang, MemberModel model)
    {
        var result = await HttpHelper.Post<ResponseModel>($"Member/Update?Lang={Lang}&IsLogoChanged=false", model, new List<PostFilesModel>());

        Deserialize<MemberModel>(result);

        return result;
    }

    public static async Task<MemberModel> MemberGetById(string Lang, Guid Id)
    {
        var response = await HttpHelper.Get<ResponseModel>($"Member/GetById?Lang={Lang}&Id={Id}");

        return Deserialize<MemberModel>(response);
    }
    #endregion
    #region Fingerprints

    public static async Task<List<FingerprintModel>> FingerprintGetAll(string Lang, Guid OrganizationId)
    {
        var response = await HttpHelper.Get<ResponseModel>($"Fingerprint/GetAll?Lang={Lang}&OrganizationId={OrganizationId}&Page={1}&PageSize={int.MaxValue}");

        return Deserialize<PagedResult<FingerprintModel>>(response).Results!.ToList();
    }
    public static async Task<List<FingerprintModel>> FingerprintGetByMemberId(string Lang, Guid MemberId)
    {
        var response = await HttpHelper.Get<ResponseModel>($"Fingerprint/GetByMemberId?Lang={Lang}&MemberId={MemberId}&Page={1}&PageSize={int.MaxValue}");

        return Deserialize<PagedResult<FingerprintModel>>(response)?.Results?.ToList() ?? new();
    }

    public static async Task<List<SubscriptionGroupModel>> SubscriptionGroupGetRunning(string Lang, Guid OrganizationId)
    {
        // Cached per language and organization, so the running groups are fetched once for each
        // such pair.
        var response = await GetFromCache<PagedResult<SubscriptionGroupModel>>($"SubscriptionGroup/GetRunning?Lang={Lang}&OrganizationId={OrganizationId}&Page={1}&PageSize={int.MaxValue}");

        return response.Results!.ToList();
    }
    public static async Task<FingerprintModel> FingerprintGetById(string Lang, Guid Id)
    {
        var response = await HttpHelper.Get<ResponseModel>($"Fingerprint/GetById?Lang={Lang}&Id={Id}");

        return Deserialize<FingerprintModel>(response);
    }

    public static async Task<ResponseModel> FingerprintDelete(string Lang, Guid Id)
    {
        var result = await HttpHelper.Post<ResponseModel>($"Fingerprint/Delete?Lang={Lang}&Id={Id}", null!);

        Deserialize<object>(result);

        return result;
    }
    public static async Task<ResponseModel> FingerprintAdd(string Lang, FingerprintModel model)
    {
        var result = await HttpHelper.Post<ResponseModel>($"Fingerprint/Add?Lang={Lang}", model);

        Deserialize<object>(result);

        return result;
    }
    #endregion
}
