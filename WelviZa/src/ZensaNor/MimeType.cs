/*
 * Maps a file extension to its content type through a fixed table that ignores case. Any leading
 * dots are stripped first, so ".PDF", "pdf" and "..pdf" all resolve alike. A null, empty or
 * unlisted extension gives null, which PDMFile.ContentType replaces with a fallback.
 */
using System;
using System.Collections.Generic;

namespace ZensaNor
{
    /// <summary>
    /// Content type of a file extension (with or without the leading dot); null when unknown.
    /// </summary>
    public static class MimeType
    {
        /// <summary>
        /// Keys carry no dot and compare ignoring case, so "JPG" and "jpg" hit the same entry;
        /// several extensions share one type, such as "tif" and "tiff".
        /// </summary>
        private static readonly Dictionary<string, string> types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "txt", "text/plain" }, { "htm", "text/html" }, { "html", "text/html" }, { "xml", "text/xml" }, { "css", "text/css" },
            { "csv", "text/csv" }, { "js", "application/javascript" }, { "json", "application/json" }, { "pdf", "application/pdf" },
            { "zip", "application/zip" }, { "png", "image/png" }, { "jpg", "image/jpeg" }, { "jpeg", "image/jpeg" }, { "gif", "image/gif" },
            { "bmp", "image/bmp" }, { "ico", "image/x-icon" }, { "svg", "image/svg+xml" }, { "tif", "image/tiff" }, { "tiff", "image/tiff" },
            { "doc", "application/msword" }, { "docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document" },
            { "xls", "application/vnd.ms-excel" }, { "xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" },
            { "dxf", "image/vnd.dxf" }, { "dwg", "image/vnd.dwg" }, { "stp", "application/step" }, { "step", "application/step" },
            { "igs", "model/iges" }, { "iges", "model/iges" }, { "stl", "model/stl" }
        };

        public static string GetMimeType(string extension)
        {
            if (string.IsNullOrEmpty(extension))
            {
                return null;
            }
            // TrimStart removes every leading dot: ".Tiff" becomes "Tiff", which finds
            // "image/tiff"; "." becomes an empty key that is not in the table, so the result is
            // null.
            return types.TryGetValue(extension.TrimStart('.'), out string mime) ? mime : null;
        }
    }
}
