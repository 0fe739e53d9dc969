/*
 * Inline node for a highlight: Label is the slice of source text between the markers, set by the
 * parser and read by the renderer.
 */
using Markdig.Helpers;
using Markdig.Syntax.Inlines;

namespace DranoNia.MarkdigExtension.DranoNiaHighlight.Yellow
{
    public class DranoNiaHighlightYellow : LeafInline
    {
        private StringSlice m_label;

        public StringSlice Label
        {
            get
            {
                return m_label;
            }

            set
            {
                m_label = value;
            }
        }
    }
}
