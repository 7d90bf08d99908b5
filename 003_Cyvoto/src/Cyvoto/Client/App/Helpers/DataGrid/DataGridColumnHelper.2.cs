using System;

namespace Cyvoto.Client.App.Helpers.DataGrid;

public static partial class DataGridColumnHelper
{
    /// <summary>
    /// One shared Random instance; System.Random is not thread-safe for concurrent calls.
    /// </summary>
    private static Random rnd = new ();
}
