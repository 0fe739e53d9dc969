/*
 * Registers the illustration and picture inline parsers on the builder and their HTML renderers on
 * an HtmlRenderer. Both parsers open on '!' and check their own four-character marker before
 * consuming text, so they can sit side by side in the parser list and each leaves the other's
 * syntax alone.
 */
using Markdig;
using Markdig.Parsers;
using Markdig.Renderers;
using Markdig.Renderers.Html;
using DranoNia.MarkdigExtension.DranoNiaImage.Illustration;
using DranoNia.MarkdigExtension.DranoNiaImage.Picture;
using System;
using System.Linq;

namespace DranoNia.MarkdigExtension.DranoNiaImage
{
    class DranoNiaImageExtension : IMarkdownExtension
    {

        /// <summary>
        /// The Contains guards keep a second Setup call from adding duplicate parsers; new parsers
        /// go after those already present.
        /// </summary>
        public void Setup(MarkdownPipelineBuilder pipeline)
        {
            var inlineParsers = pipeline.InlineParsers;
            if (!inlineParsers.Contains<DranoNiaImageIllustrationInlineParser>())
            {
                inlineParsers.Add(new DranoNiaImageIllustrationInlineParser());
            }
            if (!inlineParsers.Contains<DranoNiaImagePictureInlineParser>())
            {
                inlineParsers.Add(new DranoNiaImagePictureInlineParser());
            }
        }

        /// <summary>
        /// A renderer that is not an HtmlRenderer leaves the collection null, so nothing is
        /// registered for it.
        /// </summary>
        public void Setup(MarkdownPipeline pipeline, IMarkdownRenderer renderer)
        {
            var htmlRenderer = renderer as HtmlRenderer;
            var objectRenderers = htmlRenderer?.ObjectRenderers;
            if (objectRenderers == null)
            {
                return;
            }
            if (!objectRenderers.Contains<DranoNiaImageIllustrationRenderer>())
            {
                objectRenderers.Add(new DranoNiaImageIllustrationRenderer());
            }
            if (!objectRenderers.Contains<DranoNiaImagePictureRenderer>())
            {
                objectRenderers.Add(new DranoNiaImagePictureRenderer());
            }
        }
    }
}
