/*
 * Holds a constant key string for the design workspace properties.
 */
using System;
namespace com.renvonix.design
{

    public struct IDesignContext_Fields
    {
        public const System.String DESIGN_PROPERTIES_KEY = "Design Workspace";
    }
}
