/*
 * Holds one spreadsheet row of thread data, filled one cell at a time through add. add matches the
 * column label exactly (case-sensitive) against the top-level labels, then always passes the same
 * label and value on to addInternalThread and addExternalThread. The three label sets do not
 * overlap, so each label lands in at most one field, and a label none of them knows is ignored.
 * Numeric columns are parsed only when the text is non-null and non-empty, so a blank cell keeps
 * the field's earlier value, which is zero by default. ExcelThreadReader sets sheetId, sheetName,
 * threadSeriesUnit and threadDefinitionType directly after the row is parsed.
 */
using System;
using com.renvonix.engineering;
using com.objectspace.jgl;



namespace com.renvonix.engineering
{
	public class ADExcelThreadData
	{
		/// <summary>
		/// Both stay 0 when their cell is blank; the reader collects size into its per-sheet list
		/// of distinct sizes, so a blank Size adds 0 there.
		/// </summary>
		public double size = 0, threadsPerInch = 0;
		/// <summary>
		/// The empty-string defaults matter: the reader drops a row whose displayInUI or
		/// designation is still "", and it lowercases favorite to test for "yes".
		/// </summary>
		public System.String sheetName, favorite = "", displayInUI = "", suffix = "", designation = "", customName = "", threadSeriesUnit = "";
		public int sheetId;
		
		/// <summary>
		/// Both sub-objects exist from construction, so the add helpers write into them without
		/// null checks.
		/// </summary>
		public InternalThreadData internalThread = new InternalThreadData();
		public com.renvonix.engineering.ExternalThreadData externalThread = new com.renvonix.engineering.ExternalThreadData();
		public System.String threadDefinitionType = "";
		
		/// <summary>
		/// Example: ("Size", "0.25") sets size to 0.25; ("Size", "") leaves size unchanged;
		/// non-numeric text makes Double.Parse throw a FormatException back to the caller.
		/// </summary>
		public void  add(System.String propertyName, System.String value)
		{
			if (propertyName.Equals("Favorite (put Yes)"))
				favorite = value;
			else if (propertyName.Equals("Display In UI"))
				displayInUI = value;
			else if (propertyName.Equals("Size"))
			{
				if (value != null && !value.Equals(""))
					size = System.Double.Parse(value);
			}
			else if (propertyName.Equals("Suffix"))
				suffix = value;
			else if (propertyName.Equals("Designation"))
				designation = value;
			else if (propertyName.Equals("Custom Name"))
				customName = value;
			else if (propertyName.Equals("Threads Per Inch"))
				if (value != null && !value.Equals(""))
					threadsPerInch = System.Double.Parse(value);
			// These run for every label, including ones already matched above; they match only
			// labels of their own.
			addInternalThread(propertyName, value);
			addExternalThread(propertyName, value);
		}
		/// <summary>
		/// Tap Drill, Thread Depth and Runouts exist only on the internal side.
		/// </summary>
		private void  addInternalThread(System.String propertyName, System.String value)
		{
			if (propertyName.Equals("Internal Class"))
				internalThread.ClassName = value;
			else if (propertyName.Equals("Internal Major Diameter Max"))
			{
				if (value != null && !value.Equals(""))
					internalThread.MajorDiaMax = System.Double.Parse(value);
			}
			else if (propertyName.Equals("Internal Major Diameter Min"))
			{
				if (value != null && !value.Equals(""))
					internalThread.MajorDiaMin = System.Double.Parse(value);
			}
			else if (propertyName.Equals("Internal Pitch Diameter Max"))
			{
				if (value != null && !value.Equals(""))
					internalThread.PitchDiaMax = System.Double.Parse(value);
			}
			else if (propertyName.Equals("Internal Pitch Diameter Min"))
			{
				if (value != null && !value.Equals(""))
					internalThread.PitchDiaMin = System.Double.Parse(value);
			}
			else if (propertyName.Equals("Internal Minor Diameter Max"))
			{
				if (value != null && !value.Equals(""))
					internalThread.MinDiaMax = System.Double.Parse(value);
			}
			else if (propertyName.Equals("Internal Minor Diameter Min"))
			{
				if (value != null && !value.Equals(""))
					internalThread.MinDiaMin = System.Double.Parse(value);
			}
			else if (propertyName.Equals("Tap Drill"))
			{
				if (value != null && !value.Equals(""))
					internalThread.TapDrill = System.Double.Parse(value);
			}
			else if (propertyName.Equals("Thread Depth"))
			{
				if (value != null && !value.Equals(""))
					internalThread.threadDepth = System.Double.Parse(value);
			}
			else if (propertyName.Equals("Runouts"))
				if (value != null && !value.Equals(""))
					internalThread.runouts = System.Double.Parse(value);
		}
		/// <summary>
		/// Mirrors the internal diameter labels with the External prefix; there are no tap drill,
		/// depth or runout columns here.
		/// </summary>
		private void  addExternalThread(System.String propertyName, System.String value)
		{
			if (propertyName.Equals("External Class"))
				externalThread.ClassName = value;
			else if (propertyName.Equals("External Major Diameter Max"))
			{
				if (value != null && !value.Equals(""))
					externalThread.MajorDiaMax = System.Double.Parse(value);
			}
			else if (propertyName.Equals("External Major Diameter Min"))
			{
				if (value != null && !value.Equals(""))
					externalThread.MajorDiaMin = System.Double.Parse(value);
			}
			else if (propertyName.Equals("External Pitch Diameter Max"))
			{
				if (value != null && !value.Equals(""))
					externalThread.PitchDiaMax = System.Double.Parse(value);
			}
			else if (propertyName.Equals("External Pitch Diameter Min"))
			{
				if (value != null && !value.Equals(""))
					externalThread.PitchDiaMin = System.Double.Parse(value);
			}
			else if (propertyName.Equals("External Minor Diameter Max"))
			{
				if (value != null && !value.Equals(""))
					externalThread.MinDiaMax = System.Double.Parse(value);
			}
			else if (propertyName.Equals("External Minor Diameter Min"))
				if (value != null && !value.Equals(""))
					externalThread.MinDiaMin = System.Double.Parse(value);
		}
	}
}
