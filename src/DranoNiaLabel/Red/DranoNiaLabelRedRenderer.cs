/*
 * Writes a parsed label node as the HTML-escaped label in white bold text, wrapped in a span with
 * the "labelred" class.
 */
using Markdig.Renderers;
using Markdig.Renderers.Html;

namespace DranoNia.MarkdigExtension.DranoNiaLabel.Red
{
    internal class DranoNiaLabelRedRenderer : HtmlObjectRenderer<DranoNiaLabelRed>
    {
        /// <inheritdoc />
        protected override void Write(HtmlRenderer renderer, DranoNiaLabelRed obj)
        {
            if (renderer.EnableHtmlForInline)
            {
                renderer.Write(
                    "<span class=\"labelred\"><span style=\"color: #fff\"><strong>")
                    .WriteEscape(obj.Label).Write("</strong></span></span>");
            }
            else
            {
                // When inline HTML is disabled, the escaped label is written between square
                // brackets, e.g. "[Stop]".
                renderer.Write("[")
                    .WriteEscape(obj.Label).Write("]");
            }
        }
    }

}
