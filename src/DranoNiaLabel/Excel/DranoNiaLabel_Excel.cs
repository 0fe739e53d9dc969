/*
 * Adds an inline label to Markdig. The parser recognizes text of the form !e!Text!e! and stores
 * Text as a slice of the source in a DranoNiaLabelExcel node. The renderer reads that slice back
 * and writes it as a styled span, or as [Text] when inline HTML is disabled.
 */
using System;
using Markdig;
using Markdig.Syntax;
using Markdig.Syntax.Inlines;
using Markdig.Renderers;
using Markdig.Renderers.Html;
using Markdig.Helpers;
using Markdig.Parsers;

namespace DranoNia.MarkdigExtension.DranoNiaLabel.Excel
{
    /// <summary>
    /// Parsed label node; Label is an inclusive StringSlice over the text between the two markers.
    /// </summary>
    public class DranoNiaLabelExcel : LeafInline
    {
        #region Inline

        #region Label

        private StringSlice m_label;
        public StringSlice Label
        {
            get
            {
                return m_label;
            }
            set
            {
                m_label = value;
            }
        }

        #endregion

        #endregion
    }

    internal class DranoNiaLabelExcelInlineParser : InlineParser
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DranoNiaLabelExcelInlineParser"/> class.
        /// </summary>
        public DranoNiaLabelExcelInlineParser()
        {
            // Match runs only where '!' starts an inline, so slice.Start is on that '!'.
            OpeningCharacters = new[] { '!' };
        }

        /// <summary>
        /// Tries to match an inline parser.
        /// </summary>
        /// <param name="processor">The inline processor.</param>
        /// <param name="slice">The text slice.</param>
        /// <returns><c>true</c> if the match is successful; <c>false</c> otherwise.</returns>
        public override bool Match(InlineProcessor processor, ref StringSlice slice)
        {
            char         c;
            int          labelStart   = -1;
            int          labelEnd     = -1;
            int          startPosition = -1;

            try
            {
                // This holds the position of the opening '!'. It becomes the start
                // of the source span.
                startPosition = slice.Start;

                // The opener is "!e!": offsets 1 and 2 from the '!' must be 'e' and '!'.
                if (slice.PeekCharExtra(1) != 'e' || slice.PeekCharExtra(2) != '!')
                    return false;

                // Skips the three opener characters so CurrentChar is the first label character.
                slice.NextChar();
                slice.NextChar();
                slice.NextChar();

                c = slice.CurrentChar;
                labelStart = slice.Start;

                // The label runs to the next '!', so it cannot contain '!'; labelEnd stays -1 when
                // '!' follows the opener directly.
                while (!c.IsZero() && c != '!')
                {
                    labelEnd = slice.Start;
                    slice.NextChar();
                    c = slice.CurrentChar;
                }

                // That '!' must begin the closer "!e!"; any other '!' inside the text, or reaching
                // the end, rejects the match without scanning further. For "!e!Hi!e!" the label
                // covers positions 3 to 4 and the closer 5 to 7.
                if ((slice.CurrentChar != '!' || slice.PeekCharExtra(1) != 'e' || slice.PeekCharExtra(2) != '!') || labelStart == -1 || labelEnd == -1)
                    return false;

                // Moves past the closer, so slice.Start becomes 8 in the example.
                slice.NextChar();
                slice.NextChar();
                slice.NextChar();

                int line, column;
                
                // Span comes first because its GetSourcePosition call fills line and column before
                // they are read; it ends on the closing '!', covering 0 to 7 in the example.
                processor.Inline = new DranoNiaLabelExcel()
                {
                    Span   = new SourceSpan(processor.GetSourcePosition(startPosition, out line, out column),
                                            processor.GetSourcePosition(slice.Start - 1)),
                    Line   = line,
                    Column = column,
                    Label  = new StringSlice(slice.Text, labelStart, labelEnd)
                };

                return true;
            }
            catch (Exception)
            {
                // Any exception is reported as no match.
                return false;
            }
        }
    }

    /// <summary>
    /// Writes the label escaped with WriteEscape, in bold white text inside a span of class
    /// labelexcel.
    /// </summary>
    class DranoNiaLabelExcelRenderer : HtmlObjectRenderer<DranoNiaLabelExcel>
    {
        protected override void Write(HtmlRenderer renderer, DranoNiaLabelExcel obj)
        {
            if (renderer.EnableHtmlForInline)
            {
                renderer.Write("<span class=\"labelexcel\"><span style=\"color: #fff\"><strong>")
                        .WriteEscape(obj.Label.ToString())
                        .Write("</strong></span></span>");
            }
            else
            {
                // Without inline HTML the example is written as "[Hi]".
                renderer.Write("[")
                        .WriteEscape(obj.Label.ToString())
                        .Write("]");
            }
        }
    }
}
