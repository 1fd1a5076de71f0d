/*
 * Treats a reference as a folder exactly when its ItemReference ends with a slash, and both
 * overloads apply the same test.
 */
using com.renvonix.repository;
using System;

namespace com.renvonix.pdm
{
    public static class PDMRvrExtensions
    {
        public static bool isAFolder(this RepositoryReference reference)
        {
            // For example, "docs/" counts as a folder and "docs" does not; a null ItemReference
            // throws NullReferenceException.
            if (reference.ItemReference.EndsWith("/"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        public static bool isAFolder(this RepositoryVersionReference reference)
        {
            if (reference.ItemReference.EndsWith("/"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
