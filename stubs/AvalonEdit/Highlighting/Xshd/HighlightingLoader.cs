// Stand-in for AvalonEdit's .xshd loader: reads the definition's name, its keywords and the begin
// patterns of its spans from the XML.
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
    public static class HighlightingLoader
    {
        public static IHighlightingDefinition Load(XmlReader reader, HighlightingManager manager)
        {
            XElement root = XDocument.Load(reader).Root;

            return new XshdDefinition
            {
                Name = (string)root.Attribute("name") ?? string.Empty,
                Keywords = root.Descendants().Where(w => w.Name.LocalName == "Word").Select(s => s.Value.Trim()).ToList(),
                Spans = root.Descendants().Where(w => w.Name.LocalName == "Begin").Select(s => s.Value.Trim()).ToList()
            };
        }

        private class XshdDefinition : IHighlightingDefinition
        {
            public string Name { get; set; }

            public IList<string> Keywords { get; set; }

            public IList<string> Spans { get; set; }
        }
    }
}
