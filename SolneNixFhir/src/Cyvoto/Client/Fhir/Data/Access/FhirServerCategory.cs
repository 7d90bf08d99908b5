/*
 * Plain data record naming a server category by identifier and display name.
 */
namespace Cyvoto.Client.Fhir.Data.Access;
public class FhirServerCategory
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
