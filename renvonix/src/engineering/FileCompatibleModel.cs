/*
 * Holds a sequence of features found incompatible. It reports the model as compatible only when
 * that sequence is null or empty.
 */
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
    public class FileCompatibleModel
    {
        private Sequence inCompatibleFeatureList;
        public FileCompatibleModel(Sequence inCompatibeFeatureList)
        {
            inCompatibleFeatureList = inCompatibeFeatureList;
        }
        public Sequence InCompatibleFeatureList { get => inCompatibleFeatureList; set => inCompatibleFeatureList = value; }


        public bool IsCompatible
        {
            get
            {
                // A single listed feature makes IsCompatible false.
                if (inCompatibleFeatureList != null && inCompatibleFeatureList.size() > 0)
                    return false;
                return true;
            }
        }
    }
}
