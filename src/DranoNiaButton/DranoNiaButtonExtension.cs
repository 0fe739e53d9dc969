/*
 * Registers the four colored button inline parsers on the pipeline builder and, for HTML output,
 * the four matching renderers. Each parser or renderer is added only when no instance of its type
 * is already in the list, so running Setup more than once still leaves one of each. Parsers are
 * added by the builder-side Setup and renderers by the renderer-side Setup; the two halves share
 * no state.
 */
using Markdig;
using Markdig.Parsers;
using Markdig.Renderers;
using Markdig.Renderers.Html;
using DranoNia.MarkdigExtension.DranoNiaButton.Blue;
using DranoNia.MarkdigExtension.DranoNiaButton.Green;
using DranoNia.MarkdigExtension.DranoNiaButton.Red;
using DranoNia.MarkdigExtension.DranoNiaButton.Yellow;
using System;
using System.Linq;

namespace DranoNia.MarkdigExtension.DranoNiaButton
{
    class DranoNiaButtonExtension : IMarkdownExtension
    {

        /// <summary>
        /// Each parser is appended after those already in the list. A repeat call adds nothing for
        /// types that are already registered.
        /// </summary>
        public void Setup(MarkdownPipelineBuilder pipeline)
        {
            var inlineParsers = pipeline.InlineParsers;
            if (!inlineParsers.Contains<DranoNiaButtonBlueInlineParser>())
            {
                inlineParsers.Add(new DranoNiaButtonBlueInlineParser());
            }
            if (!inlineParsers.Contains<DranoNiaButtonGreenInlineParser>())
            {
                inlineParsers.Add(new DranoNiaButtonGreenInlineParser());
            }
            if (!inlineParsers.Contains<DranoNiaButtonRedInlineParser>())
            {
                inlineParsers.Add(new DranoNiaButtonRedInlineParser());
            }
            if (!inlineParsers.Contains<DranoNiaButtonYellowInlineParser>())
            {
                inlineParsers.Add(new DranoNiaButtonYellowInlineParser());
            }
        }

        /// <summary>
        /// For a renderer that is not an HtmlRenderer, the cast and the null-conditional access
        /// give a null collection. The method then returns without registering any button renderer.
        /// </summary>
        public void Setup(MarkdownPipeline pipeline, IMarkdownRenderer renderer)
        {
            var htmlRenderer = renderer as HtmlRenderer;
            var objectRenderers = htmlRenderer?.ObjectRenderers;
            if (objectRenderers == null)
            {
                return;
            }
            if (!objectRenderers.Contains<DranoNiaButtonBlueRenderer>())
            {
                objectRenderers.Add(new DranoNiaButtonBlueRenderer());
            }
            if (!objectRenderers.Contains<DranoNiaButtonGreenRenderer>())
            {
                objectRenderers.Add(new DranoNiaButtonGreenRenderer());
            }
            if (!objectRenderers.Contains<DranoNiaButtonRedRenderer>())
            {
                objectRenderers.Add(new DranoNiaButtonRedRenderer());
            }
            if (!objectRenderers.Contains<DranoNiaButtonYellowRenderer>())
            {
                objectRenderers.Add(new DranoNiaButtonYellowRenderer());
            }
        }
    }
}
