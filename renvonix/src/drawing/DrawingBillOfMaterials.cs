/*
 * Holds the settings of a drawing bill of materials: the design it lists, an origin, a scale and a
 * block template, plus a sequence of block instances used as records. addRecord and removeRecord
 * edit that sequence in place, and Records returns the same sequence object, so callers see later
 * changes.
 */
using com.renvonix.engineering;
using com.renvonix.design;
using com.renvonix.geometry;
using com.objectspace.jgl;
using System;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.drawing
{

	public class DrawingBillOfMaterials
	{

		private PointUV origin;
		private IDesign design;
		private IDrawingSheet startsheet;
		private Sequence BOMrecords = new Array();
		private double scale;
		private IBlockDefinition template;

		public DrawingBillOfMaterials(IDesign design)
		{
			this.design = design;
		}

		public virtual IDesign Design
		{
			get => design;
			set => design = value;
		}

		public virtual PointUV Origin
		{
			get => origin;
			set => origin = value;
		}

		public virtual void addRecord(IBlockInstance record)
		{
			BOMrecords.add(record);
		}

		public virtual void removeRecord(IBlockInstance record)
		{
			BOMrecords.remove(record);
		}

		public virtual Sequence Records => BOMrecords;

		public virtual double Scale
		{
			get => scale;
			set => scale = value;
		}

		public virtual IDrawingSheet Sheet => startsheet;

		public virtual IBlockDefinition Template
		{
			get => template;
			set => template = value;
		}
	}
}
