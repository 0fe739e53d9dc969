/*
 * Adds a yellow button inline to Markdig. The parser recognizes text of the form
 * !by!Label(url)!by! and stores the label and URL as slices of the source in a
 * DranoNiaButtonYellow node, which it hands to the inline processor. The renderer later reads
 * Label and URL back from that node and writes either an HTML button or, when inline HTML is
 * disabled, just the label in square brackets.
 */
using System;
using Markdig;
using Markdig.Syntax;
using Markdig.Syntax.Inlines;
using Markdig.Renderers;
using Markdig.Renderers.Html;
using Markdig.Helpers;
using Markdig.Parsers;

namespace DranoNia.MarkdigExtension.DranoNiaButton.Yellow
{
    /// <summary>
    /// Leaf node for one parsed yellow button; both properties are StringSlice values over the
    /// source text, and the renderer calls ToString on them only when writing output.
    /// </summary>
    public class DranoNiaButtonYellow : LeafInline
    {
        #region Inline

        #region Label

        /// <summary>
        /// Inclusive range of the text between the opening "!by!" and '('.
        /// </summary>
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

        #region URL

        /// <summary>
        /// Inclusive range of the text between '(' and ')'.
        /// </summary>
        private StringSlice m_url;
        public StringSlice URL
        {
            get
            {
                return m_url;
            }
            set
            {
                m_url = value;
            }
        }

        #endregion

        #endregion
    }

    internal class DranoNiaButtonYellowInlineParser : InlineParser
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DranoNiaButtonYellowInlineParser"/> class.
        /// </summary>
        public DranoNiaButtonYellowInlineParser()
        {
            // Markdig calls Match only where one of these characters starts an inline, so
            // slice.Start is on that '!' when Match begins.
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
            // A value of -1 marks a position not yet seen; the checks after each scan use it to
            // reject an empty label or URL.
            char         c;
            int          labelStart   = -1;
            int          labelEnd     = -1;
            int          startPosition = -1;
            int          urlStart     = -1;
            int          urlEnd       = -1;

            try
            {
                // This holds the position of the opening '!'. It becomes the start
                // of the source span.
                startPosition = slice.Start;

                // Requires the four-character opener "!by!": offsets 1 to 3 from the '!' must be
                // 'b', 'y' and '!'.
                if (slice.PeekCharExtra(1) != 'b' || slice.PeekCharExtra(2) != 'y' || slice.PeekCharExtra(3) != '!')
                    return false;

                // Skips the whole opener so CurrentChar is the first label character.
                slice.NextChar();
                slice.NextChar();
                slice.NextChar();
                slice.NextChar();

                c = slice.CurrentChar;
                labelStart = slice.Start;

                // Scans to the first '(' or the end of the text; labelEnd trails the scan, so it
                // ends on the last label character and stays -1 when '(' follows the opener
                // directly.
                while (!c.IsZero() && c != '(')
                {
                    labelEnd = slice.Start;
                    slice.NextChar();
                    c = slice.CurrentChar;
                }

                // Fails when the text runs out before '(' or the label is empty.
                if ((slice.CurrentChar != '(') || labelStart == -1 || labelEnd == -1)
                    return false;

                // The end index is inclusive, so for "!by!Go(x.io)!by!" the label covers positions
                // 4 to 5, which is "Go".
                StringSlice slice_label = new StringSlice(slice.Text, labelStart, labelEnd);
                
                // Steps over '(' and reads the first URL character, so an empty URL "()" fails.
                slice.NextChar();
                c = slice.CurrentChar;

                urlStart = slice.Start;
                urlEnd = -1;

                // The URL runs to the first ')', so a URL cannot contain ')'; in the example it
                // covers positions 7 to 10.
                while (!c.IsZero() && c != ')')
                {
                    urlEnd = slice.Start;
                    slice.NextChar();
                    c = slice.CurrentChar;
                }

                // The closer must follow ')' directly, with ')' at offset 0 and "!by!" at offsets
                // 1 to 4; a missing or different closer rejects the whole button.
                if ((slice.CurrentChar != ')' || slice.PeekCharExtra(1) != '!' || slice.PeekCharExtra(2) != 'b' || slice.PeekCharExtra(3) != 'y' || slice.PeekCharExtra(4) != '!') || urlStart == -1 || urlEnd == -1)
                    return false;

                StringSlice slice_url = new StringSlice(slice.Text, urlStart, urlEnd);
                
                // Steps past ')' and the four closer characters, moving slice.Start from 11 to 16
                // in the example.
                slice.NextChar();
                slice.NextChar();
                slice.NextChar();
                slice.NextChar();
                slice.NextChar();

                int line, column;
                
                // Span must stay first in this initializer because its first GetSourcePosition
                // call fills line and column, which the next two members read; the span ends at
                // slice.Start - 1, the closing '!', so it covers 0 to 15 in the example.
                processor.Inline = new DranoNiaButtonYellow()
                {
                    Span   = new SourceSpan(processor.GetSourcePosition(startPosition, out line, out column),
                                            processor.GetSourcePosition(slice.Start - 1)),
                    Line   = line,
                    Column = column,
                    Label  = slice_label,
                    URL    = slice_url
                };

                return true;
            }
            catch (Exception)
            {
                // Any exception during matching is reported as no match.
                return false;
            }
        }
    }

    /// <summary>
    /// Writes a DranoNiaButtonYellow node as a centered HTML button link, or as its bracketed label
    /// when inline HTML is off.
    /// </summary>
    class DranoNiaButtonYellowRenderer : HtmlObjectRenderer<DranoNiaButtonYellow>
    {
        protected override void Write(HtmlRenderer renderer, DranoNiaButtonYellow obj)
        {
            if (renderer.EnableHtmlForInline)
            {
                // The URL goes through WriteEscapeUrl before entering the href attribute and the
                // label through WriteEscape before entering the link text, padded by two
                // non-breaking spaces on each side; the anchor carries the class buttonyellow.
                renderer.Write("<table cellspacing='0' cellpadding='0' border='0' width='100%'>\r\n" +
                           "                           <tr>\r\n" +
                           "                             <td class='button' align='center'>\r\n" +
                           "                               <table cellspacing='0' cellpadding='0' border='0'>\r\n" +
                           "                                 <tr>\r\n" +
                           "                                   <td class='buttoncontent' align='center'><a class='buttonyellow' href=\"")
                        .WriteEscapeUrl(obj.URL.ToString())
                        .Write("\" target='_blank'>&nbsp;&nbsp;")
                        .WriteEscape(obj.Label.ToString())
                        .Write("&nbsp;&nbsp;</a></td>\r\n" +
                           "                                 </tr>\r\n" +
                           "                               </table>\r\n" +
                           "                             </td>\r\n" +
                           "                           </tr>\r\n" +
                           "                         </table>");
            }
            else
            {
                // Plain-text fallback keeps only the escaped label, so the example renders as
                // "[Go]" and the URL is dropped.
                renderer.Write("[")
                        .WriteEscape(obj.Label.ToString())
                        .Write("]");
            }
        }
    }
}
