/*
 * Lets a request continue down the pipeline only when its User-Agent header contains "Electron".
 * Every other request is cleared, redirected to AppConstants.WebsiteHome and given an
 * "Unauthorized" body. UseUserAgentValidator registers the middleware, so only requests that reach
 * that point in the pipeline are checked.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using SolneNix.Common.Constants;
using System.Threading.Tasks;

namespace Cyvoto.Client.App.Helpers.Middleware
{
    public class UserAgentValidatorMiddleware
    {
        private const string UA_ELECTRON = "Electron";
        private readonly RequestDelegate _next;

        public UserAgentValidatorMiddleware(RequestDelegate next)
        {
            _next = next;
        }

        public async Task InvokeAsync(HttpContext context)
        {
            // The match is case-sensitive and can occur anywhere in the header. A missing header
            // becomes an empty string and is therefore redirected.
            if (context.Request.Headers.UserAgent.ToString().Contains(UA_ELECTRON))
            {
                await _next.Invoke(context);
            }
            else
            {
                context.Response.Clear();
                context.Response.StatusCode = StatusCodes.Status302Found;
                context.Response.Redirect(AppConstants.WebsiteHome);
                await context.Response.WriteAsync("Unauthorized");
            }
        }
    }

    public static class UserAgentValidatorMiddlewareExtension
    {
        public static IApplicationBuilder UseUserAgentValidator(this IApplicationBuilder app)
        {
            return app.UseMiddleware<UserAgentValidatorMiddleware>();
        }
    }
}
