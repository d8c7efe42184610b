/*
 * Thin async wrappers over the linking API. Each method builds a relative URL that puts the
 * language and either the organization id or the deport id in the query string. It calls
 * HttpHelper and hands back the ResponseModel unchanged, so callers unpack Data themselves.
 */
using Koko.ClassLib;
using System;
using System.Threading.Tasks;

namespace Api.Models.Linking
{
    public static class LinkingEndPoints
    {
        public static async Task<ResponseModel> GetTaxTypes(string Lang, Guid OrganizationId)
        {
            var response = await HttpHelper.Get<ResponseModel>($"Linking/GetTaxTypes?Lang={Lang}&OrganizationId={OrganizationId}");
            return response;
        }
        public static async Task<ResponseModel> GetChartOfAccounts(string Lang, Guid OrganizationId)
        {
            var response = await HttpHelper.Get<ResponseModel>($"Linking/GetChartOfAccounts?Lang={Lang}&OrganizationId={OrganizationId}");
            return response;
        }
        /// <summary>
        /// NewRecord goes as the POST body, while Lang and OrganizationId stay in the query.
        /// </summary>
        public static async Task<ResponseModel> PosDeporting(string Lang, Guid OrganizationId, PosDeporting NewRecord)
        {
            var response = await HttpHelper.Post<ResponseModel>($"Linking/PosDeporting?Lang={Lang}&OrganizationId={OrganizationId}", NewRecord);
            return response;
        }
        public static async Task<ResponseModel> PosUnDeporting(string Lang, Guid PosDeportId)
        {
            // The body is null because the deport id in the query is the only input.
            var response = await HttpHelper.Post<ResponseModel>($"Linking/PosUnDeporting?Lang={Lang}&PosDeportId={PosDeportId}", null);
            return response;
        }
    }
}
