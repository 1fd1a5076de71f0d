/*
 * Describes design reference geometry as a deletable design component that reports its
 * editability, its visibility and whether it depends on sketches or on other items.
 */
using System;
using com.objectspace.jgl;
using com.objectspace.jlo;
using com.renvonix.utils;
using com.renvonix.net;
using com.renvonix.geometry;
using com.renvonix.constraint ;
using com.renvonix.engineering;
using com.renvonix.admin;

namespace com.renvonix.design {
    public interface IDesignReferenceGeometry : IDesignComponent, IDesignDeletable {
		bool Editable { get;}
        IDesignReferenceGeometry getDesignReferenceGeometry();
		bool dependsOnSketch(IDesignSketch designSketch);
		bool hasDependencies();
		bool isVisible();
		/// <summary>
		/// This overload is the configuration-specific form of isVisible, and the ID may be null.
		/// </summary>
		bool isVisible(Nullable<int> configID);
    }
}
