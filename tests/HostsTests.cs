using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using SolroRen.Util;
using Xunit;

namespace Tests
{
    [CollectionDefinition("REMOTE_HOSTS_BASE", DisableParallelization = true)]
    public class RemoteHostsCollection { }

    [Collection("REMOTE_HOSTS_BASE")]
    public class HostsTests : IDisposable
    {
        const string SETTING = "REMOTE_HOSTS_BASE";
        readonly string _root = Directory.CreateTempSubdirectory("hosts").FullName;
        readonly Server.HostsServer _server;
        readonly string _base;

        public HostsTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _base = $"http://127.0.0.1:{port}";
            _server = new Server.HostsServer(_root, port);
            _server.Start();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(SETTING, null);
            _server.Stop();
            Directory.Delete(_root, true);
        }

        [Fact]
        public async Task AddressesGoThroughTheSetting()
        {
            Environment.SetEnvironmentVariable(SETTING, null);
            Assert.Equal("https://storage.example/download/twic.ali", RemoteHosts.Address("https://storage.example/download/twic.ali"));
            Assert.Null(await new RestProvider().DownloadString("CNT/WP"));

            Directory.CreateDirectory(Path.Combine(_root, "db", "CNT"));
            File.WriteAllText(Path.Combine(_root, "db", "CNT", "WP"), "{\"MS\":\"a\"}");
            Environment.SetEnvironmentVariable(SETTING, _base + "/");
            Assert.Equal(_base + "/backup-store.example/api/Function1?pass=a%20b", RemoteHosts.Address("https://backup-store.example/api/Function1?pass=a%20b"));
            Assert.Equal("{\"MS\":\"a\"}", await new RestProvider().DownloadString("CNT/WP"));
            Assert.Null(await new RestProvider().DownloadString("CNT/WS"));
        }
    }
}
