// A small working replacement for uHelpsy, the maker's helper library, written from uTagsy's calls.
using System.Collections.Generic;
using System.Linq;
using Umbraco.Core;
using Umbraco.Core.Models;

namespace uHelpsy.Helpers
{
    public static class IContentHelper
    {
        public static IContent GetIContentByAlias(IContent content, string rootAlias, string alias)
        {
            var contentService = ApplicationContext.Current.Services.ContentService;
            while (content != null && content.ContentType.Alias != rootAlias)
                content = contentService.GetById(content.ParentId);

            return content == null ? null : FindByAlias(content.Children(), alias);
        }

        private static IContent FindByAlias(IEnumerable<IContent> nodes, string alias)
        {
            foreach (var node in nodes)
            {
                var found = node.ContentType.Alias == alias ? node : FindByAlias(node.Children(), alias);
                if (found != null) return found;
            }

            return null;
        }

        public static IContent CreateContentNode(string name, string docTypeAlias, Dictionary<string, object> properties, int parentId, bool publish)
        {
            var contentService = ApplicationContext.Current.Services.ContentService;
            var content = contentService.CreateContent(name, parentId, docTypeAlias);
            foreach (var property in properties) content.SetValue(property.Key, property.Value);

            if (publish) contentService.SaveAndPublish(content);
            else contentService.Save(content);
            return content;
        }

        public static void SortNodes(int parentId, IEnumerable<IContent> nodes, IComparer<IContent> comparer)
        {
            ApplicationContext.Current.Services.ContentService.Sort(nodes.OrderBy(x => x, comparer));
        }
    }
}

namespace uHelpsy.Comparers
{
    public class IContentComparer : IComparer<IContent>
    {
        public int Compare(IContent x, IContent y) => string.Compare(x.Name, y.Name, true);
    }
}
