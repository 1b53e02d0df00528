// Stand-in for iText 5's iTextSharp.text.pdf.PdfDiv (not in iTextSharp.LGPLv2.Core): a block of
// elements. Billet.GeneratePdf adds the tables and divs the HTML parser returns; this package's
// HtmlWorker gives a div's text as a Paragraph, so a PdfDiv reaches the document only when code
// builds one. Own code, only the IElement members Document.Add uses.
using System.Collections.Generic;
using iTextSharp.text;

namespace iTextSharp.text.pdf
{
    public class PdfDiv : IElement
    {
        private readonly List<IElement> _Content = new List<IElement>();

        /// <summary>
        /// The elements of the block, in the order they are written.
        /// </summary>
        public List<IElement> Content
        {
            get { return _Content; }
        }

        public void AddElement(IElement pElement)
        {
            _Content.Add(pElement);
        }

        public IList<Chunk> Chunks
        {
            get
            {
                List<Chunk> lChunks = new List<Chunk>();
                foreach (IElement lElement in _Content)
                    lChunks.AddRange(lElement.Chunks);
                return lChunks;
            }
        }

        /// <summary>
        /// iText 5 gives PdfDiv its own type code (DIV = 37).
        /// </summary>
        public int Type
        {
            get { return 37; }
        }

        public bool IsContent()
        {
            return true;
        }

        public bool IsNestable()
        {
            return true;
        }

        /// <summary>
        /// Hands each element of the block to the listener (the document), in order.
        /// </summary>
        public bool Process(IElementListener pListener)
        {
            bool lAdded = false;
            foreach (IElement lElement in _Content)
                lAdded |= pListener.Add(lElement);
            return lAdded;
        }
    }
}
