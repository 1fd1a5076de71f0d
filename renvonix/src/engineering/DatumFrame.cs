/*
 * Keeps a list of datum name strings, a reference text in RTF form and an index read and written
 * through getMCIndex and setMCIndex.
 */
using System;
using com.objectspace.jgl;
namespace com.renvonix.engineering
{
	[Serializable]
	public class DatumFrame
    {
        private Sequence datums = new com.objectspace.jgl.Array();

        private string referenceRTF = "";

        private int MCIndex;

        public virtual void addDatum(string datum)
        {
            datums.add(datum);
        }

        public virtual void clearDatums()
        {
            if (!datums.isEmpty())
            {
                datums.clear();
            }
        }

        public virtual DatumFrame copy()
        {
            DatumFrame d = new DatumFrame();
            ForwardIterator e = datums.start();
            while (!e.atEnd())
            {
                // The copy gets its own list with new string instances, so adding to or clearing
                // either frame leaves the other untouched.
                d.datums.add(new System.Text.StringBuilder((string)e.get()).ToString());
                e.advance();
            }
            d.MCIndex = MCIndex;
            d.ReferenceRTF = ReferenceRTF;
            return d;
        }

        public virtual Sequence Datums
        {
            get
            {
                return datums;
            }
            set
            {
                // The given sequence is stored directly, not copied, so later changes the caller
                // makes to it show up here.
                datums = value;
            }
        }

        public virtual int getMCIndex()
        {
            return MCIndex;
        }

        public virtual string ReferenceRTF
        {
            get
            {
                return referenceRTF;
            }
            set
            {
                referenceRTF = value;
            }
        }

		public virtual void setMCIndex(int index)
		{
			MCIndex = index;
		}
	}
}
