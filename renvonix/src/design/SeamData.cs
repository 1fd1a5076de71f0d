/*
 * A serializable pair of faces, each with its edge sequence, set once in the constructor and
 * exposed through read-only properties.
 */
using System;
using com.renvonix.utils;
using com.renvonix.geometry;
using com.renvonix.topology;
using com.renvonix.parametrics;
using com.renvonix.engineering;
using com.objectspace.jgl;
using com.renvonix.executive;
using com.renvonix.executive.locale;
namespace com.renvonix.design
{
    [Serializable]
    public class SeamData
    {
        /// <summary>
        /// Keeps the references as given, with no null checks, so changes a caller makes to the
        /// sequences show through the getters.
        /// </summary>
        public SeamData(IFace face1, Sequence face1EdgeList, IFace face2, Sequence face2EdgeList)
        {
            this.face1 = face1;
            this.face1EdgeList = face1EdgeList;
            this.face2 = face2;
            this.face2EdgeList = face2EdgeList;
        }
        public virtual IFace Face1 { get { return face1; } }
        public virtual IFace Face2 { get { return face2; } }
        public virtual Sequence Face1EdgeList { get { return face1EdgeList; } }
        public virtual Sequence Face2EdgeList { get { return face2EdgeList; } }

        private IFace face1 = null, face2 = null;
        private Sequence face1EdgeList = null, face2EdgeList = null;
    }
}
