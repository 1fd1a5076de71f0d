/*
 * Converts a Profile of item properties to and from a JSON string, and is the base for the file
 * and folder records kept in an index. Serializing walks the profile's keys recursively, turns
 * each nested Profile into an array of key/value pairs, drops keys on the ignore list, and hands
 * the whole array to System.Text.Json. Deserializing reads that array back, maps each JSON value
 * kind onto a Profile value, and recurses into arrays, writing into the Profile the caller passes
 * in. The round trip does not keep every type: numbers come back as strings except under four
 * fixed keys, and JSON nulls and objects are dropped.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using com.renvonix.utils;
using System.Text.Json;

namespace com.renvonix.pdm
{
    /// <summary>
    /// Thumbnail Item for Index file information.
    /// </summary>
    public class PdmIndexItemInfo
    {
        /// <summary>
        /// Properties to ignore while serializing properties in thumbnails.
        /// </summary>
        static List<string> ignorePropertiesInCacheList = new List<string>(new string[] { "snapshot" });

        public PdmIndexItemInfo() { }

        /// <summary>
        /// Get the serialized properties of given Profile.
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        public static string GetSerializedProfileString(Profile properties)
        {
            // Pairs are collected in the order the profile's key iterator yields them, so the JSON
            // array keeps that order.
            List<KeyValuePair<string, object>> nameValuePairs = new List<KeyValuePair<string, object>>();
            ConvertProfileIntoNameValuePairs(properties, ref nameValuePairs);
            // System.Text.Json writes each pair as an object with Key and Value members, giving an
            // array such as [{"Key":"Title","Value":"Bracket"}]; a nested profile's Value is
            // itself such an array.
            return System.Text.Json.JsonSerializer.Serialize(nameValuePairs.ToArray());
        }

        /// <summary>
        /// Gets the deserialized properties in Profile.
        /// </summary>
        /// <param name="serializedProperties">string in JSON format</param>
        /// <param name="profile">JSON deserialized object </param>
        public static void GetDeserializedProfileFromString(string serializedProperties, ref Profile profile)
        {
            // Null, empty or whitespace input returns at once and leaves the passed profile
            // untouched.
            if (String.IsNullOrWhiteSpace(serializedProperties)) return;

            // Because the pair value is typed as object, System.Text.Json returns each non-null
            // Value as a JsonElement, which the conversion below inspects by kind.
            KeyValuePair<string, object>[] properties = System.Text.Json.JsonSerializer.Deserialize<KeyValuePair<string, object>[]>(serializedProperties);
            // Nothing clears the profile first; the decoded keys are written into whatever it
            // already holds.
            ConvertNameValuePairsInToProfile(properties, ref profile);
        }

        /// <summary>
        /// Parse the given profile to appropriate NameValuePairs.
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="nameValuePairs"></param>
        private static void ConvertProfileIntoNameValuePairs(Profile profile, ref List<KeyValuePair<string, object>> nameValuePairs)
        {
            System.Collections.IEnumerator keyIterator = profile.getKeys();
            while (keyIterator.MoveNext())
            {
                string key = (string)keyIterator.Current;
                object value = profile.getValue(key);
                // A nested Profile becomes a pair whose value is an array of its own pairs; the
                // ignore list is not checked on this branch, so a nested profile keyed snapshot is
                // still written.
                if (value is Profile)
                {
                    Profile valueAsProfile = (Profile)value;
                    List<KeyValuePair<string, object>> pdmPropertiesList = new List<KeyValuePair<string, object>>();
                    PdmIndexItemInfo.ConvertProfileIntoNameValuePairs(valueAsProfile, ref pdmPropertiesList);
                    KeyValuePair<string, object> valueKeyPair = new KeyValuePair<string, object>(key, pdmPropertiesList.ToArray());
                    nameValuePairs.Add(valueKeyPair);
                }
                else
                {
                    // Keys that match an ignore-list entry regardless of case, such as Snapshot or
                    // SNAPSHOT, are left out, both at this level and inside every nested profile.
                    if (ignorePropertiesInCacheList.Where(x => x.Equals(key, StringComparison.OrdinalIgnoreCase)).Count() == 0)
                    {
                        KeyValuePair<string, object> valueKeyPair = new KeyValuePair<string, object>(key, value);
                        nameValuePairs.Add(valueKeyPair);
                    }
                }
            }
        }

        /// <summary>
        /// Parse the given nameValuePairs to appropriate Profile.
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="profile"></param>
        private static void ConvertNameValuePairsInToProfile(KeyValuePair<string, object>[] properties, ref Profile profile)
        {
            foreach (var item in properties)
            {
                string propName = item.Key;
                object propValue = item.Value;

                if (propValue is JsonElement)
                {
                    JsonElement convertedPropValue = (JsonElement)propValue;
                    switch (convertedPropValue.ValueKind)
                    {
                        // Undefined, object and null values are dropped, so those keys are absent
                        // from the rebuilt profile.
                        case JsonValueKind.Undefined:
                        case JsonValueKind.Object:
                        case JsonValueKind.Null:
                            continue;
                        case JsonValueKind.String:
                        case JsonValueKind.Number:
                            // Strings are taken without quotes and numbers by their raw JSON text,
                            // so an int 42 that was serialized comes back as the string "42"
                            // unless its key is one of the four below.
                            string propValueAsString = convertedPropValue.ValueKind == JsonValueKind.String ? convertedPropValue.GetString() : convertedPropValue.GetRawText();

                            // These four key checks are case-sensitive, unlike the ignore list;
                            // TotalSize and TransferSize become long, secureObjectType and subType
                            // become int, and text that is not a whole number, such as 1.5, makes
                            // Parse throw.
                            if (propName.Equals("TotalSize"))
                            {
                                var convertedValue = long.Parse(propValueAsString);
                                profile.setValue("TotalSize", convertedValue);
                                continue;
                            }
                            if (propName.Equals("TransferSize"))
                            {
                                var convertedValue = long.Parse(propValueAsString);
                                profile.setValue("TransferSize", convertedValue);
                                continue;
                            }
                            if (propName.Equals("secureObjectType"))
                            {
                                var convertedValue = int.Parse(propValueAsString);
                                profile.setValue("secureObjectType", convertedValue);
                                continue;
                            }
                            if (propName.Equals("subType"))
                            {
                                var convertedValue = int.Parse(propValueAsString);
                                profile.setValue("subType", convertedValue);
                                continue;
                            }
                            profile.setValue(propName, propValueAsString);
                            continue;

                        case JsonValueKind.True:
                        case JsonValueKind.False:
                            // JSON true and false are restored as bool, so booleans keep their
                            // type through the round trip.
                            var boolConvertedValue = convertedPropValue.GetBoolean();
                            profile.setValue(propName, boolConvertedValue);
                            continue;

                        case JsonValueKind.Array:
                            // An array is read back as key/value pairs, the shape a nested profile
                            // is written in, and is rebuilt recursively into a new Profile stored
                            // under its key.
                            var innerPdmPropertiesList = JsonSerializer.Deserialize<KeyValuePair<string, object>[]>(convertedPropValue);
                            Profile innerProfile = new Profile();

                            PdmIndexItemInfo.ConvertNameValuePairsInToProfile(innerPdmPropertiesList, ref innerProfile);
                            profile.setValue(propName, innerProfile);
                            break;
                        default:
                            continue;
                    }
                }
            }
        }


        /// <summary>
        /// Original path of the item.
        /// </summary>
        public string OriginalItemPath { get; set; }

        /// <summary>
        /// Serialized properties including the file properties.
        /// </summary>
        public string Properties { get; set; }
        /// <summary>
        /// This is the raw properties received from server.
        /// </summary>
        public string RawProperties { get; set; }
        /// <summary>
        /// This is a deserialized copy of the raw properties received from the server.
        /// </summary>

        public Profile RawPropertiesDeserialized { get; set; }
    }

    /// <summary>
    /// Thumbnail item for Folder inside Index file.
    /// </summary>
    public class PdmIndexFolderInfo : PdmIndexItemInfo
    {
        public PdmIndexFolderInfo() : base() { }

        /// <summary>
        /// Copies the folder thumbnail's fields, storing the repository identifier in its string
        /// form and putting the folder's original path in the inherited OriginalItemPath;
        /// Properties stays null because no profile is serialized for folders.
        /// </summary>
        public PdmIndexFolderInfo(com.renvonix.repository.FolderThumbnail folderIn)
        {
            this.Name = folderIn.Name;
            this.Reference = folderIn.Reference;
            this.RepositoryIdentifier = folderIn.RepositoryIdentifier.ToString();
            this.ModifiedTime = folderIn.ModifiedTime;
            this.FolderId = folderIn.FolderId;
            this.OriginalItemPath = folderIn.OriginalFolderPath;
        }

        /// <summary>
        /// Name of the Folder.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Reference of the folder.
        /// </summary>
        public string Reference { get; set; }

        /// <summary>
        /// RepositoryIdentifier to which this file belongs.
        /// </summary>
        public string RepositoryIdentifier { get; set; }

        /// <summary>
        /// Timestamp of modification of folder details.
        /// </summary>
        public DateTime ModifiedTime { get; set; }

        /// <summary>
        /// Id of the folder.
        /// </summary>
        public long FolderId { get; set; }
    }
}
