/*
 * Inline node for a picture: ImageURL, FootNote and LinkURL are slices of the source text, set by
 * the parser and read by the renderer.
 */
using Markdig.Helpers;
using Markdig.Syntax.Inlines;

namespace DranoNia.MarkdigExtension.DranoNiaImage.Picture
{
    public class DranoNiaImagePicture : LeafInline
    {
        /// <summary>
        /// FootNote and LinkURL are empty slices when the source leaves them out; the renderer
        /// checks their Length before writing either one.
        /// </summary>
        private StringSlice m_footNote;
        private StringSlice m_imageURL;
        private StringSlice m_linkURL;

        public StringSlice FootNote
        {
            get
            {
                return m_footNote;
            }

            set
            {
                m_footNote = value;
            }
        }

        public StringSlice ImageURL
        {
            get
            {
                return m_imageURL;
            }

            set
            {
                m_imageURL = value;
            }
        }

        public StringSlice LinkURL
        {
            get
            {
                return m_linkURL;
            }

            set
            {
                m_linkURL = value;
            }
        }
    }
}
