/*
 * Keeps a clone of a printer's settings and turns it into localized text: a multi-line summary of
 * type, extra options, print volume and enabled tolerance checks, plus a name and description for
 * each check. Static helpers map check types to localized names and back, and option keys to
 * labels. Sized values go through getValueStringInDisplayUnits, which reads the session
 * workspace's distance-unit property, so the session must have a workspace whenever a summary or a
 * sized description is built.
 */
using System;

namespace com.renvonix.design
{
    /// <summary>
    /// Printer parameter class
    /// </summary>
    public class PrinterInformation
    {
        #region Constructor
        private PrinterData printerData = null;
        private com.renvonix.design.IDesignSession session;
        public PrinterInformation(PrinterData data, com.renvonix.design.IDesignSession session)
        {
            // Stores the result of data.Clone() rather than data itself; a null data argument
            // throws here.
            Data = (PrinterData)data.Clone();
            this.session = session;
        }
        #endregion

        #region Data
        /// <summary>
        /// Printer information
        /// </summary>
        public PrinterData Data
        {
            get { return printerData; }
            set { printerData = value; }
        }

        public string getPrintInfomation()
        {
            // Starts as null; in C#, concatenating text onto a null string gives just the text.
            string printInfo = null;

            printInfo = printInfo + com.renvonix.executive.locale.LString.getLocalizedString("DLG_PRINTERSETTING_TYPE") + " : ";
            printInfo += Data.Type;
            printInfo += "\n";

            // Options with empty values are skipped. Keys are labelled through
            // convertOptionNameToLocalizedString, so unknown keys appear unchanged.
            if (Data.additionalOptionPair != null)
            {
                string value = "";
                foreach (string key in Data.additionalOptionPair.Keys)
                {
                    // The keys come from the same dictionary, so this lookup finds each one.
                    if (Data.additionalOptionPair.TryGetValue(key, out value))
                    {
                        if (value.Length > 0)
                        {
                            printInfo += convertOptionNameToLocalizedString(key) + " : ";
                            printInfo += value + "\n";
                        }
                    }
                }
            }
            printInfo += "\n";

            printInfo += "<" + com.renvonix.executive.locale.LString.getLocalizedString("DLG_PRINTERSETTING_PRINTVOLUME") + ">" + "\n";
            // Each box axis is converted from volumeBoxSizeUnit into the workspace distance unit
            // and printed with three decimals.
            printInfo += "  X : " + getValueStringInDisplayUnits(Data.VolumeBoxSize.x, Data.volumeBoxSizeUnit) + "\n";
            printInfo += "  Y : " + getValueStringInDisplayUnits(Data.VolumeBoxSize.y, Data.volumeBoxSizeUnit) + "\n";
            printInfo += "  Z : " + getValueStringInDisplayUnits(Data.VolumeBoxSize.z, Data.volumeBoxSizeUnit) + "\n" + "\n";

            
            printInfo += "<" + com.renvonix.executive.locale.LString.getLocalizedString("DLG_PRINTERSETTING_TOLERANCES") + ">" + "\n";

            // Checks are listed in ascending enum value order. Only five types have a tolerance
            // line, so ModelSize, Void, ManifoldSolid and any other type add nothing even when
            // enabled.
            foreach (PrinterData.EvaluationTypes checkType in Enum.GetValues(typeof(PrinterData.EvaluationTypes)))
            {
                long val = (long)checkType;
                // A type counts as enabled only when all of its bits are set in EnableEvalTypes.
                if (FlagsHelper.isSet(Data.EnableEvalTypes, val))
                {          
                    if (checkType == PrinterData.EvaluationTypes.WallThickness)
                    {
                        printInfo += getValueString(Data.WallThicknessCrit, Data.checkCriteriaUnit, PrinterData.EvaluationTypes.WallThickness);
                    }
                    if (checkType == PrinterData.EvaluationTypes.GapThickness)
                    {
                        printInfo += getValueString(Data.GapThicknessCrit, Data.checkCriteriaUnit, PrinterData.EvaluationTypes.GapThickness);
                    }
                    if (checkType == PrinterData.EvaluationTypes.Interlocking)
                    {
                        printInfo += getValueString(Data.InterlockingCrit, Data.checkCriteriaUnit, PrinterData.EvaluationTypes.Interlocking);
                    }
                    if (checkType == PrinterData.EvaluationTypes.Bottleneck)
                    {
                        printInfo += getValueString(Data.BottleneckCrit, Data.checkCriteriaUnit, PrinterData.EvaluationTypes.Bottleneck);
                    }
                    if (checkType == PrinterData.EvaluationTypes.Overhang)
                    {
                        printInfo += getValueString(Data.OverhangDegree, Data.checkCriteriaUnit, PrinterData.EvaluationTypes.Overhang);
                    }
                }
            }         

            return printInfo;
        }

        #endregion

        /// <summary>
        /// Maps each of the eight named types to its localized error name; any other value,
        /// including AllTypes, gives an empty string.
        /// </summary>
        public static string getStringsFromEvaluationType(PrinterData.EvaluationTypes evalType)
        {
            if (evalType == PrinterData.EvaluationTypes.ModelSize)
            {
                return com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_ERRORTYPE_001");
            }
            if (evalType == PrinterData.EvaluationTypes.WallThickness)
            {
                return com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_ERRORTYPE_002");
            }
            if (evalType == PrinterData.EvaluationTypes.GapThickness)
            {
                return com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_ERRORTYPE_003");
            }
            if (evalType == PrinterData.EvaluationTypes.Interlocking)
            {
                return com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_ERRORTYPE_004");
            }
            if (evalType == PrinterData.EvaluationTypes.Void)
            {
                return com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_ERRORTYPE_005");
            }
            if (evalType == PrinterData.EvaluationTypes.Bottleneck)
            {
                return com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_ERRORTYPE_006");
            }
            if (evalType == PrinterData.EvaluationTypes.Overhang)
            {
                return com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_ERRORTYPE_007");
            }
            if (evalType == PrinterData.EvaluationTypes.ManifoldSolid)
            {
                return com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_ERRORTYPE_008");
            }
            return "";
            
        }

        /// <summary>
        /// Types with a threshold pass it, in display units, as the argument of the localized text.
        /// Overhang is shown in degrees with one decimal, and ModelSize, Void and ManifoldSolid
        /// take no value.
        /// </summary>
        public string getDescriptionFromEvaluationType(PrinterData.EvaluationTypes evalType)
        {
            string description = "";
            
            if (evalType == PrinterData.EvaluationTypes.ModelSize)
            {
                description = com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_DESCRIPTION_001");
            }
            else if (evalType == PrinterData.EvaluationTypes.WallThickness)
            {
                description = com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_DESCRIPTION_002", getValueStringInDisplayUnits(Data.WallThicknessCrit, Data.checkCriteriaUnit));
            }
            else if (evalType == PrinterData.EvaluationTypes.GapThickness)
            {
                description = com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_DESCRIPTION_003", getValueStringInDisplayUnits(Data.GapThicknessCrit, Data.checkCriteriaUnit));
            }
            else if (evalType == PrinterData.EvaluationTypes.Interlocking)
            {
                description = com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_DESCRIPTION_004", getValueStringInDisplayUnits(Data.InterlockingCrit, Data.checkCriteriaUnit));
            }
            else if (evalType == PrinterData.EvaluationTypes.Void)
            {
                description = com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_DESCRIPTION_005");
            }
            else if (evalType == PrinterData.EvaluationTypes.Bottleneck)
            {
                description = com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_DESCRIPTION_006", getValueStringInDisplayUnits(Data.BottleneckCrit, Data.checkCriteriaUnit));
            }
            else if (evalType == PrinterData.EvaluationTypes.Overhang)
            {
                description = com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_DESCRIPTION_007", getValueStringInDisplayUnits(Data.OverhangDegree, Data.checkCriteriaUnit, true));
            }
            else if (evalType == PrinterData.EvaluationTypes.ManifoldSolid)
            {
                description = com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_DESCRIPTION_008");
            }
            else
            {
                description = "";
            }

            return description;
        }

        /// <summary>
        /// Known option keys get localized labels, and any other key is returned unchanged, so the
        /// summary never drops an option.
        /// </summary>
        public static string convertOptionNameToLocalizedString(string xmlOptionName)
        {
            if (xmlOptionName == "ModelName")
            {
                return com.renvonix.executive.locale.LString.getLocalizedString("DLG_PRINTER_PROPERTY_PRINTERMODEL");
            }
            if (xmlOptionName == "Build_Mode")
            {
                return com.renvonix.executive.locale.LString.getLocalizedString("DLG_PRINTER_PROPERTY_BUILDMODE");
            }
            if (xmlOptionName == "Depth")
            {
                return com.renvonix.executive.locale.LString.getLocalizedString("DLG_PRINTER_PROPERTY_DEPTH");
            }
            if (xmlOptionName == "RDM_Type")
            {
                return com.renvonix.executive.locale.LString.getLocalizedString("DLG_PRINTER_PROPERTY_RDMTYPE");
            }
            if (xmlOptionName == "Material")
            {
                return com.renvonix.executive.locale.LString.getLocalizedString("DLG_PRINTER_PROPERTY_MATERIAL");
            }
            return xmlOptionName;
        }

        /// <summary>
        /// Reverses getStringsFromEvaluationType by comparing against the current localized names,
        /// so text produced in another language does not match. Unmatched text returns AllTypes as
        /// the not-found value, and if two names are equal the first listed type wins.
        /// </summary>
        public static PrinterData.EvaluationTypes getEvaluationTypeFromString(string checkString)
        {
            if (checkString == com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_ERRORTYPE_001"))
            {
                return PrinterData.EvaluationTypes.ModelSize;
            }
            if (checkString == com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_ERRORTYPE_002"))
            {
                return PrinterData.EvaluationTypes.WallThickness;
            }
            if (checkString == com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_ERRORTYPE_003"))
            {
                return PrinterData.EvaluationTypes.GapThickness;
            }
            if (checkString == com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_ERRORTYPE_004"))
            {
                return PrinterData.EvaluationTypes.Interlocking;
            }
            if (checkString == com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_ERRORTYPE_005"))
            {
                return PrinterData.EvaluationTypes.Void;
            }
            if (checkString == com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_ERRORTYPE_006"))
            {
                return PrinterData.EvaluationTypes.Bottleneck;
            }
            if (checkString == com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_ERRORTYPE_007"))
            {
                return PrinterData.EvaluationTypes.Overhang;
            }
            if (checkString == com.renvonix.executive.locale.LString.getLocalizedString("DLG_ERRORINFO_ERRORTYPE_008"))
            {
                return PrinterData.EvaluationTypes.ManifoldSolid;
            }
            return PrinterData.EvaluationTypes.AllTypes;           
        }

        #region Privates
       
        /// <summary>
        /// Produces a tolerance line of the form "- name : description" followed by a blank line,
        /// with both parts looked up by type.
        /// </summary>
        private string getValueString(double value, int adpUnits, PrinterData.EvaluationTypes evalType)
        {
            return "- " + getStringsFromEvaluationType(evalType) + " : " + getDescriptionFromEvaluationType(evalType) + "\n" + "\n";
        }
        private string getValueStringInDisplayUnits(double value, int adpUnits, bool angleType = false)
        {
            // Reads the display unit from the workspace's "Distance Units" property as an integer
            // and maps it to a unit string; this happens even for angles.
            string renvonixUnit = com.renvonix.engineering.UnitOptions.getUnitStringFromUnitInteger((int)session.Workspace.getProperty("Distance Units"));

            com.renvonix.engineering.DistanceDelimiterSet distanceDims = new com.renvonix.engineering.DistanceDelimiterSet(renvonixUnit);
            // The stored value is multiplied by the factor the delimiter set gives for adpUnits;
            // with a factor of 10, for example, 0.25 prints as 2.500 plus the unit, using the
            // current culture's separators.
            double distanceConversion = distanceDims.getConversionFactor(adpUnits);
            string distString = (value * distanceConversion).ToString("N3") + " " + renvonixUnit;
            // Angles skip the conversion and print the raw value with one decimal and the degrees
            // string.
            if (angleType)
            {
                renvonixUnit = com.renvonix.engineering.IRenvonixUnitsConstants.SPECIAL_DEGREES_STRING;
                distString = value.ToString("N1") + " " + renvonixUnit;
            }

            return distString;
        }
        #endregion
    }
}
