/*
 * Follows the same pattern for EnrollmentResponse. Resources go in through AddResource and wait in
 * a private list until SerializeData writes them as a JSON array or MapToDto builds one
 * EnrollmentResponseDto for each. Neither output method alters the list, so they can run in either
 * order and more than once.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    /// <summary>
    /// Collects EnrollmentResponse resources for JSON output and row mapping; anything else passed
    /// to AddResource is rejected.
    /// </summary>
    public class FhirDataEnrollmentResponse : IFhirDataObj
    {

        /// <summary>
        /// Keeps insertion order, which becomes the order of both the JSON array and the DTO list.
        /// </summary>
        private List<EnrollmentResponse> EnrollmentResponses { get; set; }

        public FhirDataEnrollmentResponse()
        {
            EnrollmentResponses = new List<EnrollmentResponse>();
        }

        public bool AddResource(Resource resource)
        {

            // Returns true only when this collector took the resource.
            if (resource is EnrollmentResponse obj)
            {
                EnrollmentResponses.Add(obj);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(EnrollmentResponses, typeof(List<EnrollmentResponse>), opts);
        }

        /// <summary>
        /// Outcome and Status are optional, so the null-conditional ToString leaves them null when
        /// absent instead of throwing. The three references, Request, Organization and
        /// RequestProvider, are converted by FhirResourceHelper.ReferenceDtoFromObject. Disposition
        /// and Created are copied as they are.
        /// </summary>
        public List<BaseDto> MapToDto()
        {

            var returnList = new List<BaseDto>();

            foreach (var enrollmentResponse in EnrollmentResponses)
            {

                // The DTO keeps the resource twice, typed and as BaseResource, so the generic and
                // typed paths reach the same object.
                var fhirDataEnrollmentResponseDto = new EnrollmentResponseDto

                {
                    ID = enrollmentResponse.Id,
                    FhirObjectType = FhirObjectType.EnrollmentResponse,
                    FhirEnrollmentResponse = enrollmentResponse,
                    BaseResource = enrollmentResponse,
                    FhirId = enrollmentResponse.Id,
                    Identifiers = ToStringHelper.IdentifierToString(enrollmentResponse.Identifier),
                    LastUpdated = enrollmentResponse.Meta?.LastUpdated?.DateTime,
                    Status = enrollmentResponse.Status?.ToString(),
                    Outcome = enrollmentResponse.Outcome?.ToString(),
                    Disposition = enrollmentResponse.Disposition,
                    Created = enrollmentResponse.Created,
                    Request = FhirResourceHelper.ReferenceDtoFromObject(enrollmentResponse.Request),
                    Organization = FhirResourceHelper.ReferenceDtoFromObject(enrollmentResponse.Organization),
                    RequestProvider = FhirResourceHelper.ReferenceDtoFromObject(enrollmentResponse.RequestProvider)
                };


                // Stored as BaseDto, so these rows can share one list type with the DTOs of the
                // other collectors.
                returnList.Add(fhirDataEnrollmentResponseDto);

            }

            return returnList;
        }

    }
}
