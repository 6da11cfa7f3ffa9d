// Stand-in for AvalonEdit's highlighting registry and .xshd loader (see Document.cs).
using System;
using System.Collections.Generic;
using System.Xml;

namespace ICSharpCode.AvalonEdit.Highlighting
{
    /// <summary>A named highlighting definition read from an .xshd file.</summary>
    public interface IHighlightingDefinition
    {
        string Name { get; }
        IList<string> Keywords { get; }
    }

    internal class XshdDefinition : IHighlightingDefinition
    {
        public string Name { get; set; }
        public IList<string> Keywords { get; } = new List<string>();
    }

    /// <summary>Registry of highlighting definitions, looked up by file extension.</summary>
    public class HighlightingManager
    {
        private readonly Dictionary<string, IHighlightingDefinition> byExtension = new Dictionary<string, IHighlightingDefinition>(StringComparer.OrdinalIgnoreCase);

        public static HighlightingManager Instance { get; } = new HighlightingManager();

        /// <summary>
        /// The name is ignored and a null definition is not refused here, unlike AvalonEdit, which
        /// also registers the definition under its name and throws on null.
        /// </summary>
        public void RegisterHighlighting(string name, string[] extensions, IHighlightingDefinition highlighting)
        {
            if (extensions != null)
                foreach (string extension in extensions)
                    byExtension[extension] = highlighting;
        }

        public IHighlightingDefinition GetDefinitionByExtension(string extension)
        {
            IHighlightingDefinition definition;
            return extension != null && byExtension.TryGetValue(extension, out definition) ? definition : null;
        }
    }
}

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
    /// <summary>Reads an .xshd file: the definition's name and the words of its Keywords elements.</summary>
    public static class HighlightingLoader
    {
        /// <summary>
        /// Only the name and the Word texts are kept, unlike AvalonEdit, which builds colouring
        /// rules from the file.
        /// </summary>
        public static IHighlightingDefinition Load(XmlReader reader, HighlightingManager manager)
        {
            var definition = new XshdDefinition();
            bool read = reader.Read();
            while (read)
            {
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Word")
                {
                    definition.Keywords.Add(reader.ReadElementContentAsString());
                    read = !reader.EOF;
                    continue;
                }
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "SyntaxDefinition")
                    definition.Name = reader.GetAttribute("name");
                read = reader.Read();
            }
            return definition;
        }
    }
}
