/*
 * Loads the organization list once when the host starts and keeps it in a static property that the
 * rest of the process can read. StartAsync asks for page 1 with a page size of int.MaxValue, so a
 * single request returns every row. It then deserializes the response Data into a paged result and
 * stores its Results. StopAsync has nothing to release.
 */
using Microsoft.Extensions.Hosting;
using System;
using System.Threading.Tasks;
using System.Threading;
using Koko.ClassLib;
using Newtonsoft.Json;
using System.Collections.Generic;
namespace Api.Models
{
    public static class AppInfo
    {
        public static List<OrganizationModel> Organizations { get; set; }
    }
    public class AppInfoHostedService : IHostedService
    {
        public async Task StartAsync(CancellationToken cancellationToken)
        {
            var response = await HttpHelper.Get<ResponseModel>(string.Format("Organization/GetAll?Page={0}&PageSize={1}", 1, int.MaxValue));
            // The Data is first turned back into JSON text with Convert.ToString. The "as" cast
            // leaves Organizations null if Results is not a List.
            AppInfo.Organizations = JsonConvert.DeserializeObject<PagedResult<OrganizationModel>>(Convert.ToString(response.Data)).Results as List<OrganizationModel>;
        }

        public Task StopAsync(CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }
    }

}
