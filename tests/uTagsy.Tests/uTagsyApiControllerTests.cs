/*
 * xUnit builds a new instance for each test, so the field initializers call Program.Start every
 * time and give each test a fresh site with a signed-in user. Ensure sends that page's id as a
 * string, together with a comma-separated tag list, to GetAndEnsureNodeIdsForTags. The tests then
 * read the results back through GetAllTags and GetTagNames.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using uHelpsy.Helpers;
using uTagsy.Web.Controllers.WebApi;
using Xunit;

public class uTagsyApiControllerTests
{
    private readonly int m_PageId = Program.Start().Id;
    private readonly uTagsyApiController m_Controller = new uTagsyApiController();

    private List<int> Ensure(string tags) => m_Controller.GetAndEnsureNodeIdsForTags(m_PageId.ToString(), tags).ToList();

    [Fact]
    public void GetAndEnsureNodeIdsForTags_CreatesOnlyMissingTagsAndKeepsThemInNameOrder()
    {
        var first = Ensure("beta,Gamma");
        var ids = Ensure("Gamma,alpha,beta");

        // The second call should create only alpha and return alpha, beta, Gamma in
        // case-insensitive name order, so dropping alpha leaves the two ids from the first call.
        Assert.Equal(first, ids.Skip(1));
        Assert.Equal(new[] { "alpha", "beta", "Gamma" }, m_Controller.GetAllTags(m_PageId));
    }

    [Fact]
    public void GetAllTags_FindsTheContainerFromAPageDeeperUnderTheRoot()
    {
        var deeper = IContentHelper.CreateContentNode("Deeper", "page", new Dictionary<string, object>(), m_PageId, true);
        Ensure("mono");

        Assert.Equal(new[] { "mono" }, m_Controller.GetAllTags(deeper.Id));
    }

    [Fact]
    public void GetTagNames_NamesTheGivenTags()
    {
        var ids = Ensure("mono,xsp");

        // ids[1] is xsp's node, and the trailing comma's empty entry is expected to be skipped.
        Assert.Equal(new[] { "xsp" }, m_Controller.GetTagNames(ids[1] + ","));
    }

    [Fact]
    public void EmptyInput_GivesAnEmptyList()
    {
        Assert.Empty(m_Controller.GetTagNames(" "));
        Assert.Empty(Ensure(""));
    }

    [Fact]
    public void SignedOut_EachActionAnswersNull()
    {
        // A new HttpContext holds no stored user, so the actions see a signed-out request.
        HttpContext.Current = new HttpContext(new SimpleWorkerRequest("", "", TextWriter.Null));

        Assert.Null(m_Controller.GetAllTags(m_PageId));
        Assert.Null(m_Controller.GetTagNames("1"));
        Assert.Null(m_Controller.GetAndEnsureNodeIdsForTags(m_PageId.ToString(), "mono"));
    }
}
