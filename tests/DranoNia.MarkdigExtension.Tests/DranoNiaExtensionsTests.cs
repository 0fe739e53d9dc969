/*
 * Checks the Markdig pipeline from UseDranoNiaExtensions against exact HTML, plain text and parsed
 * syntax trees. A single static pipeline backs the Html helper and the plain-text test, while two
 * tests build their own builder or pipeline. Each custom markup sits between matching markers such
 * as !g!...!g!, and the tests cover rendering, escaping, parsing, and malformed input that must
 * stay as text.
 */
using System.Linq;
using Markdig;
using Markdig.Syntax;
using DranoNia.MarkdigExtension.DranoNiaButton.Blue;
using Xunit;

namespace DranoNia.MarkdigExtension.Tests
{
    public class DranoNiaExtensionsTests
    {
        /// <summary>
        /// Built once and shared, so each test sees the same extension set.
        /// </summary>
        private static readonly MarkdownPipeline Pipeline = new MarkdownPipelineBuilder().UseDranoNiaExtensions().Build();

        private static string Html(string markdown) => Markdown.ToHtml(markdown, Pipeline);

        [Fact]
        public void UseDranoNiaExtensionsReturnsTheBuilderAndAddsEachExtensionOnce()
        {
            var builder = new MarkdownPipelineBuilder();
            // The method must return the same builder so calls can chain, and the second call
            // checks that a repeat registration adds nothing.
            Assert.Same(builder, builder.UseDranoNiaExtensions());
            builder.UseDranoNiaExtensions();

            // Only types in DranoNia namespaces are counted, so Markdig's own extensions don't
            // affect the totals. After two calls, five entries that are also five distinct types
            // mean no duplicates.
            var ours = builder.Extensions.Where(e => e.GetType().Namespace.StartsWith("DranoNia")).ToList();
            Assert.Equal(5, ours.Count);
            Assert.Equal(5, ours.Select(e => e.GetType()).Distinct().Count());
        }

        [Theory]
        [InlineData('a', "access")]
        [InlineData('b', "blue")]
        [InlineData('e', "excel")]
        [InlineData('g', "green")]
        [InlineData('o', "outlook")]
        [InlineData('p', "powerpoint")]
        [InlineData('r', "red")]
        [InlineData('v', "version")]
        [InlineData('w', "word")]
        [InlineData('y', "yellow")]
        public void LabelRendersItsBadgeWithEscapedText(char letter, string colour)
        {
            // For 'b', the input "x !b!1<2!b! y" must give class "labelblue". The < turning into
            // &lt; shows that label text is escaped, and the text around it stays in the same
            // paragraph.
            Assert.Equal($"<p>x <span class=\"label{colour}\"><span style=\"color: #fff\"><strong>1&lt;2</strong></span></span> y</p>\n",
                Html($"x !{letter}!1<2!{letter}! y"));
        }

        [Theory]
        [InlineData('b', "blue")]
        [InlineData('g', "green")]
        [InlineData('r', "red")]
        [InlineData('y', "yellow")]
        public void ButtonRendersItsTableWithUrlAndLabel(char letter, string colour)
        {
            // Button markers are !b followed by a colour letter, so !bb! is a blue button while
            // !b! is a blue label. For 'g', the input expects class buttongreen and the label
            // padded by two &nbsp; on each side.
            var html = Html($"!b{letter}!Get it(https://x.io/a)!b{letter}!");
            Assert.StartsWith("<p><table cellspacing='0' cellpadding='0' border='0' width='100%'>", html);
            Assert.Contains($"<a class='button{colour}' href=\"https://x.io/a\" target='_blank'>&nbsp;&nbsp;Get it&nbsp;&nbsp;</a>", html);
        }

        [Fact]
        public void HighlightRendersStrongWithClass()
        {
            // The & must come out as &amp;.
            Assert.Equal("<p><strong class=\"highlight\">look &amp; see</strong></p>\n", Html("!h!look & see!h!"));
        }

        [Fact]
        public void PictureAndIllustrationRenderImageCaptionAndLink()
        {
            // Syntax is image[caption](link). A picture nests the image in imageborder and
            // imagecontent tables and keeps the caption table inside the outer table.
            Assert.Equal("<p><table cellspacing='0' cellpadding='0' border='0' width='100%'><tr><td class='imageborder'>"
                + "<table cellspacing='0' cellpadding='0' border='0'><tr><td class='imagecontent'>"
                + "<a href=\"http://l.io\" target='_blank'><img class='picture' src=\"a.png\"/></a></td></tr></table>"
                + "<table cellspacing='0' cellpadding='0' border='0'><tr><td class='footnote'><em>Cap</em></td></tr></table>"
                + "</td></tr></table></p>\n",
                Html("!pic!a.png[Cap](http://l.io)!pic!"));
            // An illustration centres the image in a single cell and puts the caption table after
            // the outer table closes.
            Assert.Equal("<p><table cellspacing='0' cellpadding='0' border='0' width='100%'><tr><td class='imageborder' align='center'>"
                + "<a href=\"http://l.io\" target='_blank'><img class='illustration' src=\"a.png\"/></a></td></tr></table>"
                + "<table cellspacing='0' cellpadding='0' border='0'><tr><td class='footnote'><em>Cap</em></td></tr></table></p>\n",
                Html("!ill!a.png[Cap](http://l.io)!ill!"));
        }

        [Fact]
        public void PictureAndIllustrationWithImageOnlyWriteNoAnchorAndNoCaption()
        {
            // With no caption or link, no anchor and no footnote table are written.
            Assert.Equal("<p><table cellspacing='0' cellpadding='0' border='0' width='100%'><tr><td class='imageborder'>"
                + "<table cellspacing='0' cellpadding='0' border='0'><tr><td class='imagecontent'>"
                + "<img class='picture' src=\"only.png\"/></td></tr></table></td></tr></table></p>\n",
                Html("!pic!only.png!pic!"));
            Assert.Equal("<p><table cellspacing='0' cellpadding='0' border='0' width='100%'><tr><td class='imageborder' align='center'>"
                + "<img class='illustration' src=\"only.png\"/></td></tr></table></p>\n",
                Html("!ill!only.png!ill!"));
        }

        [Fact]
        public void MarkdownLinkOpensInNewTarget()
        {
            // Ordinary Markdown links also gain target="_blank" under this pipeline.
            Assert.Equal("<p><a href=\"http://x.io\" target=\"_blank\">x</a></p>\n", Html("[x](http://x.io)"));
        }

        [Fact]
        public void PlainTextWritesBracketsAndDropsPictures()
        {
            // Labels, buttons and highlights become bracketed text, buttons lose their URL, and
            // pictures write nothing.
            Assert.Equal("[Hi] [Go] [lit]\n", Markdown.ToPlainText("!g!Hi!g! !bb!Go(x.io)!bb! !h!lit!h!!pic!a.png[c](l)!pic!", Pipeline));
        }

        [Fact]
        public void ParseGivesTypedButtonWithLabelUrlAndSpan()
        {
            // Precise source locations are needed for Span; the span (0, 15) is inclusive and
            // covers all 16 characters of the input.
            var pipeline = new MarkdownPipelineBuilder().UseDranoNiaExtensions().UsePreciseSourceLocation().Build();
            var button = Markdown.Parse("!bb!Hi(a.io)!bb!", pipeline).Descendants<DranoNiaButtonBlue>().Single();

            Assert.Equal("Hi", button.Label.ToString());
            Assert.Equal("a.io", button.URL.ToString());
            Assert.Equal(new SourceSpan(0, 15), button.Span);
        }

        [Theory]
        [InlineData("!a!!a!")]
        [InlineData("!a!text!b!")]
        [InlineData("!bb!Hi!bb!")]
        [InlineData("!bb!Hi(a.io!bb!")]
        [InlineData("!pic![cap]!pic!")]
        [InlineData("!bb!Hi()x)!bb!")]
        [InlineData("!bg!Hi()x)!bg!")]
        [InlineData("!br!Hi()x)!br!")]
        [InlineData("!by!Hi()x)!by!")]
        [InlineData("!pic!a.png[]x]!pic!")]
        [InlineData("!ill!a.png[]x]!ill!")]
        [InlineData("!pic!a.png()x)!pic!")]
        [InlineData("!ill!a.png()x)!ill!")]
        public void MalformedMarkupStaysLiteral(string markdown)
        {
            // The cases are empty content, a mismatched closing marker, a missing or unclosed URL,
            // a missing image, and an empty () or [] pair followed by a stray closer. Each must
            // come out unchanged.
            Assert.Equal($"<p>{markdown}</p>\n", Html(markdown));
        }
    }
}
