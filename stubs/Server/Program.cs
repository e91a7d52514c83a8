// Stand-in for the remote hosts the app names (storage.example, cdn.example, content-cdn.example,
// backup-store.example) and for its DB source, reached through REMOTE_HOSTS_BASE: it serves a
// folder ROOT on a local port. GET /HOST/PATH returns ROOT/HOST/PATH (so GET /db/PATH returns
// ROOT/db/PATH); POST /backup-store.example/api/Function1?pass=P keeps the body for P and a GET
// on the same address returns it.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace Server
{
    public class HostsServer
    {
        const string BACKUP = "/backup-store.example/api/Function1";

        readonly string _root;
        readonly HttpListener _listener = new HttpListener();
        readonly ConcurrentDictionary<string, byte[]> _backups = new ConcurrentDictionary<string, byte[]>();

        public HostsServer(string root, int port)
        {
            _root = Path.GetFullPath(root);
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await _listener.GetContextAsync(); }
                    catch (HttpListenerException) { return; }
                    catch (ObjectDisposedException) { return; }
                    _ = Task.Run(() => Answer(context));
                }
            });
        }

        public void Stop() => _listener.Close();

        async Task Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                if (request.Url.AbsolutePath == BACKUP)
                {
                    var pass = request.QueryString["pass"] ?? "";
                    if (request.HttpMethod == "POST")
                    {
                        var body = new MemoryStream();
                        await request.InputStream.CopyToAsync(body);
                        _backups[pass] = body.ToArray();
                        response.StatusCode = 200;
                    }
                    else if (_backups.TryGetValue(pass, out var stored))
                    {
                        response.ContentType = "text/plain; charset=utf-8";
                        response.ContentLength64 = stored.Length;
                        await response.OutputStream.WriteAsync(stored);
                    }
                    else
                    {
                        response.StatusCode = 403;
                    }
                    return;
                }

                var file = Path.Combine(_root, request.Url.LocalPath.TrimStart('/'));
                if (request.HttpMethod != "GET" || !File.Exists(file))
                {
                    response.StatusCode = 404;
                    return;
                }

                using (var stream = File.OpenRead(file))
                {
                    response.ContentType = "application/octet-stream";
                    response.ContentLength64 = stream.Length;
                    await stream.CopyToAsync(response.OutputStream);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{request.HttpMethod} {request.Url}: {e.Message}");
            }
            finally
            {
                try { response.Close(); } catch { }
            }
        }

        public static void Main(string[] args)
        {
            if (args.Length != 2 || !int.TryParse(args[1], out var port))
            {
                Console.Error.WriteLine("usage: Server ROOT PORT");
                return;
            }

            var server = new HostsServer(args[0], port);
            server.Start();
            Console.WriteLine($"serving {Path.GetFullPath(args[0])} on http://127.0.0.1:{port}");
            Console.WriteLine($"REMOTE_HOSTS_BASE=http://127.0.0.1:{port}");
            Task.Delay(-1).Wait();
        }
    }
}
