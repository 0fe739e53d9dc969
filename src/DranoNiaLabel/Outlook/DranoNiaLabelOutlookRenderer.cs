/*
 * Renders a DranoNiaLabelOutlook node. With inline HTML enabled it wraps the escaped Label in a
 * span of class labeloutlook with bold white text; otherwise it writes the escaped Label in square
 * brackets.
 */
using Markdig;
using Markdig.Syntax;
using Markdig.Syntax.Inlines;
using Markdig.Renderers;
using Markdig.Renderers.Html;
using Markdig.Helpers;
using Markdig.Parsers;

namespace DranoNia.MarkdigExtension.DranoNiaLabel.Outlook
{
    internal class DranoNiaLabelOutlookRenderer : HtmlObjectRenderer<DranoNiaLabelOutlook>
    {
        protected override void Write(HtmlRenderer renderer, DranoNiaLabelOutlook obj)
        {
            if (renderer.EnableHtmlForInline)
            {
                renderer.Write("<span class=\"labeloutlook\"><span style=\"color: #fff\"><strong>")
                        .WriteEscape(obj.Label.ToString())
                        .Write("</strong></span></span>");
            }
            else
            {
                // The plain-text fallback keeps only the escaped label text.
                renderer.Write("[")
                        .WriteEscape(obj.Label.ToString())
                        .Write("]");
            }
        }
    }
}
