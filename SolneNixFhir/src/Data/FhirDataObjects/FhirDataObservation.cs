/*
 * Collects Observation resources and exposes them as a JSON array or as ObservationDto rows.
 * AddResource rewrites a set character sequence in the Display and Code of the observation's
 * codings before storing it. Because that rewrite changes the caller's own objects, both later
 * outputs, and anyone else holding the resource, see the replaced text. The rows flatten the many
 * list-valued Observation fields into single cell strings and reference DTOs.
 */
using Hl7.Fhir.Model;
using SolneNix.Common.Constants;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataObservation : IFhirDataObj
    {
        private List<Observation> Observations { get; set; }

        public FhirDataObservation()
        {
            Observations = new List<Observation>();
        }

        /// <summary>
        /// Only an Observation is accepted; any other resource returns false and is neither changed
        /// nor stored.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is Observation ns)
            {
                // The rewrite is skipped when Code, its Coding list, or every entry of that list
                // is absent, and the observation is still stored below.
                if (ns.Code?.Coding != null && ns.Code.Coding.Any())
                {
                    // Need to fix the displays here.
                    foreach (var coding in ns.Code.Coding)
                    {
                        // Display and Code are optional on a Coding, so each is null-checked.
                        // Replace changes every occurrence of AppConstants.PercentageProblemChars,
                        // not just the first.
                        if (coding.Display != null && coding.Display.Contains(AppConstants.PercentageProblemChars))
                        {
                            coding.Display = coding.Display.Replace(AppConstants.PercentageProblemChars, AppConstants.PercentageProblemCharsReplacement);
                        }

                        if (coding.Code != null && coding.Code.Contains(AppConstants.PercentageProblemChars))
                        {
                            coding.Code = coding.Code.Replace(AppConstants.PercentageProblemChars, AppConstants.PercentageProblemCharsReplacement);
                        }
                    }
                }
                // Observations are stored whether or not any coding was rewritten, and no
                // duplicate check is made.
                Observations.Add(ns);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Serializes the fhir data into JSON file string.
        /// </summary>
        public string SerializeData(JsonSerializerOptions opts)
        {
            // The runtime list type makes every stored observation serialize into one JSON array.
            return JsonSerializer.Serialize(Observations, Observations.GetType(), opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> returnData = new List<BaseDto>();

            foreach (var item in Observations)
            {
                // Lists such as Category, Interpretation and Component are flattened into single
                // cell strings. Components contributes only each component's Code, and Note
                // contributes only each note's text. If Note or Component is null, the ?. chain
                // passes null to the helper. Single references (Subject, Encounter, Specimen,
                // Device) and lists (BasedOn, PartOf, Focus, Performer) use the matching
                // FhirResourceHelper method.
                ObservationDto curDto = new ObservationDto
                {
                    ID = item.Id,
                    FhirObjectType = FhirObjectType.Observation,
                    FhirObservation = item,
                    BaseResource = item,
                    FhirId = item.Id,
                    LastUpdated = item.Meta?.LastUpdated?.DateTime,
                    Identifiers = ToStringHelper.IdentifierToString(item.Identifier),
                    Status = item.Status?.ToString(),
                    Category = ToStringHelper.CodeableConceptsListToCellString(item.Category),
                    Code = ToStringHelper.DataTypeObjectToString(item.Code),
                    Interpretation = ToStringHelper.CodeableConceptsListToCellString(item.Interpretation),
                    Note = ToStringHelper.ListToCellString(item.Note?.Select(a => a.Text?.ToString()).ToList()),
                    BodySite = ToStringHelper.DataTypeObjectToString(item.BodySite),
                    Method = ToStringHelper.DataTypeObjectToString(item.Method),
                    Value = ToStringHelper.DataTypeObjectToString(item.Value),
                    Components = ToStringHelper.CodeableConceptsListToCellString(item.Component?.Select(a => a.Code).ToList()),
                    BasedOn = FhirResourceHelper.ReferencesDtoFromObjectList(item.BasedOn),
                    PartOf = FhirResourceHelper.ReferencesDtoFromObjectList(item.PartOf),
                    Subject = FhirResourceHelper.ReferenceDtoFromObject(item.Subject),
                    Focus = FhirResourceHelper.ReferencesDtoFromObjectList(item.Focus),
                    Encounter = FhirResourceHelper.ReferenceDtoFromObject(item.Encounter),
                    Performer = FhirResourceHelper.ReferencesDtoFromObjectList(item.Performer),
                    Specimen = FhirResourceHelper.ReferenceDtoFromObject(item.Specimen),
                    Device = FhirResourceHelper.ReferenceDtoFromObject(item.Device)
                };

                returnData.Add(curDto);
            }

            return returnData;
        }
    }
}
