/*
 * Turns an illustration node into HTML: a full-width one-cell table centres the image, optionally
 * wrapped in a link that opens in a new window. A separate table that follows holds the footnote
 * in italics. When inline HTML is disabled, nothing at all is written for the node.
 */
using Markdig.Renderers.Html;

namespace DranoNia.MarkdigExtension.DranoNiaImage.Illustration
{
    class DranoNiaImageIllustrationRenderer : HtmlObjectRenderer<DranoNiaImageIllustration>
    {
        protected override void Write(Markdig.Renderers.HtmlRenderer renderer, DranoNiaImageIllustration obj)
        {
            if (renderer.EnableHtmlForInline)
            {
                renderer
                .Write("<table cellspacing='0' cellpadding='0' border='0' width='100%'><tr><td class='imageborder' align='center'>");

                // The anchor is opened here and closed below under the same Length test, so the
                // tags always stay paired. URLs pass through WriteEscapeUrl and the footnote
                // through WriteEscape.
                if (obj.LinkURL.Length > 0)
                {
                    renderer.Write("<a href=\"").WriteEscapeUrl(obj.LinkURL.ToString()).Write("\" target='_blank'>");
                }

                renderer.Write("<img class='illustration' src=\"").WriteEscapeUrl(obj.ImageURL.ToString()).Write("\"/>");

                if (obj.LinkURL.Length > 0)
                {
                    renderer.Write("</a>");
                }
                renderer.Write("</td></tr></table>");
                
                if (obj.FootNote.Length > 0)
                {
                    renderer.Write("<table cellspacing='0' cellpadding='0' border='0'><tr>")
                    .Write("<td class='footnote'><em>").WriteEscape(obj.FootNote.ToString()).Write("</em></td></tr></table>");
                }
            }
        }
    }
}
