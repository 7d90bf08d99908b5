/// <summary>
/// Sort direction strings "asc" and "desc", held in static fields that are not readonly.
/// </summary>
public static class SortOrder
{
    public static string ASCENDET = "asc";
    public static string DESCENDET = "desc";
}
