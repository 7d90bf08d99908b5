namespace SolneNix.Fhir.Common.Helpers;

public static class String
{
    /// <summary>
    /// The number in the text, or the default when it is not one.
    /// </summary>
    public static int ToIntDef(string value, int defaultValue)
    {
        return int.TryParse(value, out var result) ? result : defaultValue;
    }
}
