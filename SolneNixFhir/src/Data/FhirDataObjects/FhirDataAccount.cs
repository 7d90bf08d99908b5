/*
 * Collects FHIR Account resources one at a time, then either serializes the whole collection to
 * JSON or turns each account into an AccountDto. AddResource filters by runtime type, so only
 * Account instances reach the private list. SerializeData and MapToDto both read that list, so
 * their output reflects everything added before the call.
 */
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;
using static Hl7.Fhir.Model.Account;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataAccount : IFhirDataObj
    {
        /// <summary>
        /// Starts empty from the constructor and only grows; nothing removes or de-duplicates
        /// entries, so adding the same Account twice gives two DTOs and two JSON entries.
        /// </summary>
        List<Account> Accounts { get; set; }

        public FhirDataAccount()
        {
            Accounts = new List<Account>();
        }

        public bool AddResource(Resource resource)
        {
            // The type pattern also rejects null, so AddResource(null) returns false instead of
            // throwing; the bool tells the caller whether the resource was kept.
            if (resource is Account account)
            {
                Accounts.Add(account);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            return System.Text.Json.JsonSerializer.Serialize(Accounts, typeof(List<Account>), opts);
        }

        public List<BaseDto> MapToDto()
        {
            var accountDtoList = new List<BaseDto>();

            foreach (var account in Accounts)
            {
                // Keeps the raw Account twice, as FhirAccount and BaseResource, next to flattened
                // strings; Status becomes the enum member name or null when unset, and Subject
                // stays null when the account has none.
                AccountDto tempDto = new AccountDto
                {
                    ID = account.Id,
                    FhirObjectType = FhirObjectType.Account,
                    FhirAccount = account,
                    BaseResource = account,
                    FhirId = account.Id,
                    Identifiers = ToStringHelper.IdentifierToString(account.Identifier),

                    LastUpdated = account?.Meta?.LastUpdated?.DateTime,
                    Status = account.Status?.ToString(),
                    Subject = account.Subject?.ReferencesDtoFromObjectList(),
                    Name = account.Name,
                    Description = account.Description
                };
                accountDtoList.Add(tempDto);
            }

            return accountDtoList;
        }
    }
}
