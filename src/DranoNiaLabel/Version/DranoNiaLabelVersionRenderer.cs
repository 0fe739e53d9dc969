/*
 * Renders a parsed label node as HTML with the "labelversion" class and white bold text, or as a
 * bracketed label when inline HTML is turned off.
 */
using Markdig.Renderers;
using Markdig.Renderers.Html;

namespace DranoNia.MarkdigExtension.DranoNiaLabel.Version
{
    internal class DranoNiaLabelVersionRenderer : HtmlObjectRenderer<DranoNiaLabelVersion>
    {
        /// <inheritdoc />
        protected override void Write(HtmlRenderer renderer, DranoNiaLabelVersion obj)
        {
            // Both branches pass the label through WriteEscape, so characters such as '<' come out
            // as entities.
            if (renderer.EnableHtmlForInline)
            {
                renderer.Write(
                    "<span class=\"labelversion\"><span style=\"color: #fff\"><strong>")
                    .WriteEscape(obj.Label).Write("</strong></span></span>");
            }
            else
            {
                renderer.Write("[")
                    .WriteEscape(obj.Label).Write("]");
            }
        }
    }

}
