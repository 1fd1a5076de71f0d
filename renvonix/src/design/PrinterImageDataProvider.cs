/*
 * Loads one localized bitmap per printer check type at construction, stores it in a dictionary
 * keyed by type and appends it to an ImageList. getImageIndex returns an index worked out from the
 * enum's values, not from the ImageList position, and getImage returns the bitmap.
 * getResultantTypeArray turns a result bit mask into the list of matching types. Types never added
 * give -1 or null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace com.renvonix.design
{
    public class PrinterImageDataProvider
    {
        #region PrinterImageData
        private class PrinterImageData
        {
            public PrinterImageData(PrinterData.EvaluationTypes checkType, string imagePath)
            {
                CheckType = checkType;
                // CheckType is assigned first because getCurrentIndex reads it.
                CurrentIndex = getCurrentIndex();
                // The 'as' cast leaves CheckImage null when the localized resource is not a
                // Bitmap.
                CheckImage = com.renvonix.executive.locale.LImage.getLocalizedImage(imagePath) as Bitmap;
            }
            public int CurrentIndex
            {
                get;
                set;
            }
            public Bitmap CheckImage
            {
                get;
                set;
            }
            public PrinterData.EvaluationTypes CheckType
            {
                get;
                set;
            }

            /// <summary>
            /// Counts the enum values in the ascending value order that Enum.GetValues returns,
            /// stopping at the match. Meeting AllTypes before the match gives -1. For example, a
            /// type that is the third value before AllTypes gets index 2.
            /// </summary>
            private int getCurrentIndex()
            {
                int index = 0;
                foreach (PrinterData.EvaluationTypes type in Enum.GetValues(typeof(PrinterData.EvaluationTypes)))
                {
                    if (type == PrinterData.EvaluationTypes.AllTypes)
                    {
                        return -1;
                    }
                    if (CheckType == type)
                    {
                        return index;
                    }
                    index++;
                }
                return -1;
            }
        }
        #endregion

        #region Constructor
        private System.Windows.Forms.ImageList imageList = new ImageList();
        private Dictionary<PrinterData.EvaluationTypes, PrinterImageData> dicImageData = new Dictionary<PrinterData.EvaluationTypes, PrinterImageData>();
        public PrinterImageDataProvider()
        {
            imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            // Each type may be added only once, because Dictionary.Add throws on a duplicate key.
            addData(PrinterData.EvaluationTypes.ModelSize, "DLG_PRINTER_PROPERTY_CHECK_MODEL_SIZE_IMG_SMALL");
            addData(PrinterData.EvaluationTypes.WallThickness, "DLG_PRINTER_PROPERTY_CHECK_WALL_THICK_NESS_IMG_SMALL");
            addData(PrinterData.EvaluationTypes.GapThickness, "DLG_PRINTER_PROPERTY_CHECK_GAP_THICKNESS_IMG_SMALL");
            addData(PrinterData.EvaluationTypes.Interlocking, "DLG_PRINTER_PROPERTY_CHECK_INTERLOCKING_IMG_SMALL");
            addData(PrinterData.EvaluationTypes.Void, "DLG_PRINTER_PROPERTY_CHECK_VOID_IMG_SMALL");
            addData(PrinterData.EvaluationTypes.Bottleneck, "DLG_PRINTER_PROPERTY_CHECK_BOTTLENECK_IMG_SMALL");
            addData(PrinterData.EvaluationTypes.Overhang, "DLG_PRINTER_PROPERTY_CHECK_OVERHANG_IMG_SMALL");
            addData(PrinterData.EvaluationTypes.ManifoldSolid, "DLG_PRINTER_PROPERTY_CHECK_MANIFOLDSOLID_IMG_SMALL");
        }
        #endregion

        #region Data
        public System.Windows.Forms.ImageList PrintErrorImageList
        {
            get { return imageList; }
            // Replacing the list does not touch the dictionary, so getImage still returns the
            // bitmaps loaded in the constructor.
            set { imageList = value; }
        }
        #endregion

        public int getImageIndex(PrinterData.EvaluationTypes checkType)
        {
            if (dicImageData.ContainsKey(checkType))
            {
                return dicImageData[checkType].CurrentIndex;
            }
            return -1;
        }
        public Bitmap getImage(PrinterData.EvaluationTypes checkType)
        {
            if (dicImageData.ContainsKey(checkType))
            {
                return dicImageData[checkType].CheckImage;
            }
            return null;
        }

        #region privates
        private void addData(PrinterData.EvaluationTypes checkType, string checkImagePath)
        {
            PrinterImageData imageData = new PrinterImageData(checkType, checkImagePath);
            dicImageData.Add(checkType, imageData);
            // The ImageList receives the images in the order addData is called.
            imageList.Images.Add(imageData.CheckImage);
        }
        #endregion

        public objectspace.jgl.Array getResultantTypeArray(long result)
        {
            objectspace.jgl.Array arr = new objectspace.jgl.Array();
            foreach (PrinterImageData data in dicImageData.Values)
            {
                // A type is included when any of its bits is set in result. Matches come in the
                // dictionary's enumeration order, and a result of 0 gives an empty array.
                if ((result & (int)data.CheckType) != 0)
                {
                    arr.add(data.CheckType);
                }
            }
            return arr;
        }

    }
}
