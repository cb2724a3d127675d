// A plain in-memory stand-in for the Umbraco 7 host: only what uTagsy and the uHelpsy replacement call.
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Umbraco.Core;
using Umbraco.Core.Models;
using Umbraco.Core.Services;
using Umbraco.Web.Security;

namespace Umbraco.Core
{
    public class ApplicationContext
    {
        public static ApplicationContext Current { get; set; }
        public ServiceContext Services { get; } = new ServiceContext();
    }
}

namespace Umbraco.Core.Services
{
    public class ServiceContext
    {
        public ContentService ContentService { get; } = new ContentService();
    }

    public class ContentService
    {
        private readonly List<IContent> m_Nodes = new List<IContent>();

        public IContent CreateContent(string name, int parentId, string contentTypeAlias)
        {
            return new Content { Name = name, ParentId = parentId, ContentType = new ContentType { Alias = contentTypeAlias } };
        }

        public void Save(IContent content)
        {
            // Ids here are the store's count plus one, in save order, while real Umbraco takes
            // them from its database.
            content.Id = m_Nodes.Count + 1;
            content.SortOrder = GetChildren(content.ParentId).Count();
            m_Nodes.Add(content);
        }

        /// <summary>
        /// Publishing is not modelled: this only saves, unlike Umbraco, which also publishes the
        /// node.
        /// </summary>
        public void SaveAndPublish(IContent content) => Save(content);

        public IContent GetById(int id) => m_Nodes.FirstOrDefault(x => x.Id == id);

        public IEnumerable<IContent> GetByIds(IEnumerable<int> ids) => m_Nodes.Where(x => ids.Contains(x.Id));

        public IEnumerable<IContent> GetChildren(int id) => m_Nodes.Where(x => x.ParentId == id).OrderBy(x => x.SortOrder);

        public void Sort(IEnumerable<IContent> items)
        {
            var sortOrder = 0;
            foreach (var item in items) item.SortOrder = sortOrder++;
        }
    }
}

namespace Umbraco.Core.Models
{
    public interface IContent
    {
        int Id { get; set; }
        string Name { get; }
        int ParentId { get; }
        int SortOrder { get; set; }
        ContentType ContentType { get; }
        T GetValue<T>(string propertyTypeAlias);
        void SetValue(string propertyTypeAlias, object value);
    }

    public class ContentType
    {
        public string Alias { get; set; }
    }

    public class Content : IContent
    {
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
        public int Id { get; set; }
        public string Name { get; set; }
        public int ParentId { get; set; }
        public int SortOrder { get; set; }
        public ContentType ContentType { get; set; }
        public T GetValue<T>(string propertyTypeAlias) => m_Values.TryGetValue(propertyTypeAlias, out var value) ? (T)value : default(T);
        public void SetValue(string propertyTypeAlias, object value) => m_Values[propertyTypeAlias] = value;
    }

    public static class ContentExtensions
    {
        public static IEnumerable<IContent> Children(this IContent content) => ApplicationContext.Current.Services.ContentService.GetChildren(content.Id);
    }
}

namespace Umbraco.Web.Security
{
    public class WebSecurity
    {
        /// <summary>
        /// The stub reads the user from HttpContext.Items, giving -1 when none is stored, whereas
        /// Umbraco reads the signed-in back-office user.
        /// </summary>
        public int GetUserId() => HttpContext.Current.Items["UserId"] as int? ?? -1;

        public void PerformLogin(int userId) => HttpContext.Current.Items["UserId"] = userId;
    }
}

namespace Umbraco.Web.WebApi
{
    public abstract class UmbracoApiController
    {
        public WebSecurity Security { get; } = new WebSecurity();
        public ServiceContext Services => ApplicationContext.Current.Services;
    }
}
