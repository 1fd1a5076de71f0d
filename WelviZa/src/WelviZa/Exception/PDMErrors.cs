/*
 * Error codes, each carrying its human-readable message in a Description attribute on the member.
 * No member sets a value, so C# numbers them from 0 in declaration order. Inserting or removing a
 * member in the middle therefore shifts the number of every member after it. Code that keeps or
 * compares these numbers outside the process would then read different errors. The message text
 * travels only in the attribute, so reading it takes reflection over the enum field.
 */
using ITHit.Server;
using System;
using System.ComponentModel;

namespace WelviZa.Exception
{
    /// <summary>
    /// Members are grouped loosely by area: history and version operations, locks, folder moves and
    /// copies, then content, database and template failures.
    /// </summary>
    public enum PDMErrors
    {
        /// <summary>
        /// As the first member, this code has the value 0, which is also the default value of any
        /// PDMErrors variable or field that was never assigned.
        /// </summary>
        [Description("The method or operation is not implemented.")]
        ZENSANOR_E_NOT_IMPLEMENTED,
        [Description("Cannot copy history resources while versioning")]
        ZENSANOR_E_CANNOT_COPY_HISTORY_RESOURCE,
        [Description("Cannot move history resource while versioning")]
        ZENSANOR_E_CANNOT_MOVE_HISTORY_RESOURCE,
        [Description("Cannot delete history resource while versioning")]
        ZENSANOR_E_CANNOT_DELETE_HISTORY_RESOURCE,
        [Description("Cannot get properties of history resource.")]
        ZENSANOR_E_CANNOT_GET_HISTORY_RESOURCE,
        [Description("Cannot get property names of history resource.")]
        ZENSANOR_E_CANNOT_GET_PROPERTYNAMES_HISTORY_RESOURCE,
        [Description("Cannot update properties of history resource.")]
        ZENSANOR_E_CANNOT_UPDATE_PROPERTIES_HISTORY_RESOURCE,
        [Description("Cannot update version.")]
        ZENSANOR_E_CANNOT_UPDATE_VERSION,
        [Description("Cannot copy version.")]
        ZENSANOR_E_CANNOT_COPY_VERSION,
        [Description("Cannot move version.")]
        ZENSANOR_E_CANNOT_MOVE_VERSION,
        [Description("Cannot update version properties")]
        ZENSANOR_E_CANNOT_UPDATE_VERSION_PROPERTIES,
        [Description("The lock doesn't exist")]
        ZENSANOR_E_LOCK_DOESNT_EXIST,
        [Description("This lock token doesn't correspond to any lock")]
        ZENSANOR_E_LOCK_TOKEN_DOESNT_MATCH,
        [Description("Target folder doesn't exist")]
        ZENSANOR_E_TARGET_FOLDER_DOESNT_EXIST,
        [Description("Cannot move folder to its subtree.")]
        ZENSANOR_E_CANNOT_MOVE_FOLDER_TO_SUBTREE,
        [Description("Destination folder doesn't exist")]
        ZENSANOR_E_DESTINATION_FOLDER_DOESNT_EXIST,
        [Description("Doesn't have token for destination folder.")]
        ZENSANOR_E_NO_TOKEN_FOR_DESTINATION_FOLDER,
        [Description("Cannot copy folder to its subtree.")]
        ZENSANOR_E_CANNOT_COPY_FOLDER_TO_SUBTREE,
        [Description("Cannot move root")]
        ZENSANOR_E_CANNOT_MOVE_ROOT,
        [Description("Destionation item is not folder")]
        ZENSANOR_E_DEST_ITEM_NOT_FOLDER,
        [Description("Cannot delete root.")]
        ZENSANOR_E_CANNOT_DELETE_ROOT,
        /// <summary>
        /// This message points the user at the SQL configuration file, so it is the one code here
        /// whose text tells the user how to recover.
        /// </summary>
        [Description("Full text search is disabled. To enable full text search refer to the instructions in SQL configuration file.")]
        ZENSANOR_E_FULL_TEXT_SEARCH_DISABLED,
        [Description("Previous piece of file was not uploaded.")]
        ZENSANOR_E_PREVIOUS_PIECE_OF_FILE_NOTUPLOADED,
        [Description("Parent is null")]
        ZENSANOR_E_PARENT_IS_NULL,
        [Description("File is not checkedout yet")]
        ZENSANOR_E_FILE_NOT_CHECKEDOUT,
        [Description("File is referred by some other design.")]
        ZENSANOR_E_FILE_REFERRED_BY_OTHER_DESIGN,
        [Description("The version must be from the same item.")]
        ZENSANOR_E_INAVLID_ITEM_FOR_VERSION,
        [Description("Incorrect number of parameters")]
        ZENSANOR_E_INVALID_COUNT_OF_PARAMETERS,
        /// <summary>
        /// This message begins with "is" rather than with a capital letter, so on its own it does
        /// not read as a full sentence.
        /// </summary>
        [Description("is invalid parameter name")]
        ZENSANOR_E_INVALID_PARAMETER_NAME,
        [Description("Failed to Update Properties")]
        ZENSANOR_E_PROPERTY_UPDATION_FAILED,
        [Description("Unable to fetch results")]
        ZENSANOR_E_UNABLE_TO_FETCH_RESULTS,
        [Description("Unable to delete")]
        ZENSANOR_E_UNABLE_TO_DELETE,
        [Description("Physical Intialisation failed")]
        ZENSANOR_E_PHYSICAL_INITIALIZATION_FAILED,
        [Description("Not enough privileges")]
        ZENSANOR_E_NOT_ENOUGH_PRIVILEGES,
        [Description("Content copy failed")]
        ZENSANOR_E_COPY_CONTENT_FAILED,
        [Description("Content read failed")]
        ZENSANOR_E_READ_CONTENT_FAILED,
        [Description("Item Locked Exception")]
        ZENSANOR_E_ITEM_LOCKED_EXCEPTION,
        [Description("Value not found")]
        ZENSANOR_E_NOT_FOUND,
        [Description("Database operation failed")]
        ZENSANOR_E_DATABASE_OPERATION_FAILED,
        [Description("Invalid or empty Template Name")]
        ZENSANOR_E_INVALID_TEMPLATE_NAME,
        [Description("Unable to delete folder")]
        ZENSANOR_E_FOLDER_PURGE_ERROR,
        /// <summary>
        /// New codes added after this member keep every existing number unchanged. The trailing
        /// comma is legal in C# and lets the next member be added without editing this line.
        /// </summary>
        [Description("Cannot overwrite file")]
        ZENSANOR_E_CANNOT_OVERWRITE_FILE,
    }
}
