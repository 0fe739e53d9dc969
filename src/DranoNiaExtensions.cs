/*
 * Single entry point that adds the five feature extensions (buttons, highlight, label, image,
 * style) to a Markdig pipeline builder. Each one is added only when no instance of its type is
 * already in the list. Calling the method twice is therefore harmless, and it also combines with
 * code that added one of them by hand.
 */
using Markdig;
using DranoNia.MarkdigExtension.DranoNiaButton;
using DranoNia.MarkdigExtension.DranoNiaButton.Blue;
using DranoNia.MarkdigExtension.DranoNiaButton.Green;
using DranoNia.MarkdigExtension.DranoNiaButton.Red;
using DranoNia.MarkdigExtension.DranoNiaButton.Yellow;
using DranoNia.MarkdigExtension.DranoNiaHighlight;
using DranoNia.MarkdigExtension.DranoNiaHighlight.Yellow;
using DranoNia.MarkdigExtension.DranoNiaImage;
using DranoNia.MarkdigExtension.DranoNiaImage.Illustration;
using DranoNia.MarkdigExtension.DranoNiaImage.Picture;
using DranoNia.MarkdigExtension.DranoNiaLabel;
using DranoNia.MarkdigExtension.DranoNiaStyle;

namespace DranoNia.MarkdigExtension
{
    public static class DranoNiaExtensions
    {
        /// <summary>
        /// Returns the same builder so the call can be chained, as in new
        /// MarkdownPipelineBuilder().UseDranoNiaExtensions().Build(). Each extension's own Setup
        /// runs later, when the pipeline is built, in the order added here.
        /// </summary>
        public static MarkdownPipelineBuilder UseDranoNiaExtensions(this MarkdownPipelineBuilder pipeline)
        {
            var extensions = pipeline.Extensions;
            if (!extensions.Contains<DranoNiaButtonExtension>())
            {
                extensions.Add(new DranoNiaButtonExtension());
            }
            if (!extensions.Contains<DranoNiaHighlightExtension>())
            {
                extensions.Add(new DranoNiaHighlightExtension());
            }
            if (!extensions.Contains<DranoNiaLabelExtension>())
            {
                extensions.Add(new DranoNiaLabelExtension());
            }
            if (!extensions.Contains<DranoNiaImageExtension>())
            {
                extensions.Add(new DranoNiaImageExtension());
            }
            if (!extensions.Contains<DranoNiaStyleExtension>())
            {
                extensions.Add(new DranoNiaStyleExtension());
            }
            return pipeline;
        }
    }
}
