/*
 * Loads physical materials from text in which each usable line starts with '*' and holds
 * comma-separated fields: name, density, mass unit, distance unit, category and any number of
 * hatch pattern IDs. The constructor picks which sources to read. retrievePropertiesData turns
 * each string it receives into PhysicalMaterial objects appended to physicalMaterials.
 */
namespace com.renvonix.engineering
{
	using LString = com.renvonix.executive.locale.LString;
	using StringUtil = com.renvonix.utils.StringUtil;
	using Array = com.objectspace.jgl.Array;
	using HashMap = com.objectspace.jgl.HashMap;
    using System.IO;
    using System;
    using com.renvonix.engineering;
    using com.objectspace.jgl;

	[Serializable]
	public class PhysicalMaterialManager : PropertiesDataManager
	{
		private const string CUSTOM_MATERIAL_FILE_NAME = "renvonix_unicode_custom.mtl";
		private const string LOCAL_MATERIAL_FILE_BASE_NAME = "renvonix_unicode.mtl";

		/// <summary>
		/// Setting exactly one flag picks a single source: readCustomDefault alone reads the local
		/// base file name, and readCustomFiles alone reads the custom file name. Both false or both
		/// true fall through to the embedded resource, passed together with both names.
		/// </summary>
		public PhysicalMaterialManager(bool readCustomDefault = false, bool readCustomFiles = false)
		{
			DataProvider = new PropertiesDataProvider();
			if (readCustomDefault && !readCustomFiles)
			{
				readCustomPropertiesFile(null, LOCAL_MATERIAL_FILE_BASE_NAME);
				return;
			}
			else if (!readCustomDefault & readCustomFiles)
			{
				readCustomPropertiesFile(CUSTOM_MATERIAL_FILE_NAME, null);
				return;
			}
			readPropertiesFile(bratenia.Properties.Resources.renvonix_unicode_mtl, CUSTOM_MATERIAL_FILE_NAME, LOCAL_MATERIAL_FILE_BASE_NAME);
		}

		public static byte[] getDefaultRenvonixMaterialFile()
		{
			return bratenia.Properties.Resources.renvonix_default_material;
		}

		private Sequence physicalMaterials = new Array();

		public virtual com.objectspace.jgl.Sequence PhysicalMaterials
		{
			get
			{
				return physicalMaterials;
			}
		}

        protected override void retrievePropertiesData(object file)
		{
			string fileString = (string) file;
			// The name map is local to this call, so duplicate merging covers only one string,
			// while physicalMaterials keeps growing across calls.
			HashMap materialNameMap = new HashMap(false);
			StringReader bufferedReader = new StringReader(fileString);
			string inputLine = null;
			try
			{
			    inputLine = bufferedReader.ReadLine();
				while (inputLine != null)
				{
					try
					{
						if (inputLine.Length == 0 || inputLine[0] != '*')
						{
							inputLine = bufferedReader.ReadLine();
							continue;
						}

						bool nameHasQuotes = false;
						string name = null;
						// Quotes let a name contain commas. For *"A, B",2.5,... the name becomes
						// A, B and the rest is tokenised as *,2.5,... With only one quote mark, no
						// name is taken here and the first token supplies it.
						int quoteIndex = inputLine.IndexOf("\"");
						if (quoteIndex >= 0)
						{
							int secondQuoteIndex = inputLine.IndexOf("\"", quoteIndex + 1);
							if (secondQuoteIndex > 0)
							{
								nameHasQuotes = true;
								name = inputLine.Substring(quoteIndex + 1, secondQuoteIndex - (quoteIndex + 1));
								// Once a quoted name is taken out, a placeholder field is put in
								// front of the rest of the line, so the first token is read and then
								// ignored.
								inputLine = "*" + inputLine.Substring(secondQuoteIndex + 1);
							}
						}

						SupportClass.Tokenizer linetok = new SupportClass.Tokenizer(inputLine,
						    ",", false);

						// Get the name of this material
						string tempName = linetok.NextToken();

						if (!nameHasQuotes)
						{
							// Without quotes, the name is the first token minus its leading '*',
							// and it is not trimmed.
							name = tempName.Substring(1);
						}

						double density = double.Parse(linetok.NextToken(), StringUtil.invariantCultureInfo);

						int massUnitIndex = DelimiterSet.getInternalUnitIndex(linetok.NextToken().Trim());
						int distanceUnitIndex = DelimiterSet.getInternalUnitIndex(linetok.NextToken().Trim());

						string category = linetok.NextToken().Trim();

						Sequence hatchPatternIDs = new Array();
						while (linetok.Count > 0)
						{
							hatchPatternIDs.add(linetok.NextToken().Trim());
						}
						// A line becomes a material only with a positive density, a mass unit of
						// kilograms, grams or LBM, and a distance unit of millimetres,
						// centimetres, metres, inches or feet; other lines are dropped silently.
						if (name != null && density > 0.0 && massUnitIndex != -1 && distanceUnitIndex != -1)
						{
							if (massUnitIndex == DelimiterSet.KILOGRAMS || massUnitIndex == DelimiterSet.GRAMS || massUnitIndex == DelimiterSet.LBM)
							{
								if (distanceUnitIndex == DelimiterSet.MILLIMETERS || distanceUnitIndex == DelimiterSet.CENTIMETERS || distanceUnitIndex == DelimiterSet.METERS || distanceUnitIndex == DelimiterSet.INCHES || distanceUnitIndex == DelimiterSet.FEET)
								{
									// duplicate names update the existing material
									PhysicalMaterial dupMaterial = (PhysicalMaterial)materialNameMap.get(name);
									if (dupMaterial == null)
									{
										PhysicalMaterial pm = new PhysicalMaterial(name, density, massUnitIndex, distanceUnitIndex, category, hatchPatternIDs);
										physicalMaterials.add(pm);
										materialNameMap.add(name, pm);
									}
									else
									{
										// The first entry keeps its list position and hatch
										// pattern IDs, while density, units and category take this
										// later line's values.
										dupMaterial.updateProperties(density, massUnitIndex, distanceUnitIndex, category);
									}
								}
							}
						}
					}
					catch (System.ArgumentOutOfRangeException)
					{
						//no-op
					}
					catch (FormatException)
					{
						//no-op
					}
					// This read comes after the catches, so a line that threw
					// ArgumentOutOfRangeException or FormatException is skipped and parsing goes
					// on.
					inputLine = bufferedReader.ReadLine();
				}
			}
			catch (System.Exception)
			{
				// Any other exception aborts the whole read, and materials added before it stay in
				// physicalMaterials.
				throw new System.SystemException(LString.getLocalizedString("DOM_INVALILD_FORMAT_ON_INPUT", CUSTOM_MATERIAL_FILE_NAME));
			}
		}
	}
}
