/*
 * Holds one printer's settings for model checks: name, type, identifier, build volume, eight check
 * flags, numeric criteria, extra string options and a bit mask of enabled evaluation types.
 * Setting EnableEvalTypes also recomputes a default mask through a shared provider, which clears
 * the Interlocking bit for two printer identifiers. setCheckOptionsByDefaultValue then turns on
 * the check flags whose bits remain, and getFilterCheckingTypes turns the flags back into bits. Id
 * must be set before EnableEvalTypes, because the default is computed from the Id at that moment
 * and is not recomputed when Id changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using com.renvonix.geometry;

namespace com.renvonix.design
{
    public class PrinterData : ICloneable
    {
        /// <summary>
        /// Mask of enabled evaluation types, using EvaluationTypes bit values.
        /// </summary>
        private long enableEvalTypes;
        /// <summary>
        /// Derived from enableEvalTypes by the provider whenever the property setter runs. It is 0
        /// until then, because the constructor writes the fields directly and Clone only copies the
        /// stored value.
        /// </summary>
        private long enableEvalTypesDefalutValue;

        public PrinterData()
        {
            Name = "empty";
            Type = "empty";
            // Default build volume of 7 on each axis, in the unit named by volumeBoxSizeUnit; the
            // criteria doubles are left at 0.
            VolumeBoxSize = new PointXYZ(7, 7, 7);
            CheckModelSize = false;
            CheckWallThickNess = false;
            CheckGapThickness = false;
            CheckVoid = false;
            CheckBottleNeck = false;
            CheckOverhang = false;
            CheckManifoldSolid = false;
            CheckInterlocking = false;

            // Assigned to the field, not the property, so the default mask is not computed and
            // stays 0 until EnableEvalTypes is set.
            enableEvalTypes = (long)PrinterData.EvaluationTypes.AllTypes;

            enableEvalTypesDefalutValue = 0;

            Layer_Thickness = 0.01;

            Id = "";

            additionalOptionPair = new Dictionary<string, string>();
        }

        #region Elements
        //header information:
        public string Name { get; set; }
        public string Type { get; set; }
        public PointXYZ VolumeBoxSize { get; set; }
        public bool CheckModelSize { get; set; }
        public bool CheckWallThickNess { get; set; }
        public bool CheckGapThickness { get; set; }
        public bool CheckVoid { get; set; }
        public bool CheckBottleNeck { get; set; }
        public bool CheckOverhang { get; set; }
        public bool CheckManifoldSolid { get; set; }
        public bool CheckInterlocking { get; set; }
        public double GapThicknessCrit { get; set; }
        public double WallThicknessCrit { get; set; }
        public double BottleneckCrit { get; set; }
        public double InterlockingCrit { get; set; }
        public double OverhangDegree { get; set; }
        public double OverhangLength { get; set; }
        public double Layer_Thickness { get; set; }
        public string Id { get; set; }
        public Dictionary<string, string> additionalOptionPair { get; set; }

        public long EnableEvalTypes
        {
            get { return enableEvalTypes; }
            set
            {
                // The field must be assigned before the provider runs, because the provider reads
                // the new mask through the getter. Example: with Id equal to one of the provider's
                // keys and value AllTypes (524415), the default becomes 524407, which is AllTypes
                // without Interlocking (8).
                enableEvalTypes = value;

                //initail control value is implemented in below method when control value will be set by this setter
                enableEvalTypesDefalutValue = printerOptDefaultValueProvider.getDefaultSetValue( this );
            }
        }

        public long EnableEvalTypesDefalutValue
        {
            get { return enableEvalTypesDefalutValue; }
        }



        #endregion

        #region Methods

        /// <summary>
        /// Turns all eight check flags off; the masks, criteria and options are left unchanged.
        /// </summary>
        public void clearCheckResult()
        {
            CheckModelSize = false;
            CheckWallThickNess = false;
            CheckGapThickness = false;
            CheckVoid = false;
            CheckBottleNeck = false;
            CheckOverhang = false;
            CheckManifoldSolid = false;
            CheckInterlocking = false;
        }

        /// <summary>
        /// Copies every setting. The two masks are copied through their fields, so the provider is
        /// not rerun. Options are added entry by entry into the clone's own new dictionary, so
        /// later changes to one dictionary do not show in the other. A null source dictionary
        /// leaves the clone's dictionary empty.
        /// </summary>
        public object Clone()
        {
            PrinterData newPrintData = new PrinterData();
            newPrintData.Name = Name;
            newPrintData.Type = Type;
            newPrintData.VolumeBoxSize = VolumeBoxSize;
            newPrintData.CheckModelSize = CheckModelSize;
            newPrintData.CheckWallThickNess = CheckWallThickNess;
            newPrintData.CheckGapThickness = CheckGapThickness;
            newPrintData.CheckVoid = CheckVoid;
            newPrintData.CheckBottleNeck = CheckBottleNeck;
            newPrintData.CheckOverhang = CheckOverhang;
            newPrintData.CheckManifoldSolid = CheckManifoldSolid;
            newPrintData.CheckInterlocking = CheckInterlocking;
            newPrintData.enableEvalTypes = enableEvalTypes;
            newPrintData.enableEvalTypesDefalutValue = enableEvalTypesDefalutValue;
            newPrintData.GapThicknessCrit = GapThicknessCrit;
            newPrintData.WallThicknessCrit = WallThicknessCrit;
            newPrintData.BottleneckCrit = BottleneckCrit;
            newPrintData.InterlockingCrit = InterlockingCrit;
            newPrintData.OverhangDegree = OverhangDegree;
            newPrintData.OverhangLength = OverhangLength;
            newPrintData.Id = Id;
            newPrintData.Layer_Thickness = Layer_Thickness;


            if ( additionalOptionPair != null )
            {
                foreach ( var key in additionalOptionPair.Keys )
                {
                    newPrintData.additionalOptionPair.Add( key, additionalOptionPair[key] );
                }
            } 

            return newPrintData;
        }

        /// <summary>
        /// add non ADP default evaluation types
        /// You should call this function when 
        /// if ( Current kernel doesn't support ADP) -> apply default evaluation type
        /// if ( Current kernel support ADP ) -> do nothing
        /// </summary>
        public void addNonADPEvalTypes()
        {
            // Goes through the property setter, so the default mask is recomputed as well.
            // ManifoldSolid is bit 19, value 524288.
            EnableEvalTypes |= (long)EvaluationTypes.ManifoldSolid;
        }

        /// <summary>
        /// Bits 0 to 6 are the seven model checks and bit 19 is ManifoldSolid, so AllTypes is 127 +
        /// 524288 = 524415. Values are combined as flags in long masks.
        /// </summary>
        public enum EvaluationTypes
        {
            ModelSize = 1 << 0,
            WallThickness = 1 << 1,
            GapThickness = 1 << 2,
            Interlocking = 1 << 3,
            Void = 1 << 4,
            Bottleneck = 1 << 5,
            Overhang = 1 << 6,
            ManifoldSolid = 1 << 19,
            AllTypes = ModelSize |
                        WallThickness |
                        GapThickness |
                        Interlocking |
                        Void |
                        Bottleneck |
                        Overhang |
                        ManifoldSolid
        }

        /// <summary>
        /// True when the mask shares at least one bit with e, so for a combined value such as
        /// AllTypes one enabled type is enough.
        /// </summary>
        public bool isEvaluationTypes( EvaluationTypes e )
        {
            //if control value contains target flag
            if ( ( enableEvalTypes & (long)e ) != 0 )
                return true;

            return false;
        }

        #region Check Options
        /// <summary>
        /// Only turns flags on: a flag whose bit is clear in the default mask keeps its current
        /// value. Call clearCheckResult first if the flags must match the default mask exactly.
        /// </summary>
        public void setCheckOptionsByDefaultValue()
        {
            if(FlagsHelper.isSet(enableEvalTypesDefalutValue, (long)EvaluationTypes.ModelSize))
            {
                CheckModelSize = true;
            }
            if(FlagsHelper.isSet(enableEvalTypesDefalutValue, (long)EvaluationTypes.WallThickness))
            {
                CheckWallThickNess = true;
            }
            if(FlagsHelper.isSet(enableEvalTypesDefalutValue, (long)EvaluationTypes.GapThickness))
            {
                CheckGapThickness = true;
            }
            if(FlagsHelper.isSet(enableEvalTypesDefalutValue, (long)EvaluationTypes.Void))
            {
                CheckVoid = true;
            }
            if(FlagsHelper.isSet(enableEvalTypesDefalutValue, (long)EvaluationTypes.Bottleneck))
            {
                CheckBottleNeck = true;
            }
            if(FlagsHelper.isSet(enableEvalTypesDefalutValue, (long)EvaluationTypes.Overhang))
            {
                CheckOverhang = true;
            }
            if(FlagsHelper.isSet(enableEvalTypesDefalutValue, (long)EvaluationTypes.Interlocking))
            {
                CheckInterlocking = true;
            }
            if(FlagsHelper.isSet(enableEvalTypesDefalutValue, (long)EvaluationTypes.ManifoldSolid))
            {
                CheckManifoldSolid = true;
            }
        }

        /// <summary>
        /// Adds the bit of each enabled check to the caller's mask, and nothing here clears bits
        /// already set there. Example: with only CheckVoid and CheckOverhang on and
        /// filterCheckTypes at 0, the result is 16 + 64 = 80.
        /// </summary>
        public void getFilterCheckingTypes(ref long filterCheckTypes)
        {
            //add default type
            if(CheckModelSize)
                FlagsHelper.set(ref filterCheckTypes, (long)EvaluationTypes.ModelSize);
            if(CheckBottleNeck)
                FlagsHelper.set(ref filterCheckTypes, (long)EvaluationTypes.Bottleneck);
            if(CheckWallThickNess)
                FlagsHelper.set(ref filterCheckTypes, (long)EvaluationTypes.WallThickness);
            if(CheckGapThickness)
                FlagsHelper.set(ref filterCheckTypes, (long)EvaluationTypes.GapThickness);
            if(CheckInterlocking)
                FlagsHelper.set(ref filterCheckTypes, (long)EvaluationTypes.Interlocking);
            if(CheckVoid)
                FlagsHelper.set(ref filterCheckTypes, (long)EvaluationTypes.Void);
            if(CheckBottleNeck)
                FlagsHelper.set(ref filterCheckTypes, (long)EvaluationTypes.Bottleneck);
            if(CheckOverhang)
                FlagsHelper.set(ref filterCheckTypes, (long)EvaluationTypes.Overhang);
            if(CheckManifoldSolid)
                FlagsHelper.set(ref filterCheckTypes, (long)EvaluationTypes.ManifoldSolid);
        }
        #endregion

        /// <summary>
        /// Static, so one provider with its identifier table serves every PrinterData instance.
        /// </summary>
        private static PrinterOptDefaultValueProvider printerOptDefaultValueProvider = new PrinterOptDefaultValueProvider();//initail control value is also updated in this class's method
        public class PrinterOptDefaultValueProvider
        {
            /// <summary>
            /// Maps a printer identifier to the bits removed from its default mask.
            /// </summary>
            Dictionary<string, long> dicPrinterGuidAndClearBit = new Dictionary<string, long>();

            public PrinterOptDefaultValueProvider()
            {
                //Add target printer guid and clear flag value here for culture specific default initial set value
                dicPrinterGuidAndClearBit.Add(GUID_CUBE_FFF, (long)EvaluationTypes.Interlocking);
                dicPrinterGuidAndClearBit.Add(GUID_CUBE_X_FFF, (long)EvaluationTypes.Interlocking);
            }

            /// <summary>
            /// Starts from the object's current mask and clears the mapped bits when Id is a key;
            /// other identifiers keep the mask unchanged. Keys match by exact, case-sensitive
            /// string equality. Id must not be null here, because Dictionary.ContainsKey throws on
            /// a null key.
            /// </summary>
            public long getDefaultSetValue( PrinterData printerData )
            {
                long value = printerData.EnableEvalTypes;
                if (dicPrinterGuidAndClearBit.ContainsKey(printerData.Id))
                    FlagsHelper.clearBit(ref value, dicPrinterGuidAndClearBit[printerData.Id]);

                return value;
            }
        }
        #endregion

        #region Constants
        //printer data
        //printer identifying strings which are not localized
        public const string GUID_PROJET1200_SLA = "A702D017-76A7-492C-AF72-AC960BDF6B1D";
        public const string GUID_PROJET6000_SLA = "E42DFC26-B5D7-4915-B543-117D33B8D2D9";
        public const string GUID_PROJET7000_SLA = "5E281684-787E-4093-88A1-C88530CA2D35";
        public const string GUID_IPRO8000_SLA = "10FCAEBB-D902-4EF1-B8F6-B6B86CC68231";
        public const string GUID_IPRO950_SLA = "CA662981-7DB1-4786-A590-56018D82864C";
        public const string GUID_IPRO500_SLS = "5BCC1DC9-D802-4D10-99FA-B5F9F31E0190";
        public const string GUID_SPRO60_SLS = "3AA6EB74-04EE-460A-A668-C019798F3238";
        public const string GUID_PROX140_SLS = "5B1FA745-BC1A-4807-8CF4-30604A1BF098";
        public const string GUID_PROX230_SLS = "CA5EF668-CC4F-4BE4-B1AC-CC7A15318436";

        public const string GUID_CUBE_FFF = "AFB1B4E3-933A-4FF3-8205-A598FE8673B5";
        public const string GUID_CUBE2_FFF = "6A9B4FB9-F592-4483-A118-F4FAE1917AD1";
        public const string GUID_CUBE_X_FFF = "54712376-167F-42FC-9F6F-B8A2B24C1975";
        public const string GUID_CUBE_PRO_FFF = "C1B08EA7-58A0-455D-B12C-FE6177054815";
        public const string GUID_PROJET1500_FFF = "EF3EE205-7700-4541-8062-223864D129E2";
        public const string GUID_PROJET1000_FFF = "B01D802E-DCB3-4BD8-9923-26F51EFD8315";

        public const string GUID_PROJET160_CJP = "FEDEE4B9-8F3C-4910-AAFF-B4E6AC4F512F";
        public const string GUID_PROJET260_CJP = "DA57DAC2-6DCE-4564-A544-FFEFC393F159";
        public const string GUID_PROJET360_CJP = "A14AF269-A607-4721-B36D-485E461801D8";
        public const string GUID_PROJET460_CJP = "C1DF41F8-801D-4AEC-807C-791439D35868";
        public const string GUID_PROJET660_CJP = "549BA44C-AF03-42CA-87EF-F0DB9393604A";
        public const string GUID_PROJET860_CJP = "96CD4B4B-C122-43A7-A54F-785A75DDA35B";
        public const string GUID_PROJET4500_CJP = "5D0AD558-CB18-46DB-97CC-DDC2FC916AF1";

        public const string GUID_PROJET3500_MJP = "BE200BDE-5F8D-4D2D-A134-8EE98D2F0432";
        public const string GUID_PROJET5000_MJP = "B2845B2A-9859-42F7-8ED7-1EED7967BE95";
        public const string GUID_PROJET5500_MJP = "911B4A15-58E9-461B-A2F0-E9B1E1D2727A";

        public const string GUID_NORVIREX_ACUTOUGH = "B1F127E6-EC6E-47D7-9619-D5B6237BEBE9";
        public const string GUID_NORVIREX_ALUMIX = "B1AB2802-6592-47A9-B668-7C5871E08C8A";
        public const string GUID_NORVIREX_EVERLAST = "8B10BF9D-3FEA-4128-AB5D-AA8881D45188";
        public const string GUID_NORVIREX_COLORSTONE = "E11E063B-0D1F-48BB-BBBB-06EF7C3DFA4E";
        public const string GUID_NORVIREX_CERAMIX = "00C41496-5333-48E5-92D2-2A197D162553";

        //++ additional option
        public const string AddtionalOption_ModelName = "ModelName";
        public const string AddtionalOption_Build_Mode = "Build_Mode";
        public const string AddtionalOption_Material = "Material";
        public const string AddtionalOption_Depth = "Depth";
        public const string AddtionalOption_RDM_Type = "RDM_Type";
        //-- additional option

        //unit & criteria default unit
        public readonly int volumeBoxSizeUnit = com.renvonix.engineering.IRenvonixUnitsConstants.INCHES;
        /// <summary>
        /// Like volumeBoxSizeUnit, this is fixed by its initializer for every instance, so Clone
        /// needs no copy of either field.
        /// </summary>
        public readonly int checkCriteriaUnit = com.renvonix.engineering.IRenvonixUnitsConstants.INCHES;

        /// <summary>
        /// Static, built once and shared by all instances.
        /// </summary>
        private static SeparateNorvirexPrinterProvider separateNorvirexPrinterProvider = new SeparateNorvirexPrinterProvider();
        public class SeparateNorvirexPrinterProvider
        {
            List<String> lstNorvirexPrinter = new List<string>();

            public SeparateNorvirexPrinterProvider()
            {
                lstNorvirexPrinter.Add( GUID_NORVIREX_ACUTOUGH );
                lstNorvirexPrinter.Add( GUID_NORVIREX_ALUMIX );
                lstNorvirexPrinter.Add( GUID_NORVIREX_EVERLAST );
                lstNorvirexPrinter.Add( GUID_NORVIREX_COLORSTONE );
                lstNorvirexPrinter.Add( GUID_NORVIREX_CERAMIX );
            }

            /// <summary>
            /// True only when Id exactly and case-sensitively matches one of the five identifiers
            /// added in the constructor.
            /// </summary>
            public bool isNorvirexRelatedPrinter( PrinterData printerData )
            {
                if ( lstNorvirexPrinter.Contains( printerData.Id ) )
                    return true;

                return false;
            }
        }

        public bool isNorvirexRelatedPrinter()
        {
            return separateNorvirexPrinterProvider.isNorvirexRelatedPrinter( this );
        }

        #endregion

        #region always use these methods to arrive at a comparator - eliminates so many bugs
        /// <summary>
        /// Compares Name, the eight check flags and VolumeBoxSize only; Type, Id, criteria, masks,
        /// layer thickness and options are not compared. This overload takes a PrinterData, so code
        /// that calls Equals(object), such as collections, does not use it. The argument and this
        /// instance's Name must not be null.
        /// </summary>
        public bool Equals(PrinterData anotherPrinterData)
        {
            //pretty simple, if they are all the same return true
            //if ANY of them are different, return false

            if (Name.Equals(anotherPrinterData.Name))
            {
                if (CheckBottleNeck.Equals(anotherPrinterData.CheckBottleNeck))
                {
                    if (CheckGapThickness.Equals(anotherPrinterData.CheckGapThickness))
                    {
                        if (CheckInterlocking.Equals(anotherPrinterData.CheckInterlocking))
                        {
                            if (CheckModelSize.Equals(anotherPrinterData.CheckModelSize))
                            {
                                if (CheckOverhang.Equals(anotherPrinterData.CheckOverhang))
                                {
                                    if (CheckManifoldSolid.Equals(anotherPrinterData.CheckManifoldSolid ))
                                    {
                                        if (CheckVoid.Equals(anotherPrinterData.CheckVoid))
                                        {
                                            if (CheckWallThickNess.Equals(anotherPrinterData.CheckWallThickNess))
                                            {
                                                return VolumeBoxSize.Equals(anotherPrinterData.VolumeBoxSize);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Compares the same fields as Equals, plus the additional options through sameOptionPairs.
        /// Criteria, masks, Type, Id and layer thickness are still not compared.
        /// </summary>
        public bool exactEquals(PrinterData anotherPrinterData)
        {
            //pretty simple, if they are all the same return true
            //if ANY of them are different, return false
            if (Name.Equals(anotherPrinterData.Name))
            {
                if (CheckBottleNeck.Equals(anotherPrinterData.CheckBottleNeck))
                {
                    if (CheckGapThickness.Equals(anotherPrinterData.CheckGapThickness))
                    {
                        if (CheckInterlocking.Equals(anotherPrinterData.CheckInterlocking))
                        {
                            if (CheckModelSize.Equals(anotherPrinterData.CheckModelSize))
                            {
                                if (CheckOverhang.Equals(anotherPrinterData.CheckOverhang))
                                {
                                    if ( CheckManifoldSolid.Equals( anotherPrinterData.CheckManifoldSolid ) )
                                    {
                                        if (CheckVoid.Equals(anotherPrinterData.CheckVoid))
                                        {
                                            if (CheckWallThickNess.Equals(anotherPrinterData.CheckWallThickNess))
                                            {
                                                if(VolumeBoxSize.Equals(anotherPrinterData.VolumeBoxSize))
                                                {
                                                    // The option dictionaries are compared entry by entry.
                                                    return sameOptionPairs(additionalOptionPair, anotherPrinterData.additionalOptionPair);
                                                }   
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Equal when both are the same object, including both null, or when they have the same
        /// count and every key of first maps to an equal value in second. A null dictionary against
        /// a non-null one is unequal. Values are compared with ordinal string equality, so 'a' and
        /// 'A' differ.
        /// </summary>
        private static bool sameOptionPairs(Dictionary<string, string> first, Dictionary<string, string> second)
        {
            if (ReferenceEquals(first, second))
                return true;
            if (first == null || second == null || first.Count != second.Count)
                return false;
            foreach (var pair in first)
            {
                string value;
                if (!second.TryGetValue(pair.Key, out value) || value != pair.Value)
                    return false;
            }
            return true;
        }
        #endregion #always use these methods to arrive at a comparator - eliminates so many bugs
    }
}
