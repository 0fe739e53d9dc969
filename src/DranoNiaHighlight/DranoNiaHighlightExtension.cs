/*
 * Wires the yellow highlight into Markdig. The builder-side Setup adds the inline parser that
 * turns marked text into highlight nodes, and the renderer-side Setup adds the HTML renderer that
 * writes those nodes out.
 */
using Markdig;
using Markdig.Parsers;
using Markdig.Renderers;
using Markdig.Renderers.Html;
using DranoNia.MarkdigExtension.DranoNiaHighlight.Yellow;
using System;
using System.Linq;

namespace DranoNia.MarkdigExtension.DranoNiaHighlight
{
    class DranoNiaHighlightExtension : IMarkdownExtension
    {

        public void Setup(MarkdownPipelineBuilder pipeline)
        {
            var inlineParsers = pipeline.InlineParsers;
            if (!inlineParsers.Contains<DranoNiaHighlightYellowInlineParser>())
            {
                inlineParsers.Add(new DranoNiaHighlightYellowInlineParser());
            }
        }

        /// <summary>
        /// Only an HtmlRenderer receives the highlight renderer; for any other renderer the method
        /// returns early and registers nothing.
        /// </summary>
        public void Setup(MarkdownPipeline pipeline, IMarkdownRenderer renderer)
        {
            var htmlRenderer = renderer as HtmlRenderer;
            var objectRenderers = htmlRenderer?.ObjectRenderers;
            if (objectRenderers == null)
            {
                return;
            }
            if (!objectRenderers.Contains<DranoNiaHighlightYellowRenderer>())
            {
                objectRenderers.Add(new DranoNiaHighlightYellowRenderer());
            }
        }
    }
}
