using Markdig.Helpers;
using Markdig.Renderers;
using Markdig.Renderers.Html;
using Markdig.Syntax.Inlines;

namespace DranoNia.MarkdigExtension.DranoNiaLabel.Red
{
    /// <summary>
    /// An inline <see cref="DranoNiaLabelRed"/>
    /// </summary>
    /// <seealso cref="LeafInline" />
    public class DranoNiaLabelRed : LeafInline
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
