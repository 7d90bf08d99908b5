/*
 * Gathers EnrollmentRequest resources one at a time and later offers the whole set either as one
 * JSON array or as a list of row DTOs. AddResource is the only way in. SerializeData and MapToDto
 * both read the same private list without changing it, so either can be called repeatedly and
 * reflects only what was added before the call.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    /// <summary>
    /// Collects EnrollmentRequest resources; duplicates are kept, since AddResource never checks
    /// Ids.
    /// </summary>
    public class FhirDataEnrollmentRequest : IFhirDataObj
    {

        /// <summary>
        /// Created empty by the constructor and never replaced, so the later methods never meet a
        /// null list.
        /// </summary>
        private List<EnrollmentRequest> EnrollmentRequests { get; set; }

        public FhirDataEnrollmentRequest()
        {
            EnrollmentRequests = new List<EnrollmentRequest>();
        }

        public bool AddResource(Resource resource)
        {

            // A type test rather than a cast, so a resource of another type is rejected with false
            // instead of throwing.
            if (resource is EnrollmentRequest obj)
            {
                EnrollmentRequests.Add(obj);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            // Each call serializes the current contents afresh; nothing is cached between calls.
            return JsonSerializer.Serialize(EnrollmentRequests, typeof(List<EnrollmentRequest>), opts);
        }

        /// <summary>
        /// References such as Insurer and Coverage go through FhirResourceHelper. LastUpdated keeps
        /// only the DateTime part of the timestamp, so 09:00+02:00 becomes 09:00 and the offset is
        /// lost.
        /// </summary>
        public List<BaseDto> MapToDto()
        {

            var returnList = new List<BaseDto>();

            foreach (var enrollmentRequest in EnrollmentRequests)
            {

                // Each resource gives exactly one DTO, and the output keeps the order resources
                // were added in.
                var fhirDataEnrollmentRequestDto = new EnrollmentRequestDto

                {
                    ID = enrollmentRequest.Id,
                    FhirObjectType = FhirObjectType.EnrollmentRequest,
                    FhirEnrollmentRequest = enrollmentRequest,
                    BaseResource = enrollmentRequest,
                    FhirId = enrollmentRequest.Id,
                    Identifiers = ToStringHelper.IdentifierToString(enrollmentRequest.Identifier),
                    LastUpdated = enrollmentRequest.Meta?.LastUpdated?.DateTime,
                    Status = enrollmentRequest.Status?.ToString(),
                    Created = enrollmentRequest.Created,
                    Insurer = FhirResourceHelper.ReferenceDtoFromObject(enrollmentRequest.Insurer),
                    Provider = FhirResourceHelper.ReferenceDtoFromObject(enrollmentRequest.Provider),
                    Candidate = FhirResourceHelper.ReferenceDtoFromObject(enrollmentRequest.Candidate),
                    Coverage = FhirResourceHelper.ReferenceDtoFromObject(enrollmentRequest.Coverage)
                };


                returnList.Add(fhirDataEnrollmentRequestDto);

            }

            // A new list is built on every call, but its DTOs hold the stored resource objects
            // themselves, so a change made through FhirEnrollmentRequest also changes the
            // collected resource.
            return returnList;
        }

    }
}
