/*
 * Accumulates the total size and per-type counts of a folder's contents. Callers add bytes with
 * addToSize, count one item per addItemType call and one subfolder per incrementFolderCount, then
 * read the totals through the properties. Every counter starts at zero and only grows through
 * these calls, except that a negative value passed to addToSize lowers the size total.
 */
using System;

namespace com.renvonix.repository
{
	[Serializable]
	public class FolderProperties
	{
        public virtual int AssemblyCount
        {
            get
            {
                return assemblyCount;
            }
        }
        public virtual int BillOfMaterialCount
        {
            get
            {
                return bomCount;
            }
        }
        public virtual int CatalogFeatureCount
        {
            get
            {
                return catalogFeatureCount;
            }
        }
        public virtual int DrawingCount
        {
            get
            {
                return drawingCount;
            }
        }
        public virtual int FolderCount
        {
            get
            {
                return folderCount;
            }
        }
        public virtual int ItemCount
        {
            get
            {
                // Sums every item counter but leaves out folderCount, so subfolders are not
                // counted as items; after addItemType(1), addItemType(9) and addItemType(5) this
                // returns 3.
                return assemblyCount + partCount + drawingCount + symbolCount + unknownCount + bomCount + catalogFeatureCount + sheetMetalCount;
            }
        }
        public virtual int PartCount
        {
            get
            {
                return partCount;
            }
        }
        public virtual int SheetMetalCount
        {
            get
            {
                return sheetMetalCount;
            }
        }
        public virtual long SizeInBytes
        {
            get
            {
                return sizeInBytes;
            }
        }
        public virtual int SymbolCount
        {
            get
            {
                return symbolCount;
            }
        }
        public virtual int UnknownCount
        {
            get
            {
                return unknownCount;
            }
        }

		private long sizeInBytes = 0;
		private int folderCount = 0;
		private int assemblyCount = 0;
		private int partCount = 0;
		private int drawingCount = 0;
		private int symbolCount = 0;
		private int unknownCount = 0;
		private int bomCount = 0;
		private int sheetMetalCount = 0;
		private int catalogFeatureCount = 0;

		public FolderProperties()
		{
		}

		public virtual void  addToSize(long sizeInBytes)
		{
			// Adds to the running total instead of replacing it, so repeated calls accumulate.
			this.sizeInBytes += sizeInBytes;
		}
		
		public virtual void  addItemType(int itemType)
		{
			// Codes 8 and 9 share the catalog feature counter, and any code without its own case,
			// such as 0 or 5, falls to unknownCount, so each call raises exactly one counter.
			switch (itemType)
			{
				
				case 1: 
					partCount++;
					break;
				
				case 2: 
					assemblyCount++;
					break;
				
				case 3: 
					drawingCount++;
					break;
				
				case 7: 
					sheetMetalCount++;
					break;
				
				case 4: 
					symbolCount++;
					break;
				
				case 6: 
					bomCount++;
					break;
				
				case 8:
                case 9:
					catalogFeatureCount++;
					break;
				
				default: 
					unknownCount++;
					break;
				
			}
		}
		
		public virtual void  incrementFolderCount()
		{
			folderCount++;
		}
	}
}
