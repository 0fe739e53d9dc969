/*
 * Adds target="_blank" to every link inline once a document has been parsed, so that rendered
 * links open in a new window. No parser or renderer is involved.
 */
using Markdig.Renderers.Html;
using Markdig.Syntax;
using Markdig.Syntax.Inlines;
using Markdig;
using Markdig.Renderers;

namespace DranoNia.MarkdigExtension.DranoNiaStyle
{
    class DranoNiaStyleExtension : IMarkdownExtension
    {

        public void Setup(MarkdownPipelineBuilder pipeline)
        {
            // Removing the handler before adding it keeps a single subscription even if Setup runs
            // twice on the same builder.
            pipeline.DocumentProcessed -= PipelineOnDocumentProcessed;
            pipeline.DocumentProcessed += PipelineOnDocumentProcessed;
        }

        public void Setup(MarkdownPipeline pipeline, IMarkdownRenderer renderer)
        {
        }

        private static void PipelineOnDocumentProcessed(MarkdownDocument document)
        {
            foreach (var node in document.Descendants())
            {
                if (node is LinkInline link)
                {
                    link.GetAttributes().AddProperty("target", "_blank");
                }
            }
        }
    }
}
