// The host's part: the site, a signed-in request, and the back office's requests as arguments: Action?name=value&...
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using Umbraco.Core;
using Umbraco.Core.Models;
using Umbraco.Web.Security;
using uHelpsy.Helpers;
using uTagsy.Web.Controllers.WebApi;
using uTagsy.Web.Helpers;

/// <summary>
/// Runs uTagsyApiController actions from the command line against an in-memory site. Main first
/// calls Start, then splits each argument at '?', finds the controller method named by the part
/// before it, converts each query value whose name matches a parameter to that parameter's type,
/// invokes the method on a new controller, and prints the returned items joined by commas, or
/// "null". Start also serves the tests as their setup.
/// </summary>
public class Program
{
    public static void Main(string[] args)
    {
        Start();
        foreach (var request in args)
        {
            var parts = request.Split('?');
            var query = HttpUtility.ParseQueryString(parts.Length > 1 ? parts[1] : "");
            var action = typeof(uTagsyApiController).GetMethod(parts[0]);
            var values = action.GetParameters().Select(x => Convert.ChangeType(query[x.Name], x.ParameterType)).ToArray();
            var result = (IEnumerable)action.Invoke(new uTagsyApiController(), values);
            Console.WriteLine(result == null ? "null" : string.Join(",", result.Cast<object>()));
        }
    }

    // Opens a signed-in request on a new site: a root, its tag container and a page under the root, which it returns.
    public static IContent Start()
    {
        AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
        AppDomain.CurrentDomain.SetData(".appVPath", "/");
        HttpContext.Current = new HttpContext(new SimpleWorkerRequest("", "", TextWriter.Null));
        new WebSecurity().PerformLogin(0);

        // A new context brings an empty content store, so in the stub the root gets id 1, the
        // container 2 and the page 3.
        ApplicationContext.Current = new ApplicationContext();
        var none = new Dictionary<string, object>();
        var root = IContentHelper.CreateContentNode("Site", ConfigReader.Instance.GetRootNodeTypeAlias(), none, -1, true);
        var tags = IContentHelper.CreateContentNode("Tags", ConfigReader.Instance.GetTagContainerNodeTypeAlias(), none, root.Id, true);
        var page = IContentHelper.CreateContentNode("Page", "page", none, root.Id, true);
        Console.WriteLine("root {0}, tags {1}, page {2}", root.Id, tags.Id, page.Id);
        return page;
    }
}
