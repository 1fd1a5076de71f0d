/*
 * Maps item keys to arrays of constituent descriptions, and each ConstituentInfo holds four
 * reference strings set once by its constructor.
 */
using System.Collections.Generic;

namespace com.renvonix.pdm
{
    public class ItemsConstituentsInfo
    {
        /// <summary>
        /// An array of pairs rather than a dictionary, so duplicate keys are allowed and the order
        /// given is kept.
        /// </summary>
        public KeyValuePair<string, ConstituentInfo[]>[] ItemsConstituents { get; set; }
    }

    public class ConstituentInfo
    {

        public ConstituentInfo(string constituentReference, string originalReference, string itemReference, string relativePath)
        {
            ConstituentReference = constituentReference;
            OriginalReference = originalReference;
            ItemReference = itemReference;
            RelativePath = relativePath;
        }

        /// <summary>
        /// The private setters mean code outside the class cannot change a ConstituentInfo after it
        /// is constructed.
        /// </summary>
        public string ConstituentReference { get; private set; }

        public string OriginalReference { get; private set; }

        public string ItemReference { get; private set; }

        public string RelativePath { get; private set; }
    }
}
