/*
 * Translates a PDF file through a remote document-translation service and returns the download URL
 * of the translated file. TranslateDocmuent gets an access token from GetAccessToken, posts the
 * file as Base64 in JSON built by BuildRequestModel and CreateModel, reads the task id, then keeps
 * calling QueryProgress until the task succeeds or fails. The token and its creation time live in
 * SettingConfig and are shared by every call, so QueryProgress reuses the token TranslateDocmuent
 * obtained. Results travel as tuples whose first item is success and whose second is either the
 * result or a user-facing message.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using ScreenshotTranslation.Model;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TorlaVex.Config;
using TorlaVex.Tool.Utils;
using ScreenshotTranslation.Enums;

namespace ScreenshotTranslation.Tools
{
    public static class BaiduFileTrtanslateApiTool
    {
        static readonly string APPID = "YOUR_APP_ID";
        static readonly string AK = "YOUR_API_KEY";
        static readonly string SK = "YOUR_SECRET_KEY";
        // Built from the setting on each call, so a changed base address takes effect at once.
        static string _url => $"{SettingConfig.BdTranslateHost}/rpc/2.0/mt/v2/doc-translation/create?access_token=";

        /// <summary>
        /// Same host as _url; the status query is a separate endpoint that also takes the token as
        /// a query-string value.
        /// </summary>
        static string query_url => $"{SettingConfig.BdTranslateHost}/rpc/2.0/mt/v2/doc-translation/query?access_token=";

        /// <summary>
        /// Returns (true, URL of the first translated file) or (false, message); from and to are
        /// lowercased by CreateModel. Any exception, such as a missing file or a reply without
        /// result.id, becomes the generic failure message in the catch.
        /// </summary>
        public async static Task<Tuple<bool, string>> TranslateDocmuent(string filepath, string from, string to)
        {
            try
            {
                var token = await GetAccessToken();
                if (!token.Item1)
                {
                    return Tuple.Create(false, "获取Token失败，请在首页联系客服");
                }

                // The token is appended right after access_token=, so the URL ends with it.
                string host = $"{_url}{token.Item2}";

                var client = new RestClient(host);
                client.Timeout = -1;
                var request = new RestRequest(Method.POST);
                CreateDocTranslationModel model = BuildRequestModel(filepath, from, to);
                string json = JsonConvert.SerializeObject(model, Formatting.Indented);

                request.AddJsonBody(json);
                var response = await client.ExecuteAsync(request);

                if (IsResultSucceed(response, out string erreoInfo))
                {
                    JObject jobj = JObject.Parse(response.Content);
                    // result.id names the server-side task that QueryProgress asks about; if the
                    // node is absent this throws and lands in the catch.
                    var taskId = jobj["result"]["id"].ToString();
                    // NotStarted and Running fall through the switch and poll again; only a true
                    // Item1 or the Failed and Ex states leave the loop. Ex comes from a failed
                    // request or an exception inside QueryProgress.
                    while (true)
                    {
                        var queryResult = await QueryProgress(taskId);
                        if (queryResult.Item1)
                        {
                            return Tuple.Create(true, queryResult.Item2);
                        }
                        else
                        {
                            switch (queryResult.Item3)
                            {
                                case DocTranslationStateEnum.NotStarted:
                                case DocTranslationStateEnum.Running:
                                case DocTranslationStateEnum.Succeeded:
                                    break;
                                case DocTranslationStateEnum.Failed:
                                case DocTranslationStateEnum.Ex:
                                    return Tuple.Create(false, queryResult.Item2);
                            }
                        }
                    }
                }
                else
                {
                    return Tuple.Create(false, erreoInfo);
                }
            }
            catch (Exception ex)
            {
                return Tuple.Create(false, "翻译出现异常，请在首页联系客服处理");
            }

        }

        /// <summary>
        /// 判断数据是否成功
        /// </summary>
        /// <param name="response">请求返回结果</param>
        /// <param name="errorInfo">错误信息</param>
        /// <returns>成功或失败</returns>
        public static bool IsResultSucceed(IRestResponse response, out string errorInfo)
        {
            // Stays empty when the HTTP call itself failed, so callers then get an empty message.
            errorInfo = "";
            if (response.IsSuccessful)
            {
                // A substring test runs first and only matching content is parsed. Any occurrence
                // gives false, and the message is filled only when error_msg is a top-level key:
                // {"error_code":1,"error_msg":"x"} yields false with errorInfo "x".
                if (response.Content.Contains("error_msg"))
                {
                    var t = JObject.Parse(response.Content);
                    if (t.ContainsKey("error_msg"))
                    {
                        errorInfo = t["error_msg"].ToString();
                        return false;
                    }
                    return false;
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// True means a new token is needed: none stored, or stored 29 or more days ago. Created 30
        /// days ago gives 30 &gt;= 29, so refresh; 10 days keeps it. An unparsable creation time
        /// counts as still valid.
        /// </summary>
        private static bool CheckTokenInvalid()
        {
            if (string.IsNullOrEmpty(SettingConfig.BdTranslateToken))
            {
                return true;
            }

            if (DateTime.TryParse(SettingConfig.BdTranslateTokenCreatTime, out var creatTime))
            {
                if ((DateTime.Now - creatTime).TotalDays >= 29)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the cached token while CheckTokenInvalid is false; otherwise requests one with
        /// AK and SK as client credentials and caches it with the current time. Failures come back
        /// as false with a message instead of an exception.
        /// </summary>
        public async static Task<Tuple<bool, string>> GetAccessToken()
        {
            try
            {
                if (CheckTokenInvalid())
                {
                    var client = new RestClient($"{SettingConfig.BdTranslateHost}/oauth/2.0/token?client_id={AK}&client_secret={SK}&grant_type=client_credentials");
                    client.Timeout = -1;
                    var request = new RestRequest(Method.POST);
                    request.AddHeader("Content-Type", "application/json");
                    request.AddHeader("Accept", "application/json");
                    var body = "";
                    request.AddParameter("application/json", body, ParameterType.RequestBody);
                    var response = await client.ExecuteAsync(request);
                    if (response.IsSuccessful)
                    {
                        JObject jsonObj = JObject.Parse(response.Content);
                        // Any content containing the text error counts as failure and is reported
                        // as error:error_description.
                        if (response.Content.Contains("error"))
                        {
                            return Tuple.Create(false, $"{jsonObj["error"]}:{jsonObj["error_description"]}");
                        }
                        string accessToken = jsonObj["access_token"].ToString();
                        // Stored so that later calls reuse it until CheckTokenInvalid says it expired.
                        SettingConfig.BdTranslateToken = accessToken;
                        // Written in a format DateTime.TryParse reads back in CheckTokenInvalid.
                        SettingConfig.BdTranslateTokenCreatTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        return Tuple.Create(true, accessToken);
                    }
                    else
                    {
                        return Tuple.Create(false, "网络异常，请稍后重试");
                    }
                }
                return Tuple.Create(true, SettingConfig.BdTranslateToken);
            }
            catch (Exception ex)
            {
                return Tuple.Create(false, ex.Message);
            }
        }

        /// <summary>
        /// 构建请求文档模型
        /// </summary>
        /// <param name="filepath">文件路径</param>
        /// <param name="from">起始语言</param>
        /// <param name="to">目标语言</param>
        /// <returns></returns>
        private static CreateDocTranslationModel BuildRequestModel(string filepath, string from, string to)
        {
            // Metadata first, then the whole file is read into memory and Base64-encoded as the
            // input content.
            CreateDocTranslationModel model = CreateModel(filepath, from, to);

            using (var fileStream = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                byte[] data = new byte[fileStream.Length];
                fileStream.Read(data, 0, data.Length);
                model.Input.Content = Convert.ToBase64String(data);
            }

            return model;
        }

        private static CreateDocTranslationModel CreateModel(string filepath, string from, string to)
        {
            CreateDocTranslationModel model = new CreateDocTranslationModel();
            // Codes are lowercased, e.g. "EN" becomes "en"; the input format and the single output
            // format are always pdf, whatever the file is.
            model.From = from.ToLower();
            model.To = to.ToLower();
            model.Input = new NewInputInfo();
            model.Output = new NewOutputInfo();

            model.Input.FileName = Path.GetFileName(filepath);
            model.Input.Format = "pdf";
            model.Output.Formats = new string[] { "pdf" };
            // Prefix is Translation_ plus the local time as yyyyMMddHHmmss.
            model.Output.Filename_prefix = $"Translation_{DateTime.Now.ToString("yyyyMMddHHmmss")}";
            return model;
        }

        /// <summary>
        /// 查询文件结果
        /// </summary>
        /// <param name="requestId"></param>
        /// <returns></returns>
        public async static Task<Tuple<bool, string, DocTranslationStateEnum>> QueryProgress(string requestId)
        {
            try
            {
                var token = await GetAccessToken();

                string host = query_url + token.Item2;
                var client = new RestClient(host);
                client.Timeout = -1;
                var request = new RestRequest(Method.POST);
                QueryDocTranslationModel queryDocTranslationModel = new QueryDocTranslationModel()
                {
                    Id = requestId
                };

                string json = JsonConvert.SerializeObject(queryDocTranslationModel, Formatting.Indented);

                request.AddJsonBody(json);
                var response = await client.ExecuteAsync(request);
                if (IsResultSucceed(response, out string errorInfo))
                {
                    QueryDocTranslationResult result = JsonConvert.DeserializeObject<QueryDocTranslationResult>(response.Content);

                    var currentState = ChangeTransState(result.Result.Data.Status);
                    switch (currentState)
                    {
                        case DocTranslationStateEnum.Succeeded:
                            // First() throws on an empty file list; the catch turns that into Ex.
                            return Tuple.Create(true, result.Result.Data.Output.Files.First().Url, DocTranslationStateEnum.Succeeded);
                        // default joins the non-success states, so all of them return false with
                        // the state the caller's switch reads.
                        default:
                        case DocTranslationStateEnum.NotStarted:
                        case DocTranslationStateEnum.Running:
                        case DocTranslationStateEnum.Failed:
                            return Tuple.Create(false, result.Result.Data.Reason, currentState);
                    }
                }
                else
                {
                    return Tuple.Create(false, errorInfo, DocTranslationStateEnum.Ex);
                }
            }
            catch (Exception ex)
            {
                return Tuple.Create(false, ex.Message, DocTranslationStateEnum.Ex);
            }
        }

        /// <summary>
        /// Unknown status text, including null, falls to default and becomes Failed, which stops
        /// the polling in TranslateDocmuent.
        /// </summary>
        public static DocTranslationStateEnum ChangeTransState(string state)
        {
            switch (state)
            {
                case "NotStarted":
                    return DocTranslationStateEnum.NotStarted;
                case "Running":
                    return DocTranslationStateEnum.Running;
                case "Succeeded":
                    return DocTranslationStateEnum.Succeeded;
                case "Failed":
                    return DocTranslationStateEnum.Failed;
                default:
                    return DocTranslationStateEnum.Failed;
            }
        }
    }
}
