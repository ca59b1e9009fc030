/*
 * Declares an empty class carrying the shared using directives for this namespace, with compiler
 * warnings disabled; its Execute method has an empty body.
 */
#pragma warning disable
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using Substantive.Blazor.Experimental;
using Substantive.ComponentModel.Blazor.Components;

namespace Substantive.Blazor.Experimental
{
    public class _Imports
    {
        protected void Execute()
        {
        }
    }
}
