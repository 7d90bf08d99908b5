/*
 * Collects FHIR PaymentReconciliation resources and maps each into a PaymentReconciliationDto or
 * serializes the set to JSON. AddResource accepts only that resource type and appends it to a
 * private list, which SerializeData and MapToDto read in insertion order.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataPaymentReconciliation : IFhirDataObj
    {
        /// <summary>
        /// Accepted resources in arrival order; duplicates are kept and each yields its own DTO.
        /// </summary>
        private List<PaymentReconciliation> PaymentReconciliations { get; set; }

        public FhirDataPaymentReconciliation()
        {
            PaymentReconciliations = new List<PaymentReconciliation>();
        }

        public bool AddResource(Resource resource)
        {
            // Returns false and stores nothing when the resource is of another type.
            if (resource is PaymentReconciliation paymentReconciliation)
            {
                PaymentReconciliations.Add(paymentReconciliation);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(PaymentReconciliations, opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> dtos = new List<BaseDto>(); 

            foreach (PaymentReconciliation paymentReconciliation in PaymentReconciliations)
            {
                // Status and Outcome each become the text of their value, or null when absent, so
                // an empty cell stays distinct from a real value. Created and PaymentDate pass
                // through unchanged, while PaymentAmount is flattened to text. LastUpdated keeps
                // the clock time of the timestamp and drops its offset, so 10:00+02:00 becomes
                // 10:00.
                var paymentReconciliationDto = new PaymentReconciliationDto
                {
                    ID = paymentReconciliation.Id,
                    FhirObjectType = FhirObjectType.PaymentReconciliation,
                    FhirPaymentReconciliation = paymentReconciliation,
                    BaseResource = paymentReconciliation,
                    FhirId = paymentReconciliation.Id,
                    Identifiers = ToStringHelper.IdentifierToString(paymentReconciliation.Identifier),
                    LastUpdated = paymentReconciliation.Meta?.LastUpdated?.DateTime,
                    Status = paymentReconciliation.Status?.ToString(),
                    Outcome = paymentReconciliation.Outcome?.ToString(),
                    Created = paymentReconciliation.Created,
                    PaymentDate = paymentReconciliation.PaymentDate,
                    PaymentAmount = ToStringHelper.DataTypeObjectToString(paymentReconciliation.PaymentAmount),
                };

                dtos.Add(paymentReconciliationDto);
            }

            return dtos;
        }
    }
}
