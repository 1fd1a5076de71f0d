/*
 * Describes a part design by combining design, component, suppression, naming, configuration-host
 * and centre-of-mass contracts, and adds access to the part's solid, section, sheet-metal and
 * surface bodies. Most body and surface queries take a configuration id typed through the local
 * Nullable alias, which stands for int?, so callers may pass null. It also exposes mirror-type
 * sampling, cosmetic thread lookups, history and state dumps, and spreadsheet parameter support.
 */
namespace com.renvonix.design
{

	using com.renvonix.engineering;
	using com.renvonix.geometry;
	using com.renvonix.net;
	using com.renvonix.topology;
	using com.renvonix.utils;
	using com.objectspace.jgl;
	using Nullable = System.Nullable<int>;
    using System.Collections.Generic;
    using System;

    ////////////////////////////////////////////////////////////////////////////////////////////////
    // Interface IDesignPart
    public interface IDesignPart : IDesign, IDesignComponent, ISuppressible, INameProducer, IDesignConfigurationsHost, ICenterMass
    {

			////////////////////////////////////////////////////////////////////////////////////////////////
			//property:
			//	SectionBody:
			//
			ISolidBody SectionBody { get; }

		////////////////////////////////////////////////////////////////////////////////////////////////
		//property:
		//	SolidBody:
		//
		ISolidBody SolidBody { get; }

		////////////////////////////////////////////////////////////////////////////////////////////////
		//property:
		//	SolidBodyAvailable:
		//
		bool SolidBodyAvailable { get; }

		////////////////////////////////////////////////////////////////////////////////////////////////
		//property:
		//	SheetMetalAnchor:
		//
		ISheetMetalAnchor SheetMetalAnchor { get; }

		////////////////////////////////////////////////////////////////////////////////////////////////
		//property:
		//	SheetMetalPart:
		//
		bool SheetMetalPart { get; }

		bool CatalogFeaturePart { get; }

		/// <summary>
		/// Returns the flattened sheet-metal body for a given product version.
		/// </summary>
		ISolidBody getSMBodyFlattenCopy(ProductVersion viewProductVersion);

		bool FlattenableSheetMetalPart { get; }

		/// <summary>
		/// Both readable and settable, so callers can replace the dedicated assembly at any time.
		/// </summary>
		IDesignAssembly CurrentDedicatedAssembly { get; set; }

		bool PreservePreV91Flanges { get; set; }


		////////////////////////////////////////////////////////////////////////////////////////////////
		//method:
		//	clearSectionBody:
		//
		void clearSectionBody();

		////////////////////////////////////////////////////////////////////////////////////////////////
		//method:
		//	getSolidBodyForConfiguration:
		//
		ISolidBody getSolidBodyForConfiguration(Nullable configurationId);
		/// <summary>
		/// Forms a two-way lookup with getDesignSurfaceForSurfaceBody, although only this direction
		/// takes a configuration id.
		/// </summary>
		ISurfaceBody getSurfaceBodyForDesignSurface(IDesignSurface targetSurface, Nullable configID);
		IDesignSurface getDesignSurfaceForSurfaceBody(ISurfaceBody targetBody);
		List<ISurfaceBody> getSurfaceBodiesForConfiguration(Nullable configID);
		////////////////////////////////////////////////////////////////////////////////////////////////
		//method:
		//	clearSMFlattenBody:
		//
		void clearSMFlattenBody(ISolidBody body);

		////////////////////////////////////////////////////////////////////////////////////////////////
		//method:
		//	getSurfaces:
		//
		Sequence getSurfaces(Nullable configID);
		/// <summary>
		/// Returns a JGL HashMap of overridden colours for the configuration.
		/// </summary>
		HashMap getConfigOverridenColorMap(Nullable configID);

		////////////////////////////////////////////////////////////////////////////////////////////////
		//method:
		//	getExtentsForState:
		//
		ExtentXYZ getExtentsForState(int stateID);

			/// <summary>
			/// Takes a plain int configuration id, unlike the nullable ids elsewhere, and returns
			/// both corners through out parameters.
			/// </summary>
			void getAlignedBoundingBox(VectorXYZ xAxis, VectorXYZ yAxis, int configurationID, out PointXYZ lowBoundPoint, out PointXYZ highBoundPoint);

			////////////////////////////////////////////////////////////////////////////////////////////////
			//method:
			//	dumpHistory:
			//
			void dumpHistory(bool includeDeltaStates, bool includeBulletinBoards, bool includeBulletins, bool includeBulletinDescriptions);

			////////////////////////////////////////////////////////////////////////////////////////////////
			//method:
			//	dumpStates:
			//
			void dumpStates();

			////////////////////////////////////////////////////////////////////////////////////////////////
			//method:
			//	prepareSMBodyForUnbendRebend:
			//
			void prepareSMBodyForUnbendRebend(IDesignSession session);


			bool HasAssmFeatConfigs { get; }

			/// <summary>
			/// The sample size is bounded by a percentage and by minimum and maximum counts; the
			/// count actually used comes back through actualSampleSize, and each result pairs a
			/// mirror type with a double and an int.
			/// </summary>
			List<KeyValuePair<MirrorComponentType, KeyValuePair<double, int>>> getOrderedMirrorTypes(
				Nullable configID,
				TransformXYZ memberTransform,
				PlaneXYZ mirrorPlane,
				double samplePercentage,
				int minSampleSize,
				int maxSampleSize,
				out int actualSampleSize);

			TransformXYZ getMirrorComponentTypeTransform(MirrorComponentType mirrorType, Nullable configID, TransformXYZ memberTransform, PlaneXYZ mirrorPlane);

			/// <summary>
			/// Takes a plain int configId, so null cannot be passed here as it can to the other
			/// per-configuration queries.
			/// </summary>
			Sequence getAllCosmeticThreadInformationForConfiguration(int configId);
			bool isOnlyMirrorPart();
			TransformXYZ getMirrorOnlyPartTransform();

			bool hasLegacyCosmeticThreads(Nullable configID);

			/// <summary>
			/// The bool result reports success; as out parameters, both location and axis are still
			/// assigned when it returns false.
			/// </summary>
			bool findFlangeHotSpotLocation(int targetStateID, out PointXYZ hotSpotLocation, out VectorXYZ hotSpotAxis);

			/////////////////////////////////////////////////////////////////////  Spreadsheets Support  /////////////////////////////////////////////////////////////////////////


			SpreadsheetAnchor SpreadsheetAnchor { get; }

			/// <summary>
			/// The anchor is passed by ref, so the implementation may replace the caller's
			/// reference and not only update it.
			/// </summary>
			void updateSpreadsheetAnchorInputCurrentValues(ref SpreadsheetAnchor targetAnchor);

			void convertSpreadsheetParamsToRenvonixParams();

		}

}
