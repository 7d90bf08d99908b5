/*
 * Builds the web host that runs inside an Electron shell and registers the FHIR, server,
 * query-collection and app services. It then sets up the request pipeline and MVC routing. Before
 * serving, it does start-up work in a temporary scope: it hands the query-collection singleton to
 * NavLayoutHelper, converts the saved server details, checks the saved-query file and restores the
 * left panel's tab. The Electron window is opened only when running under Electron, and only after
 * the host has started.
 */
using ElectronNET.API;
using Microsoft.Extensions.FileProviders;
using SolneNix.Fhir.Data;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Services;
using SolneNix.Services.Services;
using Cyvoto.Client.App.Helpers;
using Cyvoto.Client.App.Models;
using Cyvoto.Client.App.Helpers.Middleware;
using Cyvoto.Client.Fhir.Data.Helpers;
using Cyvoto.Client.Services.Logic;
using Cyvoto.Client.Services.Services;

// The start: the services, MVC, the middlewares, the start-up work and the Electron window.
var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseElectron(args);
builder.Services.AddElectron();
builder.Services.AddControllersWithViews();
builder.Services.AddSingleton<IFhirClientProvider, FhirClientProvider>();
builder.Services.AddSingleton<IServerManager, ServerManager>();
builder.Services.AddSingleton<QueryCollectionFileHelper>();
builder.Services.AddSingleton<IQueryCollectionService, QueryCollectionService>();
// The scoped services below are resolved at start-up from a scope created for that purpose, not
// from app.Services directly.
builder.Services.AddScoped<IFhirDataService, FhirDataService>();
builder.Services.AddScoped<IQueryService, QueryService>();
builder.Services.AddScoped<IAppService, AppService>();

var app = builder.Build();
// Registered first, so it wraps every later middleware and all the controllers.
app.UseMiddleware<GlobalExceptionHandlingMiddleware>();
app.UseUserAgentValidator();
app.UseStaticFiles();
// A second static-file source maps the /lib request path onto ContentRootPath/node_modules; for
// example, /lib/a/b.js is read from node_modules/a/b.js.
app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(Path.Combine(app.Environment.ContentRootPath, "node_modules")),
    RequestPath = "/lib"
});
app.MapControllerRoute("default", "{controller=Home}/{action=Index}/{id?}");

NavLayoutHelper.SetQueryCollectionService(app.Services.GetRequiredService<IQueryCollectionService>());
ServerHelper.ConvertServerDetailsToOauth2();
using (var scope = app.Services.CreateScope())
{
    var appService = scope.ServiceProvider.GetRequiredService<IAppService>();
    appService.EnsureCorrectSavedQueryFileContent();
    AppStateViewModel.LeftPanelActiveTabIndex = appService.GetAppState().LeftPanelIndex;
    // The returned task is discarded, so start-up goes on without waiting for it and its result is
    // not used.
    _ = appService.CallHomeIfRequired();
}

if (HybridSupport.IsElectronActive)
{
    // The window is created from the ApplicationStarted callback, which fires once app.Run has
    // started the server.
    app.Lifetime.ApplicationStarted.Register(() => Electron.WindowManager.CreateWindowAsync());
}

app.Run();

public partial class Program
{
}
