/*
 * Visitor with one visit overload per workspace kind; C# picks among them by the argument's
 * compile-time type, so a caller must pass the workspace typed as the specific interface.
 */
using System;


using com.renvonix.admin;
using com.renvonix.parametrics;
using com.renvonix.drawing;
using com.renvonix.topology;
using com.objectspace.jgl;
using com.objectspace.jgl.predicates;

using String = System.String;
using Profile = com.renvonix.utils.Profile;
using com.renvonix.engineering;

namespace com.renvonix.design {
    public interface IFileCompatabilityVisitor
    {
        void visit(IDesignWorkspace workspace);
        void visit(IDrawingWorkspace workspace);
        void visit(IDesignPart workspace);
        void visit(IDesignAssembly workspace);
    }
}
