/*
 * Abstract base for sheet-metal features. Each feature holds a name, a profile plane, profile and
 * mold-line figures, an editable flag and a list of attached child features, so features form a
 * tree. getAttachedFeatures walks that tree and can filter the result by runtime type.
 */
using System;
using com.renvonix.geometry;
using com.objectspace.jgl;
using com.objectspace.jgl.algorithms;

using Array = com.objectspace.jgl.Array;

namespace com.renvonix.design.SM
{
    public abstract class SMFeatureInfo
    {
        public String Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public PlaneXYZ ProfilePlane
        {
            get { return this.profilePlane; }
            set { this.profilePlane = value; }
        }

        public Figure ProfileFigure
        {
            get { return this.profileFigure; }
            set { this.profileFigure = value; }
        }

        public Figure ProfileMoldLine
        {
            get { return this.profileMoldLine; }
            set { this.profileMoldLine = value; }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so anything a caller adds to it changes this
        /// feature's children.
        /// </summary>
        public Sequence AttachedFeatures
        {
            get { return this.attachedFeatures; }
        }

        /// <summary>
        /// The list is created by the field initializer and is never replaced in this class, so
        /// adding needs no null check.
        /// </summary>
        public void attachFeature(SMFeatureInfo newFeature)
        {
            attachedFeatures.add(newFeature);
        }

        public Sequence getAttachedFeatures(bool recursive)
        {
            return getAttachedFeatures(recursive, null);
        }

        public Sequence getAttachedFeatures(bool recursive, Type filterType)
        {
            if (attachedFeatures == null)
            {
                return null;
            }
            // The non-recursive path ignores filterType and returns a Clone of the direct children
            // only.
            if (!recursive)
            {
                return (Sequence)attachedFeatures.Clone();
            }
            // The recursive result puts matching direct children first, then the matching
            // descendants collected in childFeatures. For example, children A (which owns A1) and
            // B give A, B, A1.
            Sequence retList = new Array();
            Sequence childFeatures = new Array();

            ForwardIterator iter = attachedFeatures.start();
            while (!iter.atEnd())
            {
                SMFeatureInfo child = (SMFeatureInfo)iter.nextElement();
                // A child that does not match is left out, but its subtree is still searched, so
                // matches below it are still returned.
                if (filterType == null || filterType.IsInstanceOfType(child))
                {
                    retList.add(child);
                }
                Sequence children = child.getAttachedFeatures(true, filterType);
                if (children != null)
                    Copying.copy(children, childFeatures);
            }
            Copying.copy(childFeatures, retList);
            return retList;
        }

        public bool IsEditable
        {
            get { return this.isFeatureEditable; }
            set { this.isFeatureEditable = value; }
        }

        #region Private Fields
        // Name
        private String name;

        // Profile Plane
        private PlaneXYZ profilePlane;
        // Profile figure
        private Figure profileFigure;
        // Profile mold line
        private Figure profileMoldLine;

        // tree child
        private Sequence attachedFeatures = new Array();
        // is this feature editable
        private bool isFeatureEditable = true;
        #endregion

    }
}
