using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Threading.Tasks;
using TorlaVex.Config;

namespace ScreenshotTranslation.Tools
{
    /// <summary>
    /// Client for the online picture translation service, on the token of the document
    /// translation client.
    /// </summary>
    public static class BaiduTranslateApiTool
    {
        static string _url => $"{SettingConfig.BdTranslateHost}/file/2.0/mt/pictrans/v1?access_token=";

        /// <summary>
        /// Returns true with the translated text of the picture, or false with a message.
        /// </summary>
        public async static Task<Tuple<bool, string>> TranslateImage(string filepath, string from, string to)
        {
            try
            {
                var token = await BaiduFileTrtanslateApiTool.GetAccessToken();
                if (!token.Item1)
                {
                    return Tuple.Create(false, "获取Token失败，请在首页联系客服");
                }

                var client = new RestClient($"{_url}{token.Item2}");
                client.Timeout = -1;
                var request = new RestRequest(Method.POST);
                request.AddFile("image", filepath);
                request.AddParameter("from", from.ToLower());
                request.AddParameter("to", to.ToLower());
                request.AddParameter("v", "3");
                request.AddParameter("paste", "0");
                var response = await client.ExecuteAsync(request);
                if (!response.IsSuccessful)
                {
                    return Tuple.Create(false, "网络异常，请稍后重试");
                }

                // This service answers error_code 0 with error_msg "success", so IsResultSucceed
                // can't judge it.
                JObject jobj = JObject.Parse(response.Content);
                if ($"{jobj["error_code"]}" != "0")
                {
                    return Tuple.Create(false, $"{jobj["error_msg"]}");
                }
                return Tuple.Create(true, $"{jobj["data"]?["sumDst"]}");
            }
            catch (Exception ex)
            {
                return Tuple.Create(false, ex.Message);
            }
        }
    }
}
