/*
 * Registers ten label inline parsers with a Markdig pipeline builder and ten matching object
 * renderers with an HTML renderer, so that text such as !r!x!r! is parsed into a label node and
 * then written out by that node's renderer. Markdig calls the first Setup while the pipeline is
 * being built and the second when a renderer is prepared for that pipeline. Both must run before
 * the label nodes can be output through these renderers. Each registration is guarded by a type
 * check, so calling Setup more than once still leaves a single instance of each.
 */
using Markdig;
using Markdig.Renderers;
using DranoNia.MarkdigExtension.DranoNiaLabel.Access;
using DranoNia.MarkdigExtension.DranoNiaLabel.Blue;
using DranoNia.MarkdigExtension.DranoNiaLabel.Excel;
using DranoNia.MarkdigExtension.DranoNiaLabel.Green;
using DranoNia.MarkdigExtension.DranoNiaLabel.Outlook;
using DranoNia.MarkdigExtension.DranoNiaLabel.PowerPoint;
using DranoNia.MarkdigExtension.DranoNiaLabel.Red;
using DranoNia.MarkdigExtension.DranoNiaLabel.Version;
using DranoNia.MarkdigExtension.DranoNiaLabel.Word;
using DranoNia.MarkdigExtension.DranoNiaLabel.Yellow;

namespace DranoNia.MarkdigExtension.DranoNiaLabel
{
/// <summary>
/// Extension for the label inlines.
/// </summary>
/// <seealso cref="IMarkdownExtension" />
    class DranoNiaLabelExtension : IMarkdownExtension
    {
        /// <summary>
        /// New parsers are appended after those already in the list. The parsers for b, o, p, r, v,
        /// w and y each open on '!' and succeed only on their own letter between two '!' marks, so
        /// their order relative to each other does not decide which one matches.
        /// </summary>
        public void Setup(MarkdownPipelineBuilder pipeline)
        {
            var inlineParsers = pipeline.InlineParsers;
            // Contains looks for an entry of this type, which keeps a second Setup call from
            // adding a duplicate parser.
            if (!inlineParsers.Contains<DranoNiaLabelAccessInlineParser>())
            {
                inlineParsers.Add(new DranoNiaLabelAccessInlineParser());
            }
            if (!inlineParsers.Contains<DranoNiaLabelBlueInlineParser>())
            {
                inlineParsers.Add(new DranoNiaLabelBlueInlineParser());
            }
            if (!inlineParsers.Contains<DranoNiaLabelExcelInlineParser>())
            {
                inlineParsers.Add(new DranoNiaLabelExcelInlineParser());
            }
            if (!inlineParsers.Contains<DranoNiaLabelGreenInlineParser>())
            {
                inlineParsers.Add(new DranoNiaLabelGreenInlineParser());
            }
            if (!inlineParsers.Contains<DranoNiaLabelOutlookInlineParser>())
            {
                inlineParsers.Add(new DranoNiaLabelOutlookInlineParser());
            }
            if (!inlineParsers.Contains<DranoNiaLabelPowerPointInlineParser>())
            {
                inlineParsers.Add(new DranoNiaLabelPowerPointInlineParser());
            }
            if (!inlineParsers.Contains<DranoNiaLabelRedInlineParser>())
            {
                inlineParsers.Add(new DranoNiaLabelRedInlineParser());
            }
            if (!inlineParsers.Contains<DranoNiaLabelVersionInlineParser>())
            {
                inlineParsers.Add(new DranoNiaLabelVersionInlineParser());
            }
            if (!inlineParsers.Contains<DranoNiaLabelWordInlineParser>())
            {
                inlineParsers.Add(new DranoNiaLabelWordInlineParser());
            }
            // A new label kind needs an entry here and a matching renderer entry in the second
            // Setup; without the renderer, the HTML renderer has no writer for the new node type.
            if (!inlineParsers.Contains<DranoNiaLabelYellowInlineParser>())
            {
                inlineParsers.Add(new DranoNiaLabelYellowInlineParser());
            }
        }

        /// <summary>
        /// Only an HtmlRenderer receives the label renderers; for any other renderer this method
        /// adds nothing.
        /// </summary>
        public void Setup(MarkdownPipeline pipeline, IMarkdownRenderer renderer)
        {
            if (renderer is HtmlRenderer htmlRenderer)
            {
                // Each renderer type is added at most once, using the same Contains-then-Add
                // pattern as the parser list in the other Setup.
                var objectRenderers = htmlRenderer.ObjectRenderers;
                if (!objectRenderers.Contains<DranoNiaLabelAccessRenderer>())
                {
                    objectRenderers.Add(new DranoNiaLabelAccessRenderer());
                }
                if (!objectRenderers.Contains<DranoNiaLabelBlueRenderer>())
                {
                    objectRenderers.Add(new DranoNiaLabelBlueRenderer());
                }
                if (!objectRenderers.Contains<DranoNiaLabelExcelRenderer>())
                {
                    objectRenderers.Add(new DranoNiaLabelExcelRenderer());
                }
                if (!objectRenderers.Contains<DranoNiaLabelGreenRenderer>())
                {
                    objectRenderers.Add(new DranoNiaLabelGreenRenderer());
                }
                if (!objectRenderers.Contains<DranoNiaLabelOutlookRenderer>())
                {
                    objectRenderers.Add(new DranoNiaLabelOutlookRenderer());
                }
                if (!objectRenderers.Contains<DranoNiaLabelPowerPointRenderer>())
                {
                    objectRenderers.Add(new DranoNiaLabelPowerPointRenderer());
                }
                if (!objectRenderers.Contains<DranoNiaLabelRedRenderer>())
                {
                    objectRenderers.Add(new DranoNiaLabelRedRenderer());
                }
                if (!objectRenderers.Contains<DranoNiaLabelVersionRenderer>())
                {
                    objectRenderers.Add(new DranoNiaLabelVersionRenderer());
                }
                if (!objectRenderers.Contains<DranoNiaLabelWordRenderer>())
                {
                    objectRenderers.Add(new DranoNiaLabelWordRenderer());
                }
                if (!objectRenderers.Contains<DranoNiaLabelYellowRenderer>())
                {
                    objectRenderers.Add(new DranoNiaLabelYellowRenderer());
                }
                
            }
        }
    }
}
