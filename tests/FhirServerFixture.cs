/*
 * Runs a separate FHIR server process for tests that need a live endpoint. The constructor picks a
 * free loopback port, starts the built server DLL with dotnet, and blocks until the server's
 * metadata endpoint answers. Put and Get then send requests to that URL through one shared
 * HttpClient, and Dispose kills the process tree before it releases the client. As an xUnit class
 * fixture, one instance serves every test in the class that uses it.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;

namespace Cyvoto.Tests;

/// <summary>
/// Starts the stand-in FHIR server (stubs/FhirServer) on a free loopback port, with the given
/// command-line settings, and stops it at the end.
/// </summary>
public class FhirServerFixture : IDisposable
{
    private readonly Process _process;
    private readonly HttpClient _http = new();

    public string Url { get; }

    public FhirServerFixture() : this(Array.Empty<string>())
    {
    }

    /// <summary>
    /// Protected, so a subclass can pass extra command-line settings, which are appended after the
    /// fixed arguments.
    /// </summary>
    protected FhirServerFixture(params string[] settings)
    {
        Url = $"http://127.0.0.1:{FreePort()}";
        // The DLL path comes from the test output folder: four levels up, then the server's bin
        // folder under the same configuration folder name as the test build, which is the parent
        // of the base directory.
        var dll = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "stubs", "FhirServer", "bin",
            new DirectoryInfo(AppContext.BaseDirectory).Parent!.Name, "net10.0", "FhirServer.dll"));
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var arg in new[] { dll, "--urls", Url, "--Logging:LogLevel:Default", "Warning" }.Concat(settings))
        {
            start.ArgumentList.Add(arg);
        }
        _process = Process.Start(start)!;
        // Output and error are redirected and drained by empty handlers so the child process never
        // stalls on a full pipe.
        _process.OutputDataReceived += (_, _) => { };
        _process.ErrorDataReceived += (_, _) => { };
        _process.BeginOutputReadLine();
        _process.BeginErrorReadLine();

        // Polls up to 100 times, sleeping 100 ms after each failed connection, so it gives up
        // after about ten seconds. Any HTTP answer, even an error status, counts as started,
        // because a received status is never 0.
        for (var i = 0; i < 100; i++)
        {
            try
            {
                if (_http.GetAsync($"{Url}/metadata").Result.StatusCode != 0)
                {
                    return;
                }
            }
            catch (AggregateException)
            {
                Thread.Sleep(100);
            }
        }
        // Reached only when no attempt got a response.
        throw new InvalidOperationException("The stand-in FHIR server did not start.");
    }

    /// <summary>
    /// Stores a resource given as JSON with PUT.
    /// </summary>
    public void Put(string type, string id, string json, params (string Name, string Value)[] headers)
    {
        var request = new HttpRequestMessage(HttpMethod.Put, $"{Url}/{type}/{id}")
        {
            Content = new StringContent(json, Encoding.UTF8, "application/fhir+json")
        };
        foreach (var header in headers)
        {
            // Tests can send any header name and value as given.
            request.Headers.TryAddWithoutValidation(header.Name, header.Value);
        }
        // Sends synchronously, and any non-success status is raised as an exception naming the
        // type, id and status.
        var response = _http.Send(request);
        if (!response.IsSuccessStatusCode)
        {
            throw new InvalidOperationException($"PUT {type}/{id}: {response.StatusCode}");
        }
    }

    public string Get(string path) => _http.GetStringAsync($"{Url}/{path}").Result;

    /// <summary>
    /// Binding port 0 makes the OS choose an unused loopback port, which is read back and then
    /// released. Nothing listens there afterwards, so tests also use the result as an address that
    /// refuses connections.
    /// </summary>
    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose()
    {
        // Kill(true) ends the whole process tree. Waiting for the exit ensures the server has
        // stopped before the client is disposed.
        _process.Kill(true);
        _process.WaitForExit();
        _http.Dispose();
    }
}
