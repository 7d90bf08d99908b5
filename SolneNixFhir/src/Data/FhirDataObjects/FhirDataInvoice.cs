/*
 * Collects Invoice resources and converts them to a JSON array or to InvoiceDto rows. AddResource
 * accepts only Invoice instances and keeps them in arrival order in a private list. SerializeData
 * and MapToDto both read that list, and each returns what has been added so far.
 */
using Enums = SolneNix.Fhir.Data.Constants.Enums;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataInvoice : IFhirDataObj
    {
        private List<Invoice> Invoices { get; set; }

        public FhirDataInvoice()
        {
            Invoices = new List<Invoice>();
        }

        /// <summary>
        /// Returns false and stores nothing for any other resource type. No duplicate check is
        /// made.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is Invoice inv)
            {
                Invoices.Add(inv);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Serializes the Invoice objects with System.Text.Json using the caller's options, so the
        /// JSON shape depends on whatever converters and settings opts carries.
        /// </summary>
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(Invoices, opts);
        }

        public List<BaseDto> MapToDto()
        {
            var retVal = new List<BaseDto>();

            foreach (var fi in Invoices)
            {
                // Date is copied as it stands, while LastUpdated is unwrapped to a DateTime and is
                // null when Meta or LastUpdated is absent. Type goes through the single-concept
                // helper, unlike the list variant used for insurance plans.
                var inv = new InvoiceDto
                {
                    ID = fi.Id,
                    FhirObjectType = Enums.FhirObjectType.Invoice,
                    FhirInvoice = fi,
                    BaseResource = fi,
                    FhirId = fi.Id,
                    LastUpdated = fi.Meta?.LastUpdated?.DateTime,
                    Status = fi.Status?.ToString(),
                    Identifiers = fi.Identifier.IdentifierToString(),
                    Date = fi.Date,
                    Type = fi.Type.CodeableConceptToCellString(),
                    TotalNet = fi.TotalNet.DataTypeObjectToString(),
                    TotalGross = fi.TotalGross.DataTypeObjectToString(),
                    Subject = fi.Subject.ReferenceDtoFromObject(),
                    Account = fi.Account.ReferenceDtoFromObject()
                };

                retVal.Add(inv);
            }

            return retVal;
        }
    }
}
