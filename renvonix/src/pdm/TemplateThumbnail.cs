/*
 * Describes a named template with an id and an ordered sequence of level thumbnails, with a
 * matching empty collection type. Levels are appended one at a time through addLevels.
 */
using System;
using com.objectspace.jgl;

namespace com.renvonix.pdm
{
    public class TemplatesThumbnail : MetadataThumbnailCollection
    {
        public TemplatesThumbnail() : base() { }
    }

    public class TemplateThumbnail : MetadataThumbnail
    {
        private Sequence levels;
        private int templateId;

        public TemplateThumbnail(int templateId, string name) : base(name)
        {

            // Levels starts as an empty sequence, so addLevels can push without a null check; the
            // Levels getter returns this same sequence, so callers can change it.
            this.levels = new com.objectspace.jgl.Array();
            this.templateId = templateId;
        }

        public Sequence Levels
        {
            get
            {
                return levels;
            }
        }

        public int TemplateId
        {
            get
            {
                return templateId;
            }
        }

        public void addLevels(LevelThumbnail levelThumbnail)
        {
            levels.pushBack(levelThumbnail);
        }

        public override bool Equals(object obj)
        {
            if (obj is TemplateThumbnail)
            {
                // Templates compare by Name alone using string ==, so two null names are equal;
                // objects that are not templates fall back to the base comparison.
                return Name == ((TemplateThumbnail)obj).Name;
            }
            return base.Equals(obj);
        }
    }
}
