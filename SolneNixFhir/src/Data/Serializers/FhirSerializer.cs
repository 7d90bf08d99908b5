using Hl7.Fhir.Serialization;

namespace SolneNix.Fhir.Data.Serializers;

/// <summary>
/// Lenient serialization engine for the FHIR client: a resource with unknown elements or codes is
/// still returned, as far as it could be read, and each problem of the last parse is kept in Errors.
/// </summary>
public class FhirSerializer : IFhirSerializationEngine
{
    private readonly IFhirSerializationEngine _engine = FhirSerializationEngineFactory.Strict(ModelInfo.ModelInspector);

    /// <summary>
    /// Problems found while reading the last response.
    /// </summary>
    public List<ParseDataError> Errors { get; private set; } = new();

    public Resource DeserializeFromJson(string data) => Deserialize(() => _engine.DeserializeFromJson(data));

    public Resource DeserializeFromXml(string data) => Deserialize(() => _engine.DeserializeFromXml(data));

    public string SerializeToJson(Resource instance) => _engine.SerializeToJson(instance);

    public string SerializeToXml(Resource instance) => _engine.SerializeToXml(instance);

    private Resource Deserialize(Func<Resource> parse)
    {
        Errors = new List<ParseDataError>();
        try
        {
            return parse();
        }
        catch (DeserializationFailedException e)
        {
            Errors = e.Exceptions.Select(x => ParseDataError.CreateParseDataError(x.Message)).Where(x => x != null).ToList();
            return e.PartialResult as Resource;
        }
    }
}
