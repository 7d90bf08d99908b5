/*
 * Collects ImagingStudy resources and turns them into either a JSON string or a list of DTOs for
 * display. Resources arrive one at a time through AddResource, which keeps only ImagingStudy
 * instances in a private list. SerializeData and MapToDto both read that same list, so their
 * output includes everything added before they are called.
 */
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataImagingStudy : IFhirDataObj
{
    private List<ImagingStudy> ImagingStudys { get; set; }

    public FhirDataImagingStudy()
    {
        ImagingStudys = new List<ImagingStudy>();
    }

    /// <summary>
    /// Returns false and stores nothing when the resource is another type. No duplicate check is
    /// made, so a resource passed twice is stored twice and appears twice in both outputs.
    /// </summary>
    public bool AddResource(Resource resource)
    {
        if (resource is ImagingStudy t)
        {
            ImagingStudys.Add(t);
            return true;
        }

        return false;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(ImagingStudys, typeof(List<ImagingStudy>), opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> result = new List<BaseDto>();
        foreach (ImagingStudy studyItem in ImagingStudys)
        {
            // Modality and BodySite are read from each series in order and joined into one cell
            // string, so a study with two series gives two entries in each. LastUpdated keeps only
            // the clock time of the DateTimeOffset and drops its offset. Status becomes the enum
            // member name, or stays null when no status is set.
            ImagingStudyDto dtoObj = new ImagingStudyDto
            {
                ID = studyItem.Id,
                FhirObjectType = FhirObjectType.ImagingStudy,
                LastUpdated = studyItem.Meta?.LastUpdated?.DateTime,
                FhirImagingStudy = studyItem,
                BaseResource = studyItem,
                FhirId = studyItem.Id,
                Identifiers = studyItem.Identifier.IdentifierToString(),
                Status = studyItem.Status?.ToString(),
                Started = studyItem.Started,
                Modality = studyItem.Series
                                    .Select(a => a.Modality.CodingToDisplayValue())
                                    .ToList()
                                    .ListToCellString(),
                BodySite =  studyItem.Series
                                    .Select(a => a.BodySite.CodingToDisplayValue())
                                    .ToList()
                                    .ListToCellString(),
                ProcedureCode = studyItem.ProcedureCode.CodeableConceptsListToCellString(),
                ReasonCode = studyItem.ReasonCode.CodeableConceptsListToCellString(),
                Subject = studyItem.Subject.ReferenceDtoFromObject(),
                ProcedureReference = studyItem.ProcedureReference.ReferenceDtoFromObject(),
                BasedOn = studyItem.BasedOn.ReferencesDtoFromObjectList()
            };
            result.Add(dtoObj);
        }

        return result;
    }
}
