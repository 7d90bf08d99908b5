/*
 * Reads the servers configuration in either of two JSON shapes and writes it back in the object
 * shape. A bare array of servers is wrapped in a new configuration with only Servers set, skipping
 * null entries, while an object is deserialized normally.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolneNix.Fhir.Data.Access;
using Cyvoto.Client.Fhir.Data.Access;

namespace Cyvoto.Client.Fhir.Data.Serializers;
public class ServerFileConverter : JsonConverter<FhirServersConfigurationFile>
{
    public override bool CanConvert(Type typeToConvert)
    {
        return typeToConvert == typeof(List<FhirServer>) || typeToConvert == typeof(FhirServersConfigurationFile);
    }

    public override FhirServersConfigurationFile Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.StartArray)
        {
            List<FhirServer> list = new List<FhirServer>();

            while (reader.Read())
            {
                if (reader.TokenType == JsonTokenType.EndArray)
                {
                    //done parsing
                    break;
                }
                // Each element begins after reader.Read and is consumed through its end by this
                // call, so the loop next sees the following element or the closing bracket.
                var server = JsonSerializer.Deserialize<FhirServer>(ref reader, options);

                if (server != null)
                {
                    list.Add(server);
                }
            }

            return new FhirServersConfigurationFile { Servers = list.ToList() };
        }
        else
        {
            // Called without options, so the default options apply and this converter is not
            // entered again.
            var conf = JsonSerializer.Deserialize<FhirServersConfigurationFile>(ref reader);
            return conf != null ? conf : new FhirServersConfigurationFile();
        }
    }

    public override void Write(Utf8JsonWriter writer, FhirServersConfigurationFile value, JsonSerializerOptions options)
    {
        // Also written without options, so the default object shape is always produced.
        JsonSerializer.Serialize(writer, value);
    }
}
