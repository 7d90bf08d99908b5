/*
 * Catches any exception thrown further down the request pipeline, logs it, and responds with an
 * HTML error page. Invoke wraps the next delegate in a try/catch. HandleExceptionAsync turns the
 * exception into an ExceptionErrorViewModel holding one danger alert. It then renders the shared
 * ExceptionError Razor view to a string, using services resolved from the request, and writes that
 * string as the response body.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewEngines;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using SolneNix.App.Electron.Models;
using SolneNix.App.Electron.Models.Errors;
using SolneNix.Common.Data;
using SolneNix.Common.Exceptions;
using SolneNix.Common.Helpers;
using Cyvoto.Client.Common.Exceptions;
using SolneNix.Common.Constants;

namespace Cyvoto.Client.App.Helpers.Middleware
{
    public class GlobalExceptionHandlingMiddleware
    {
        private readonly RequestDelegate _next;

        public GlobalExceptionHandlingMiddleware(RequestDelegate next)
        {
            _next = next;
        }
        public async Task Invoke(HttpContext context)
        {
            try
            {
                await _next(context);
            }
            catch (Exception exception)
            {
                // The exception is logged before the page is rendered, so it is recorded even if
                // rendering the error view throws.
                Utilities.WriteToDebugLogFile(exception);
                await HandleExceptionAsync(context, exception);
            }
        }

        private async Task HandleExceptionAsync(HttpContext context, Exception exception)
        {
            var model = new ExceptionErrorViewModel();


            // Chooses the single alert shown to the user. A FHIR API error shows its own message,
            // and invalid file content shows a fixed constant message. Anything else shows a
            // generic apology, unless its inner exception is a FHIR API error, in which case the
            // outer exception's message is shown.
            if (exception is FhirApiErrorException)
            {
                model.Type = PageType.Error;
                model.Messages.Add(new Alert { Type = SolneNix.Common.Data.AlertType.DANGER, Message = exception.Message });
            }
            else if(exception is InvalidFileContentException)
            {
                model.Type = PageType.Error;
                model.Messages.Add(new Alert { Type = SolneNix.Common.Data.AlertType.DANGER, Message = AppConstants.InvalidSavedQueriesFileContentExceptionMessage });
            }
            else
            {
                model.Type = PageType.Error;
                if (exception.InnerException != null && exception.InnerException is FhirApiErrorException castedInnerEx)
                {
                    model.Messages.Add(new Alert { Type = SolneNix.Common.Data.AlertType.DANGER, Message = exception.Message });
                }
                else
                {
                    model.Messages.Add(new Alert { Type = SolneNix.Common.Data.AlertType.DANGER, Message = "Sorry, something went wrong." });
                }
            }
            

            IRazorViewEngine service = context.RequestServices.GetRequiredService<IRazorViewEngine>();
            ITempDataProvider service2 = context.RequestServices.GetRequiredService<ITempDataProvider>();
            // Middleware runs outside an MVC action, so the ActionContext is assembled by hand
            // from the request, its route data and an empty ActionDescriptor.
            var actionContext = new ActionContext(context, context.GetRouteData(), new ActionDescriptor());
            // For POST requests the view is fetched with isMainPage set to false, which makes
            // Razor skip _ViewStart files, so the error markup is rendered without whatever layout
            // those files would apply on a GET.
            ViewEngineResult viewEngineResult = service.GetView("~/Views/Shared/ExceptionError.cshtml", "~/Views/Shared/ExceptionError.cshtml", isMainPage: context.Request.Method == "POST" ? false : true);

            using (var writer = new StringWriter())
            {
                var viewDataDictionary = new ViewDataDictionary(new EmptyModelMetadataProvider(), new ModelStateDictionary()) { Model = model };
                var viewContext = new ViewContext(actionContext, viewEngineResult.View, viewDataDictionary, new TempDataDictionary(context, service2), writer, new HtmlHelperOptions());
                // The view is rendered into a StringWriter first, and only the finished HTML is
                // then written to the response as text/html.
                await viewEngineResult.View.RenderAsync(viewContext);

                var compiledResult = writer.ToString();
                context.Response.ContentType = "text/html";

                await context.Response.WriteAsync(compiledResult);
            }

        }
    }
}
