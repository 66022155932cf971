/*
 * Downloads a URL with HttpClient and deserializes the response body as JSON into T. GetJsonData
 * blocks the caller on the async version.
 */
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading.Tasks;

namespace TorlaVex.AccountPay.Hepler;

public static class FileDownloadHelper
{
    public static async Task<T> GetJsonDataAsync<T>(string url)
    {
        using var http = new HttpClient();
        using var res = await http.GetAsync(url);
        var json = await res.Content.ReadAsStringAsync();
        return JsonConvert.DeserializeObject<T>(json)!;
    }
    public static T GetJsonData<T>(string url)
    {
        // Task.Run keeps the awaits off the caller's synchronization context before Result blocks,
        // and any failure arrives wrapped in an AggregateException.
        return Task.Run(async () => await GetJsonDataAsync<T>(url)).Result;
    }
}
