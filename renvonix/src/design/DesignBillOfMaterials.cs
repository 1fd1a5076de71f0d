using System;
using com.objectspace.jgl;
using com.renvonix.utils;
namespace com.renvonix.design
{
	/// <summary>
	/// Bill of materials of a part or an assembly design.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class DesignBillOfMaterials
	{
		IDesign design;
		/// <summary>
		/// Each record holds one quantity entry; update replaces this list with a new one.
		/// </summary>
		Sequence records = new com.objectspace.jgl.Array();

		/// <summary>
		/// DesignBillOfMaterials constructor
		/// </summary>
		public DesignBillOfMaterials(IDesign design)
		{
			this.design = design;
			// Records are built right away, so a new instance already reflects the design.
			update();
		}


		/// <summary>
		/// Adds a RawMatlRecord for the given workspace to the list of records.
		/// </summary>
		/// <param name="itemReference">Product Data ID / reference</param>
		public virtual void addRecord(IDesignWorkspace workspace, string itemReference)
		{
			string number = (string)workspace.getProperty("number");
			string name = (string)workspace.getProperty("name");
			// Quantity starts at 1; update raises it for repeated inclusions.
			records.add(new RawMatlRecord(1, number, name, "", "", "", itemReference));
		}


		/// <summary>
		/// Returns the Design for which this Bill of Materials is being checked
		/// </summary>
		public virtual IDesign Design
		{
			get { return design; }
		}

		/// <summary>
		/// Returns the BOM records as a Sequence of RawMatlRecords
		/// </summary>
		public virtual Sequence Records
		{
			// Returns a copy, so callers cannot add or remove records in this list; the records
			// themselves are shared.
			get { return (Sequence)records.Clone(); }
		}


		/// <summary>
		/// Find a record using the item reference/guid of the underlying
		/// product data.
		/// </summary>
		/// <param name="itemReference"></param>
		/// <returns></returns>
		public virtual RawMatlRecord findRecord(string itemReference)
		{
			// Linear search; the first record with the reference wins. itemReference must not be
			// null.
			ForwardIterator it = records.start();
			while (!it.atEnd())
			{
				RawMatlRecord record = (RawMatlRecord)it.nextElement();
				if (itemReference.Equals(record.ItemReference))
				{
					return record;
				}
			}
			return null;
		}


		/// <summary>
		/// Removes a record
		/// </summary>
		public virtual void removeRecord(RawMatlRecord record)
		{
			records.remove(record);
		}



		/// <summary>
		/// Updates the design bill of materials.  A new set of RawMatlRecords is created.
		/// </summary>
		public virtual void update()
		{
			records.clear();
			// A fresh list replaces the old one, so copies handed out earlier by Records keep
			// their contents.
			records = new com.objectspace.jgl.Array();

			if (design is IDesignPart)
			{
				// A part lists only itself, with an empty item reference.
				addRecord(design.Owner, "");
			}
			else if (design is IDesignAssembly)
			{
				IDesignAssembly assembly = (IDesignAssembly)design;
				ForwardIterator iter = assembly.Inclusions.start();
				while (!iter.atEnd())
				{
					IDesignInclusion inclusion = (IDesignInclusion)iter.nextElement();
					// Inclusions of the same version item reference are merged: three inclusions
					// give one record with quantity 3.
					RawMatlRecord record = findRecord(inclusion.Version.ItemReference);
					if (record == null)
					{
						addRecord(inclusion.IncludedDesign.Owner, inclusion.Version.ItemReference);
					}
					else
					{
						record.Quantity++;
					}
				}
			}
		}
	}
}
