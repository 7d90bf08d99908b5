/*
 * Collects MedicationRequest resources and exposes them in two forms: a JSON array from
 * SerializeData and one display DTO per resource from MapToDto. AddResource is the only way in.
 * Both output methods read the same private list, so each reflects everything added so far, in
 * arrival order. Nothing is deduplicated, so a resource added twice is serialized and mapped
 * twice.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataMedicationRequest : IFhirDataObj
    {
        private List<MedicationRequest> MedicationRequests { get; set; }

        public FhirDataMedicationRequest()
        {
            MedicationRequests = new List<MedicationRequest>();
        }

        public bool AddResource(Resource resource)
        {
            // The type test is the only filter. Any other resource type is left out of the list
            // and reported with false.
            if (resource is MedicationRequest item)
            {
                MedicationRequests.Add(item);
                return true;
            }
            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            // Giving List<MedicationRequest> as the declared type serializes the whole collection
            // as one JSON array, which is [] when nothing was added.
            return JsonSerializer.Serialize(MedicationRequests, typeof(List<MedicationRequest>), opts);
        }

        public List<BaseDto> MapToDto()
        {
            var retList = new List<BaseDto>();

            foreach (var item in MedicationRequests)
            {
                // The medication element can hold either a reference or a code. The checks below
                // fill at most one of these two locals. MedicationCode and Medication are
                // therefore never both built from a real value, and a helper whose local was not
                // filled receives null.
                ResourceReference? referenceMedication = null;
                CodeableConcept? referenceCodeMedication = null;

                // make dto
                if (item.Medication != null)
                {
                    if (item.Medication is ResourceReference resRef)
                    {
                        referenceMedication = resRef;
                    }
                    else if (item.Medication is CodeableConcept codeRef)
                    {
                        referenceCodeMedication = codeRef;
                    }
                }

                // ID and FhirId both take the resource id, and the source resource is stored
                // twice, typed and as BaseResource. Status, Intent and Priority become the enum
                // member name via ToString, or null when unset. LastUpdated keeps only the clock
                // time of the offset value, dropping the offset. For Note and Dosage, the ?. chain
                // passes null rather than throwing when the list is absent; entries without text
                // become null items.
                var dto = new MedicationRequestDto
                {
                    ID = item.Id,
                    FhirObjectType = FhirObjectType.MedicationRequest,
                    FhirMedicationRequest = item,
                    BaseResource = item,
                    FhirId = item.Id,
                    Identifiers = ToStringHelper.IdentifierToString(item.Identifier),

                    LastUpdated = item.Meta?.LastUpdated?.DateTime,

                    Status = item.Status?.ToString(),
                    StatusReason = ToStringHelper.DataTypeObjectToString(item.StatusReason),
                    Intent = item.Intent?.ToString(),

                    Category = ToStringHelper.CodeableConceptsListToCellString(item.Category),
                    Priority = item.Priority?.ToString(),
                    AuthoredOn = item.AuthoredOn,
                    TherapyType = ToStringHelper.DataTypeObjectToString(item.CourseOfTherapyType),

                    Note = ToStringHelper.ListToCellString(item.Note?.Select(a => a.Text?.ToString()).ToList()),
                    Dosage = ToStringHelper.ListToCellString(item.DosageInstruction?.Select(a => a.Text?.ToString()).ToList()),

                    MedicationCode = ToStringHelper.DataTypeObjectToString(referenceCodeMedication),
                    Medication = FhirResourceHelper.ReferenceDtoFromObject(referenceMedication),

                    Subject = FhirResourceHelper.ReferenceDtoFromObject(item.Subject),
                    Encounter = FhirResourceHelper.ReferenceDtoFromObject(item.Encounter),
                    Requester = FhirResourceHelper.ReferenceDtoFromObject(item.Requester),
                    Performer = FhirResourceHelper.ReferenceDtoFromObject(item.Performer),
                    Insurance = FhirResourceHelper.ReferencesDtoFromObjectList(item.Insurance),
                    Reason = FhirResourceHelper.ReferencesDtoFromObjectList(item.ReasonReference),
                    SupportingInfo = FhirResourceHelper.ReferencesDtoFromObjectList(item.SupportingInformation),
                };

                retList.Add(dto);
            }

            return retList;
        }
    }
}
