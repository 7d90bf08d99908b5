/*
 * Collects MedicationStatement resources and offers them as a JSON array from SerializeData and as
 * one DTO per resource from MapToDto. AddResource fills the private list, and both outputs read it
 * in insertion order with no deduplication. The mapping follows the same pattern as the request
 * mapping but uses statement fields such as Category, ReasonCode, BasedOn, PartOf and Context.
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
    public class FhirDataMedicationStatement : IFhirDataObj
    {
        private List<MedicationStatement> MedicationStatements { get; set; }

        public FhirDataMedicationStatement()
        {
            MedicationStatements = new List<MedicationStatement>();
        }

        public bool AddResource(Resource resource)
        {
            // A resource of any other type is not stored, and the method returns false.
            if (resource is MedicationStatement item)
            {
                MedicationStatements.Add(item);
                return true;
            }
            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            // The whole list is serialized as a single JSON array using the caller's options.
            return JsonSerializer.Serialize(MedicationStatements, typeof(List<MedicationStatement>), opts);
        }

        public List<BaseDto> MapToDto()
        {
            var retList = new List<BaseDto>();

            foreach (var item in MedicationStatements)
            {
                // The medication choice is split by its runtime type into a reference or a code.
                // At most one local is set, and neither is set when the element is absent or holds
                // another type.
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

                // ID and FhirId both come from the resource id. Status is the enum member name, or
                // null when unset. Category here is a single concept passed to
                // DataTypeObjectToString, while ReasonCode is a list. LastUpdated is null when
                // Meta or its timestamp is missing, and otherwise keeps only the clock time of the
                // offset.
                var dto = new MedicationStatementDto
                {
                    ID = item.Id,
                    FhirObjectType = FhirObjectType.MedicationStatement,
                    FhirMedicationStatement = item,
                    BaseResource = item,
                    FhirId = item.Id,
                    Identifiers = ToStringHelper.IdentifierToString(item.Identifier),

                    LastUpdated = item.Meta?.LastUpdated?.DateTime,

                    Status = item.Status?.ToString(),
                    Category = ToStringHelper.DataTypeObjectToString(item.Category),
                    ReasonCode = ToStringHelper.CodeableConceptsListToCellString(item.ReasonCode),

                    Note = ToStringHelper.ListToCellString(item.Note?.Select(a => a.Text?.ToString()).ToList()),
                    Dosage = ToStringHelper.ListToCellString(item.Dosage?.Select(a => a.Text?.ToString()).ToList()),

                    MedicationCode = ToStringHelper.DataTypeObjectToString(referenceCodeMedication),
                    Medication = FhirResourceHelper.ReferenceDtoFromObject(referenceMedication),

                    BasedOn = FhirResourceHelper.ReferencesDtoFromObjectList(item.BasedOn),
                    PartOf = FhirResourceHelper.ReferencesDtoFromObjectList(item.PartOf),
                    Subject = FhirResourceHelper.ReferenceDtoFromObject(item.Subject),
                    Context = FhirResourceHelper.ReferenceDtoFromObject(item.Context),
                    Reason = FhirResourceHelper.ReferencesDtoFromObjectList(item.ReasonReference),
                };

                retList.Add(dto);
            }

            return retList;
        }
    }
}
