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

namespace DranoNia.MarkdigExtension.DranoNiaLabel
{
    /// <summary>
    /// Registers the parsers for the four button colours and, for HTML output only, their
    /// renderers. Each type is added only once even if Setup runs repeatedly.
    /// </summary>
    class DranoNiaButtonExtension : IMarkdownExtension
    {

        /// <summary>
        /// These parsers are added after any already in the list, so parsers registered earlier for
        /// the same opening character get the first try.
        /// </summary>
        public void Setup(MarkdownPipelineBuilder pipeline)
        {
            var extensions = pipeline.InlineParsers;
            if (!extensions.Contains<DranoNiaButtonBlueInlineParser>())
            {
                extensions.Add(new DranoNiaButtonBlueInlineParser());
            }
            if (!extensions.Contains<DranoNiaButtonGreenInlineParser>())
            {
                extensions.Add(new DranoNiaButtonGreenInlineParser());
            }
            if (!extensions.Contains<DranoNiaButtonRedInlineParser>())
            {
                extensions.Add(new DranoNiaButtonRedInlineParser());
            }
            if (!extensions.Contains<DranoNiaButtonYellowInlineParser>())
            {
                extensions.Add(new DranoNiaButtonYellowInlineParser());
            }
        }

        /// <summary>
        /// Renderers are only added for an HTML renderer; any other renderer gets nothing and these
        /// inlines are not written.
        /// </summary>
        public void Setup(MarkdownPipeline pipeline, IMarkdownRenderer renderer)
        {
            var htmlRenderer = renderer as HtmlRenderer;
            var extensions = htmlRenderer?.ObjectRenderers;
            if (extensions == null)
            {
                return;
            }
            if (!extensions.Contains<DranoNiaButtonBlueRenderer>())
            {
                extensions.Add(new DranoNiaButtonBlueRenderer());
            }
            if (!extensions.Contains<DranoNiaButtonGreenRenderer>())
            {
                extensions.Add(new DranoNiaButtonGreenRenderer());
            }
            if (!extensions.Contains<DranoNiaButtonRedRenderer>())
            {
                extensions.Add(new DranoNiaButtonRedRenderer());
            }
            if (!extensions.Contains<DranoNiaButtonYellowRenderer>())
            {
                extensions.Add(new DranoNiaButtonYellowRenderer());
            }
        }
    }
}
