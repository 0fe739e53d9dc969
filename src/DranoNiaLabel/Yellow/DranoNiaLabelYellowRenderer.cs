/*
 * Writes a parsed label node as the HTML-escaped label in white bold text, wrapped in a span with
 * the "labelyellow" class.
 */
using Markdig.Renderers;
using Markdig.Renderers.Html;

namespace DranoNia.MarkdigExtension.DranoNiaLabel.Yellow
{
    internal class DranoNiaLabelYellowRenderer : HtmlObjectRenderer<DranoNiaLabelYellow>
    {
        /// <inheritdoc />
        protected override void Write(HtmlRenderer renderer, DranoNiaLabelYellow obj)
        {
            if (renderer.EnableHtmlForInline)
            {
                renderer.Write(
                    "<span class=\"labelyellow\"><span style=\"color: #fff\"><strong>")
                    .WriteEscape(obj.Label).Write("</strong></span></span>");
            }
            else
            {
                // When inline HTML is disabled, the escaped label is written inside square
                // brackets, e.g. "[Note]".
                renderer.Write("[")
                    .WriteEscape(obj.Label).Write("]");
            }
        }
    }

}
