using System;

using com.renvonix.design;
using com.renvonix.drawing;
using com.renvonix.utils;
using com.objectspace.jgl;

using Array = com.objectspace.jgl.Array;


namespace com.renvonix.engineering {
    /// <summary>
    /// The default implementation for <see cref="IFileCompatibilityVisitor"/>
    /// </summary>
    public class DefaultFileCompatabilityVisitor : BaseFileCompatabilityVisitor {

        /// <summary>
        /// Nothing in this class adds to this list, so it stays empty.
        /// </summary>
        private Sequence inCompatibleFeatureList = new Array();

        public DefaultFileCompatabilityVisitor() { }

        /// <summary>
        /// Retrieve of features that are visited and are not compatible.
        /// </summary>
        public Sequence InCompatibleFeatures {
            get { return inCompatibleFeatureList; }
        }

        /// <summary>
        /// Every visit is empty, so no feature is ever reported as incompatible.
        /// </summary>
        public override void visit(IDesignWorkspace workspace) {
        }

        public override void visit(IDesignPart workspace) {
        }

        public override void visit(IDesignAssembly workspace) {
        }

        public override void visit(IDrawingWorkspace workspace) {
        }

    }
}
