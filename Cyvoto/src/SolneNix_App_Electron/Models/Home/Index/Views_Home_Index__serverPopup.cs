/*
 * Renders the server edit popup: a form per server holding a five-tab panel (Server, OAuth, AWS,
 * GCP, Headers) of DevExtreme inputs filled from a ServerEditViewModel, plus a shared multi-select
 * list used inside the Groups drop-down. ExecuteAsync writes everything into two named client-side
 * templates: one keyed by the server's ID, which wraps the form, and one called SimpleList, which
 * the Groups drop-down names as its content template. The form goes through the form tag helper
 * pipeline, which uses a scope manager created on first use. The Groups drop-down and the list
 * share one data source and keep their selections in step through client-side handlers.
 */
#pragma warning disable 1591

namespace SolneNix_App_Electron.Models.Home.Index
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\_ViewImports.cshtml"
using System.Net.Http;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\_ViewImports.cshtml"
using System.Net.Http.Headers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\_ViewImports.cshtml"
using System.Web;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\_ViewImports.cshtml"
using System.Text.Json;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\_ViewImports.cshtml"
using System.Text.Encodings.Web;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\_ViewImports.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\_ViewImports.cshtml"
using System.Runtime.InteropServices;

#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\_ViewImports.cshtml"
using ElectronNET;

#line default
#line hidden
#nullable disable
#nullable restore
#line 1 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\Home\Index\_serverPopup.cshtml"
using System.Linq;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\Home\Index\_serverPopup.cshtml"
using Cyvoto.Client.App.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\Home\Index\_serverPopup.cshtml"
using DevExtreme.AspNet.Mvc;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\Home\Index\_serverPopup.cshtml"
using SolneNix.Common.Constants;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// Ties this page class to the view path "/Views/Home/Index/_serverPopup.cshtml", so the view
    /// engine resolves that path to this class; the page's model type is ServerEditViewModel.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Index/_serverPopup.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Home_Index__serverPopup : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Cyvoto.Client.App.Models.ServerEditViewModel>
    {
        #line hidden
        /// <summary>
        /// Holds the context of the tag helper element currently being rendered; it is set by Begin
        /// and restored by End on the scope manager, so it is only meaningful between those two
        /// calls.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs every tag helper added to an execution context; one instance serves the whole page.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        /// <summary>
        /// Backing store for the lazily built scope manager below; it stays null until the first
        /// element with tag helpers is rendered.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    // The scope manager receives the page's start and end writing-scope callbacks,
                    // so child content of a tag helper element is buffered apart from the main
                    // output until that element is written.
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Created fresh for the one form element on the page; together with the helper below it
        /// shapes the form's final markup.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        /// <summary>
        /// Added to the same form context so content that must be emitted at the end of the form is
        /// placed before the closing tag.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes two named templates in order: the per-server details template holding the form,
        /// then the SimpleList template that the Groups drop-down refers to by name. Neither
        /// template's markup appears directly on the page; the widget that references a template
        /// renders it on the client.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
WriteLiteral("\r\n\r\n");
            // The template name ends with Model.ID, so each server gets its own template name; for
            // an ID of 42 the name is "server-details-template-42". Disposing the helper at the
            // end of the using block closes the template.
            using (DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).NamedTemplate("server-details-template-" + Model.ID)) { 
WriteLiteral("    ");
            // Opens the form element scope; the lambda is the form's child content, which is
            // buffered and only written when the tag helpers run below, after the id attribute has
            // been attached.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "67b85fe39ef369b918d3c150f710e1f9512c5e5199fc720668bbfad7a7344fab4085", async() => {
WriteLiteral("\r\n\r\n");
WriteLiteral("        ");
#nullable restore
#line 7 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\Home\Index\_serverPopup.cshtml"
   Write(Html.Hidden("Test", "Test"));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n\r\n        ");
#nullable restore
#line 9 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\Home\Index\_serverPopup.cshtml"
   // Posts the server ID back with the form; it is the one value from the model that no visible
   // input carries.
   Write(Html.HiddenFor(m => m.ID));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n\r\n        ");
#nullable restore
#line 11 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\Home\Index\_serverPopup.cshtml"
   // A hidden, 1% wide text box holding the server Url, tagged with data-popup-server-id set to
   // the model ID so script can tell which server's popup the element belongs to.
   Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.Url).Width("1%").Visible(false).ID("server-details-tabs").ElementAttr("data-popup-server-id", Model.ID));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n\r\n        ");
#nullable restore
#line 13 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\Home\Index\_serverPopup.cshtml"
   // DeferRendering(false) makes the tab panel render every tab's content up front, so all inputs
   // exist inside the form even when the user never opens their tab. Swipe and focus state are
   // turned off, and the panel fills its container's height.
   Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TabPanel().Height("100%").SwipeEnabled(false).DeferRendering(false).FocusStateEnabled(false).Items(tabs =>
        {
            // Each tab template is a Razor block. PushWriter sends the block's output to the
            // template's own writer, and PopWriter must follow it, or later page output would land
            // inside the tab.
            tabs.Add().Title("Server").Template(new global::DevExtreme.AspNet.Mvc.RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) => {
                PushWriter(__razor_template_writer);
                WriteLiteral("\r\n        <div class=\"options\">\r\n            <div class=\"caption\">FHIR Server</div>\r\n            <div class=\"option\">\r\n                <span>Name</span>\r\n                ");
                // Each input's Name matches a ServerEditViewModel property (Name, Url and so on),
                // so a posted form carries values under the same keys the model uses.
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.Name).Width("100%").Name("Name"));
                WriteLiteral("\r\n            </div>\r\n            <div class=\"option\">\r\n                <span>Url</span>\r\n                ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.Url).Width("100%").Name("Url"));
                WriteLiteral("\r\n                <div class=\"option\">\r\n                    <span>Groups</span>\r\n                    <div>\r\n                        ");
                // The drop-down's value is the list of ids of categories whose Item2 flag is true.
                // With ServerCategories of (A,true), (B,false), (C,true) the value starts as
                // [A.Id, C.Id]; with a null collection the ?. makes the value null. The id is a
                // client-side expression evaluated when the template renders, not on the server.
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).DropDownBox().ID(new DevExtreme.AspNet.Mvc.JS("createComponentId('groupDropDown-' + ID.value)")).Name("ServerCategoriesIds")
                                                                                            .Value(Model.ServerCategories?.Where(sc => sc.Item2).Select(sc => sc.Item1.Id))
                                                                                            .ValueExpr("Item1.Id").DisplayExpr("Item1.Name")
                                                                                            .DataSource(Model.ServerCategories!.Where(sc => sc.Item1.Id != Guid.Empty), "Item1.Id")
                                                                                            .ContentTemplate(new DevExtreme.AspNet.Mvc.TemplateName("SimpleList")));
                WriteLiteral("\r\n                    </div>\r\n                <div class=\"option\">\r\n                    <span>FHIR Version</span>\r\n                    ");
                // Read-only and fixed at "R4": the field ignores the model and always shows and
                // posts that value.
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Width("100%").Name("FhirVersion").ReadOnly(true).Value("R4"));
                WriteLiteral("\r\n                </div>\r\n\r\n\r\n            </div>\r\n\r\n    ");
                PopWriter();
            })));
            // The OAuth tab gathers the token request settings: endpoint, grant type, client
            // credentials, user credentials, and two free-form name/value pairs. Each one is bound
            // by name to the model property of the same name.
            tabs.Add().Title("OAuth").Template(new global::DevExtreme.AspNet.Mvc.RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) => {
                PushWriter(__razor_template_writer);
                WriteLiteral("\r\n                <div class=\"options\">\r\n                    <div class=\"caption\">Oauth Token: Azure, Aidbox, Medplum</div>\r\n                    <div class=\"option\">\r\n                <span>Token Endpoint</span>\r\n                            ");
                // Unlike the Server tab's fields, the OAuth text boxes set no width, so they take
                // the widget's default width inside their layout divs.
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.TokenEndpoint).Name("TokenEndpoint"));
                WriteLiteral("\r\n                            </div>\r\n            <div class=\"option\">\r\n                <span>Grant Type</span>\r\n                ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.GrantType).Name("GrantType"));
                WriteLiteral("\r\n            </div>\r\n\r\n            <div class=\"option\">\r\n                <div class=\"float-child-inner-1\">\r\n                    <span>Client Id</span>\r\n                    ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.ClientId).Name("ClientId"));
                WriteLiteral("\r\n                </div>\r\n                <div class=\"float-child-inner-2\">\r\n                    <span>Client Secret</span>\r\n                    ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.ClientSecret).Name("ClientSecret"));
                WriteLiteral("\r\n                </div>\r\n            </div>\r\n\r\n            <div class=\"option\">\r\n                <div class=\"float-child-inner-1\">\r\n                    <span>Username</span>\r\n                    ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.Username).Name("Username"));
                WriteLiteral("\r\n                </div>\r\n                <div class=\"float-child-inner-2\">\r\n                    <span>Password</span>\r\n                    ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.Password).Name("Password"));
                WriteLiteral("\r\n                </div>\r\n            </div>\r\n\r\n\r\n        <div style=\"padding-top:20px;\">\r\n            Extra Parameters\r\n        </div>\r\n\r\n        <div class=\"option\">\r\n            <div class=\"float-child-inner-1\">\r\n                ");
                // Each extra parameter is a pair of boxes, a name (CustomOauthParamN) beside a
                // value (CustomOauthValueN), laid out with the float-child-inner classes; there
                // are exactly two such pairs.
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.CustomOauthParam1).Name("CustomOauthParam1"));
                WriteLiteral("\r\n            </div>\r\n                <div class=\"float-child-inner-2\">\r\n                ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.CustomOauthValue1).Name("CustomOauthValue1"));
                WriteLiteral("\r\n            </div>\r\n        </div>\r\n\r\n        <div class=\"option\">\r\n                <div class=\"float-child-inner-1\">\r\n                ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.CustomOauthParam2).Name("CustomOauthParam2"));
                WriteLiteral("\r\n            </div>\r\n                <div class=\"float-child-inner-2\">\r\n                ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.CustomOauthValue2).Name("CustomOauthValue2"));
                WriteLiteral("\r\n            </div>\r\n        </div>\r\n    ");
                PopWriter();
            })));
            // The AWS tab holds the access key, secret key, region and service name, each a
            // full-width text box bound to the AWS-prefixed model property.
            tabs.Add().Title("AWS").Template(new global::DevExtreme.AspNet.Mvc.RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) => {
                PushWriter(__razor_template_writer);
                WriteLiteral("\r\n                       <div class=\"options\">\r\n            <div class=\"caption\">AWS Healthlake Signature</div>\r\n            <div class=\"option\">                            \r\n                <span>Access Key</span>\r\n                    ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.AWSAccessKey).Width("100%").Name("AWSAccessKey"));
                WriteLiteral("\r\n                    </div>\r\n            <div class=\"option\">\r\n                        <span>Secret Key</span>\r\n                        ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.AWSSecretKey).Width("100%").Name("AWSSecretKey"));
                WriteLiteral("\r\n                    </div>\r\n\r\n            <div class=\"option\">\r\n                <span>Region</span>\r\n                ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.AWSRegion).Width("100%").Name("AWSRegion"));
                WriteLiteral("\r\n            </div>\r\n\r\n            <div class=\"option\">\r\n                <span>Service Name</span>\r\n                ");
                // The placeholder "healthlake" is only a visual hint; a field left empty submits
                // an empty value, not that text.
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.AWSServiceName).Width("100%").Placeholder("healthlake").Name("AWSServiceName"));
                WriteLiteral("\r\n            </div>\r\n\r\n        </div>                        \r\n\r\n                           ");
                PopWriter();
            })));
            tabs.Add().Title("GCP").Template(new global::DevExtreme.AspNet.Mvc.RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) => {
                PushWriter(__razor_template_writer);
                WriteLiteral("\r\n        <div class=\"options\">\r\n            <div class=\"caption\">GCP FHIR Store Token</div>\r\n            <div class=\"option\">\r\n                <span>Service Account Key</span>\r\n                ");
                // The service account key is pasted as JSON into a 290-pixel text area; MaxLength
                // of int.MaxValue lifts any practical length limit so a whole key file fits.
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextArea().MaxLength(int.MaxValue).Height(290).Width("100%").Value(Model.GCPFile).Placeholder("{ Service Account key JSON  }").Name("GCPFile"));
                WriteLiteral("\r\n            </div>                        \r\n        </div>\r\n        ");
                PopWriter();
            })));
            // Five fixed key/value rows for optional request headers, bound to HeaderKey1..5 and
            // HeaderValue1..5. There is no way to add more rows from this markup.
            tabs.Add().Title("Headers").Template(new global::DevExtreme.AspNet.Mvc.RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) => {
                PushWriter(__razor_template_writer);
                WriteLiteral("\r\n        <div class=\"options\">\r\n            <div class=\"caption\">Optional Request Headers</div>\r\n            <div class=\"option\">\r\n                <div class=\"header-options\">\r\n                    <div class=\"header-option\">\r\n                        <div class=\"float-child\">\r\n                            <span>Key</span>\r\n                        </div>\r\n                        <div class=\"float-child\">\r\n                            <span>Value</span>\r\n                        </div>\r\n                    </div>\r\n                    <div class=\"header-option\">\r\n                        <div class=\"float-child\">\r\n                            ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.HeaderKey1).Name("HeaderKey1"));
                WriteLiteral("\r\n                        </div>\r\n                        <div class=\"float-child\">\r\n                            ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.HeaderValue1).Name("HeaderValue1"));
                WriteLiteral("\r\n                        </div>\r\n                    </div>\r\n\r\n                    <div class=\"header-option\">\r\n                        <div class=\"float-child\">\r\n                            ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.HeaderKey2).Name("HeaderKey2"));
                WriteLiteral("\r\n                        </div>\r\n                        <div class=\"float-child\">\r\n                            ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.HeaderValue2).Name("HeaderValue2"));
                WriteLiteral("\r\n                        </div>\r\n                    </div>\r\n\r\n                    <div class=\"header-option\">\r\n                        <div class=\"float-child\">\r\n                            ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.HeaderKey3).Name("HeaderKey3"));
                WriteLiteral("\r\n                        </div>\r\n                        <div class=\"float-child\">\r\n                            ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.HeaderValue3).Name("HeaderValue3"));
                WriteLiteral("\r\n                        </div>\r\n                    </div>\r\n\r\n                    <div class=\"header-option\">\r\n                        <div class=\"float-child\">\r\n                            ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.HeaderKey4).Name("HeaderKey4"));
                WriteLiteral("\r\n                        </div>\r\n                        <div class=\"float-child\">\r\n                            ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.HeaderValue4).Name("HeaderValue4"));
                WriteLiteral("\r\n                        </div>\r\n                    </div>\r\n\r\n                    <div class=\"header-option\">\r\n                        <div class=\"float-child\">\r\n                            ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.HeaderKey5).Name("HeaderKey5"));
                WriteLiteral("\r\n                        </div>\r\n                        <div class=\"float-child\">\r\n                            ");
                Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).TextBox().Value(Model.HeaderValue5).Name("HeaderValue5"));
                WriteLiteral("\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n    ");
                PopWriter();
            })));
        }));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n\r\n        <div class=\"options\">\r\n            <strong><a");
            // The link's href is built from a single value, AppConstants.WebsiteIntegrations,
            // written between the opening and closing quote.
            BeginWriteAttribute("href", " href=\"", 12867, "\"", 12907, 1);
#nullable restore
#line 177 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\Home\Index\_serverPopup.cshtml"
WriteAttributeValue("", 12874, SolneNix.Common.Constants.AppConstants.WebsiteIntegrations, 12874, 33, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
WriteLiteral(">Learn more about integrating with different FHIR servers</a></strong>\r\n        </div>\r\n\r\n");
WriteLiteral("        ");
#nullable restore
#line 182 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\Home\Index\_serverPopup.cshtml"
   Write(Html.Hidden("Test2", "Test2"));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n    ");
            }
            );
            // The form helper and the end-of-form helper are created only after the child content
            // lambda is defined, and both are added to the same execution context so they run
            // against the one form element.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            // The id attribute is made of two values, the literal "form-" and Model.ID, giving for
            // example "form-42"; that matches the per-server suffix used in the template name.
            BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "id", 2, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            AddHtmlAttributeValue("", 189, "form-", 189, 5, true);
#nullable restore
#line 5 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\Home\Index\_serverPopup.cshtml"
AddHtmlAttributeValue("", 194, Model.ID, 194, 9, false);

#line default
#line hidden
#nullable disable
            EndAddHtmlAttributeValues(__tagHelperExecutionContext);
            // Running the helpers produces the form's final tag and attributes; the buffered child
            // content is not yet included.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If no tag helper set the content itself, the buffered child content (the tab panel
            // and link) is rendered into the output here; without this the form would be empty.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End pops this element's scope and restores any outer execution context, so it must
            // pair with the Begin call above.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
WriteLiteral("\r\n");
            }
WriteLiteral("\r\n\r\n\r\n");
            // Defines the SimpleList template that the Groups drop-down uses as its content;
            // inside it, component is the hosting drop-down, whose data source and value the list
            // reads and writes.
            using (DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).NamedTemplate("SimpleList"))
            { 
#nullable restore
#line 191 "C:\Git\SparkSQLFhir\src\SQLOnFhir-App\Views\Home\Index\_serverPopup.cshtml"
// A 400-pixel list with checkboxes and multiple selection; clicking an item's text does not select
// it, only its checkbox does. Its id is built on the client from the current ID value.
Write(DevExtreme.AspNet.Mvc.HtmlHelperExtensions.DevExtreme(Html).List().ID(new DevExtreme.AspNet.Mvc.JS("createComponentId('simpleList-' + ID.value)"))
            .Height(400)
            .ShowSelectionControls(true)
            .SelectionMode(DevExtreme.AspNet.Mvc.ListSelectionMode.Multiple)
            .SelectByClick(false)
            .OnSelectionChanged(new global::DevExtreme.AspNet.Mvc.RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) => {
                // On each selection change the handler rebuilds the drop-down value: it drops the
                // removed ids, appends the added ones and removes duplicates through a Set. For a
                // value of [A,B] with C added and A removed: filtering gives [B], concatenation
                // gives [B,C]; adding B again to [A,B] yields [A,B,B], which the Set reduces to
                // [A,B].
                PushWriter(__razor_template_writer);
                WriteLiteral("\r\n            function(args) {\r\n                var selectedItemKeys = args.addedItems.map(sc => sc.Item1.Id);\r\n                var unselectedItemKeys = args.removedItems.map(sc => sc.Item1.Id);\r\n\r\n                var ddValue = component.option(\'value\');\r\n\r\n                var newValue = Array.from(new Set(ddValue.filter(v => unselectedItemKeys.indexOf(v) == -1).concat(selectedItemKeys)));\r\n                component.option(\'value\', newValue ?? []);\r\n            }\r\n     ");
                PopWriter();
            })))
            .DataSource(new DevExtreme.AspNet.Mvc.JS("component.getDataSource()"))
            .ItemTemplate(new global::DevExtreme.AspNet.Mvc.RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) => {
                // Client-side item template that shows each entry's Item1.Name; the key used for
                // selection is Item1.Id, the same as the drop-down's value expression.
                PushWriter(__razor_template_writer);
                WriteLiteral("<%- Item1.Name %>");
                PopWriter();
            })))
            .KeyExpr("Item1.Id")
            .OnContentReady(new global::DevExtreme.AspNet.Mvc.RazorBlock(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) => {
                // When the list content is ready it preselects the items whose Item2 flag is true,
                // taken from the drop-down's loaded data source. These are the same flags the
                // server used for the drop-down's initial value, so both widgets start with the
                // same selection.
                PushWriter(__razor_template_writer);
                WriteLiteral("\r\n        function (args) {\r\n            args.component.option(\"selectedItemKeys\", component.getDataSource().items()?.filter(sc => sc.Item2).map(sc => sc.Item1.Id))\r\n        }\r\n    ");
                PopWriter();
            })))
            );

#line default
#line hidden
#nullable disable
            }
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected by the view engine before ExecuteAsync runs; these properties are set privately
        /// and read by the rendering code.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to ServerEditViewModel, so HiddenFor and the DevExtreme builders above can bind to
        /// model properties; every widget on the page is created through this helper.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<Cyvoto.Client.App.Models.ServerEditViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
