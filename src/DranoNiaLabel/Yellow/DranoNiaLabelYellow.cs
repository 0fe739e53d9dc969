using Markdig.Helpers;
using Markdig.Renderers;
using Markdig.Renderers.Html;
using Markdig.Syntax.Inlines;

namespace DranoNia.MarkdigExtension.DranoNiaLabel.Yellow
{
    /// <summary>
    /// An inline <see cref="DranoNiaLabelYellow"/>
    /// </summary>
    /// <seealso cref="LeafInline" />
    public class DranoNiaLabelYellow : LeafInline
    {
        /// <summary>
        /// Gets or sets the label span.
        /// </summary>
        private StringSlice m_label;

        /// <summary>
        /// Gets or sets the label span.
        /// </summary>
        public StringSlice Label
        {
            // The slice points into the source text, and its End is inclusive.
            get => m_label;
            set => m_label = value;
        }

    }
}
