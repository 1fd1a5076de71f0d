/*
 * Holds the settings for reading and writing IGES data as a set of bool, int and double fields,
 * with their defaults given in the field initializers. Custom serialization through ISerializable
 * stores every field under its own name, and the private constructor reads them back. When that
 * constructor finds no "writeFlavor" entry, it derives the flavor number from three older boolean
 * flags. UpgradeFromPreADV25SP1 resets twelve fields to their initializer values. Clone returns a
 * field-by-field copy.
 */
using System;
namespace com.renvonix.topology
{
	using SerializationException = System.Runtime.Serialization.SerializationException;
	using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
	using StreamingContext = System.Runtime.Serialization.StreamingContext;

	[Serializable()]
	public class IgesOptions : ICloneable, System.Runtime.Serialization.ISerializable
	{
		internal const long serialVersionUID = -7433903865313482101L;
		/// <summary>
		/// Every default comes from the field initializers, so this constructor has no work to do.
		/// </summary>
		public IgesOptions()
		{
		}
		/// <summary>
		/// The three free-entity read options start as true. The write flags, writeFlavor and
		/// readCopiousToMany start at their type defaults of false or 0.
		/// </summary>
		private bool readProcessFreeCurves = true;
		private bool readProcessFreePoint = true;
		private bool readProcessFreeSurface = true;
		private bool writeMSBO;
		private bool writeTrimSurfaceAsNurbs;
		private int writeFlavor;
		private bool writeBounded143Surface;

		/// <summary>
		/// Stores all 22 fields. The key names and value types must match the GetBoolean, GetInt32
		/// and GetDouble calls in the deserializing constructor; renaming a key here stops
		/// previously saved data from loading.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("writeMSBO", this.writeMSBO);
			info.AddValue("writeTrimSurfaceAsNurbs", this.writeTrimSurfaceAsNurbs);
			info.AddValue("writeFlavor", this.writeFlavor);
			info.AddValue("writeBounded143Surface", this.writeBounded143Surface);
			info.AddValue("readProcessFreeCurves", this.readProcessFreeCurves);
			info.AddValue("readProcessFreePoint", this.readProcessFreePoint);
			info.AddValue("readProcessFreeSurface", this.readProcessFreeSurface);
			info.AddValue("readCopiousToMany", this.readCopiousToMany);
			info.AddValue("readScaleToMM", this.readScaleToMM);
			info.AddValue("readSplitDicontinousEdge", this.readSplitDicontinousEdge);
			info.AddValue("readTrimCurvePreferences", this.readTrimCurvePreferences);
			info.AddValue("writeTrimCurvePreferences", this.writeTrimCurvePreferences);
			info.AddValue("writeEndLineCharacter", this.writeEndLineCharacter);
			info.AddValue("writeWireAsCopious", this.writeWireAsCopious);
			info.AddValue("readPointsPerSpan", this.readPointsPerSpan);
			info.AddValue("readDicontinousToleranceAngle", this.readDicontinousToleranceAngle);
			info.AddValue("readCopiousToStr", this.readCopiousToStr);
			info.AddValue("readUserScale", this.readUserScale);
			info.AddValue("readSplitSplineEdge", this.readSplitSplineEdge);
			info.AddValue("readSpecifyResolution", this.readSpecifyResolution);
			info.AddValue("readUserResolution", this.readUserResolution);
			info.AddValue("writeOverideUnitCode", this.writeOverideUnitCode);
		}

		/// <summary>
		/// Invoked by the formatter during deserialization. Every key except "writeFlavor" must be
		/// present with a matching type, or the Get call throws and deserialization fails.
		/// </summary>
		private IgesOptions(SerializationInfo info, StreamingContext context)
		{
			this.writeMSBO = info.GetBoolean("writeMSBO");
			this.writeTrimSurfaceAsNurbs = info.GetBoolean("writeTrimSurfaceAsNurbs");

			int temp_flavor = 0;
			try
			{
				// GetInt32 throws SerializationException when the key is absent, and that is what
				// switches to the legacy-flag path.
				temp_flavor = info.GetInt32("writeFlavor");
			}
			catch (SerializationException)
			{
				// Older data stores three booleans instead of a flavor number. Only JAMA set gives
				// 3, only Autocad gives 1, and SolidWorks without Autocad or JAMA gives 2. Any
				// other combination gives 0: for example, all three true leaves 0. Any of the
				// three keys that is also missing throws.
				bool writeForSolidWorks = info.GetBoolean("writeForSolidWorks");
				bool writeForAutocad = info.GetBoolean("writeForAutocad");
				bool writeForJAMA = info.GetBoolean("writeForJAMA");
				temp_flavor = 0;
				if (!writeForAutocad && !writeForSolidWorks && writeForJAMA == true)
				{
					temp_flavor = 3;
				}
				else if (writeForAutocad == true && !writeForSolidWorks && !writeForJAMA)
				{
					temp_flavor = 1;
				}
				else if (!writeForAutocad)
				{
					if (writeForSolidWorks == true && writeForJAMA == false)
					{
						temp_flavor = 2;
					}
				}
			}
			// Assigned after the try/catch so that both the new and the legacy path end in the
			// same field.
			this.writeFlavor = temp_flavor;
			this.writeBounded143Surface = info.GetBoolean("writeBounded143Surface");
			this.readProcessFreeCurves = info.GetBoolean("readProcessFreeCurves");
			this.readProcessFreePoint = info.GetBoolean("readProcessFreePoint");
			this.readProcessFreeSurface = info.GetBoolean("readProcessFreeSurface");
			this.readCopiousToMany = info.GetBoolean("readCopiousToMany");
			this.readScaleToMM = info.GetBoolean("readScaleToMM");
			// Read as an int, not a bool, despite the verb-like name; the type here must stay in
			// step with the AddValue call and the field.
			this.readSplitDicontinousEdge = info.GetInt32("readSplitDicontinousEdge");
			this.readTrimCurvePreferences = info.GetInt32("readTrimCurvePreferences");
			this.writeTrimCurvePreferences = info.GetInt32("writeTrimCurvePreferences");
			this.writeEndLineCharacter = info.GetInt32("writeEndLineCharacter");
			this.writeWireAsCopious = info.GetBoolean("writeWireAsCopious");
			this.readPointsPerSpan = info.GetInt32("readPointsPerSpan");
			this.readDicontinousToleranceAngle = info.GetDouble("readDicontinousToleranceAngle");
			this.readCopiousToStr = info.GetBoolean("readCopiousToStr");
			this.readUserScale = info.GetDouble("readUserScale");
			this.readSplitSplineEdge = info.GetBoolean("readSplitSplineEdge");
			this.readSpecifyResolution = info.GetInt32("readSpecifyResolution");
			this.readUserResolution = info.GetDouble("readUserResolution");
			this.writeOverideUnitCode = info.GetInt32("writeOverideUnitCode");
		}

		public const string IGES_OPTIONS_KEY = "IGES";
		public virtual bool WriteMSBO
		{
			get
			{
				return this.writeMSBO;
			}
			set
			{
				this.writeMSBO = value;
			}
		}

		public virtual bool WriteTrimSurfaceAsNurbs
		{
			get
			{
				return this.writeTrimSurfaceAsNurbs;
			}
			set
			{
				this.writeTrimSurfaceAsNurbs = value;
			}
		}

		public virtual int WriteFlavor
		{
			get
			{
				return this.writeFlavor;
			}
			set
			{
				this.writeFlavor = value;
			}
		}

		public virtual bool WriteBounded143Surface
		{
			get
			{
				return this.writeBounded143Surface;
			}
			set
			{
				this.writeBounded143Surface = value;
			}
		}



		public virtual bool ReadProcessFreeCurves
		{
			get
			{
				return this.readProcessFreeCurves;
			}
			set
			{
				this.readProcessFreeCurves = value;
			}
		}

		public virtual bool ReadProcessFreePoint
		{
			get
			{
				return this.readProcessFreePoint;
			}
			set
			{
				this.readProcessFreePoint = value;
			}
		}

		public virtual bool ReadProcessFreeSurface
		{
			get
			{
				return this.readProcessFreeSurface;
			}
			set
			{
				this.readProcessFreeSurface = value;
			}
		}

		private bool readCopiousToMany;

		public virtual bool ReadCopiousToMany
		{
			get
			{
				return this.readCopiousToMany;
			}
			set
			{
				this.readCopiousToMany = value;
			}
		}

		private bool readScaleToMM;

		public virtual bool ReadScaleToMM
		{
			get
			{
				return this.readScaleToMM;
			}
			set
			{
				this.readScaleToMM = value;
			}
		}

		private int readSplitDicontinousEdge;

		public virtual int ReadSplitDicontinousEdge
		{
			get
			{
				return this.readSplitDicontinousEdge;
			}
			set
			{
				this.readSplitDicontinousEdge = value;
			}
		}

		private int readTrimCurvePreferences;

		public virtual int ReadTrimCurvePreferences
		{
			get
			{
				return this.readTrimCurvePreferences;
			}
			set
			{
				this.readTrimCurvePreferences = value;
			}
		}

		private int writeOverideUnitCode = 2;

		public virtual int WriteOverideUnitCode
		{
			get
			{
				return this.writeOverideUnitCode;
			}
			set
			{
				this.writeOverideUnitCode = value;
			}
		}

		private int writeTrimCurvePreferences = 3;

		public virtual int WriteTrimCurvePreferences
		{
			get
			{
				return this.writeTrimCurvePreferences;
			}
			set
			{
				this.writeTrimCurvePreferences = value;
			}
		}

		private int writeEndLineCharacter = 2;

		public virtual int WriteEndLineCharacter
		{
			get
			{
				return this.writeEndLineCharacter;
			}
			set
			{
				this.writeEndLineCharacter = value;
			}
		}

		private bool writeWireAsCopious = false;

		public virtual bool WriteWireAsCopious
		{
			get
			{
				return this.writeWireAsCopious;
			}
			set
			{
				this.writeWireAsCopious = value;
			}
		}

		private int readPointsPerSpan = -1;

		public virtual int ReadPointsPerSpan
		{
			get
			{
				return this.readPointsPerSpan;
			}
			set
			{
				this.readPointsPerSpan = value;
			}
		}

		private double readDicontinousToleranceAngle = 0.0;

		public virtual double ReadDicontinousToleranceAngle
		{
			get
			{
				return this.readDicontinousToleranceAngle;
			}
			set
			{
				this.readDicontinousToleranceAngle = value;
			}
		}

		private bool readCopiousToStr = true;

		public virtual bool ReadCopiousToStr
		{
			get
			{
				return this.readCopiousToStr;
			}
			set
			{
				this.readCopiousToStr = value;
			}
		}

		private double readUserScale = 1.0;

		public virtual double ReadUserScale
		{
			get
			{
				return this.readUserScale;
			}
			set
			{
				this.readUserScale = value;
			}
		}


		private bool readSplitSplineEdge;

		public virtual bool ReadSplitSplineEdge
		{
			get
			{
				return this.readSplitSplineEdge;
			}
			set
			{
				this.readSplitSplineEdge = value;
			}
		}

		private int readSpecifyResolution = 1;

		public virtual int ReadSpecifyResolution
		{
			get
			{
				return this.readSpecifyResolution;
			}
			set
			{
				this.readSpecifyResolution = value;
			}
		}

		/// <summary>
		/// The property exposing this field is named UserResolution, while the field and its
		/// serialization key keep the read prefix.
		/// </summary>
		private double readUserResolution = -1.00;

		public virtual double UserResolution
		{
			get
			{
				return this.readUserResolution;
			}
			set
			{
				this.readUserResolution = value;
			}
		}

		/// <summary>
		/// Prefixes the list with the base ToString, which for object is the full type name. After
		/// that comes one line per field, in an order slightly different from the serialization
		/// order.
		/// </summary>
		public override string ToString()
		{
			return base.ToString() + "\n[ writeMSBO = " + writeMSBO + "\n writeTrimSurfaceAsNurbs = " + writeTrimSurfaceAsNurbs + "\n writeFlavor = " + writeFlavor + "\n writeBounded143Surface = " + writeBounded143Surface + "\n readProcessFreeCurves = " + readProcessFreeCurves + "\n readProcessFreePoint = " + readProcessFreePoint + "\n readProcessFreeSurface = " + readProcessFreeSurface + "\n readCopiousToMany = " + readCopiousToMany + "\n readScaleToMM = " + readScaleToMM + "\n readSplitDicontinousEdge = " + readSplitDicontinousEdge + "\n readTrimCurvePreferences = " + readTrimCurvePreferences + "\n writeTrimCurvePreferences = " + writeTrimCurvePreferences + "\n writeEndLineCharacter = " + writeEndLineCharacter + "\n writeOverideUnitCode = " + writeOverideUnitCode + "\n writeWireAsCopious = " + writeWireAsCopious + "\n readPointsPerSpan = " + readPointsPerSpan + "\n readDicontinousToleranceAngle = " + readDicontinousToleranceAngle + "\n readCopiousToStr = " + readCopiousToStr + "\n readUserScale = " + readUserScale + "\n readSplitSplineEdge = " + readSplitSplineEdge + "\n readSpecifyResolution = " + readSpecifyResolution + "\n readUserResolution = " + readUserResolution + " ]";
		}

		/// <summary>
		/// Each of the twelve assignments writes the same value that the field initializer gives a
		/// new instance. The ten fields not listed, such as scale, resolution and unit code, are
		/// left untouched. A null argument throws NullReferenceException.
		/// </summary>
		public static void UpgradeFromPreADV25SP1(IgesOptions targetOptions)
		{
			targetOptions.writeMSBO = false;
			targetOptions.writeTrimSurfaceAsNurbs = false;
			targetOptions.writeFlavor = 0;
			targetOptions.writeBounded143Surface = false;
			targetOptions.writeTrimCurvePreferences = 3;
			targetOptions.writeEndLineCharacter = 2;
			targetOptions.writeWireAsCopious = false;
			targetOptions.readProcessFreeCurves = true;
			targetOptions.readProcessFreeSurface = true;
			targetOptions.readProcessFreePoint = true;
			targetOptions.readCopiousToMany = false;
			targetOptions.readTrimCurvePreferences = 0;
		}

		/// <summary>
		/// Every field is a bool, int or double, so the shallow MemberwiseClone already yields a
		/// fully independent copy.
		/// </summary>
		public virtual object Clone()
		{
			return MemberwiseClone();
		}

	}

}
