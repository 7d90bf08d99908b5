using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc.Testing;
using SolneNix.Fhir.Data.Access;
using SolneNix.Fhir.Data.Helpers;
using Cyvoto.Client.Fhir.Data.Access;
using Cyvoto.Client.Fhir.Data.Helpers;

namespace Cyvoto.Tests;

/// <summary>
/// The program started as its Program.cs starts it, in a fresh application data folder, with a
/// client that sends what the Electron window sends.
/// </summary>
public class CyvotoApp : IDisposable
{
    private readonly WebApplicationFactory<Program> _factory;

    public HttpClient Client { get; }

    public CyvotoApp()
    {
        TestAppData.Reset();
        ServerProvider.ActiveServer = null;
        _factory = new WebApplicationFactory<Program>();
        Client = _factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        Client.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 Cyvoto/0.9.0 Electron/13.6.9");
    }

    public string Get(string url) => Client.GetStringAsync(url).Result;

    public HttpResponseMessage Post(string url, params (string Key, string Value)[] form) =>
        Client.PostAsync(url, new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Key, f.Value)))).Result;

    /// <summary>
    /// Saves a server through the server form and returns its id.
    /// </summary>
    public string AddServer(string name, string url, params (string Key, string Value)[] fields)
    {
        var response = Post("/Home/UpdateServer", new[] { ("ID", "new"), ("Name", name), ("Url", url) }.Concat(fields).ToArray());
        response.EnsureSuccessStatusCode();
        return ServerHelper.LoadFhirServers().Single(s => s.Name == name).ID;
    }

    public string Connect(string name, string url, params (string Key, string Value)[] fields)
    {
        var id = AddServer(name, url, fields);
        Post("/Home/ConnectToServer", ("id", id)).EnsureSuccessStatusCode();
        return id;
    }

    public static void SaveCategories(params string[] names)
    {
        var file = ServerHelper.ReadConfigurationFile();
        file.AllCategories = names.Select(n => new FhirServerCategory { Id = Guid.NewGuid(), Name = n }).ToList();
        ServerHelper.WriteConfigurationFile(file);
    }

    /// <summary>
    /// The items of the page's first data grid, as the widget's store holds them.
    /// </summary>
    public static List<JsonElement> GridRows(string page)
    {
        var grid = page.IndexOf("dxDataGrid", StringComparison.Ordinal);
        if (grid < 0)
        {
            return new();
        }
        var data = page.IndexOf("\"data\":", grid, StringComparison.Ordinal) + "\"data\":".Length;
        var reader = new Utf8JsonReader(Encoding.UTF8.GetBytes(page.Substring(data)));
        return JsonElement.ParseValue(ref reader).EnumerateArray().ToList();
    }

    public static List<string> RowKeys(string page) => GridRows(page).Select(r => r.GetProperty("Key").GetString()!).ToList();

    /// <summary>
    /// The markup of the template a widget option names by id (<c>$("#id")</c>).
    /// </summary>
    public static string Template(string page, string id) =>
        Regex.Match(page, $"<script type=\"text/html\" id=\"{id}\">(.*?)</script>", RegexOptions.Singleline).Groups[1].Value;

    /// <summary>
    /// The markup of the server list's tab for a category.
    /// </summary>
    public static string CategoryTab(string page, object categoryId) =>
        Template(page, Regex.Match(page, $"\"Category\":{{\"Id\":\"{categoryId}\"[^}}]*}},\"template\":\\$\\(\"#([\\w-]+)\"\\)").Groups[1].Value);

    public void Dispose()
    {
        Client.Dispose();
        _factory.Dispose();
    }
}
