/*
 * Item kinds with explicit values. Unknown is 0, and the value 1 is not assigned.
 */
using ITHit.WebDAV.Server;
using System;

namespace ZensaNor
{
    public enum ItemType
    {
        Unknown = 0,
        File = 2,
        Folder = 3,
        Version = 4,
        VersionHistory = 5
    }
}
