/*
 * Loads hole presets from a comma-separated text file, keeps them by name, and can write them back
 * with the file's other lines in their original order. The constructor loads thread data first and
 * then reads the file. The byte order mark picks the text encoding, and each line is split into
 * fields. Valid lines become presets through createHolePresetFromFileInfo, while comments, blank
 * lines and rejected lines are kept as (line index, text) pairs. Every preset carries a file
 * index, and writeHolePresetsFile sorts presets and kept lines by that index so each returns to
 * its place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

using com.renvonix.utils;
using com.renvonix.engineering;
using com.renvonix.executive.locale;
using com.renvonix.geometry;
using com.objectspace.jgl;
using com.objectspace.jgl.algorithms;

namespace com.renvonix.design {

    public class HolePresetsManager
    {

        /// <summary>
        /// Index given to the next newly added preset. After reading it is one past the last line
        /// read, or 0 for an empty or missing file, so added presets are written after every
        /// existing line.
        /// </summary>
        private int nextFileIndex = 0;
        /// <summary>
        /// Set to true by addPreset and removePreset; reading the file leaves it false.
        /// </summary>
        private bool isDirty = false;

        /// <summary>
        /// Map from preset name to HolePreset. addPreset replaces an entry with the same name, so
        /// the map holds one preset per name.
        /// </summary>
        private HashMap nameToHolePresetMap = new HashMap();
        /// <summary>
        /// Holds (line index, raw text) pairs for comment lines and lines that failed to parse;
        /// writing sorts a copy of them together with the preset lines.
        /// </summary>
        private com.objectspace.jgl.Array commentPairsArray = new com.objectspace.jgl.Array();

        /// <summary>
        /// Static, so every instance shares it and each constructor replaces it. It must hold
        /// loaded thread data before any line is turned into a preset, because thread names are
        /// resolved through it.
        /// </summary>
        private static TappedThreadManager tappedThreadManager;

        /// <summary>
        /// The culture with the empty name is the invariant culture. Every number in the file is
        /// parsed with it, so '.' is the decimal point whatever the user's locale.
        /// </summary>
        private static CultureInfo invariantCultureInfo = new CultureInfo( "" );

        /// <summary>
        /// Appears only in the invalid-format error message; the file actually read and written is
        /// the path passed in.
        /// </summary>
        private const string HOLE_PRESETS_FILE_NAME = "renvonix_unicode.hps";

        /// <summary>
        /// Orders (index, text) pairs by their boxed int index, ascending. The first member of
        /// every pair given to it must be an int, or the cast throws.
        /// </summary>
        public sealed class IndexStringPairPredicate : BinaryPredicate {
            public bool execute(object first, object second) {
                int firstIndex = (int) ((Pair) first).first;
                int secondIndex = (int) ((Pair) second).first;
                return firstIndex < secondIndex;
            }
        }

        /// <summary>
        /// Thread data is loaded before the presets file because each threaded preset line is
        /// checked against it while parsing. Read errors are reported, not thrown, so construction
        /// completes with whatever was loaded.
        /// </summary>
        public HolePresetsManager( string holePresetsFileName, Profile userProfile ) {
            tappedThreadManager = new TappedThreadManager( userProfile );
            tappedThreadManager.readData( userProfile );
            readHolePresetsFile( holePresetsFileName );
        }

        /// <summary>
        /// Returns the file's bytes, or null when the file does not exist or reading raises
        /// FileNotFoundException or IOException. Other exceptions reach the caller's handler.
        /// </summary>
        private byte[] getHolePresetsAsBytes( string holePresetsFileName ) {
            string presetFileName = holePresetsFileName;
            if ( File.Exists( presetFileName ) ) {
                try {
                    return FileHelper.fileToUByteArray( presetFileName );
                } catch ( FileNotFoundException ) {
                } catch ( IOException ) {
                }
            }
            return null;
        }

        /// <summary>
        /// Each call merges the current presets with a copy of commentPairsArray, so repeated
        /// writes in the same session write each preset once.
        /// </summary>
        public void writeHolePresetsFile( string holePresetsFileName ) {

            // With append set to false the file is replaced. This StreamWriter writes UTF-8
            // without a byte order mark, which the next read handles through its default decoding,
            // also UTF-8.
            StreamWriter stream = new StreamWriter( holePresetsFileName, false );

            com.objectspace.jgl.Array linePairsArray = new com.objectspace.jgl.Array();
            IEnumerator commentIt = commentPairsArray.elements();
            while ( commentIt.MoveNext() ) {
                linePairsArray.add( commentIt.Current );
            }

            IEnumerator it = nameToHolePresetMap.elements();
            while ( it.MoveNext() ) {
                HolePreset preset = (HolePreset) it.Current;

                string presetPersistStr = preset.getPersistString();
                // Presets read from the file carry their line number, and added presets carry an
                // index taken from nextFileIndex. A removed preset just leaves a gap in the
                // indices.
                Pair indexStringPair = new Pair( preset.FileIndex, presetPersistStr );
                linePairsArray.add( indexStringPair );
            }

            IndexStringPairPredicate predicate = new IndexStringPairPredicate();
            com.objectspace.jgl.algorithms.Sorting.sort( linePairsArray, predicate );

            IEnumerator it1 = linePairsArray.elements();
            while ( it1.MoveNext() ) {
                Pair indexStringPair = (Pair) it1.Current;
                stream.WriteLine( (string) indexStringPair.second );
            }
            stream.Close();
        }

        /// <summary>
        /// Loads the whole file into memory, picks an encoding from its first bytes, decodes it to
        /// one string and passes that to retrieveHolePresets. Any exception, including the format
        /// error thrown there, goes to the application's problem reporter instead of propagating.
        /// </summary>
        private void readHolePresetsFile( string holePresetsFileName ) {

            BinaryReader reader = null;
            MemoryStream mstream = null;
            try {
                byte[] presetBytes = getHolePresetsAsBytes( holePresetsFileName );
                // Files shorter than 3 bytes are treated as having no presets. The 3-byte header
                // is needed for the UTF-8 mark check below.
                if ( presetBytes == null || Buffer.ByteLength( presetBytes ) < 3 ) {
                    return;
                }

                byte[] header = new byte[3];
                Buffer.BlockCopy( presetBytes, 0, header, 0, 3 );
                Encoding encoding = null;
                // FF FE is the UTF-16 little-endian byte order mark, FE FF the big-endian one, and
                // EF BB BF the UTF-8 one. With no mark, encoding stays null and the reader falls
                // back to its default UTF-8 decoding.
                if ( ( header[0] == 255 ) && ( header[1] == 254 ) ) {
                    encoding = Encoding.Unicode;
                } else if ( ( header[0] == 254 ) && ( header[1] == 255 ) ) {
                    encoding = Encoding.BigEndianUnicode;
                } else if ( ( header[0] == 239 ) && ( header[1] == 187 ) && ( header[2] == 191 ) ) {
                    encoding = Encoding.UTF8;
                }

                mstream = new MemoryStream( presetBytes );
                if ( encoding != null ) {
                    reader = new BinaryReader( mstream, encoding );
                } else {
                    reader = new BinaryReader( mstream );
                }

                string fileString = null;
                char[] charBuffer = null;
                // Decoding starts at byte 0, so the mark bytes are passed to the reader along with
                // the text.
                mstream.Position = 0;
                try {
                    do {
                        // Reads up to 64000 characters per call and appends them. An empty result
                        // means the end was reached, and fileString stays null if nothing decodes.
                        charBuffer = reader.ReadChars( 64000 );
                        if ( charBuffer != null && charBuffer.Length != 0 ) {
                            if ( fileString == null ) {
                                fileString = new string( charBuffer );
                            } else {
                                fileString += new string( charBuffer );
                            }
                        }
                    } while ( charBuffer != null && charBuffer.Length != 0 );
                } catch ( EndOfStreamException ) {
                }

                // Text gathered so far is parsed even if decoding stopped at an
                // EndOfStreamException. If fileString is still null, the StringReader in
                // retrieveHolePresets throws and the error is reported below.
                retrieveHolePresets( fileString );
                return;
            } catch ( Exception ex ) {
                // Presets parsed before a failure stay in the map, and the constructor still
                // completes.
                ApplicationContext.Singleton.ProblemReporter.report( ex );
                return;

            } finally {
                // Closing errors are only logged, so cleanup never raises an exception out of the
                // constructor.
                try {
                    if ( reader != null ) {
                        reader.Close();
                    }
                    if ( mstream != null ) {
                        mstream.Close();
                    }

                } catch ( Exception ex ) {
                    ApplicationContext.logException( ex );
                }
            }
        }

        /// <summary>
        /// Every line, whether or not it becomes a preset, advances currentIndex, so indices match
        /// line positions in the file. A line becomes a preset only if its first field does not
        /// start with '#', every required field parses and createHolePresetFromFileInfo accepts the
        /// values. Any other line is kept verbatim in commentPairsArray so writing can reproduce
        /// it.
        /// </summary>
        private void retrieveHolePresets( string fileString ) {

            StringReader reader = new StringReader( fileString );
            string currentLine = null;
            int currentIndex = -1;
            try {
                currentLine = reader.ReadLine();
                while ( currentLine != null ) {
                    currentIndex++;

                    // Fields in order: name, units, hole type, depth type, depth, offset, primary
                    // diameter, secondary diameter, counter depth, drill angle, counter angle,
                    // thread name, thread class, thread series, thread length, thread source,
                    // thread type name. Missing trailing fields come back as null from the
                    // tokenizer.
                    SimpleTokenizer tokenizer = new SimpleTokenizer( currentLine, "," );
                    try {
                        string presetName = tokenizer.NextToken();
                        // A blank line gives an empty token and a line starting with a comma gives
                        // null. Both make this indexing throw, so the catch below keeps such lines
                        // as raw lines.
                        if ( presetName[0] != '#' ) {
                            string name = presetName;
                            // Required integers: int.Parse throws on an empty (null) field, which
                            // sends the whole line to the raw-line catch.
                            int unitType = int.Parse( tokenizer.NextToken(), invariantCultureInfo );
                            int holeType = int.Parse( tokenizer.NextToken(), invariantCultureInfo );
                            string imperialDepthtype = tokenizer.NextToken();
                            int depthType = int.Parse( imperialDepthtype, invariantCultureInfo );
                            string depthString = tokenizer.NextToken();
                            double holeDepth = ( depthType == 1 ) ? double.Parse( depthString, invariantCultureInfo ) : ( imperialDepthtype == null || imperialDepthtype.Trim().Length == 0 ) ? 0 : double.Parse( imperialDepthtype, invariantCultureInfo );
                            string offsetString = tokenizer.NextToken();
                            // Optional fields: an empty offset becomes 0. Empty secondary
                            // diameter, counter depth, angles, thread series, thread length and
                            // thread source become -1, which the later checks treat as absent or
                            // reject where the value is required.
                            double toGeometryOffset = ( offsetString == null || offsetString.Trim().Length == 0 ) ? 0 : double.Parse( offsetString, invariantCultureInfo );
                            double primaryDiam = double.Parse( tokenizer.NextToken(), invariantCultureInfo );
                            string secondaryDiamString = tokenizer.NextToken();
                            double secondaryDiam = ( secondaryDiamString == null || secondaryDiamString.Trim().Length == 0 ) ? -1 : double.Parse( secondaryDiamString, invariantCultureInfo );
                            string counterDepthString = tokenizer.NextToken();
                            double counterDepth = ( counterDepthString == null || counterDepthString.Trim().Length == 0 ) ? -1 : double.Parse( counterDepthString, invariantCultureInfo );
                            string drillAngleString = tokenizer.NextToken();
                            double drillAngle = ( drillAngleString == null || drillAngleString.Trim().Length == 0 ) ? -1 : double.Parse( drillAngleString, invariantCultureInfo );
                            string counterAngleString = tokenizer.NextToken();
                            double counterAngle = ( counterAngleString == null || counterAngleString.Trim().Length == 0 ) ? -1 : double.Parse( counterAngleString, invariantCultureInfo );

                            string threadName = tokenizer.NextToken();
                            // Empty thread text fields become a single space.
                            // createHolePresetFromFileInfo trims the thread name, so a space there
                            // means no thread.
                            if ( threadName == null ) {
                                threadName = " ";
                            }
                            string threadClass = tokenizer.NextToken();
                            if ( threadClass == null ) {
                                threadClass = " ";
                            }
                            string seriesKeyString = tokenizer.NextToken();
                            int threadSeries = ( seriesKeyString == null || seriesKeyString.Trim().Length == 0 ) ? -1 : int.Parse( seriesKeyString, invariantCultureInfo );

                            string threadLengthString = tokenizer.NextToken();
                            double threadLength = ( threadLengthString == null || threadLengthString.Trim().Length == 0 ) ? -1 : double.Parse( threadLengthString, invariantCultureInfo );
                            string sourceThreadLengthString = tokenizer.NextToken();
                            int threadSource = ( sourceThreadLengthString == null || sourceThreadLengthString.Trim().Length == 0 ) ? -1 : int.Parse( sourceThreadLengthString, invariantCultureInfo );
                            string threadTypeName = tokenizer.NextToken();
                            if ( threadTypeName == null ) {
                                threadTypeName = " ";
                            }

                            HolePreset newPreset = createHolePresetFromFileInfo( name, unitType, holeType, depthType, holeDepth, toGeometryOffset, primaryDiam, secondaryDiam, counterDepth,
                                drillAngle, counterAngle,
                                threadName, threadClass, threadSeries, threadLength, threadSource, threadTypeName );
                            // A rejected line is kept verbatim at its index so writing reproduces
                            // it.
                            if ( newPreset == null ) {
                                Pair indexStringPair = new Pair( currentIndex, currentLine );
                                commentPairsArray.add( indexStringPair );
                            } else {
                                newPreset.FileIndex = currentIndex;
                                nameToHolePresetMap.add( newPreset.Name, newPreset );
                            }
                        } else {
                            Pair indexStringPair = new Pair( currentIndex, currentLine );
                            commentPairsArray.add( indexStringPair );
                        }

                    } catch ( Exception ) {
                        // A parse or build error affects only its own line; reading continues with
                        // the next line.
                        Pair indexStringPair = new Pair( currentIndex, currentLine );
                        commentPairsArray.add( indexStringPair );
                    }
                    currentLine = reader.ReadLine();
                }
                return;
            } catch ( Exception ) {
                // Errors outside the per-line handling, such as from ReadLine, are rethrown as a
                // SystemException with a localized message naming the presets file.
                throw new SystemException( LString.getLocalizedString( "DOM_INVALILD_FORMAT_ON_INPUT", HOLE_PRESETS_FILE_NAME ) );
            } finally {
                // Runs even on failure, so nextFileIndex is one past the last line reached. After
                // 5 lines it is 5, and with no lines it is 0.
                nextFileIndex = currentIndex + 1;
            }
        }

        /// <summary>
        /// Validates the parsed values, gathers the diameter, depth and angle traits the hole type
        /// needs, resolves an optional tapped thread, and builds the hole and its preset. It
        /// returns null for any value out of range, and the caller then keeps the line as a raw
        /// line.
        /// </summary>
        private HolePreset createHolePresetFromFileInfo( string name,
            int units, int holeType, int depthType, double holeDepth, double toGeometryOffset,
            double primaryDiam, double secondaryDiam, double counterDepth,
            double drillAngle, double counterAngle,
            string threadName, string threadClass, int threadSeries, double threadLength, int threadSource, string threadTypeName ) {

            List<KeyValuePair<Hole.DoubleTrait, double>> doubleTraitList = new List<KeyValuePair<Hole.DoubleTrait, double>>();
            List<KeyValuePair<Hole.AngleTrait, AngleUV>> angleTraitList = new List<KeyValuePair<Hole.AngleTrait, AngleUV>>();

            // Accepted ranges: a non-blank name, units 1 or 2, hole type 1 to 10, depth type 1 to
            // 3, a depth of at least 0 and a primary diameter above 0.
            if ( name.Trim().Length <= 0 || ( units != 1 && units != 2 ) || holeType <= 0 || holeType > 10
                || depthType <= 0 || depthType > 3 || holeDepth < 0 || primaryDiam <= 0 ) {
                return null;
            }

            doubleTraitList.Add( new KeyValuePair<Hole.DoubleTrait, double>( Hole.DoubleTrait.Diam, primaryDiam ) );

            //drill angle
            if ( holeType % 2 == 0 ) { //even holes are drilled
                // Angles must lie strictly between 0 and 180 degrees; the -1 used for an empty
                // field fails this test.
                if ( drillAngle <= 0 || drillAngle >= 180 ) {
                    return null;
                }
                angleTraitList.Add( new KeyValuePair<Hole.AngleTrait, AngleUV>( Hole.AngleTrait.DrillAngle, AngleUV.fromDegrees( drillAngle ) ) );
            }

            //counterbore depth
            if ( holeType >= 3 && holeType <= 6 ) {
                // Types 3 to 6 require a positive counter depth, so an empty field (-1) rejects
                // the line.
                if ( counterDepth <= 0 ) {
                    return null;
                }
                doubleTraitList.Add( new KeyValuePair<Hole.DoubleTrait, double>( Hole.DoubleTrait.CBoreDepth, counterDepth ) );
            }

            //primary and secondary diam
            if ( holeType >= 3 && secondaryDiam <= 0 ) {
                return null;
            }
            // Types 1 and 2 skip the check above, so for them this trait holds whatever was
            // parsed, which is -1 when the field was empty.
            doubleTraitList.Add( new KeyValuePair<Hole.DoubleTrait, double>( Hole.DoubleTrait.CBoreDiam, secondaryDiam ) );

            //counterdrill or countersink angle
            if ( holeType >= 5 && holeType <= 8 ) {
                // Types 5 to 8 need a counter angle strictly between 0 and 180 degrees, stored
                // under CDrillAngle.
                if ( counterAngle <= 0 || counterAngle >= 180 ) {
                    return null;
                }
                angleTraitList.Add( new KeyValuePair<Hole.AngleTrait, AngleUV>( Hole.AngleTrait.CDrillAngle, AngleUV.fromDegrees( counterAngle ) ) );
            }

            //get thread data
            TappedThread internalThread = null;
            // Only a non-blank thread name brings in a thread; the single space substituted for an
            // empty field counts as blank.
            if ( threadName.Trim().Length > 0 ) {
                if ( threadSeries >= 1 && threadSeries <= 9
                   || ( threadSeries == 1000 )
                   || ( threadSeries == 2000 ) ) {
                    // For series 1 to 9, 1000 or 2000, the thread type name from the file is
                    // replaced by the result of searchSeriesforThread.
                    threadTypeName = tappedThreadManager.searchSeriesforThread( threadName, threadClass, true );
                }
                // Once a thread is named, the thread source must be 1 to 4; it is stored shifted
                // down by one further below.
                if ( threadSource <= 0 || threadSource > 4 ) {
                    return null;
                }
                // Name and class are upper-cased for the lookup, and a missing thread rejects the
                // line.
                internalThread = tappedThreadManager.getInternalThread( threadTypeName, threadName.ToUpper(), threadClass.ToUpper() );
                if ( internalThread == null ) {
                    return null;
                }
                /* make a copy such the hole preset instance and tapped thread manager don't share same instance */
                internalThread = internalThread.copy();
                // A negative length, including the -1 from an empty field, is stored as -1.
                if ( threadLength < 0 ) {
                    internalThread.setThreadLengthValue( -1 );
                } else {
                    // The length is kept in centimetres: units 1 (inches) multiplies it by 2.54 and
                    // units 2 (millimetres) divides it by 10. For example, 0.5 becomes 1.27 or 0.05.
                    if ( units == 1 ) {
                        threadLength *= 2.54;
                    } else {
                        threadLength /= 10;
                    }
                    internalThread.setThreadLengthValue( threadLength );
                }
            }

            // create Hole based on type
            Hole holeObj = null;
            // holeType was checked to be 1 to 10 above, so every accepted value reaches a case and
            // holeObj is set.
            switch ( holeType ) {
                case 1:
                    holeObj = new SimpleHole(doubleTraitList, null );
                    break;
                case 2:
                    holeObj = new SimpleDrilledHole( doubleTraitList, angleTraitList, null );
                    break;
                case 3:
                    holeObj = new CounterBoredHole( doubleTraitList, null );
                    break;
                case 4:
                    holeObj = new CounterBoredDrilledHole(doubleTraitList, angleTraitList, null );
                    break;
                case 5:
                    holeObj = new CounterDrilledHole(doubleTraitList, angleTraitList, null );
                    break;
                case 6:
                    holeObj = new CounterDrilledDrilledHole(doubleTraitList, angleTraitList, null );
                    break;
                case 7:
                    holeObj = new CounterSunkHole( doubleTraitList, angleTraitList, null );
                    break;
                case 8:
                    holeObj = new CounterSunkDrilledHole(doubleTraitList, angleTraitList, null );
                    break;
                case 9:
                    holeObj = new TaperedHole(doubleTraitList, angleTraitList, null );
                    break;
                case 10:
                    holeObj = new TaperedDrilledHole( doubleTraitList, angleTraitList, null );
                    break;
            }
            if ( internalThread != null ) {
                // File source values 1 to 4 become 0 to 3.
                holeObj.ThreadDiameterSource = threadSource - 1;
            }

            // Units 1 gives 25.4 and units 2 gives 1, and the same factor goes to the thread and
            // to the preset. The preset also receives depthType - 1, mapping file values 1 to 3
            // onto 0 to 2.
            double unitToMMFactor = ( units == 1 ) ? 25.4 : 1;
            holeObj.setTappedThread( internalThread, unitToMMFactor );

            //save the trait units and depth as metric units
            HolePreset holePreset = new HolePreset( name, holeObj, depthType - 1, holeDepth, toGeometryOffset, unitToMMFactor );

            return holePreset;
        }

        /// <summary>
        /// Returns null for an unknown name. Otherwise it converts a new HolePreset built from the
        /// stored one to the caller's units, so the conversion is applied to that new instance and
        /// not to the map entry.
        /// </summary>
        public HolePreset getHolePreset( string targetPresetName, double targetModelUnitsToMMFactor ) {

            HolePreset holePreset = (HolePreset) nameToHolePresetMap.get( targetPresetName );
            if ( holePreset == null ) {
                return null;
            }

            HolePreset holePresetCopy = new HolePreset( holePreset );
            holePresetCopy.convertInternalDistanceValueUnits( targetModelUnitsToMMFactor );

            return holePresetCopy;
        }

        /// <summary>
        /// Matches the name as given, without the trimming removePreset applies.
        /// </summary>
        public bool holePresetExists( string targetPresetName ) {
            HolePreset holePreset = (HolePreset) nameToHolePresetMap.get( targetPresetName );

            return ( holePreset != null );
        }

        /// <summary>
        /// A null preset is ignored. A new name takes nextFileIndex, placing it after all existing
        /// lines on write. A name already present keeps the old preset's index, so the replacement
        /// is written on the same line. In both cases the preset is stored and the manager is
        /// marked dirty.
        /// </summary>
        public void addPreset( HolePreset targetPreset ) {

            if ( targetPreset == null ) {
                return;
            }

            HashMapIterator iter = nameToHolePresetMap.find( targetPreset.Name );

            if ( iter.atEnd() ) {
                targetPreset.FileIndex = nextFileIndex;
                nextFileIndex++;
            } else {
                //preserve old preset index, we don't want to reorder it
                HolePreset oldPreset = (HolePreset) ( (Pair) iter.get() ).second;
                targetPreset.FileIndex = oldPreset.FileIndex;
            }

            nameToHolePresetMap.put( targetPreset.Name, targetPreset );
            isDirty = true;
            return;
        }

        /// <summary>
        /// Null is ignored; otherwise the name is trimmed before the lookup. The dirty flag is set
        /// whether or not a preset had that name, and the removed preset's line is dropped on the
        /// next write.
        /// </summary>
        public void removePreset( string targetPresetName ) {
            if ( targetPresetName == null ) {
                return;
            }
            
            nameToHolePresetMap.remove( targetPresetName.Trim() );
            isDirty = true;
            return;
        }

        public bool IsDirty {
            get{ return isDirty; }
        }

        /// <summary>
        /// Builds a new array of the current names on each call and sorts it with the library's
        /// default ordering, so callers can change the result without touching the map.
        /// </summary>
        public Sequence getPresetNames() {
            IEnumerator iter = nameToHolePresetMap.keys();
            com.objectspace.jgl.Array sortArray = new com.objectspace.jgl.Array();
            while ( iter.MoveNext() ) {
                String presetName = (String) iter.Current;
                sortArray.pushBack( presetName );
            }
            Sorting.sort( sortArray );
            return sortArray;
        }

        /// <summary>
        /// Splits a line on one separator character, returning one field per call. An empty field
        /// between separators comes back as null, while an empty last field after a trailing
        /// separator comes back as an empty string. Once the text is used up, every call returns
        /// null. Example: 'A,,B' gives 'A', null, 'B', then null.
        /// </summary>
        public sealed class SimpleTokenizer {
            private string sourceString;
            private string remainingString;
            private char separator;

            public SimpleTokenizer( string targetString, string targetSeparator ) {
                this.sourceString = targetString;
                this.remainingString = targetString;
                // Only the first character of targetSeparator is used, and an empty separator
                // string throws here.
                this.separator = targetSeparator[0];
            }

            public string NextToken() {
                //just a check for efficiency
                if ( this.remainingString == null ) {
                    return null;
                }

                int sepIndex = this.remainingString.IndexOf( this.separator );
                if ( sepIndex < 0 ) {
                    string toReturn = this.remainingString;
                    this.remainingString = null;
                    return toReturn;
                } else if ( sepIndex == 0 ) {
                    this.remainingString = this.remainingString.Remove( 0, 1 );
                    return null;
                } else {
                    string toReturn = this.remainingString.Substring( 0, sepIndex );
                    this.remainingString = this.remainingString.Remove( 0, sepIndex + 1 );
                    return toReturn;
                }
            }
        }


    }
}
