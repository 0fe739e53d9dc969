/*
 * Writes a parsed label node as HTML: nested spans with the "labelblue" class and white bold text
 * around the HTML-escaped label.
 */
using Markdig.Renderers;
using Markdig.Renderers.Html;

namespace DranoNia.MarkdigExtension.DranoNiaLabel.Blue
{
    internal class DranoNiaLabelBlueRenderer : HtmlObjectRenderer<DranoNiaLabelBlue>
    {
        /// <inheritdoc />
        protected override void Write(HtmlRenderer renderer, DranoNiaLabelBlue obj)
        {
            if (renderer.EnableHtmlForInline)
            {
                renderer.Write(
                    "<span class=\"labelblue\"><span style=\"color: #fff\"><strong>")
                    .WriteEscape(obj.Label).Write("</strong></span></span>");
            }
            else
            {
                // When inline HTML is disabled, only the escaped label is written, inside square
                // brackets, e.g. "[Beta]".
                renderer.Write("[")
                    .WriteEscape(obj.Label).Write("]");
            }
        }
    }

}
