/*
 * Wraps a string resource ID and turns it into text on demand. It looks the text up through
 * Localizer on every call and fills positional placeholders only when arguments are supplied. The
 * static helpers build a fresh LString from an ID for each call, and the token overload splits a
 * resource's text on a delimiter to pick one piece. Localized text comes from the preferred
 * locale's resources, while default text always comes from the default string resources.
 */
using System;


using SysString = System.String;

namespace com.renvonix.executive.locale
{
    public sealed class LString:Localizable
    {
        //**************************************************
        // Constants
        //**************************************************

        private const long serialVersionUID = 1;

        /// <summary>
        /// Separator for the multi-part strings read by the LStringToken overload of
        /// getLocalizedString.
        /// </summary>
        public const SysString DELIMITER = "~";

        //**************************************************
        // Class Fields
        //**************************************************

        internal static readonly Object[] NULL_ARGUMENTS = new Object[0];

        //**************************************************
        // Constructors
        //**************************************************

        public LString(SysString resourceID):base(resourceID) { }

        //**************************************************
        // Class Methods
        //**************************************************

        public static SysString getLocalizedString(SysString resourceID)
        {
            return getLString(resourceID).toLocalizedString();
        }

        public static SysString getLocalizedString(SysString resourceID, Object[] positionalArguments)
        {
            return getLString(resourceID).toLocalizedString(positionalArguments);
        }

        public static SysString getLocalizedString(SysString resourceID, Object positionalArgument0)
        {
            return getLString(resourceID).toLocalizedString(positionalArgument0);
        }

        public static SysString getLocalizedString(SysString resourceID, Object positionalArgument0, Object positionalArgument1)
        {
            return getLString(resourceID).toLocalizedString(positionalArgument0, positionalArgument1);
        }

        public static SysString getLocalizedString(SysString resourceID, Object positionalArgument0, Object positionalArgument1, Object positionalArgument2)
        {
            return getLString(resourceID).toLocalizedString(positionalArgument0, positionalArgument1, positionalArgument2);
        }

        /// <summary>
        /// The token's integer value indexes the pieces: for text "A~B~C" a token worth 1 gives "B"
        /// and one worth 3 gives null. Null or empty text also yields null. Only the whole string
        /// is trimmed, so spaces around each piece remain.
        /// </summary>
        public static SysString getLocalizedString(SysString resourceID, LStringToken token)
        {
            SysString localizedString = getLString(resourceID).toLocalizedString();
            SysString[] delimiters = { LString.DELIMITER };
            SysString result = null;
            if (!(localizedString == null || (localizedString.Length == 0)))
            {
                localizedString = localizedString.Trim();
                SysString[] strings = localizedString.Split(delimiters, StringSplitOptions.None);
                if (strings.Length > (int)token)
                {
                    result = strings[((int)token)];
                }
            }
            return result;
        }

        public static LString getLString(SysString resourceID)
        {
            // Each call creates a new LString; nothing is cached at this level.
            return Localizer.getLString(resourceID);
        }

        //**************************************************
        // Instance Methods
        //**************************************************

        public SysString toDefaultString()
        {
            return toDefaultString(NULL_ARGUMENTS);
        }

        /// <summary>
        /// Reads the default-resource text regardless of the preferred locale or an attached
        /// resource editor.
        /// </summary>
        public SysString toDefaultString(Object[] positionalArguments)
        {
            String message = Localizer.getDefaultString(this);
            // With no arguments the text is returned unformatted, so braces and quotes appear
            // literally; with arguments, a doubled quote ('') becomes one.
            if (positionalArguments.Length > 0)
            {
                message = Localizer.formatMessage(message, positionalArguments);
            }
            return message;
        }

        public SysString toLocalizedString(Object[] positionalArguments)
        {
            // The cast throws for a resource that is not a string; a missing resource gives null,
            // which is returned as is when there are no arguments.
            String message = (String)Localizer.getLocalizedObject(this);
            // Zero arguments skip formatting, so the text keeps its braces and quote pairs
            // untouched, as in toDefaultString.
            if (positionalArguments.Length > 0)
            {
                message = Localizer.formatMessage(message, positionalArguments);
            }
            return message;
        }

        public SysString toLocalizedString()
        {
            return toLocalizedString(NULL_ARGUMENTS);
        }

        public SysString toLocalizedString(Object positionalArgument0)
        {
            return toLocalizedString(new Object[] { positionalArgument0 });
        }

        public SysString toLocalizedString(Object positionalArgument0, Object positionalArgument1)
        {
            return toLocalizedString(new Object[] { positionalArgument0, positionalArgument1 });
        }

        public SysString toLocalizedString(Object positionalArgument0, Object positionalArgument1, Object positionalArgument2)
        {
            return toLocalizedString(new Object[] { positionalArgument0, positionalArgument1, positionalArgument2 });
        }

        /// <summary>
        /// Lets an LString be used directly in concatenation or String.Format, yielding
        /// current-locale text.
        /// </summary>
        public override SysString ToString()
        {
            return toLocalizedString();
        }
    }
}
