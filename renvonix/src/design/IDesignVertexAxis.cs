/*
 * Extends IDesignAxis with two read-only pairs, a first and a second, each joining an
 * IDesignMember to an IVertex target.
 */
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.repository;
using com.renvonix.topology;
using com.objectspace.jgl;

namespace com.renvonix.design
{
    public interface IDesignVertexAxis : IDesignAxis
    {
        IDesignMember FirstVertexMember { get; }

        IVertex FirstVertexTarget { get; }

        IDesignMember SecondVertexMember { get; }

        IVertex SecondVertexTarget { get; }
    }
}
