// Stand-in for the Dynamicweb platform's API: websites, pages, paragraphs, grid rows, items, forms,
// permissions, module settings and the files folder, kept in memory per site.
// Grid: a page's layout is its own LayoutTemplate or else its website's, a file in the website's design folder
// /Files/Templates/Designs/<Design>/; the stand-in reads the file's <container name=".." gridid=".."> elements as
// the row containers and their <row id=".." itemType=".."/> children as the grid row definitions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using Dynamicweb.Rendering.Designer;

namespace Dynamicweb.Content
{
    public class Area
    {
        public int ID { get; set; }
        public string EcomShopId { get; set; }
        public string EcomLanguageId { get; set; }
        public string EcomCurrencyId { get; set; }
        public string ItemType { get; set; }
        public string ItemId { get; set; }
        public string Design { get; set; }
        public string LayoutTemplate { get; set; }
    }

    public class AreaService
    {
        public void SaveArea(Area area)
        {
            if (area.ID == 0) area.ID = Site.Add(area);
            else if (!Site.List<Area>().Contains(area)) Site.List<Area>().Add(area);
        }
    }

    public class Page
    {
        public Page() { }
        public Page(int areaId) { AreaId = areaId; }

        public int ID { get; internal set; }
        public int AreaId { get; set; }
        public int ParentPageId { get; set; }
        public string MenuText { get; set; }
        public string NavigationTag { get; set; }
        public string LayoutTemplate { get; set; }
        public bool Active { get; set; } = true;
        public string ItemType { get; set; }
        public string ItemId { get; set; }
        public Page Parent => Site.List<Page>().FirstOrDefault(p => p.ID == ParentPageId);
        public Layout Layout
        {
            get
            {
                var area = Site.List<Area>().FirstOrDefault(a => a.ID == AreaId);
                var template = string.IsNullOrEmpty(LayoutTemplate) ? area?.LayoutTemplate : LayoutTemplate;
                return string.IsNullOrEmpty(template) ? null : new Layout(area?.Design, template);
            }
        }
    }

    public class PageService
    {
        /// <summary>
        /// Only the first save of a page does anything in this stub, where it assigns the ID. The
        /// platform's SavePage also writes later changes to an existing page. The stub's other Save
        /// methods for paragraphs, grid rows, items and forms follow the same rule.
        /// </summary>
        public Page SavePage(Page page)
        {
            if (page.ID == 0) page.ID = Site.Add(page);
            return page;
        }

        public Page GetPageByNavigationTag(int areaId, string navigationTag) => Site.List<Page>().FirstOrDefault(p => p.AreaId == areaId && p.NavigationTag == navigationTag);

        public List<Page> GetPagesByTitle(string title) => Site.List<Page>().Where(p => p.MenuText == title).ToList();

        public void DeletePage(int id)
        {
            Site.List<Page>().RemoveAll(p => p.ID == id);
            Site.List<Paragraph>().RemoveAll(p => p.PageID == id);
            Site.List<GridRow>().RemoveAll(r => r.PageId == id);
        }

        /// <summary>Pages are not cached by the stand-in.</summary>
        public void ClearCache() { }
    }

    public class Paragraph
    {
        public Paragraph(int pageId) { PageID = pageId; }

        public int ID { get; internal set; }
        public int PageID { get; }
        public string Header { get; set; }
        public string ModuleSystemName { get; set; }
        public string ModuleSettings { get; set; }
        public bool ShowParagraph { get; set; }
        public int Sort { get; set; }
        public int GridRowId { get; set; }
        public int GridRowColumn { get; set; }
        public int TemplateID { get; set; }
        public string TemplateDescription { get; set; }
        public string ItemType { get; set; }
        public string ItemId { get; set; }
    }

    public class ParagraphService
    {
        public Paragraph SaveParagraph(Paragraph paragraph)
        {
            if (paragraph.ID == 0) paragraph.ID = Site.Add(paragraph);
            return paragraph;
        }

        public List<Paragraph> GetParagraphsByPageId(int pageId) => Site.List<Paragraph>().Where(p => p.PageID == pageId).OrderBy(p => p.Sort).ToList();
    }

    public class GridRow
    {
        public GridRow(int pageId) { PageId = pageId; }

        public int ID { get; internal set; }
        public int PageId { get; }
        public bool Active { get; set; }
        public string ItemType { get; set; }
        public string ItemId { get; set; }
        public int Sort { get; set; }
        public string Container { get; set; }
        public string DefinitionId { get; set; }
    }

    public class GridService
    {
        public GridRow GetGridRowById(int id) => Site.List<GridRow>().FirstOrDefault(r => r.ID == id);

        public void SaveGridRow(GridRow row)
        {
            if (row.ID == 0) row.ID = Site.Add(row);
        }
    }
}

namespace Dynamicweb.Services
{
    public static class Pages
    {
        public static Content.Page GetPage(int id) => Site.List<Content.Page>().FirstOrDefault(p => p.ID == id);
    }

    public static class Grids
    {
        public static void SaveGridRow(Content.GridRow row) => new Content.GridService().SaveGridRow(row);
    }
}

namespace Dynamicweb.Rendering.Designer
{
    /// <summary>A page layout; its row containers are the container elements of the layout template file.</summary>
    public class Layout
    {
        public Layout(string design, string template)
        {
            var file = HttpContext.Current.Server.MapPath($"/Files/Templates/Designs/{design}/{template}");
            RowContainers = File.Exists(file) ? XElement.Load(file).Descendants("container").Select(c => new RowContainer(c)).ToList() : new List<RowContainer>();
        }

        public List<RowContainer> RowContainers { get; }
    }

    public class RowContainer
    {
        internal RowContainer(XElement element)
        {
            Element = element;
            Name = (string)element.Attribute("name");
            Attributes = element.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value);
        }

        internal XElement Element { get; }
        public string Name { get; }
        public Dictionary<string, string> Attributes { get; }
    }

    public class GridRowDefinition
    {
        public string Id { get; set; }
        public string ItemType { get; set; }

        public static List<GridRowDefinition> GetGridRowDefinitions(Layout layout, string gridId) => layout.RowContainers
            .Where(c => c.Attributes.TryGetValue("gridid", out var id) && id == gridId)
            .SelectMany(c => c.Element.Elements("row"))
            .Select(r => new GridRowDefinition { Id = (string)r.Attribute("id"), ItemType = (string)r.Attribute("itemType") }).ToList();
    }
}

namespace Dynamicweb.Content.Items
{
    /// <summary>An item of an item type: named field values.</summary>
    public class Item
    {
        private readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public Item(string systemName) { SystemName = systemName; }

        public string SystemName { get; }
        public string Id { get; private set; }
        public int Sort { get; set; }

        public object this[string field]
        {
            get => fields.TryGetValue(field, out var value) ? value : null;
            set => fields[field] = value;
        }

        public void Save()
        {
            if (Id == null) Id = Site.Add(this).ToString();
        }
    }
}

namespace Dynamicweb.Content.Items.Queries
{
    public class Repository : IDisposable
    {
        private readonly string itemType;

        public Repository(string itemType) { this.itemType = itemType; }

        public Items.Item SelectById(string id) => Site.List<Items.Item>().FirstOrDefault(i => i.SystemName == itemType && i.Id == id);

        public void Dispose() { }
    }
}

namespace Dynamicweb.Content.Files
{
    public static class FilesAndFolders
    {
        /// <summary>The name of the site's files folder under /Files.</summary>
        public static string GetFilesFolderName() => "Files";
    }
}

namespace Dynamicweb.Content.Files.Information
{
    public enum MessageType { Information, Error }
}

namespace Dynamicweb.Forms
{
    public class Form
    {
        public int ID { get; private set; }
        public string Name { get; set; }

        public void Save()
        {
            if (ID == 0) ID = Site.Add(this);
        }

        public void Delete()
        {
            Site.List<Form>().Remove(this);
            Site.List<Field>().RemoveAll(f => f.FormID == ID);
        }

        public static Form GetFormById(int id) => Site.List<Form>().FirstOrDefault(f => f.ID == id);
    }

    public class Field
    {
        public int FormID { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public bool Required { get; set; }
        public int Sort { get; set; }
        public bool Active { get; set; }
        public string SystemName { get; set; }
        public string Placeholder { get; set; }
        public string Title { get; set; }
        public Guid UniqueId { get; set; }
        public string CssClass { get; set; }

        public void Save()
        {
            if (!Site.List<Field>().Contains(this)) Site.List<Field>().Add(this);
        }

        public static List<Field> GetFieldsByFormId(int formId) => Site.List<Field>().Where(f => f.FormID == formId).OrderBy(f => f.Sort).ToList();
    }
}

namespace Dynamicweb.Security.Permissions
{
    public enum PermissionLevel { None, Read, Edit, All }

    public class UnifiedPermissionIdentifier
    {
        public UnifiedPermissionIdentifier(string key, string type) { Key = key; Type = type; }
        public string Key { get; }
        public string Type { get; }
    }

    public class UnifiedPermissionService
    {
        public void SetPermission(string owner, UnifiedPermissionIdentifier identifier, PermissionLevel level) =>
            Site.Get<Dictionary<string, PermissionLevel>>()[owner + "|" + identifier.Type + "|" + identifier.Key] = level;

        public PermissionLevel GetPermission(string owner, UnifiedPermissionIdentifier identifier) =>
            Site.Get<Dictionary<string, PermissionLevel>>().TryGetValue(owner + "|" + identifier.Type + "|" + identifier.Key, out var level) ? level : PermissionLevel.None;
    }
}

namespace Dynamicweb.Modules
{
    /// <summary>A paragraph's module settings as named values.</summary>
    public class Properties : Dictionary<string, string>
    {
        /// <summary>
        /// The cached argument is ignored in this stub. Settings are parsed from the paragraph's
        /// stored ModuleSettings XML on every call, while the platform can serve them from its
        /// cache.
        /// </summary>
        public static Properties GetParagraphModuleSettings(int paragraphId, bool cached)
        {
            var properties = new Properties();
            var settings = Site.List<Content.Paragraph>().FirstOrDefault(p => p.ID == paragraphId)?.ModuleSettings;
            if (!string.IsNullOrEmpty(settings))
            {
                foreach (var element in XElement.Parse(settings).Elements())
                {
                    properties[element.Name.LocalName] = element.Value;
                }
            }
            return properties;
        }

        public override string ToString() => new XDeclaration("1.0", "utf-8", null) + new XElement("Settings", this.Select(p => new XElement(p.Key, p.Value))).ToString(SaveOptions.DisableFormatting);
    }
}
