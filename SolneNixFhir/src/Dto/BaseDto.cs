/*
 * Common base for the resource DTOs shown in grids. It carries the source FHIR resource, its type,
 * identifiers, the last update time, alert messages and a grouping of related DTOs. JsonResource
 * renders the resource as FHIR JSON on demand, ID and Key stay paired, and Icon derives a warning
 * marker from the messages.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json;
using System.Text.Json.Serialization;
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using SolneNix.Common.Data;
using SolneNix.Common.Helpers;
using SolneNix.Fhir.Data.Constants.Enums;

namespace SolneNix.Fhir.Dto;
public class BaseDto
{
    /// <summary>
    /// Serialized afresh on every read with the FHIR model inspector; on failure the error is
    /// logged and a fixed error text is returned instead.
    /// </summary>
    [Display(AutoGenerateField = false)] 
    public string JsonResource
    {
        get
        {
            try
            {
                var serializeOptions = new JsonSerializerOptions().ForFhir(Hl7.Fhir.Model.ModelInfo.ModelInspector);
                return JsonSerializer.Serialize(BaseResource, serializeOptions);
            }
            catch (Exception e)
            {
                Utilities.WriteToDebugLogFile(e.Message);
                Utilities.WriteToDebugLogFile(e.StackTrace);
            }

            return "Error serializing object";
        }
    }
    
    //If we have a string with just one resource without Bundle wrappers
    [JsonIgnore] public Resource BaseResource { get; set; }

    [JsonIgnore] public FhirObjectType FhirObjectType { get; set; }
    public string FhirId { get; set; }
    [Display(Name = "Identifiers")] public string Identifiers { get; set; }

    [JsonIgnore] public DateTime? LastUpdated { get; set; }

    /// <summary>
    /// Converted to local time and formatted with the current culture; it is null when LastUpdated
    /// is null.
    /// </summary>
    [Display(Name = "Last Updated")] public string? LastUpdatedStr => LastUpdated?.ToLocalTime().ToString();

    private string _id;
    [Display(AutoGenerateField = false)]
    public string ID
    {
        get => _id;
        // Setting ID also sets Key, but setting Key leaves ID unchanged.
        set
        {
            Key = value;
            _id = value;
        }
    }
    [Display(AutoGenerateField = false)]
    public string Key { set; get; }

    public List<Alert> Messages { get; set; }
    private string _icon;

    //IncludedDtosGroupedByType contains list of lists of properly casted objects
    [JsonIgnore]
    public List<List<BaseDto>> IncludedDtosGroupedByType { get; set; }

    public BaseDto()
    {
        Messages = new List<Alert>();
    }

    /// <summary>
    /// An explicitly set icon wins; otherwise the warning icon class is used when any message
    /// exists, and an empty string when none does.
    /// </summary>
    public string Icon
    {
        get { return _icon == null ? (Messages.Count > 0 ? "dx-icon-warning" : "") : _icon; }
        set { _icon = value; }
    }
}
