using System;

namespace com.renvonix.engineering
{
	///<summary>
	///	The InsertSurfaceOperationOptions stores and retrieves the options that
	///	used when inserting a surface file into a part file.
	///</summary>
	[Serializable]
	public sealed class InsertSurfaceOperationOptions
	{
		///<summary>This constant is used to indicate a file type of ACIS.</summary>
		public const int SAT_FILE_TYPE = 0;
		///<summary>This constant is used to indicate a file type of IGES.</summary>
		public const int IGES_FILE_TYPE = 1;
		///<summary>This constant is used to indicate a file type of Open Nurbs.</summary>
		public const int OPEN_NURBS_FILE_TYPE = 2;
		///<summary>This constant is used to indicate a file type of MESH.</summary>
		public const int MESH_FILE_TYPE = 3;
		///<summary>This constant is used to indicate an unknown file type.</summary>
		public const int UNKNOWN_FILE_TYPE = -1;
		
	
		///<summary>The constructor creates an InsertSurfaceOperationOptions object
		///	with the default options.</summary>
		public InsertSurfaceOperationOptions()
		{
			
		}
		
		/// <summary>
		/// Copies only these seven fields; the text flag, show-options flag, unit, auto brep flag
		/// and restoreAttributes keep their defaults rather than the source values. A null source
		/// throws.
		/// </summary>
		public InsertSurfaceOperationOptions(InsertSurfaceOperationOptions target)
		{
			stitchOnInsert = target.stitchOnInsert;
			healOnInsert = target.healOnInsert;
			makeTolerantOnInsert = target.makeTolerantOnInsert;
			overrideUnits = target.overrideUnits;
			overrideUnitsCode = target.overrideUnitsCode;
			meshUnitsCode = target.meshUnitsCode;
			fileType = target.fileType;
		}

		///<summary>This method is used to set the number which holds the stitch
		///	algorithm for the insert.</summary>
		public int StitchOnInsert
		{
			set { stitchOnInsert = value; }
			get { return stitchOnInsert;}
		}
	
		///<summary>This method is used to set the boolean which determines if the
		///	healing algorithm is enabled.</summary>
		public bool HealOnInsert
		{
			set { healOnInsert = value; }
			get { return healOnInsert;}
		}
	
		///<summary>This method is used to set the boolean which determines if the
		///	make tolerant algorithm is enabled.</summary>
		public bool MakeTolerantOnInsert
		{
			set { makeTolerantOnInsert = value; }
			get { return makeTolerantOnInsert;}
		}
	
		///<summary>This method is used to set the boolean which determines if the
		///	the user units should be overriden by a user chosen units setting.</summary>
		public bool OverrideUnits
		{
			set { overrideUnits = value; }
			get { return overrideUnits;}
		}

		///<summary>This method is used to set the code which is queried when
		///	determining which unit to override to.</summary>
		public int OverrideUnitsCode
		{
			set { overrideUnitsCode = value; }
			get { return overrideUnitsCode;}
		}

		///<summary>This method is used to set the code which is queried when
		///	determining which unit to use for mesh files.</summary>
		public int MeshUnitsCode
		{
			set { meshUnitsCode = value; }
			get { return meshUnitsCode;}
		}
		
		///<summary>This method is used to set whether the options are shown
		///	when inserting.</summary>
		public bool ShowOptionsOnInsert
		{
			set { showOptionsOnInsert = value; }
			get { return showOptionsOnInsert; }
		}
					
		///<summary>The getisTextFlag method retrieves whether this insert
		///	options object includes text-based files among the files being
		///	inserted.</summary>
		///<returns><b>true</b>, if text-based files are included;
		///	<b>false</b> otherwise.</returns>
		public bool getisTextFlag()
		{
			return isText;
		}
			
		///<summary>The setisTextFlag method establishes whether this insert
		///	options object includes text-based files among the files being
		///	inserted.</summary>
		///<param name ="bisText">true if text-based files are included</param>
		public void setisTextFlag(bool bisText)
		{
			isText = bisText;
		}
		
		///<summary>This variable holds a copy of whether the Last in-progress
		///	surface insert includes text-based files as one of the files being
		///	inserted into a model.</summary>
		private bool isText = true;

		/// <summary>
		/// Holds a stitch algorithm number rather than an on/off flag; zero is the default when
		/// nothing sets it.
		/// </summary>
		private int stitchOnInsert;
		
		private bool healOnInsert;
		
		private bool makeTolerantOnInsert;
		
		private bool overrideUnits;
		
		/// <summary>
		/// Both units codes start at 2, while the fallback unit below starts at 3; the codes and
		/// the fallback are separate settings.
		/// </summary>
		private int overrideUnitsCode = 2;
		
		private int meshUnitsCode = 2;
		
		/// <summary>
		/// Starts true so the options are offered on insert unless turned off.
		/// </summary>
		private bool showOptionsOnInsert = true;

		private bool restoreAttributes;

		/// <summary>
		/// Starts unknown so options not yet tied to a file are not taken for any of the listed
		/// types.
		/// </summary>
		private int fileType = UNKNOWN_FILE_TYPE;
		
		///<summary>This method is used to get/set the file type that the options
		///	were used for.</summary>
		public int FileType
		{
			// Any integer is accepted; nothing limits it to the file type constants.
			set { fileType = value; }
			get { return fileType; }
		}
		
		///<summary>This variable determines what unit to use when the file
		///	being imported does not have a default unit to be used.</summary>
		private int unit = 3;
		
		public int Unit
		{
			get
			{
				return unit;
			}
			set
			{
				// Any integer is accepted without a range check.
				unit = value;
			}
		}

		///<summary>This variable determines whether the abstraction logic should
		///	try to combine multiple brep bodies into one solid thus removing the
		///	redundant mate stuff.</summary>
		private bool autoBrepImporting = false;
		///<summary>This method returns the brep importing mode flag whether the
		///	abstraction logic should try to combine multiple brep bodies into one
		///	solid thus removing the redundant mate stuff. </summary>
		public bool AutoBrepImporting
		{
			get { return autoBrepImporting; }
			set { autoBrepImporting = value; }
		}
	}
}
