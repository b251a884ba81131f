// Stand-in for AvalonEdit's highlighting definition and manager: the definition holds what the
// .xshd file declares; nothing is rendered with it.
using System.Collections.Generic;

namespace ICSharpCode.AvalonEdit.Highlighting
{
    public interface IHighlightingDefinition
    {
        string Name { get; }

        IList<string> Keywords { get; }

        IList<string> Spans { get; }
    }

    public class HighlightingManager
    {
        public static HighlightingManager Instance { get; } = new HighlightingManager();
    }
}
