/*
 * Adapts IFhirDataService calls into results the UI layer can read. In the Sof region, each call
 * is wrapped so that an exception is logged to the debug file, DiscardFhirClient is called, and
 * the exception text is returned as an Error message on a fresh result. QueryBinary is the
 * exception and returns null. QueryServerCapability reuses the Patient overload of QueryResource
 * as a fallback probe when the capability query reports an error. The Cyvoto region replaces null
 * responses from the data service with empty ones, and its server-id overload connects through
 * IServerManager before querying.
 */
using System;
using System.Linq;
using System.Net.Http;
using Hl7.Fhir.Rest;
using SolneNix.Common.Helpers;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Dto.Core;
using SolneNix.Fhir.Data;
using SolneNix.Fhir.Data.Helpers;
using Cyvoto.Client.Fhir.Data.Dto.Common;
using Cyvoto.Client.Fhir.Data.Helpers;
using Cyvoto.Client.Services.Logic;

namespace SolneNix.Services
{
    /// <summary>
    /// Wraps the FHIR data service so callers get a result object carrying error messages instead
    /// of an exception; the Cyvoto methods below do not catch.
    /// </summary>
    public class QueryService : IQueryService
    {
        private readonly IFhirDataService _fhirDataService;
        private readonly IServerManager _serverManager;
        private readonly IFhirClientProvider _fhirClientProvider;

        public QueryService(IFhirDataService fhirDataService, IServerManager serverManager, IFhirClientProvider fhirClientProvider)
        {
            _fhirDataService = fhirDataService;
            _serverManager = serverManager;
            _fhirClientProvider = fhirClientProvider;
        }

        #region Sof Methods

        /// <summary>
        /// Returns the data service's bytes, or null when the call throws, so callers must treat
        /// null as failure because there is no message to read.
        /// </summary>
        public byte[] QueryBinary(string id)
        {
            try
            {
                return _fhirDataService.QueryBinary(id);
            }
            catch (Exception e)
            {
                e.WriteToDebugLogFile();
                // Every catch in this region logs first and then calls DiscardFhirClient before
                // building its fallback result.
                _fhirDataService.DiscardFhirClient();
                return null;
            }
        }

        public QueryResourceResponse QueryResourceByIdentifier(FhirObjectType resource, string identifier)
        {
            try
            {
                return _fhirDataService.QueryResourceByIdentifier(resource, identifier);
            }
            catch (Exception e)
            {
                // The fallback carries an empty ResourceDto so callers can read Resource.Messages
                // without a null check.
                var response = new QueryResourceResponse
                {
                    Resource = new ResourceDto()
                };
                response.Resource.AddMessage(e.Message, Common.Data.AlertType.Error);
                e.WriteToDebugLogFile();
                _fhirDataService.DiscardFhirClient();
                return response;
            }
        }

        public QueryResourceResponse QueryResourceById(FhirObjectType resource, string id)
        {
            try
            {
                return _fhirDataService.QueryResourceById(resource, id);
            }
            catch (Exception e)
            {
                var response = new QueryResourceResponse
                {
                    Resource = new ResourceDto()
                };
                response.Resource.AddMessage(e.Message, Common.Data.AlertType.Error);
                e.WriteToDebugLogFile();
                _fhirDataService.DiscardFhirClient();
                return response;
            }
        }

        /// <summary>
        /// Unlike the other queries this returns a bare ResourceDto, so the error message sits on
        /// the returned object itself.
        /// </summary>
        public ResourceDto QueryResourceHistory(FhirObjectType resource, string url = null)
        {
            try
            {
                return _fhirDataService.QueryResourceHistory(resource, url);
            }
            catch (Exception e)
            {
                var response = new ResourceDto();
                response.AddMessage(e.Message, Common.Data.AlertType.Error);
                e.WriteToDebugLogFile();
                _fhirDataService.DiscardFhirClient();
                return response;
            }
        }

        public QueryResourceResponse QueryResource(FhirObjectType resource, string url = null)
        {
            try
            {
                // Passes the url, possibly null, with a null second argument;
                // QueryServerCapability relies on calling this with no url.
                return _fhirDataService.QueryResource(url, null, resource);
            }
            catch (Exception e)
            {
                var response = new ResourceDto();
                response.AddMessage(e.Message, Common.Data.AlertType.Error);
                e.WriteToDebugLogFile();
                _fhirDataService.DiscardFhirClient();
                return new QueryResourceResponse { Resource = response };
            }
        }

        /// <summary>
        /// Starts from an empty ServerCapability, so a null server or an empty Url returns it with
        /// no query and no messages.
        /// </summary>
        public ServerCapability QueryServerCapability(Fhir.Data.Access.FhirServer serverDetails)
        {
            try
            {
                var response = new ServerCapability();

                if (serverDetails != null && !string.IsNullOrEmpty(serverDetails.Url))
                {
                    response = _fhirDataService.QueryServerCapability(serverDetails);

                    // Any Error from the capability query triggers a Patient query as a second
                    // check of whether the server answers.
                    if (response.Messages.Any(a => a.Type == Common.Data.AlertType.Error))
                    {
                        // Resolves to the (FhirObjectType, string) overload with url null, so
                        // failures come back as messages through its catch instead of throwing
                        // here.
                        var test = QueryResource(FhirObjectType.Patient);

                        // On success, info and success messages are added and Active is set true;
                        // the earlier capability messages stay in the list.
                        if (!test.Resource.Messages.Any(a => a.Type == Common.Data.AlertType.Error))
                        {
                            response.AddMessage("Server connection successful", Common.Data.AlertType.Info);
                            response.AddMessage("Patient resource loaded", Common.Data.AlertType.Success);

                            response.Active = true;
                        }
                        else
                        {
                            // Otherwise the capability messages are replaced by only the first
                            // Error from the Patient query.
                            var error = test.Resource.Messages.First(a => a.Type == Common.Data.AlertType.Error);
                            response.Messages.Clear();
                            response.AddMessage(error.Message, error.Type);
                        }
                    }
                }

                return response;
            }
            catch (Exception e)
            {
                // A new ServerCapability is returned, so messages gathered before the exception
                // are lost.
                var response = new ServerCapability();
                response.AddMessage(e.Message, Common.Data.AlertType.Error);
                e.WriteToDebugLogFile();
                _fhirDataService.DiscardFhirClient();
                return response;
            }
        }

        #endregion

        #region Cyvoto Methods

        public QueryResourceResponse QueryResourceWithUrl(string url, FhirObjectType? resourceType)
        {
            // A null from the data service becomes an empty QueryResourceResponse whose Resource
            // is not set here.
            var result = _fhirDataService.QueryResource(url, null, resourceType) ?? new QueryResourceResponse();

            return result;
        }

        public QueryResourceResponse QueryResource(string serverId, string query, FhirObjectType? objectType)
        {
            // Returns null when TryCreateUrl cannot build a url from serverId and query; no
            // connection is made in that case.
            if (ServerHelper.TryCreateUrl(serverId, query, out var url))
            {
                // ConnectToServer runs only after the url is built, and before the query is sent.
                _serverManager.ConnectToServer(serverId);
                var result = _fhirDataService.QueryResource(url, null, objectType) ?? new QueryResourceResponse();

                return result;
            }

            return null;
        }

        public QueryResourceResponse QueryDefaultResource(FhirObjectType objectType)
        {
            var response = _fhirDataService.QueryResource(null, null, objectType);

            // A null response is replaced by one whose OperationOutcome and Resource are both
            // empty ResourceDto objects, so both can be read without null checks.
            if (response == null)
            {
                response = new QueryResourceResponse();
                response.OperationOutcome = new ResourceDto();
                response.Resource = new ResourceDto();
            }

            return response;
        }

        public FhirObjectType? GetObjectTypeFromResourceDto(ResourceDto resource)
        {
            // Takes the type of the first entry; yields null when resource is null or has no
            // entries.
            return resource?.Entries.FirstOrDefault()?.FhirObjectType;
        }
        #endregion
    }
}
