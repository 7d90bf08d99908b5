using System.Runtime.CompilerServices;
using SolneNix.Common.Constants;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cyvoto.Tests;

/// <summary>
/// Points the program's application data folder at a fresh temporary folder before any test runs.
/// </summary>
public static class TestAppData
{
    [ModuleInitializer]
    internal static void Init()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory("cyvoto-tests").FullName);
    }

    /// <summary>
    /// Empties the application data folder.
    /// </summary>
    public static void Reset()
    {
        if (Directory.Exists(AppConstants.APP_DATA_FOLDER))
        {
            Directory.Delete(AppConstants.APP_DATA_FOLDER, true);
        }
        Directory.CreateDirectory(AppConstants.APP_DATA_FOLDER);
    }

    public static string PathOf(string name) => Path.Combine(AppConstants.APP_DATA_FOLDER, name);
}
