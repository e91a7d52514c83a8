/*
 * Tests that the REMOTE_HOSTS_BASE environment variable sends remote addresses to a local HTTP
 * server over a temporary folder, and that online configuration either loads all its parts from
 * there or resets them all. Each test instance picks a free loopback port and starts the server on
 * it over a new temp folder. Dispose clears the variable, restores XDG_CONFIG_HOME, stops the
 * server and deletes the folder. The tests change process-wide environment variables and the
 * static IOC registry, so their collection runs without parallelization.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using SolroRen.Graphics.Bitmap;
using SolroRen.Graphics.Resolution;
using SolroRen.Misc.Configuration;
using SolroRen.Services;
using SolroRen.UserInterface.Commands.Implementations.Animations;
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
        /// <summary>
        /// Each test instance gets its own new temporary folder; files written under it are what
        /// the server returns, and Dispose deletes it with its content.
        /// </summary>
        readonly string _root = Directory.CreateTempSubdirectory("hosts").FullName;
        readonly Server.HostsServer _server;
        readonly string _base;
        /// <summary>
        /// Read once when the instance is created so Dispose can put it back exactly as it was,
        /// null included.
        /// </summary>
        readonly string _configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public HostsTests()
        {
            // Binding to port 0 lets the system pick a free loopback port, and the probe is
            // stopped before the server starts so that the server can bind that same port.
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
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _configHome);
            _server.Stop();
            Directory.Delete(_root, true);
        }

        [Fact]
        public async Task AddressesGoThroughTheSetting()
        {
            Environment.SetEnvironmentVariable(SETTING, null);
            // With the setting unset, an address comes back unchanged.
            Assert.Equal("https://storage.example/download/twic.ali", RemoteHosts.Address("https://storage.example/download/twic.ali"));
            Assert.Null(await new RestProvider().DownloadString("CNT/WP"));

            Directory.CreateDirectory(Path.Combine(_root, "db", "CNT"));
            // A download of CNT/WP is expected to come from db/CNT/WP on the server, so this
            // file's text is what the download returns.
            File.WriteAllText(Path.Combine(_root, "db", "CNT", "WP"), "{\"MS\":\"a\"}");
            Environment.SetEnvironmentVariable(SETTING, _base + "/");
            Assert.Equal(_base + "/backup-store.example/api/Function1?pass=a%20b", RemoteHosts.Address("https://backup-store.example/api/Function1?pass=a%20b"));
            Assert.Equal("{\"MS\":\"a\"}", await new RestProvider().DownloadString("CNT/WP"));
            // A path with no file on the server downloads as null.
            Assert.Null(await new RestProvider().DownloadString("CNT/WS"));
        }

        [Fact]
        public async Task OnlineConfigurationLoadsOrResetsEverything()
        {
            Phone.Root = Path.Combine(_root, "phone");
            IOC.Init();
            // Only these services are registered before loading; the bitmap and resolution
            // services answer every call with defaults through Nothing.
            IOC.RegisterInstance<LocalPathProvider>(new Phone());
            IOC.RegisterInstance(DispatchProxy.Create<IBitmapFactory, Nothing>());
            IOC.RegisterInstance(DispatchProxy.Create<IResolutionProvider, Nothing>());
            // Set without a trailing slash here, unlike the first test which adds one, so both
            // forms are exercised.
            Environment.SetEnvironmentVariable(SETTING, _base);
            var sponsors = Path.Combine(_root, "content-cdn.example", "sponsors");
            Directory.CreateDirectory(sponsors);
            // The sponsor record is written in its binary form as sp0.ala, the name that the AD
            // field of the WP record gives without its extension.
            using (var writer = new BinaryWriter(File.Create(Path.Combine(sponsors, "sp0.ala"))))
            {
                new SponsorData { Name = "Sponsor", Link = "https://sponsor.example", Message = "Hello" }.Write(writer);
            }
            Directory.CreateDirectory(Path.Combine(_root, "db", "CNT"));
            // MS holds the messages separated by '#', so one#two is read as the two messages one
            // and two.
            File.WriteAllText(Path.Combine(_root, "db", "CNT", "WP"), "{\"MS\":\"one#two\",\"AD\":\"sp0\"}");
            File.WriteAllText(Path.Combine(_root, "db", "CNT", "WS"), "{\"NM\":\"Cup\",\"IM\":\"main.png\"}");

            Assert.True(await OnlineConfiguration.LoadAsync());
            // Resolved anew after each load so the assertions see whatever configuration the
            // container holds at that point.
            var config = IOC.Resolve<IConfigData>();
            Assert.Equal("Sponsor", config.GetRandomAd().Name);
            Assert.Equal(new[] { "one", "two" }, Messages(config));
            Assert.Equal("Cup", config.GetTournamentName());
            Assert.Equal("main.png", config.GetMainImage());

            // sp1 is not on the server: the whole load fails and nothing partial stays.
            File.WriteAllText(Path.Combine(_root, "db", "CNT", "WP"), "{\"MS\":\"one\",\"AD\":\"sp1\"}");
            Assert.False(await OnlineConfiguration.LoadAsync());
            config = IOC.Resolve<IConfigData>();
            Assert.Null(config.GetRandomAd());
            Assert.Empty(Messages(config));
            Assert.Null(config.GetTournamentName());
            Assert.Null(config.GetMainImage());
            // The missing sponsor must leave no file in the phone's sponsor folder; new Phone()
            // gives the same path because Root is static.
            Assert.False(File.Exists(new Phone().ProvidePath(LocalPathProvider.folder_sponsors, "sp1.ala")));
        }

        /// <summary>
        /// Reads the private _messages list of ConfigData by reflection, because the interface
        /// exposes no message list; this works only when the resolved configuration is a
        /// ConfigData.
        /// </summary>
        static List<string> Messages(IConfigData config) =>
            (List<string>)typeof(ConfigData).GetField("_messages", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(config);

        class Phone : LocalPathProvider
        {
            public static string Root;
            public override string GetRootDirectory() => Root;
        }

        /// <summary>
        /// Implements any interface through DispatchProxy.Create and does nothing: a Task-returning
        /// method gets a completed task, a value-typed result its default (0, false), and void,
        /// reference types and Task&lt;T&gt; get null.
        /// </summary>
        public class Nothing : DispatchProxy
        {
            protected override object Invoke(MethodInfo method, object[] args) =>
                method.ReturnType == typeof(Task) ? Task.CompletedTask :
                method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
        }
    }
}
