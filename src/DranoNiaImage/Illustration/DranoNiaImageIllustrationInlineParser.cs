/*
 * Parses the inline form !ill!imageURL[footnote](linkURL)!ill! into an illustration node. The
 * image URL is required. The bracketed footnote and the parenthesised link are optional, but when
 * both appear the footnote must come first. Matching proceeds left to right over the slice, and
 * any broken rule or exception makes the method return false.
 */
using Markdig.Helpers;
using Markdig.Parsers;
using Markdig.Syntax;
using Markdig.Syntax.Inlines;
using System;

namespace DranoNia.MarkdigExtension.DranoNiaImage.Illustration
{
    class DranoNiaImageIllustrationInlineParser : InlineParser
    {
        public DranoNiaImageIllustrationInlineParser()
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

                // Peeks at "ill!" after the opening '!' before consuming anything.
                if (slice.PeekCharExtra(1) != 'i' || slice.PeekCharExtra(2) != 'l' || slice.PeekCharExtra(3) != 'l' || slice.PeekCharExtra(4) != '!')
                {
                    return false;
                }

                slice.NextChar();
                slice.NextChar();
                slice.NextChar();
                slice.NextChar();
                slice.NextChar();

                c = slice.CurrentChar;
                firstPosition = slice.Start;

                // The image URL ends at the first '[', '(' or '!', so it cannot contain those
                // characters. Reaching the end of text leaves c at zero, which fails the check
                // below.
                while (!c.IsZero() && c != '[' && c != '(' && c != '!')
                {
                    lastPosition = slice.Start;
                    slice.NextChar();
                    c = slice.CurrentChar;
                }

                // lastPosition stays -1 when the URL is empty, as in "!ill![x]!ill!", and that
                // input is rejected here.
                if (!((slice.CurrentChar == '[' || slice.CurrentChar == '(' || slice.CurrentChar == '!') && firstPosition != -1) || lastPosition == -1)
                {
                    return false;
                }

                StringSlice imageURL = new StringSlice(slice.Text, firstPosition, lastPosition);
                // The defaults are empty slices; their zero Length tells the renderer to skip the
                // footnote and the link.
                StringSlice footNote = new StringSlice(string.Empty);
                StringSlice linkURL = new StringSlice(string.Empty);

                // Check if there is [footnote]
                if (slice.CurrentChar == '[')
                {
                    slice.NextChar();
                    c = slice.CurrentChar;
                    firstPosition = slice.Start;

                    lastPosition = -1;
                    // The scan stops at the first ']', so a footnote cannot contain one. An empty
                    // "[]" leaves lastPosition at -1 and fails.
                    while (!c.IsZero() && c != ']')
                    {
                        lastPosition = slice.Start;
                        slice.NextChar();
                        c = slice.CurrentChar;
                    }

                    if (!(slice.CurrentChar == ']' && firstPosition != -1) || lastPosition == -1)
                    {
                        return false;
                    }

                    footNote = new StringSlice(slice.Text, firstPosition, lastPosition);
                    slice.NextChar();
                }

                // Check if there is (linkURL)
                if (slice.CurrentChar == '(')
                {
                    slice.NextChar();
                    c = slice.CurrentChar;
                    firstPosition = slice.Start;

                    lastPosition = -1;
                    // The same rule applies to the link: it cannot contain ')', and an empty "()"
                    // is rejected.
                    while (!c.IsZero() && c != ')')
                    {
                        lastPosition = slice.Start;
                        slice.NextChar();
                        c = slice.CurrentChar;
                    }

                    if (!(slice.CurrentChar == ')' && firstPosition != -1) || lastPosition == -1)
                    {
                        return false;
                    }

                    linkURL = new StringSlice(slice.Text, firstPosition, lastPosition);
                    slice.NextChar();
                }

                // After the optional parts, the closing marker must follow at once. A link written
                // before the footnote leaves '[' at this point and fails.
                if (slice.CurrentChar != '!' || slice.PeekCharExtra(1) != 'i' || slice.PeekCharExtra(2) != 'l' || slice.PeekCharExtra(3) != 'l' || slice.PeekCharExtra(4) != '!')
                {
                    return false;
                }

                slice.NextChar();
                slice.NextChar();
                slice.NextChar();
                slice.NextChar();
                slice.NextChar();

                int line;
                int column;
                // Trace for "!ill!a.png[cap](x)!ill!" from index 0: ImageURL is 5..9 "a.png",
                // FootNote is 11..13 "cap", LinkURL is 16..16 "x", the closing marker is 18..22,
                // and Span covers 0..22.
                processor.Inline = new DranoNiaImageIllustration()
                {
                    Span = new SourceSpan(processor.GetSourcePosition(startPosition, out line, out column), processor.GetSourcePosition(slice.Start - 1)),
                    Line = line,
                    Column = column,
                    ImageURL = imageURL,
                    LinkURL = linkURL,
                    FootNote = footNote,
                };
                return true;

            }
            catch (Exception)
            {
                // Any exception during the scan is treated as no match.
                return false;
            }
        }
    }
}
