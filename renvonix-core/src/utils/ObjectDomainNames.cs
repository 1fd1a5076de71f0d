/*
 * Produces names from a format string containing a "{0}" token, choosing an index that differs
 * from names already taken. getNewDomainName checks the names this instance has issued and records
 * the new one. The static createUniqueIndexedName checks the names of a sequence of INameProducer
 * items instead. Both start at the count plus one and pass each existing name through
 * getLowestUniqueIndex, which raises the index past any clash.
 */
using System;
using com.objectspace.jgl;
using com.objectspace.jgl.algorithms;
using com.renvonix.executive.locale;

namespace com.renvonix.utils
{

	[Serializable]
	public class ObjectDomainNames
	{
		public virtual Sequence DomainNames
		{
			get
			{
				return (Sequence)domainNames.Clone();
			}
		}
        private Sequence domainNames = new com.objectspace.jgl.Array();


		public ObjectDomainNames()
		{
		}

		public ObjectDomainNames(Sequence domainNames)
		{
			Copying.copy(domainNames, this.domainNames);
		}

		/// <summary>
		/// Gets a new name from a given name producer, the produced
		/// name will be unique amongst the collection the name producer
		/// belongs too.
		/// </summary>
		public static string createUniqueIndexedName(Sequence currentNameProducers, string format)
		{
            // For example, with names "Item 1" and "Item 3" and the format "Item {0}", the index
            // starts at 3. "Item 1" is lower and changes nothing, "Item 3" equals it and bumps it
            // to 4, so the result is "Item 4".
            int index = currentNameProducers.size() + 1;
            for (int i = 0; i < currentNameProducers.size(); i++)
            {
                object obj = currentNameProducers.at(i);
                if (obj is INameProducer)
                {
                    index = getLowestUniqueIndex(((INameProducer)obj).getName(), format, index);
                }
                else
                {
                    // Every item must be a name producer; the first one that is not stops the call
                    // with an exception.
                    throw new LRuntimeException("ObjectDomainNames Exception: Item is not a name producer.", false);
                }
            }
            return System.String.Format(format, System.Convert.ToString(index));
		}

		public virtual string getNewDomainName(string prefix)
		{
			string newDomainName = createUniqueParameterName(prefix);
			// Recording the name means the next call counts and checks it.
			domainNames.add(newDomainName);
			return newDomainName;
		}

        public virtual void eraseDomainNames()
        {
            domainNames.clear();
        }

		/// <summary>
		/// Gets the lowest unique index relative to the index passed in.
		/// </summary>
		private static int getLowestUniqueIndex(string name, string format, int index)
		{
            // The number is read at the token's offset in the format, which assumes the name's
            // prefix has the same length as the format's.
            int indexOfToken = format.IndexOf(TOKEN_STRING);
            string suffixOfFormat = format.Substring(indexOfToken + TOKEN_STRING.Length);
            if(indexOfToken >= 0)
            {
                int existingIndex = -1;
                try 
                {
                    // For example, with format "Sheet {0} copy" and name "Sheet 12 copy", the
                    // token is at 6 and the suffix " copy" is found at 8, so "12" is parsed.
                    int suffixIndex = suffixOfFormat.Length == 0 ? name.Length : name.IndexOf(suffixOfFormat);
                    // An empty suffix means the index runs to the end of the name.
                    if(suffixIndex > 0)
                    {
                        existingIndex = System.Int32.Parse(name.Substring(indexOfToken, suffixIndex - indexOfToken));
                    }
                }
                catch(System.Exception)
                {
                    // A name that does not fit the format leaves the index unchanged.
                    return index;
                }
			
                // A larger existing index moves past it, an equal one steps up by one, and a
                // smaller one or -1 leaves it as is.
                if(existingIndex > index)
                    index = existingIndex + 1;
                else if(existingIndex == index)
                    index++;
            }
			return index;
		}

        /// <summary>
        /// Creates a unique default parameter name for the ChildParameterSheet
        /// </summary>
        private string createUniqueParameterName(string format)
        {
            // Same search as createUniqueIndexedName, over the names this instance has issued.
            int index = domainNames.size() + 1;
            for (int i = 0; i < domainNames.size(); i++)
            {
                index = getLowestUniqueIndex((string)domainNames.at(i), format, index);
            }
            return System.String.Format(format, System.Convert.ToString(index));
        }

        private const string TOKEN_STRING = "{0}";
	}
}
