/*
 * These tests check BaiduFileTrtanslateApiTool against a TranslateService run locally, with
 * SettingConfig pointed at a settings file in a per-test directory and at the service's address.
 * The constructor finds a free port by binding a listener to port 0 and reading the assigned port.
 * It then releases the port and starts the service on it. The tests cover a translation's result
 * link, the service's failure reason, and reusing a stored access token by its age.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ScreenshotTranslation.Tools;
using TorlaVex.Config;
using TranslateServer;
using Xunit;

namespace Enterprise.Tests
{
    // SettingConfig is static: tests that point it at their own file run one at a time.
    [Collection("SettingConfig")]
    public class ScreenshotsTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ScreenshotsTests", Guid.NewGuid().ToString("N"));
        private readonly TranslateService _server;

        public ScreenshotsTests()
        {
            Directory.CreateDirectory(_dir);
            // SettingConfig is static, so this assignment affects every user of it; the Collection
            // attribute keeps such tests from overlapping.
            SettingConfig.FilePath = Path.Combine(_dir, "settings.ini");

            // Port 0 lets the operating system choose a free port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The service keeps its tokens in a file inside the test directory, which Dispose
            // removes.
            _server = new TranslateService($"http://127.0.0.1:{port}/", Path.Combine(_dir, "tokens.txt"));
            SettingConfig.BdTranslateHost = $"http://127.0.0.1:{port}";
        }

        public void Dispose()
        {
            _server.Dispose();
            Directory.Delete(_dir, true);
        }

        [Fact]
        public async Task TranslateDocmuentReturnsTheResultLinkAndStoresTheToken()
        {
            var pdf = Path.Combine(_dir, "paper.pdf");
            File.WriteAllBytes(pdf, Encoding.ASCII.GetBytes("%PDF-1.4\n%%EOF\n"));

            var result = await BaiduFileTrtanslateApiTool.TranslateDocmuent(pdf, "EN", "CH");

            // Item1 is success and Item2 the result. On failure, Item2 becomes the assertion
            // message.
            Assert.True(result.Item1, result.Item2);
            using (var web = new WebClient())
            {
                // The local service returns the uploaded file unchanged, so the download must
                // equal the input bytes.
                Assert.Equal(File.ReadAllBytes(pdf), web.DownloadData(result.Item2));
            }
            Assert.False(string.IsNullOrEmpty(SettingConfig.BdTranslateToken));
            Assert.True(DateTime.TryParse(SettingConfig.BdTranslateTokenCreatTime, out var created));
            // The stored creation time must parse and be less than a minute old.
            Assert.True((DateTime.Now - created).TotalMinutes < 1);
        }

        [Fact]
        public async Task TranslateDocmuentReturnsTheServiceReasonWhenTheTaskFails()
        {
            var notPdf = Path.Combine(_dir, "notes.pdf");
            File.WriteAllText(notPdf, "plain text");

            var result = await BaiduFileTrtanslateApiTool.TranslateDocmuent(notPdf, "EN", "CH");

            Assert.False(result.Item1);
            // The service's reason reaches the caller unchanged as Item2.
            Assert.Equal("The file is not a valid PDF document", result.Item2);
        }

        [Fact]
        public async Task GetAccessTokenReusesAStoredTokenUntilItIs29DaysOld()
        {
            SettingConfig.BdTranslateToken = "stored";
            SettingConfig.BdTranslateTokenCreatTime = DateTime.Now.AddDays(-28).ToString("yyyy-MM-dd HH:mm:ss");
            // A 28-day-old token is returned as stored.
            Assert.Equal(Tuple.Create(true, "stored"), await BaiduFileTrtanslateApiTool.GetAccessToken());

            SettingConfig.BdTranslateTokenCreatTime = DateTime.Now.AddDays(-29).ToString("yyyy-MM-dd HH:mm:ss");
            // At 29 days a new token is fetched; it differs from the old one and is written back
            // to SettingConfig.
            var renewed = await BaiduFileTrtanslateApiTool.GetAccessToken();
            Assert.True(renewed.Item1, renewed.Item2);
            Assert.NotEqual("stored", renewed.Item2);
            Assert.Equal(renewed.Item2, SettingConfig.BdTranslateToken);
        }

    }
}
