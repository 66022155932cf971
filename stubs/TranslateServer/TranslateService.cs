// Stand-in for the online document translation service (can't be reached). It serves the three
// calls the client makes: a token for client credentials, a task created from a posted PDF, and
// the task's state, which goes NotStarted, Running, then Succeeded with a download link, or
// Failed with a reason for a file it can't take. Text is not translated: the file served back is
// the one it received. The tokens it gives are kept in a file, one a line, so they stay valid
// across its restarts as the service's do (the client reuses its token for 29 days).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TranslateServer
{
    public class TranslateService : IDisposable
    {
        #region 字段
        private readonly HttpListener _listener = new HttpListener();
        private readonly HashSet<string> _tokens = new HashSet<string>();
        private readonly Dictionary<string, TranslateTask> _tasks = new Dictionary<string, TranslateTask>();
        private readonly object _sync = new object();
        private readonly string _tokenFile;
        private long _logId;
        #endregion

        #region 属性
        /// <summary>
        /// The listening prefix, e.g. http://127.0.0.1:8090/.
        /// </summary>
        public string Address { get; }
        #endregion

        #region 构造方法
        public TranslateService(string prefix, string tokenFile)
        {
            Address = prefix.EndsWith("/") ? prefix : prefix + "/";
            _tokenFile = tokenFile;
            if (File.Exists(tokenFile))
            {
                _tokens.UnionWith(File.ReadAllLines(tokenFile));
            }
            _listener.Prefixes.Add(Address);
            _listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "TranslateService" }.Start();
        }
        #endregion

        #region 方法
        public void Dispose()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Reply(context, 500, Error(282000, "internal error: " + ex.Message));
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath;

            if (path == "/oauth/2.0/token")
            {
                Reply(context, 200, IssueToken(request.QueryString["grant_type"], request.QueryString["client_id"], request.QueryString["client_secret"]));
                return;
            }
            if (path.StartsWith("/download/") && request.HttpMethod == "GET")
            {
                Download(context, path.Substring("/download/".Length));
                return;
            }

            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            if (path != "/rpc/2.0/mt/v2/doc-translation/create" && path != "/rpc/2.0/mt/v2/doc-translation/query")
            {
                Reply(context, 404, Error(3, "Unsupported openapi method"));
                return;
            }
            lock (_sync)
            {
                if (!_tokens.Contains(request.QueryString["access_token"] ?? ""))
                {
                    Reply(context, 200, Error(110, "Access token invalid or no longer valid"));
                    return;
                }
            }

            JObject json;
            try
            {
                json = JObject.Parse(body);
            }
            catch (JsonException)
            {
                Reply(context, 200, Error(31001, "invalid json body"));
                return;
            }

            var baseUrl = $"{request.Url.Scheme}://{request.Url.Authority}";
            Reply(context, 200, path.EndsWith("/create") ? Create(json) : Query(json, baseUrl));
        }

        private JObject IssueToken(string grantType, string clientId, string clientSecret)
        {
            if (grantType != "client_credentials")
            {
                return new JObject { ["error"] = "unsupported_grant_type", ["error_description"] = "The authorization grant type is not supported" };
            }
            if (string.IsNullOrEmpty(clientId) || string.IsNullOrEmpty(clientSecret))
            {
                return new JObject { ["error"] = "invalid_client", ["error_description"] = "unknown client id" };
            }

            var token = Guid.NewGuid().ToString("N");
            lock (_sync)
            {
                _tokens.Add(token);
                File.AppendAllText(_tokenFile, token + Environment.NewLine);
            }
            return new JObject { ["access_token"] = token, ["expires_in"] = 2592000 };
        }

        private JObject Create(JObject json)
        {
            var content = (string)json.SelectToken("input.content");
            var fileName = (string)json.SelectToken("input.filename");
            var format = (string)json.SelectToken("input.format");
            if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty((string)json["from"]) || string.IsNullOrEmpty((string)json["to"]))
            {
                return Error(31005, "param from, to, input.content and input.filename are required");
            }

            byte[] data;
            try
            {
                data = Convert.FromBase64String(content);
            }
            catch (FormatException)
            {
                return Error(31005, "input.content is not Base64");
            }

            var prefix = (string)json.SelectToken("output.filename_prefix");
            var task = new TranslateTask
            {
                Id = Guid.NewGuid().ToString("N"),
                FileName = (string.IsNullOrEmpty(prefix) ? Path.GetFileNameWithoutExtension(fileName) : prefix) + ".pdf",
                Content = data,
                Refusal = format != "pdf" || !IsPdf(data) ? "The file is not a valid PDF document" : null
            };
            lock (_sync)
            {
                _tasks[task.Id] = task;
            }
            return Result(new JObject { ["id"] = task.Id });
        }

        /// <summary>
        /// Each query moves the task one step on: NotStarted, Running, then Succeeded or Failed.
        /// </summary>
        private JObject Query(JObject json, string baseUrl)
        {
            TranslateTask task;
            lock (_sync)
            {
                if (!_tasks.TryGetValue((string)json["id"] ?? "", out task))
                {
                    return Error(31006, "task not found");
                }

                var data = new JObject { ["id"] = task.Id, ["status"] = task.Status, ["reason"] = task.Status == "Failed" ? task.Refusal : "" };
                if (task.Status == "Succeeded")
                {
                    data["output"] = new JObject
                    {
                        ["files"] = new JArray(new JObject
                        {
                            ["format"] = "pdf",
                            ["filename"] = task.FileName,
                            ["size"] = task.Content.Length,
                            ["url"] = $"{baseUrl}/download/{task.Id}/{Uri.EscapeDataString(task.FileName)}"
                        })
                    };
                }

                switch (task.Status)
                {
                    case "NotStarted":
                        task.Status = "Running";
                        break;
                    case "Running":
                        task.Status = task.Refusal == null ? "Succeeded" : "Failed";
                        break;
                }
                return Result(new JObject { ["data"] = data });
            }
        }

        private void Download(HttpListenerContext context, string rest)
        {
            TranslateTask task;
            lock (_sync)
            {
                _tasks.TryGetValue(rest.Split('/')[0], out task);
            }
            if (task == null || task.Status != "Succeeded")
            {
                Reply(context, 404, Error(31006, "file not found"));
                return;
            }

            context.Response.StatusCode = 200;
            context.Response.ContentType = "application/pdf";
            context.Response.ContentLength64 = task.Content.Length;
            context.Response.OutputStream.Write(task.Content, 0, task.Content.Length);
            context.Response.Close();
        }

        private static bool IsPdf(byte[] data)
        {
            return data.Length >= 5 && Encoding.ASCII.GetString(data, 0, 5) == "%PDF-";
        }

        private JObject Result(JObject result)
        {
            return new JObject { ["log_id"] = Interlocked.Increment(ref _logId), ["result"] = result };
        }

        private JObject Error(int code, string message)
        {
            return new JObject { ["log_id"] = Interlocked.Increment(ref _logId), ["error_code"] = code, ["error_msg"] = message };
        }

        private static void Reply(HttpListenerContext context, int status, JObject json)
        {
            var bytes = Encoding.UTF8.GetBytes(json.ToString(Formatting.None));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
        #endregion
    }
}
