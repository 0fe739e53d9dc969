/*
 * Turns inline text of the form !p!label!p! into a DranoNiaLabelPowerPoint node that carries the
 * label and its source position. The constructor makes '!' the only opening character, so Markdig
 * calls Match only there. Match verifies the p marker, reads the label up to the next '!', checks
 * that !p! closes it, and advances the slice past the whole construct.
 */
using System;
using Markdig.Helpers;
using Markdig.Parsers;
using Markdig.Syntax;

namespace DranoNia.MarkdigExtension.DranoNiaLabel.PowerPoint
{
    /// <summary>
    /// An inline <see cref="DranoNiaLabelPowerPoint"/>
    /// </summary>
    /// <seealso cref="InlineParser" />
    internal class DranoNiaLabelPowerPointInlineParser : InlineParser
    {

        public DranoNiaLabelPowerPointInlineParser()
        {
            OpeningCharacters = new[] { '!'};
        }

        public override bool Match(InlineProcessor processor, ref StringSlice slice)
        {
            var c = '\0';
            var labelPos = -1;
            var labelPosEnd = -1;
            var start = -1;
            try
            {
                start = slice.Start;
                // The first '!' is at PeekCharExtra(0), so offsets 1 and 2 must hold 'p' and '!'.
                if (slice.PeekCharExtra(1) != 'p' || slice.PeekCharExtra(2) != '!')
                {
                    return false;
                }
                slice.NextChar();
                slice.NextChar();
                slice.NextChar();
                c = slice.CurrentChar;
                labelPos = slice.Start;
                // labelPosEnd is updated before each advance, so it ends on the last label
                // character rather than on the closing '!'.
                while (!CharHelper.IsZero(c) && c != '!')
                {
                    labelPosEnd = slice.Start;
                    slice.NextChar();
                    c = slice.CurrentChar;
                }
                // If the label is empty, or the first '!' after it is not followed by "p!", the
                // match fails.
                if (slice.CurrentChar != '!' || slice.PeekCharExtra(1) != 'p' || slice.PeekCharExtra(2) != '!' ||
                    labelPos == -1 || labelPosEnd == -1)
                {
                    return false;
                }
                slice.NextChar();
                slice.NextChar();
                slice.NextChar();
                // Example: "!p!Deck!p!" gives Label over offsets 3 to 6 and Span over 0 to 9. Line
                // and Column come from the opening '!'.
                processor.Inline = new DranoNiaLabelPowerPoint()
                {
                        Span = new SourceSpan(processor.GetSourcePosition(start, out var line, out var column),
                            processor.GetSourcePosition(slice.Start - 1)),
                        Line = line,
                        Column = column,
                        Label = new StringSlice(slice.Text, labelPos, labelPosEnd),
                };
                return true;

            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
