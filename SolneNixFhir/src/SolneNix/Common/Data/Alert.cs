namespace SolneNix.Common.Data;

/// <summary>
/// A message shown to the user, styled by its type.
/// </summary>
public class Alert
{
    public string Message { get; set; }
    public AlertType Type { get; set; }
}

public enum AlertType
{
    Error,
    Warning,
    Info,
    Success,
    DANGER
}
