using System.Runtime.CompilerServices;
using SolneNix.Common.Constants;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cyvoto.Tests;

/// <summary>
/// Gives the program a fresh temporary application data folder before any test runs.
/// </summary>
public static class TestAppData
{
    [ModuleInitializer]
    internal static void Init() => Reset();

    /// <summary>
    /// Points the application data folder at a new empty folder; work a program started earlier
    /// still does in the background stays in the old one.
    /// </summary>
    public static void Reset()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory("cyvoto-tests").FullName);
        Directory.CreateDirectory(AppConstants.APP_DATA_FOLDER);
    }

    public static string PathOf(string name) => Path.Combine(AppConstants.APP_DATA_FOLDER, name);
}
