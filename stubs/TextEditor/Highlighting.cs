// Stand-in for the unserved library ICSharpCode.TextEditor (namespace .Document): the editor's
// document, the syntax modes read from the syntax-mode files (*.xshd) of a folder, and the shared
// manager that finds a mode by name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ICSharpCode.TextEditor.Document
{
    public interface IDocument
    {
        string TextContent { get; set; }

        IHighlightingStrategy HighlightingStrategy { get; set; }
    }

    public interface IHighlightingStrategy
    {
        string Name { get; }

        string[] Extensions { get; }
    }

    public class DefaultHighlightingStrategy : IHighlightingStrategy
    {
        public DefaultHighlightingStrategy(string name, string[] extensions)
        {
            Name = name;
            Extensions = extensions;
        }

        public string Name { get; private set; }

        public string[] Extensions { get; private set; }
    }

    /// <summary>Reads the syntax modes of every syntax-mode file in a folder: the root element's name and extensions.</summary>
    public class FileSyntaxModeProvider
    {
        public FileSyntaxModeProvider(string directory)
        {
            SyntaxModes = Directory.GetFiles(directory, "*.xshd")
                .Select(file => XDocument.Load(file).Root)
                .Select(root => new DefaultHighlightingStrategy(
                    (string)root.Attribute("name"),
                    ((string)root.Attribute("extensions") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)))
                .ToList<IHighlightingStrategy>();
        }

        public List<IHighlightingStrategy> SyntaxModes { get; private set; }
    }

    public class HighlightingManager
    {
        private readonly Dictionary<string, IHighlightingStrategy> _modes = new Dictionary<string, IHighlightingStrategy>(StringComparer.OrdinalIgnoreCase);

        public static HighlightingManager Manager { get; } = new HighlightingManager();

        public void AddSyntaxModeFileProvider(FileSyntaxModeProvider provider)
        {
            foreach (IHighlightingStrategy mode in provider.SyntaxModes)
            {
                _modes[mode.Name] = mode;
            }
        }

        /// <summary>The mode of that name, or null when no provider has read one.</summary>
        public IHighlightingStrategy FindHighlighter(string name)
        {
            IHighlightingStrategy mode;
            return _modes.TryGetValue(name, out mode) ? mode : null;
        }
    }
}
