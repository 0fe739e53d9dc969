/*
 * Writes a highlight node as a strong element with class highlight when inline HTML is enabled,
 * and otherwise as the label inside square brackets. The label is HTML-escaped in both cases.
 */
using Markdig.Renderers.Html;

namespace DranoNia.MarkdigExtension.DranoNiaHighlight.Yellow
{
    class DranoNiaHighlightYellowRenderer : HtmlObjectRenderer<DranoNiaHighlightYellow>
    {
        protected override void Write(Markdig.Renderers.HtmlRenderer renderer, DranoNiaHighlightYellow obj)
        {
            if (renderer.EnableHtmlForInline)
            {
                renderer.Write("<strong class=\"highlight\">").WriteEscape(obj.Label.ToString()).Write("</strong>");
            }
            else
            {
                renderer.Write("[").WriteEscape(obj.Label.ToString()).Write("]");
            }
        }
    }
}
