/*
 * Turns a picture node into HTML as nested tables. An outer full-width cell holds an inner table
 * with the image, optionally linked so it opens in a new window. If there is a footnote, its table
 * sits inside the same outer cell, below the image. Nothing is written when inline HTML is
 * disabled.
 */
using Markdig.Renderers.Html;

namespace DranoNia.MarkdigExtension.DranoNiaImage.Picture
{
    class DranoNiaImagePictureRenderer : HtmlObjectRenderer<DranoNiaImagePicture>
    {
        protected override void Write(Markdig.Renderers.HtmlRenderer renderer, DranoNiaImagePicture obj)
        {
            if (renderer.EnableHtmlForInline)
            {
                renderer
                .Write("<table cellspacing='0' cellpadding='0' border='0' width='100%'><tr><td class='imageborder'>")
                .Write("<table cellspacing='0' cellpadding='0' border='0'><tr><td class='imagecontent'>");

                // The anchor is opened and closed under the same Length test so the tags stay
                // paired. URLs are escaped with WriteEscapeUrl and the footnote with WriteEscape.
                if (obj.LinkURL.Length > 0)
                {
                    renderer.Write("<a href=\"").WriteEscapeUrl(obj.LinkURL.ToString()).Write("\" target='_blank'>");
                }

                renderer.Write("<img class='picture' src=\"").WriteEscapeUrl(obj.ImageURL.ToString()).Write("\"/>");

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
                // Closes the outer table opened first; because it comes after the footnote, the
                // footnote stays inside the outer cell.
                renderer.Write("</td></tr></table>");
            }
        }
    }
}
