using System.Collections.Generic;

namespace JalvoRia.VBReport
{
    /// <summary>
    /// Document collection class.
    /// </summary>
    public class Documents : List<Document>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Documents() { }
        /// <summary>
        /// Returns the Document object of the specified name.
        /// </summary>
        public Document this[string name]
        {
            get
            {
                // Linear search by exact, case-sensitive name; the first match wins when names
                // repeat.
                foreach (Document d in this)
                {
                    if (name == d.DocumentName)
                        return d;
                }
                // No match returns null rather than throwing.
                return null;
            }
        }
        /// <summary>
        /// Releases all Document objects managed by this collection.
        /// </summary>
        public void AllClear()
        {
            // Disposes each document but leaves them in the list, so callers still see disposed
            // entries.
            foreach (Document d in this)
                d.Dispose();
        }
    }
}
