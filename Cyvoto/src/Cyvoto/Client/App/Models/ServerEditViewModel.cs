/*
 * Editable form of one FHIR server's connection settings, flattened into fixed fields: five header
 * key/value slots, two custom OAuth parameter slots, and OAuth, AWS and GCP credentials.
 * MapFromDto copies a FhirServer into these fields. MapToDto builds a new FhirServer from them,
 * creating each optional section only when its gating field is non-empty. Categories travel as
 * category/flag pairs so that only flagged ones are written back. The JsonIgnore properties derive
 * CSS class names and a shortened URL for display.
 */
using SolneNix.Common.Constants;
using SolneNix.Common.Helpers;
using SolneNix.Fhir.Data.Access;
using System.Text.Json.Serialization;
using Cyvoto.Client.Fhir.Data.Access;

namespace Cyvoto.Client.App.Models;
public class ServerEditViewModel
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

    /// <summary>
    /// Slots 1 to 5 map to header indexes 0 to 4 of the FhirServer; a slot with an empty key is not
    /// written back even when its value is set.
    /// </summary>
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

    /// <summary>
    /// Only the first two OAuth custom parameters are read in, and only these two are written out.
    /// </summary>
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
    /// Item2 marks whether the category is assigned: MapFromDto sets true for each category the
    /// server has, and MapToDto keeps only entries whose flag is true.
    /// </summary>
    public List<Tuple<CategoryViewModel, bool>> ServerCategories { get; set; }

    /// <summary>
    /// Computed from CurrentlyActive and left out of JSON serialization, like the other two derived
    /// properties.
    /// </summary>
    [JsonIgnore]
    public string ActiveServerButtonsCss 
    { 
        get
        {
            if (!CurrentlyActive)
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

    [JsonIgnore]
    public string ShortUrl
    {
        get
        {
            // URLs over 100 characters go through StringHelper.ShortenString with '/' as the
            // separator and 100 as the limit; shorter ones are returned as is.
            if(Url.Length > 100)
            {
                return StringHelper.ShortenString(Url, '/', 100); 
            }

            return Url;
        }
    }


    /// <summary>
    /// Identity, categories and headers are always overwritten. The OAuth, AWS and GCP fields are
    /// assigned only when that section of the dto is non-null, so earlier values on this instance
    /// survive when a section is absent.
    /// </summary>
    public void MapFromDto(FhirServer dto)
    {
        ID = dto.ID;
        Name = dto.Name;
        Url = dto.Url;
        CurrentlyActive = dto.CurrentlyActive;
        ServerCategories = dto.Categories?
            .Select(sc => new Tuple<CategoryViewModel, bool>(new CategoryViewModel()
                                                            {
                                                                Id = sc.Id, 
                                                                Name = sc.Name
                                                            }, true))
                                                            .ToList() 
                                                            ?? new List<Tuple<CategoryViewModel, bool>>();

        if (dto.Oauth2Params != null)
        {
            TokenEndpoint = dto.Oauth2Params.TokenEndpoint;
            ClientId = dto.Oauth2Params.ClientId;
            ClientSecret = dto.Oauth2Params.ClientSecret;
            GrantType = dto.Oauth2Params.GrantType;
            Username = dto.Oauth2Params.Username;
            Password = dto.Oauth2Params.Password;
            // Custom parameters are read only when at least one exists; otherwise the four custom
            // fields keep their current values.
            if (dto.Oauth2Params.CustomParams.Any())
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

        if(dto.GCPParams != null)
        {
            GCPFile = dto.GCPParams.File;
        }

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
    /// TokenEndpoint gates the OAuth section, AWSAccessKey the AWS section and GCPFile the GCP
    /// section; with all three empty, the server has none of them.
    /// </summary>
    public FhirServer MapToDto()
    {
        var ret = new FhirServer()
        {
            ID = ID,
            Name = Name,
            Url = Url,
            Categories = ServerCategories?.Where(sc => sc.Item2)
                .Select(sc => sc.Item1)
                .Select(c => new FhirServerCategory()
                {
                    Id = c.Id,
                    Name = c.Name
                })
                .ToList() 
                ?? new List<FhirServerCategory>()
        };
        
        if (!string.IsNullOrEmpty(TokenEndpoint))
        {
            ret.Oauth2Params = new Oauth2Params()
            {
                TokenEndpoint = TokenEndpoint,
                ClientId = ClientId,
                ClientSecret = ClientSecret,
                GrantType = GrantType,
                Username = Username,
                Password = Password,

            };

            if (!string.IsNullOrEmpty(CustomOauthParam1))
            {
                ret.Oauth2Params.CustomParams.Add(CustomOauthParam1, CustomOauthValue1);
            }
            // When both slots use the same key, the ContainsKey check keeps the first pair and
            // drops the second.
            if (!string.IsNullOrEmpty(CustomOauthParam2) && !ret.Oauth2Params.CustomParams.ContainsKey(CustomOauthParam2))
            {
                ret.Oauth2Params.CustomParams.Add(CustomOauthParam2, CustomOauthValue2);
            }
        }

        if(!string.IsNullOrEmpty(AWSAccessKey))
        {
            ret.AWSParams = new AWSParams()
            {
                AccessKey = AWSAccessKey,
                SecretKey = AWSSecretKey,
                Region = AWSRegion,
                ServiceName = !string.IsNullOrEmpty(AWSServiceName) ? AWSServiceName : AppConstants.AWSServiceName
            };
        }

        if (!string.IsNullOrEmpty(GCPFile))
        {
            ret.GCPParams = new GCPParams()
            {
                File = GCPFile
            };
        }

        if (!string.IsNullOrEmpty(HeaderKey1))
        {
            ret.Headers.Add(HeaderKey1, HeaderValue1);
        }
        // Each later slot skips a key already added, so with HeaderKey1 and HeaderKey3 both "X",
        // only HeaderValue1 is sent for "X".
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
