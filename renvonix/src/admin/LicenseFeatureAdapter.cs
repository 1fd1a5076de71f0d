/*
 * Answers licence questions for the rest of the program by reading a LicenseKey supplied through
 * the constructor or SetLicenseKey, which may replace it at any time. Most gates return false when
 * no key is held; otherwise they ask the key whether one LicensedFeature is enabled, through
 * isBitSet. ShowAdvertisements and AssemblyUniquePartRestricted instead return true without a key,
 * and mayFileTypeAvailableForAtom then allows every file type. A few gates combine other gates or
 * read the key's type, data or product fields rather than a feature flag. The gates are virtual
 * and some call each other, so overriding one changes the results of those built on it.
 */
using com.renvonix.executive.license;

namespace com.renvonix.admin
{
	public class LicenseFeatureAdapter
	{
		public const int SCHEMA_V0 = 0;

		/// <summary>
		/// These are the values PhotoRenderAccess returns; getMayUseAddOn treats only
		/// PHOTORENDER_NONE as no access.
		/// </summary>
		public const int PHOTORENDER_NONE = 0;
		public const int PHOTORENDER_FOUNDATION = 1;
		public const int PHOTORENDER_INDUSTRIAL = 2;

		/// <summary>
		/// Multiplier applied to the key's LicenseTypeData to get the unique part limit.
		/// </summary>
		private const int PART_RESTRICTION_FACTOR = 5;

		/// <summary>
		/// Null until a key is supplied; each gate that reaches isBitSet checks it first, because
		/// isBitSet dereferences it without a check.
		/// </summary>
		private LicenseKey licenseKey;

		public virtual void SetLicenseKey(LicenseKey licenseKey)
		{
			this.licenseKey = licenseKey;
		}

		/// <summary>
		/// Zero with no key; otherwise five times LicenseTypeData, so a key whose data is 4 yields
		/// 20. AssemblyUniquePartRestricted says whether this limit applies.
		/// </summary>
		public virtual int AssemblyUniquePartRestriction
		{
			get
			{
				if (licenseKey == null)
				{
					return 0;
				}
				return PART_RESTRICTION_FACTOR * licenseKey.LicenseTypeData;
			}
		}

		public virtual bool MayConnectToADS
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature.RENVONIX_SERVER_OPTION);
			}
		}

		public virtual bool MayCreateRepositories
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature.DOM_REPOSITORY_CREATION_OPTION);
			}
		}

		public virtual bool MayRun64Bit
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature._64_BIT_OPTION);
			}
		}

		public virtual bool MayUseAdvancedImportExport
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature.ADVANCED_IMPORTEXPORT_OPTION);
			}
		}

		public virtual bool MayUseAdvancedDrawing
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature.ADVANCED_DRAWINGS);
			}
		}

		public virtual bool MayUseAdvancedPartModeling
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature.ADVANCED_PART_MODELING);
			}
		}

		public virtual bool MayUseFullPublishing
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature.FULL_PUBLISHING_OPTION);
			}
		}

		public virtual bool MayUseAlibrevault
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature.ADVANCED_DATASHARING_OPTION);
			}
		}

		public virtual bool MayUseRenvonixTranslate
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature.ADVANCED_TRANSLATION_OPTION);
			}
		}

		public virtual bool MayUseDirectEditing
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature.DIRECT_EDIT_OPTION);
			}
		}

		public virtual bool MayUseAssemblies
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				// False only for LicenseType 6 with LicenseTypeData 0. Type 6 with data 3 allows
				// assemblies, with a part limit of 15, and any other type allows them whatever its
				// data.
				return licenseKey.LicenseType != 6 || licenseKey.LicenseTypeData != 0;
			}
		}

		public virtual bool MayUseBoms
		{
			get
			{
				// Needs no null check of its own, because both gates return false without a key;
				// both feature flags must be on.
				return MayUseDrawings && MayUseAdvancedDrawing;
			}
		}

		public virtual bool MayUseDesignConfigurations
		{
			get
			{
				// Follows the same null rule as the other gates, written as a short-circuit so
				// isBitSet runs only when a key is held.
				return licenseKey != null && isBitSet(LicensedFeature.DESIGN_CONFIGURATION_OPTION);
			}
		}

		public virtual bool MayUseDrawings
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature.DRAWINGS);
			}
		}

		public virtual bool MayUseSheetMetal
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature.SHEET_METAL_OPTION);
			}
		}

		public virtual bool MayViewRepositories
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature.DOM_REPOSITORY_VIEW_OPTION);
			}
		}

		public virtual bool MayUseAdvancedSheetMetal1
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature.ADVANCED_SHEETMETAL_OPTION_1);
			}
		}

		public virtual bool MayUseAdvancedSheetMetal2
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature.ADVANCED_SHEETMETAL_OPTION_2);
			}
		}

		public virtual bool MayUseSurfacingBasic
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature.SURFACING_OPTION_1);
			}
		}

		public virtual bool MayUseSurfacingAdvanced
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature.SURFACING_OPTION_2);
			}
		}

		public virtual bool MayUseZensaNor
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature.ADVANCED_VAULT_OPTION);
			}
		}

		public virtual bool mayFileTypeAvailableForAtom(int fileType)
		{
			// Only keys whose ProductID is 4 are filtered; for any other product, or with no key
			// at all, every file type is allowed.
			if (licenseKey != null && licenseKey.ProductID == 4)
			{
				// For product 4, file types 1, 2 and 3 pass, while 0 and every other value,
				// including negative ones, are refused.
				switch (fileType)
				{
				case 0:
					return false;
				case 1:
					return true;
				case 2:
					return true;
				case 3:
					return true;
				default:
					return false;
				}
			}
			else
			{
				return true;
			}
		}

		// Returns values 0, 1 or 2 - specifying the kind of PhotoRender rendering access is enabled
		public virtual int PhotoRenderAccess
		{
			get
			{
				int access = PHOTORENDER_NONE;
				if (licenseKey == null)
				{
					access = PHOTORENDER_NONE;
				}
				else
				{
					int likeAccess = PHOTORENDER_NONE;
					// The industrial flag is tested first, so a key with both flags set reports
					// PHOTORENDER_INDUSTRIAL.
					if (isBitSet(LicensedFeature.PHOTORENDER_IND))
					{
						likeAccess = PHOTORENDER_INDUSTRIAL;
					}
					else if (isBitSet(LicensedFeature.PHOTORENDER_FOUNDATION))
					{
						likeAccess = PHOTORENDER_FOUNDATION;
					}

					// The tier found above is granted only for a subscription key or one whose
					// IsLicenseValidNow is true. For example, both flags set on a non-subscription
					// key that is not valid now still returns PHOTORENDER_NONE.
					if (licenseKey.IsSubscriptionKey || licenseKey.IsLicenseValidNow)
					{
						access = likeAccess;
					}
				}
				return access;
			}
		}

		public virtual bool ShowAdvertisements
		{
			get
			{
				if (licenseKey == null)
				{
					return true;
				}
				// The flag is inverted: a key with STANDARD_ADVERTISEMENTS enabled hides
				// advertisements, while no key, or a key without that flag, shows them.
				return !isBitSet(LicensedFeature.STANDARD_ADVERTISEMENTS);
			}
		}

		public virtual bool AssemblyUniquePartRestricted
		{
			get
			{
				if (licenseKey == null)
				{
					return true;
				}
				// With no key the restriction is assumed; with a key it applies only to
				// LicenseType 6, the same type MayUseAssemblies checks.
				return licenseKey.LicenseType == 6;
			}
		}
		
		public virtual bool MayUseAssemblyFeature
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature.LARGE_ASSEMBLY_OPTION);
			}
		}
	
		public virtual bool MayUseGlobalParameters
		{
			get
			{
				if (licenseKey == null)
				{
					return false;
				}
				return isBitSet(LicensedFeature.GLOBAL_PARAMETERS_OPTION);
			}
		}		

		public LicenseFeatureAdapter()
		{
		}

		/// <summary>
		/// Goes through the virtual SetLicenseKey, so a subclass override also sees a key given at
		/// construction.
		/// </summary>
		public LicenseFeatureAdapter(LicenseKey licenseKey)
		{
			SetLicenseKey(licenseKey);
		}

		public virtual bool getMayUseAddOn(LicensedFeature addOnID)
		{
			if (licenseKey == null)
			{
				return false;
			}
			int productID = licenseKey.ProductID;


			// Old style "ADDON" options
			switch (addOnID)
			{
				// Both PhotoRender IDs resolve through PhotoRenderAccess, so they honour its
				// subscription and validity check, and either one is true when any tier is
				// granted. Asking for PHOTORENDER_IND on a valid key that has only the foundation
				// flag returns true.
				case LicensedFeature.PHOTORENDER_FOUNDATION:
				case LicensedFeature.PHOTORENDER_IND:
					return this.PhotoRenderAccess != LicenseFeatureAdapter.PHOTORENDER_NONE;

				// Any other ID is a plain feature-flag lookup on the key.
				default:
					return isBitSet(addOnID);
			}
		}
		/// <summary>
		/// The caller must have checked licenseKey for null.
		/// </summary>
		private bool isBitSet(LicensedFeature feature)
		{
			return licenseKey.IsFeatureEnabled(feature);
		}
	}
}
