/*
 * Pairs an integer key with a URL string.
 */
using System.Text.Json;

namespace SolneNix.App.Electron.Models;

public class KeyList
{
    public int Key { get; set; }
    public string Url { get; set; }
}
