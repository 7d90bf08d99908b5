namespace SolneNix.Common.Exceptions;

/// <summary>
/// A failure talking to a FHIR server, with a message fit for the user.
/// </summary>
public class FhirApiErrorException : Exception
{
    public FhirApiErrorException(string message) : base(message)
    {
    }

    public FhirApiErrorException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
