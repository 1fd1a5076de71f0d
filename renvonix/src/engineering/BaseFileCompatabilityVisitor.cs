using System;
using com.objectspace.jgl;
using Array = com.objectspace.jgl.Array;

using com.renvonix.utils;


using com.renvonix.design;
using com.renvonix.drawing;
using com.renvonix.executive;
using com.renvonix.constraint;
using com.renvonix.executive.locale;

namespace com.renvonix.engineering
{
    public class BaseFileCompatabilityVisitor : IFileCompatabilityVisitor
    {

        /// <summary>
        /// A licence id of 4 selects the Atom checks. Any other id uses the default visitor without
        /// visiting the workspace, so it reports whatever that visitor holds from construction.
        /// </summary>
        public static FileCompatibleModel isFileCompatible(IEngineeringWorkspace workspace, int licenseKeyId)
        {
            IFileCompatabilityVisitor visitor;
            Sequence inCompatibleFeatures = new Array();

            // Atom License Check
            if (4 == licenseKeyId)
            {
                visitor = new AtomFileCompatabilityVisitor();
                workspace.accept(visitor);
                inCompatibleFeatures = ((AtomFileCompatabilityVisitor)visitor).InCompatibleFeatures;
            }
            else
            {
                visitor = new DefaultFileCompatabilityVisitor();
                inCompatibleFeatures = ((DefaultFileCompatabilityVisitor)visitor).InCompatibleFeatures;
            }
            return new FileCompatibleModel(inCompatibleFeatures);
        }


        /// <summary>
        /// This returns the text between the first and second "~". For "A~B~C" the result is "B",
        /// for "A~B" it is "B", and for "A" it is "A". A null input returns an empty string.
        /// </summary>
        public string parseResourceString(string resourceString)
        {
            string FEATURE_TOKEN = "~";
            string parsedFeature = "";

            if (resourceString != null)
            {
                int index = resourceString.IndexOf(FEATURE_TOKEN);
                // feature do not contain "~"
                if (index == -1)
                {
                    //Use the whole string as the feature
                    parsedFeature = resourceString;
                }
                else
                {
                    //First Strip of remaining part of string i.e. "Feature~Please Upgrade your License" to "Please Upgrade your License"
                    string ParsingString = resourceString.Substring(index + 1);

                    index = ParsingString.IndexOf(FEATURE_TOKEN);
                    // ParsingString do not contain "~"
                    if (index == -1)
                    {
                        parsedFeature = ParsingString;
                    }
                    else
                    {
                        //Again in "Please Upgrade your License" check if there is any other Token as "~"
                        // a string like "NewBendLine~1st~Please Upgrade your License" gives the part between the first and second token, i.e. "1st".
                        parsedFeature = ParsingString.Substring(0, index);
                    }
                }
            }
            return parsedFeature;
        }

        /// <summary>
        /// Each visit method does nothing by default. Subclasses override only the workspace kinds
        /// they check.
        /// </summary>
        public virtual void visit(IDesignAssembly workspace) { }

        public virtual void visit(IDesignPart workspace) { }

        public virtual void visit(IDrawingWorkspace workspace) { }

        public virtual void visit(IDesignWorkspace workspace) { }


    }
}
