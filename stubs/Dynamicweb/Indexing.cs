// Stand-in for the Dynamicweb platform's API: the product index's query and facet files under
// /Files/System/Repositories/<repository>.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using Dynamicweb.Indexing.Querying.Expressions;
using Dynamicweb.Indexing.Querying.Faceting;

namespace Dynamicweb.Indexing.Querying
{
    public class QueryParameter
    {
        public string Name { get; set; }
        public string TypeName { get; set; }
    }

    public class Query
    {
        public string FileName { get; set; }
        public IEnumerable<QueryParameter> Parameters { get; set; } = new List<QueryParameter>();
        public Expression Expression { get; set; }
    }

    public class QueryService
    {
        private static string PathOf(string repository, string name, string extension) => HttpContext.Current.Server.MapPath($"/Files/System/Repositories/{repository}/{name}.{extension}");

        public Query LoadQuery(string repository, string name)
        {
            var path = PathOf(repository, name, "query");
            if (!File.Exists(path)) return null;
            var xml = XElement.Load(path);
            return new Query
            {
                FileName = path,
                Parameters = xml.Element("Parameters").Elements("Parameter").Select(p => new QueryParameter { Name = (string)p.Attribute("Name"), TypeName = (string)p.Attribute("Type") }).ToList(),
                Expression = Expression.FromXml(xml.Element("Expression")?.Elements().FirstOrDefault()),
            };
        }

        public void SaveQuery(string fileName, Query query) =>
            new XElement("Query", new XElement("Parameters", query.Parameters.Select(p => new XElement("Parameter", new XAttribute("Name", p.Name), new XAttribute("Type", p.TypeName)))),
                new XElement("Expression", query.Expression?.ToXml())).Save(fileName);

        public FacetGroup LoadFacets(string repository, string name)
        {
            var path = PathOf(repository, name, "facets");
            if (!File.Exists(path)) return null;
            return new FacetGroup
            {
                FileName = path,
                Items = XElement.Load(path).Elements("Facet").Select(f => new Facet
                {
                    Name = (string)f.Attribute("Name"),
                    Field = (string)f.Attribute("Field"),
                    TypeName = (string)f.Attribute("Type"),
                    QueryParameter = (string)f.Attribute("QueryParameter"),
                    RenderType = new FacetRenderType((string)f.Attribute("RenderType"), (string)f.Attribute("RenderType")),
                }).ToList(),
            };
        }

        public void SaveFacets(string fileName, FacetGroup facets) =>
            new XElement("Facets", facets.Items.Select(f => new XElement("Facet", new XAttribute("Name", f.Name ?? ""), new XAttribute("Field", f.Field ?? ""),
                new XAttribute("Type", f.TypeName ?? ""), new XAttribute("QueryParameter", f.QueryParameter ?? ""), new XAttribute("RenderType", f.RenderType?.Name ?? "")))).Save(fileName);
    }
}

namespace Dynamicweb.Indexing.Querying.Expressions
{
    public enum OperatorType { Equal, Contains }

    public abstract class Expression
    {
        public static FieldExpression Field(string name, string source) => new FieldExpression { Name = name, Source = source };
        public static ParameterExpression Parameter(string name) => new ParameterExpression { Name = name };
        public static BinaryExpression Binary(OperatorType op, Expression left, Expression right) => new BinaryExpression { Operator = op, Left = left, Right = right };

        internal abstract XElement ToXml();

        internal static Expression FromXml(XElement xml)
        {
            switch (xml?.Name.LocalName)
            {
                case "Group": return new GroupExpression(xml.Elements().Select(FromXml));
                case "Binary": return Binary((OperatorType)System.Enum.Parse(typeof(OperatorType), (string)xml.Attribute("Operator")), FromXml(xml.Elements().First()), FromXml(xml.Elements().Last()));
                case "Field": return Field((string)xml.Attribute("Name"), (string)xml.Attribute("Source"));
                case "Parameter": return Parameter((string)xml.Attribute("Name"));
                default: return null;
            }
        }
    }

    public class GroupExpression : Expression
    {
        public GroupExpression(IEnumerable<Expression> expressions = null) { Expressions = expressions?.ToList() ?? new List<Expression>(); }
        public List<Expression> Expressions { get; }
        internal override XElement ToXml() => new XElement("Group", Expressions.Select(e => e.ToXml()));
    }

    public class BinaryExpression : Expression
    {
        public OperatorType Operator { get; set; }
        public Expression Left { get; set; }
        public Expression Right { get; set; }
        internal override XElement ToXml() => new XElement("Binary", new XAttribute("Operator", Operator), Left.ToXml(), Right.ToXml());
    }

    public class FieldExpression : Expression
    {
        public string Name { get; set; }
        public string Source { get; set; }
        internal override XElement ToXml() => new XElement("Field", new XAttribute("Name", Name), new XAttribute("Source", Source ?? ""));
    }

    public class ParameterExpression : Expression
    {
        public string Name { get; set; }
        internal override XElement ToXml() => new XElement("Parameter", new XAttribute("Name", Name));
    }
}

namespace Dynamicweb.Indexing.Querying.Faceting
{
    public class FacetRenderType
    {
        public FacetRenderType(string name, string displayName) { Name = name; }
        public string Name { get; }
    }

    public class FacetOption { }

    public class Facet
    {
        public string Name { get; set; }
        public string Field { get; set; }
        public string TypeName { get; set; }
        public string QueryParameter { get; set; }
        public FacetRenderType RenderType { get; set; }
        public List<FacetOption> Options { get; set; } = new List<FacetOption>();
    }

    public class FacetGroup
    {
        public string FileName { get; set; }
        public IEnumerable<Facet> Items { get; set; } = new List<Facet>();
    }
}
