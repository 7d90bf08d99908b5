/*
 * Payload sent as the JSON body of the call-home request.
 */
namespace SolneNix.Services.Models;

public class OpenModel
{
    public string Value { get; set; }
    public string Country { get; set; }
    public string OS { get; set; }
    public string Version { get; set; }
}
