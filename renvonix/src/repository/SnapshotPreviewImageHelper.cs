/*
 * Reads a part template file's stored snapshot image and its outdated flag, optionally tinting the
 * image red when it is outdated. The path is passed through
 * RepositoryProviderManager.makeWin98Compliant, then a storage already held by the provider
 * manager is reused or the compound file is opened directly. Its "PROP_DATA" stream is copied into
 * memory and parsed record by record until both the "snapshot" and "snapshot_outdated" properties
 * are found or reading fails. The snapshot's first value is decoded as an image. Any failure, or a
 * file without a snapshot, yields null.
 */
using System;
using com.renvonix.utils;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.IO;
using com.renvonix.repository;
using com.objectspace.jgl;
using System.Drawing;

namespace com.renvonix.repository
{
    public class SnapshotPreviewImageHelper
    {
        // partTemplateFile The location of the part template file.
        // bApplyOutdatedOverlay Indicates whether or not we are applying an overlay to the image indicating the snapshot info is outdated.
        // bSnapshotIsOutdated Output parameter that indicates whether or not the snapshot is outdated.
        public static System.Drawing.Image getSnapshotImage(string partTemplateFile, bool bApplyOutdatedOverlay, out bool bSnapshotIsOutdated)
        {
            // The out flag starts false, so it reads false whenever the flag property is never
            // reached.
            bSnapshotIsOutdated = false;
            System.Drawing.Image snapshotImageBitmap = null;
            Boolean exceptionOccurred = false;

            // The odd local name is kept as it stands; it only holds the converted path used for
            // both lookups below.
            string filenameToDistressCodesHRESULT = RepositoryProviderManager.makeWin98Compliant(partTemplateFile);
            IStorage inputStorage = null;
            Boolean didWeOpenStorage = false;
            try
            {
                inputStorage = RepositoryProviderManager.Singleton.getStorageForFileItem(filenameToDistressCodesHRESULT);
                // When the provider manager holds no storage for this file, it is opened read-only
                // and transacted, sharing nothing denied, and marked so the finally block releases
                // it.
                if (inputStorage == null)
                {
                    Ole32API.StgOpenStorage(filenameToDistressCodesHRESULT, null, STGM.STGM_READ | STGM.STGM_SHARE_DENY_NONE | STGM.STGM_TRANSACTED, System.IntPtr.Zero, 0, ref inputStorage);
                    didWeOpenStorage = true;
                }

                System.Runtime.InteropServices.ComTypes.IStream innerPropDataStream = null;
                // Streams inside a compound storage have to be opened with STGM_SHARE_EXCLUSIVE,
                // even though the storage itself was opened with deny-none sharing.
                inputStorage.OpenStream("PROP_DATA", System.IntPtr.Zero, Convert.ToUInt32(STGM.STGM_READ | STGM.STGM_SHARE_EXCLUSIVE), 0, ref innerPropDataStream);

                StoreProperty snapshotProp = null;
                StoreProperty snapshotOutdatedInfoProp = null;
                Boolean bFoundSnapshotProperty = false;
                Boolean bFoundSnapshotOutdatedInfoProperty = false;

                using (RenvonixMemoryStream innerPropDataMemoryStream = new RenvonixMemoryStream())
                {
                    FileHelper.copyIStreamToMemoryStream(innerPropDataStream, innerPropDataMemoryStream);
                    // The copy leaves the position at the end, so it is rewound before parsing
                    // starts.
                    innerPropDataMemoryStream.Position = 0;

                    // The COM stream is released right after copying; all further parsing works on
                    // the in-memory copy.
                    Ole32API.ReleaseComObject(innerPropDataStream);
                    innerPropDataStream = null;

                    // simply read and discard any properties that are not either the snapshot or the snapshot outdated info
                    Boolean bEOF = false;
                    object valuesArray = new com.objectspace.jgl.Array();
                    // Each record is laid out as a UTF name, an int group, an int type and an int
                    // value count, followed by that many values. The loop ends once both wanted
                    // properties are seen, so later records are never read, or when any read
                    // throws, which is taken as end of data.
                    while (!bEOF && (!bFoundSnapshotProperty || !bFoundSnapshotOutdatedInfoProperty))
                    {
                        try
                        {
                            string name = innerPropDataMemoryStream.ReadUTF();
                            int group = innerPropDataMemoryStream.ReadInt();
                            int type = innerPropDataMemoryStream.ReadInt();
                            int numValues = innerPropDataMemoryStream.ReadInt();

                            ((com.objectspace.jgl.Array)valuesArray).clear();

                            for (int i = 0; i < numValues; i++)
                            {
                                switch (type)
                                {
                                    case StoreProperty.STRING_PROPERTY:
                                        string stringValue = innerPropDataMemoryStream.ReadUTF();
                                        ((com.objectspace.jgl.Array)valuesArray).add(stringValue);
                                        break;
                                    case StoreProperty.INT_PROPERTY:
                                        int intValue = innerPropDataMemoryStream.ReadInt();
                                        ((com.objectspace.jgl.Array)valuesArray).add(intValue);
                                        break;
                                    case StoreProperty.DOUBLE_PROPERTY:
                                        double doubleValue = innerPropDataMemoryStream.ReadDouble();
                                        ((com.objectspace.jgl.Array)valuesArray).add(doubleValue);
                                        break;
                                    case StoreProperty.BLOB_PROPERTY:
                                        // A blob value carries its own int length prefix before
                                        // its bytes, e.g. a length of 3 followed by three bytes.
                                        int size = innerPropDataMemoryStream.ReadInt();
                                        byte[] values = innerPropDataMemoryStream.ReadBytes(size);
                                        ((com.objectspace.jgl.Array)valuesArray).add(values);
                                        break;
                                }
                            }

                            if (name == "snapshot")
                            {
                                bFoundSnapshotProperty = true;
                                // The StoreProperty Sequence constructor copies each element into
                                // its own array. Because of that, clearing the shared valuesArray
                                // for the next record leaves the kept property unchanged.
                                snapshotProp = new StoreProperty(name, group, ((com.objectspace.jgl.Sequence)valuesArray));
                            }
                            else if (name == "snapshot_outdated")
                            {
                                bFoundSnapshotOutdatedInfoProperty = true;
                                snapshotOutdatedInfoProp = new StoreProperty(name, group, ((com.objectspace.jgl.Sequence)valuesArray));
                            }
                        }
                        catch (Exception)
                        {
                            // EOF et al
                            bEOF = true;
                        }
                    }
                }

                // set bSnapshotIsOutdated
                if (bFoundSnapshotOutdatedInfoProperty == true)
                {
                    // Only the first value counts: an int value of 0 means current, and any other
                    // value, e.g. 1, means outdated.
                    bSnapshotIsOutdated = ((int)snapshotOutdatedInfoProp.Values.at(0)) != 0;
                }
                else
                {
                    // files without a "snapshot_outdated" property are treated as not outdated.
                    bSnapshotIsOutdated = false;
                }

                // read snapshot
                if (bFoundSnapshotProperty == true)
                {
                    // The snapshot's first value is treated as the encoded image bytes and decoded
                    // by Image.FromStream.
                    snapshotImageBitmap = Image.FromStream(new MemoryStream((byte[])snapshotProp.getValue()));

                    // The tint is applied only when the snapshot is outdated and the caller asked
                    // for the overlay.
                    if (snapshotImageBitmap != null & bSnapshotIsOutdated && bApplyOutdatedOverlay)
                    {
                        System.Drawing.Size imgSize = snapshotImageBitmap.Size;
                        
                        using (Graphics graphicsObj = Graphics.FromImage(snapshotImageBitmap))
                        {
                            // determine whether the app has hi dpi
                            Graphics deviceContext = Graphics.FromHwnd(System.IntPtr.Zero);
                            float dpiX = deviceContext.DpiX;
                            // The overlay size is scaled by the screen's horizontal DPI relative
                            // to 96. For example, at 144 DPI the scale is 1.5, so a 200x100
                            // snapshot gets a 300x150 overlay.
                            double scale = dpiX / 96.0;

                            int scaledWidth = (int)Math.Round((imgSize.Width * scale));
                            int scaledHeight = (int)Math.Round((imgSize.Height * scale));
                            
                            using (Bitmap dummyBitmap = new Bitmap(scaledWidth, scaledHeight))
                            {
                                // tint the snapshot with a mostly transparent red layer
                                Color overlayColor = Color.Red;
                                using (Graphics overlayGraphics = Graphics.FromImage(dummyBitmap))
                                {
                                    // An alpha of 32 out of 255 gives a red layer of about 13
                                    // percent opacity, drawn over the image from its top-left
                                    // corner.
                                    using (SolidBrush overlayBrush = new SolidBrush(Color.FromArgb(32, overlayColor)))
                                    {
                                        overlayGraphics.FillRectangle(overlayBrush, 0, 0, scaledWidth, scaledHeight);
                                        graphicsObj.DrawImage(dummyBitmap, 0, 0);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // part template file has no snapshot. return null, the caller can use this to clear out the image box.
                    return null;
                }
            }
            catch (Exception)
            {
                exceptionOccurred = true;
            }
            finally
            {
                // Only a storage opened here is released. One obtained from the provider manager
                // is left for the manager to handle.
                if (didWeOpenStorage &&
                    inputStorage != null)
                {
                    Ole32API.ReleaseComObject(inputStorage);
                    inputStorage = null;
                }

                // Even an image that was already decoded is dropped when any step threw, so
                // callers get either a complete result or null.
                if (exceptionOccurred == true)
                {
                    // caller is probably trying to replace image with another image - so its preferred to replace with nothing than 
                    // an image with an annoying image that Windows displays as a typical "missing" image.
                    snapshotImageBitmap = null;
                }
            }

            return snapshotImageBitmap;
        }
    }
}
