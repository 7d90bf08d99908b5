/*
 * Carries the same server settings as ServerEditViewModel, but holds categories as one
 * comma-separated string of Guids. MapToDto resolves that string against a caller-supplied list of
 * all categories. MapFromDto fills the flat fields from a FhirServer. MapToDto builds a new one,
 * adding the OAuth, AWS and GCP sections only when TokenEndpoint, AWSAccessKey or GCPFile is
 * non-empty. The two JsonIgnore properties give CSS class names from CurrentlyActive.
 */
using SolneNix.Common.Constants;
using SolneNix.Fhir.Data.Access;
using System.Text.Json.Serialization;
using Cyvoto.Client.Fhir.Data.Access;

namespace Cyvoto.Client.App.Models
{
    public class ServerUpdateDTO
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public string TokenEndpoint { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Resource { get; set; }
        public string GrantType { get; set; }

        public string HeaderKey1 { get; set; }
        public string HeaderValue1 { get; set; }
        public string HeaderKey2 { get; set; }
        public string HeaderValue2 { get; set; }
        public string HeaderKey3 { get; set; }
        public string HeaderValue3 { get; set; }
        public string HeaderKey4 { get; set; }
        public string HeaderValue4 { get; set; }
        public string HeaderKey5 { get; set; }
        public string HeaderValue5 { get; set; }

        public string CustomOauthParam1 { get; set; }
        public string CustomOauthValue1 { get; set; }
        public string CustomOauthParam2 { get; set; }
        public string CustomOauthValue2 { get; set; }

        public string AWSAccessKey { get; set; }
        public string AWSSecretKey { get; set; }
        public string AWSRegion { get; set; }
        public string AWSServiceName { get; set; }
        public string GCPFile { get; set; }
        public bool CurrentlyActive { get; set; }
        /// <summary>
        /// Comma-separated Guid strings; the constructor starts it as empty, so MapToDto finds no
        /// categories unless it is filled.
        /// </summary>
        public string ServerCategoriesIds { get; set; }

        public ServerUpdateDTO()
        {
            ServerCategoriesIds = string.Empty;
        }

        /// <summary>
        /// Excluded from JSON serialization; derived from CurrentlyActive for the server buttons.
        /// </summary>
        [JsonIgnore]
        public string ActiveServerButtonsCss
        {
            get
            {
                if(!CurrentlyActive)
                {
                    return "not-currently-active-server";
                }

                return "currently-active-server";
            }
        }

        [JsonIgnore]
        public string ActiveServerRowCss
        {
            get
            {
                if (!CurrentlyActive)
                {
                    return "currently-not-active-server-row";
                }

                return "";
            }
        }

        /// <summary>
        /// As in ServerEditViewModel, the OAuth, AWS and GCP fields are set only when the matching
        /// dto section is non-null, so earlier values on this instance remain otherwise.
        /// </summary>
        public void MapFromDto(FhirServer dto)
        {
            ID = dto.ID;
            Name = dto.Name;
            Url = dto.Url;
            CurrentlyActive = dto.CurrentlyActive;
            // Two categories give "id1,id2" in Guid.ToString() form; a null Categories gives an
            // empty string.
            ServerCategoriesIds = string.Join(',', (dto.Categories?.Select(sc => sc.Id).ToList() ?? new List<Guid>()));

            if (dto.Oauth2Params != null)
            {
                TokenEndpoint = dto.Oauth2Params.TokenEndpoint;
                ClientId = dto.Oauth2Params.ClientId;
                ClientSecret = dto.Oauth2Params.ClientSecret;
                GrantType = dto.Oauth2Params.GrantType;
                Username = dto.Oauth2Params.Username;
                Password = dto.Oauth2Params.Password;
                // At least one custom parameter must exist before indexes 0 and 1 are read; a
                // third or later parameter is not copied.
                if(dto.Oauth2Params.CustomParams.Any())
                {
                    CustomOauthParam1 = dto.OauthCustomItem(0, HeaderType.Key);
                    CustomOauthValue1 = dto.OauthCustomItem(0, HeaderType.Value);
                    CustomOauthParam2 = dto.OauthCustomItem(1, HeaderType.Key);
                    CustomOauthValue2 = dto.OauthCustomItem(1, HeaderType.Value);
                }
            }

            if (dto.AWSParams != null)
            {
                AWSAccessKey = dto.AWSParams.AccessKey;
                AWSSecretKey = dto.AWSParams.SecretKey;
                AWSRegion = dto.AWSParams.Region;
                AWSServiceName = dto.AWSParams.ServiceName;
                
            }

            if (dto.GCPParams != null)
            {
                GCPFile = dto.GCPParams.File;
            }

            // Header slots are read by indexes 0 to 4 regardless of how many headers the dto has.
            HeaderKey1 = dto.HeaderItem(0, HeaderType.Key);
            HeaderValue1 = dto.HeaderItem(0, HeaderType.Value);
            HeaderKey2 = dto.HeaderItem(1, HeaderType.Key);
            HeaderValue2 = dto.HeaderItem(1, HeaderType.Value);
            HeaderKey3 = dto.HeaderItem(2, HeaderType.Key);
            HeaderValue3 = dto.HeaderItem(2, HeaderType.Value);
            HeaderKey4 = dto.HeaderItem(3, HeaderType.Key);
            HeaderValue4 = dto.HeaderItem(3, HeaderType.Value);
            HeaderKey5 = dto.HeaderItem(4, HeaderType.Key);
            HeaderValue5 = dto.HeaderItem(4, HeaderType.Value);
        }

        /// <summary>
        /// allCategories must be non-null whenever ServerCategoriesIds is non-null.
        /// </summary>
        public FhirServer MapToDto(List<FhirServerCategory> allCategories)
        {
            var ret =  new FhirServer()
            {
                ID = ID,
                Name = Name,
                Url = Url,
                Categories = ServerCategoriesIds != null ? allCategories.Where(c => ServerCategoriesIds.Split(',').Any(cId => cId == c.Id.ToString())).ToList() : new List<FhirServerCategory>()
            };

            // The OAuth section exists only when TokenEndpoint is non-empty; ClientId and the
            // other fields are copied even if they are empty.
            if (!string.IsNullOrEmpty(TokenEndpoint))
            {
                ret.Oauth2Params = new Oauth2Params()
                {
                    TokenEndpoint = TokenEndpoint,
                    ClientId = ClientId,
                    ClientSecret = ClientSecret,
                    GrantType = GrantType,
                    Username = Username,
                    Password = Password
                };

                if (!string.IsNullOrEmpty(CustomOauthParam1))
                {
                    ret.Oauth2Params.CustomParams.Add(CustomOauthParam1, CustomOauthValue1);
                }

                // When both slots use the same key, the first pair is kept.
                if (!string.IsNullOrEmpty(CustomOauthParam2) && !ret.Oauth2Params.CustomParams.ContainsKey(CustomOauthParam2))
                {
                    ret.Oauth2Params.CustomParams.Add(CustomOauthParam2, CustomOauthValue2);
                }
            }

            if (!string.IsNullOrEmpty(AWSAccessKey))
            {
                ret.AWSParams = new AWSParams()
                {
                    AccessKey = AWSAccessKey,
                    SecretKey = AWSSecretKey,
                    Region = AWSRegion,
                    ServiceName = !string.IsNullOrEmpty(AWSServiceName) ? AWSServiceName : AppConstants.AWSServiceName
                };
            }

            // GCPFile alone decides whether a GCP section is created.
            if (!string.IsNullOrEmpty(GCPFile))
            {
                ret.GCPParams = new GCPParams()
                {
                    File = GCPFile
                };
            }

            // Header slots 1 to 5 are added in order, skipping empty keys and keys already added;
            // with HeaderKey2 and HeaderKey5 both "Accept", only HeaderValue2 is sent.
            if (!string.IsNullOrEmpty(HeaderKey1))
            {
                ret.Headers.Add(HeaderKey1, HeaderValue1);
            }
            if (!string.IsNullOrEmpty(HeaderKey2) && !ret.Headers.ContainsKey(HeaderKey2))
            {
                ret.Headers.Add(HeaderKey2, HeaderValue2);
            }
            if (!string.IsNullOrEmpty(HeaderKey3) && !ret.Headers.ContainsKey(HeaderKey3))
            {
                ret.Headers.Add(HeaderKey3, HeaderValue3);
            }
            if (!string.IsNullOrEmpty(HeaderKey4) && !ret.Headers.ContainsKey(HeaderKey4))
            {
                ret.Headers.Add(HeaderKey4, HeaderValue4);
            }
            if (!string.IsNullOrEmpty(HeaderKey5) && !ret.Headers.ContainsKey(HeaderKey5))
            {
                ret.Headers.Add(HeaderKey5, HeaderValue5);
            }

            return ret;
        }
    }
}
