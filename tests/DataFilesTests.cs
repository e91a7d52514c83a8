using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AndroidDevice;
using DataMaker;
using SolroRen.Localization.Texts;
using SolroRen.Misc.Configuration;
using SolroRen.Services;
using SolroRen.Translations.Builders;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The data-files page through the device, against the server stand-in on DataMaker's folder.
    /// The server's files are sparse; on the phone, the files a test doesn't download are put
    /// sparse at their sizes, so that only the smaller ones come over the wire.
    /// </summary>
    [Collection("REMOTE_HOSTS_BASE")]
    public class DataFilesTests : IDisposable
    {
        const string DatabaseGlyph = "\"\\uf1c0\"";
        readonly string _root = Directory.CreateTempSubdirectory("datafiles").FullName;
        readonly string _configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        readonly Server.HostsServer _server;
        readonly Phone _phone;
        readonly string _appData;

        public DataFilesTests()
        {
            Maker.Write(_root);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new Server.HostsServer(Path.Combine(_root, "server"), port);
            Environment.SetEnvironmentVariable("REMOTE_HOSTS_BASE", $"http://127.0.0.1:{port}");
            _phone = new Phone(Path.Combine(_root, "phone"));
            _appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }

        public void Dispose()
        {
            _phone.Dispose();
            _server.Stop();
            Environment.SetEnvironmentVariable("REMOTE_HOSTS_BASE", null);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _configHome);
            Directory.Delete(_root, true);
        }

        [Fact]
        public void TheFilesDownloadThroughThePageAndTheProblemIsGone()
        {
            _server.Start();
            Sparse("Maneuvers.cmn", 533605161);
            string board = StartToTheBoard();
            // The start loaded the online configuration: the ad came into the sponsors folder and was read.
            Assert.Equal("Chess Club", IOC.Resolve<IConfigData>().GetRandomAd()?.Name);
            Assert.Equal(DatabaseGlyph, FloatingGlyph(board));

            Tap(board, "tappable BoxView");
            string page = WaitFor(s => s.Contains(CommonTexts.DownloadDataFiles));
            Assert.Contains(TranslationStringWeNeedToDownloadXMBTotal.Get(88710010 + 48321500), page);
            Tap(page, CommonTexts.DownloadDataFiles);
            WaitFor(s => s.Contains(CommonTexts.YouHaveAllDataFiles));
            Assert.Equal(88710010, new FileInfo(Path.Combine(_appData, "RndPos4.rpd")).Length);
            Assert.Equal(48321500, new FileInfo(Path.Combine(_appData, "Selectivity.dat")).Length);

            _phone.Execute("back");
            Assert.NotEqual(DatabaseGlyph, FloatingGlyph(WaitFor(s => s.Contains("tappable BoxView"))));
            Assert.Empty(_phone.Errors);
        }

        [Fact]
        public void AFailedDownloadIsNotDoneAndALaterTryCompletes()
        {
            Sparse("Maneuvers.cmn", 533605161);
            Sparse("RndPos4.rpd", 88710010);
            Tap(StartToTheBoard(), "tappable BoxView");
            string missing = TranslationStringWeNeedToDownloadXMBTotal.Get(48321500);
            string page = WaitFor(s => s.Contains(CommonTexts.DownloadDataFiles));
            Assert.Contains(missing, page);

            // The server is not up yet.
            Tap(page, CommonTexts.DownloadDataFiles);
            _phone.Execute("wait 2000");
            page = _phone.Execute("screen");
            Assert.Contains(missing, page);
            Assert.DoesNotContain(CommonTexts.YouHaveAllDataFiles, page);
            Assert.False(File.Exists(Path.Combine(_appData, "Selectivity.dat")));

            _server.Start();
            Tap(page, CommonTexts.DownloadDataFiles);
            page = WaitFor(s => s.Contains(CommonTexts.YouHaveAllDataFiles));
            Assert.Equal(48321500, new FileInfo(Path.Combine(_appData, "Selectivity.dat")).Length);

            Tap(page, CommonTexts.GoBack);
            Assert.NotEqual(DatabaseGlyph, FloatingGlyph(WaitFor(s => s.Contains("tappable BoxView"))));
            Assert.Empty(_phone.Errors);
        }

        void Sparse(string name, long size)
        {
            using (var file = File.Create(Path.Combine(_appData, name)))
                file.SetLength(size);
        }

        string StartToTheBoard()
        {
            _phone.Start();
            Tap(WaitFor(s => s.Contains(CommonTexts.GoToBoard)), CommonTexts.GoToBoard);
            return WaitFor(s => s.Contains("tappable BoxView"));
        }

        /// <summary>The screen once it shows what the test waits for (the last one seen otherwise).</summary>
        string WaitFor(Func<string, bool> shown)
        {
            string screen = "";
            for (int i = 0; i < 150 && !shown(screen); i++)
            {
                Thread.Sleep(100);
                screen = _phone.Execute("screen");
            }
            return screen;
        }

        /// <summary>Taps the first tappable view listed with the text, once the app takes taps.</summary>
        void Tap(string screen, string what)
        {
            var line = screen.Split('\n').First(l => l.Contains("tappable") && l.Contains(what));
            for (int i = 0; i < 50 && _phone.Execute("tap " + line.Split('.')[0].Trim()) == "not enabled\n"; i++)
                Thread.Sleep(100);
        }

        /// <summary>The floating button's glyph: the label listed right after its box.</summary>
        static string FloatingGlyph(string screen)
        {
            var lines = screen.Split('\n');
            int box = Array.FindIndex(lines, l => l.Contains("tappable BoxView"));
            return lines[box + 1].Split(' ', StringSplitOptions.RemoveEmptyEntries)[2];
        }
    }
}
