/*
 * Collects FHIR PaymentNotice resources and maps each into a PaymentNoticeDto or serializes the
 * set to JSON. AddResource accepts only PaymentNotice resources into a private list, which
 * SerializeData and MapToDto then read in insertion order.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataPaymentNotice : IFhirDataObj
    {
        private List<PaymentNotice> PaymentNotices { get; set; }

        public FhirDataPaymentNotice()
        {
            PaymentNotices = new List<PaymentNotice>();
        }

        public bool AddResource(Resource resource)
        {
            // Any other resource type returns false and is not stored.
            if (resource is PaymentNotice paymentNotice)
            {
                PaymentNotices.Add(paymentNotice);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            // An empty collection serializes to an empty JSON array.
            return JsonSerializer.Serialize(PaymentNotices, opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> dtos = new List<BaseDto>(); 

            foreach (PaymentNotice paymentNotice in PaymentNotices)
            {
                // Created and PaymentDate are copied as they are, with no conversion, unlike the
                // patient birth date that goes through DateHelper. Status becomes the text of its
                // value or null when absent. PaymentStatus is a single CodeableConcept and so uses
                // the singular helper, and Recipient is the only reference mapped to a reference
                // DTO.
                var paymentNoticeDto = new PaymentNoticeDto
                {
                    ID = paymentNotice.Id,
                    FhirObjectType = FhirObjectType.PaymentNotice,
                    FhirPaymentNotice = paymentNotice,
                    BaseResource = paymentNotice,
                    FhirId = paymentNotice.Id,
                    Identifiers = ToStringHelper.IdentifierToString(paymentNotice.Identifier),
                    LastUpdated = paymentNotice.Meta?.LastUpdated?.DateTime,
                    Status = paymentNotice.Status?.ToString(),
                    Created = paymentNotice.Created,
                    PaymentDate = paymentNotice.PaymentDate,
                    Amount = ToStringHelper.DataTypeObjectToString(paymentNotice.Amount),
                    PaymentStatus = ToStringHelper.CodeableConceptToCellString(paymentNotice.PaymentStatus),
                    Recipient = FhirResourceHelper.ReferenceDtoFromObject(paymentNotice.Recipient),
                };

                dtos.Add(paymentNoticeDto);
            }

            return dtos;
        }
    }
}
