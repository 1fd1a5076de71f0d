/*
 * Holds the top-level sheet-metal features and flattens the whole feature tree into one list,
 * optionally filtered by type. getAllFlanges asks for SMFlangeInfo only.
 */
using System;
using com.objectspace.jgl;
using com.objectspace.jgl.algorithms;
using com.renvonix.design.SM;

using Array = com.objectspace.jgl.Array;

namespace com.renvonix.design.SM
{
    public class SMFeatureTree
    {
        public void addFeature(SMFeatureInfo newFeature)
        {
            if (features == null)
            {
                features = new Array();
            }
            features.add(newFeature);
        }

        /// <summary>
        /// After clear the list is null. Features then returns null until the next addFeature
        /// creates a new list, and getAllFeatures returns an empty list in the meantime.
        /// </summary>
        public void clear()
        {
            if (features != null)
            {
                features.clear();
            }
            features = null;
        }

        public Sequence getAllFeatures()
        {
            return getAllFeatures(null);
        }

        public Sequence getAllFeatures(Type filterType)
        {
            Sequence retList = new Array();
            Sequence childFeatures = new Array();
            if (Features == null)
            {
                return retList;
            }
            ForwardIterator iter = Features.start();
            while (!iter.atEnd())
            {
                SMFeatureInfo feature = (SMFeatureInfo)iter.nextElement();
                // Uses the same ordering as SMFeatureInfo: matching roots first, then all of their
                // descendants. For example, roots R1 (which owns C) and R2 give R1, R2, C.
                Sequence children = feature.getAttachedFeatures(true, filterType);
                if (filterType == null || filterType.IsInstanceOfType(feature))
                {
                    retList.add(feature);
                }
                if (children != null)
                    Copying.copy(children, childFeatures);
            }

            Copying.copy(childFeatures, retList);
            return retList;
        }

        public Sequence getAllFlanges()
        {
            return getAllFeatures(typeof(SMFlangeInfo));
        }

        // SMFeatureInfo features
        public Sequence Features
        {
            get { return this.features; }
        }

        private Sequence features;
    }

}
