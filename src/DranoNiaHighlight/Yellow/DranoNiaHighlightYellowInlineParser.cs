/*
 * Recognises inline text written as !h!label!h! and emits a highlight node whose Label points at
 * the text between the markers. The label must be non-empty and cannot contain '!', because the
 * scan stops at the first '!' and requires it to begin the closing marker.
 */
using Markdig.Helpers;
using Markdig.Parsers;
using Markdig.Syntax;
using Markdig.Syntax.Inlines;
using System;

namespace DranoNia.MarkdigExtension.DranoNiaHighlight.Yellow
{
    class DranoNiaHighlightYellowInlineParser : InlineParser
    {
        public DranoNiaHighlightYellowInlineParser()
        {
            this.OpeningCharacters = new[] { '!'};
        }

        public override bool Match(InlineProcessor processor, ref StringSlice slice)
        {
            char c = '\0';
            int firstPosition = -1;
            int lastPosition = -1;
            int startPosition = -1;

            try
            {
                startPosition = slice.Start;

                // This check only peeks, so a mismatch returns before any character is consumed.
                if (slice.PeekCharExtra(1) != 'h' || slice.PeekCharExtra(2) != '!')
                {
                    return false;
                }

                slice.NextChar();
                slice.NextChar();
                slice.NextChar();

                c = slice.CurrentChar;
                firstPosition = slice.Start;

                // Stops at the first '!' or at the end of text, where the current character is
                // zero. lastPosition ends on the last label character and stays -1 for an empty
                // label.
                while (!c.IsZero() && c != '!')
                {
                    lastPosition = slice.Start;
                    slice.NextChar();
                    c = slice.CurrentChar;
                }

                if (!(slice.CurrentChar == '!' && slice.PeekCharExtra(1) == 'h' && slice.PeekCharExtra(2) == '!' && firstPosition != -1) || lastPosition == -1)
                {
                    return false;
                }

                slice.NextChar();
                slice.NextChar();
                slice.NextChar();

                int line;
                int column;
                // Trace for "!h!abc!h!" from index 0: the label runs 3..5 and the closing marker
                // 6..8, leaving the slice at 9. Span therefore covers 0..8, and Label is the
                // inclusive slice 3..5, "abc".
                processor.Inline = new DranoNiaHighlightYellow()
                {
                    Span = new SourceSpan(processor.GetSourcePosition(startPosition, out line, out column), processor.GetSourcePosition(slice.Start - 1)),
                    Line = line,
                    Column = column,
                    Label = new StringSlice(slice.Text, firstPosition, lastPosition),
                };
                return true;

            }
            catch (Exception)
            {
                // Any exception raised during the scan is reported as no match.
                return false;
            }
        }
    }
}
