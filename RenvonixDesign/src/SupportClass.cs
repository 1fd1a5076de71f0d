/*
 * Static helpers that give .NET code Java-like behaviour: viewing sbyte and byte arrays as each
 * other, UTF-8 conversion, unsigned shifts, reflective method calls, HSB colours, identifier
 * character tests and font building. Nested types follow Java library classes: an observer
 * pattern, a thread wrapper, a string tokenizer, a stream tokenizer, number formatting and
 * alignment StringFormats. CalendarManager and GraphicsManager keep state in synchronized
 * Hashtables keyed by the Calendar or Graphics object, and each offers one shared instance through
 * its static manager field. Most members stand alone. Order matters in Observable, where
 * SetChanged must come before NotifyObservers, and in the tokenizers, whose position moves forward
 * with each call.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;

/// <summary>
/// Support class for the Java-converted code of all parts: byte/char conversions, Java-style
/// threads, observers, tokenizers, calendars, fonts and the other helpers the converted code
/// calls. Only the members that callers use are here.
/// </summary>
public class SupportClass
{
	/// <summary>
	/// Returns the same array seen as byte[] (no copy), so data written into the result is seen
	/// through the original sbyte[] as well.
	/// </summary>
	public static byte[] ToByteArray(sbyte[] sbyteArray)
	{
		// The cast through object compiles because the CLR lets byte[] and sbyte[] pass for each
		// other at runtime. The result is the very same array object.
		return (byte[]) (object) sbyteArray;
	}

	/// <summary>Converts a string to its UTF-8 bytes.</summary>
	public static byte[] ToByteArray(string sourceString)
	{
		// A null string makes GetBytes throw ArgumentNullException.
		return Encoding.UTF8.GetBytes(sourceString);
	}

	/// <summary>Returns the same array seen as sbyte[] (no copy).</summary>
	public static sbyte[] ToSByteArray(byte[] byteArray)
	{
		return (sbyte[]) (object) byteArray;
	}

	/// <summary>Converts UTF-8 bytes to chars.</summary>
	public static char[] ToCharArray(byte[] byteArray)
	{
		return Encoding.UTF8.GetChars(byteArray);
	}

	/// <summary>Writes the exception (type and message) and its stack trace to the writer.</summary>
	public static void WriteStackTrace(Exception throwable, TextWriter stream)
	{
		// Exception.ToString already holds the type, message and stack trace, so one WriteLine
		// covers all three. Flush pushes the text out at once on buffered writers.
		stream.WriteLine(throwable.ToString());
		stream.Flush();
	}

	/// <summary>Reads up to count bytes into target; returns the number read or -1 at the end.</summary>
	public static int ReadInput(Stream sourceStream, sbyte[] target, int start, int count)
	{
		// An empty target gives 0, not -1, so the caller does not take it as the end of the
		// stream.
		if (target.Length == 0)
			return 0;
		// The scratch buffer is as long as target, so start and count index it the same way as
		// target. Only the slice from start to start+bytesRead is copied back. For example, start
		// 4, count 10 and 6 bytes read fill target[4..9] and return 6.
		byte[] receiver = new byte[target.Length];
		int bytesRead = sourceStream.Read(receiver, start, count);
		// Stream.Read gives 0 at the end of the stream, and that becomes Java's -1. A count of 0
		// also reads 0 and so also returns -1.
		if (bytesRead == 0)
			return -1;
		// The cast turns bytes above 127 into negative values; for example, 200 becomes -56.
		for (int i = start; i < start + bytesRead; i++)
			target[i] = (sbyte) receiver[i];
		return bytesRead;
	}

	/// <summary>Reads up to count chars into target; returns the number read or -1 at the end.</summary>
	public static int ReadInput(TextReader sourceTextReader, sbyte[] target, int start, int count)
	{
		if (target.Length == 0)
			return 0;
		// Same offset scheme as the Stream overload, with a char buffer in place of a byte buffer.
		char[] charArray = new char[target.Length];
		int bytesRead = sourceTextReader.Read(charArray, start, count);
		if (bytesRead == 0)
			return -1;
		for (int index = start; index < start + bytesRead; index++)
			target[index] = (sbyte) charArray[index];
		return bytesRead;
	}

	/// <summary>Java getChars: copies sourceString[srcBegin, srcEnd) into destinationArray at destinationStart.</summary>
	public static void GetCharsFromString(string sourceString, int sourceStart, int sourceEnd, char[] destinationArray, int destinationStart)
	{
		// Copies sourceEnd - sourceStart chars and copies nothing when sourceEnd <= sourceStart.
		// An index outside the string or the array throws IndexOutOfRangeException.
		int sourceCounter = sourceStart;
		int destinationCounter = destinationStart;
		while (sourceCounter < sourceEnd)
		{
			destinationArray[destinationCounter] = sourceString[sourceCounter];
			sourceCounter++;
			destinationCounter++;
		}
	}

	/// <summary>Unsigned shift right.</summary>
	public static int URShift(int number, int bits)
	{
		// The cast to uint makes >> fill with zeros instead of copies of the sign bit. URShift(-8,
		// 1) gives 2147483644, while -8 >> 1 gives -4. C# uses only the low 5 bits of the shift
		// count.
		return (int) (((uint) number) >> bits);
	}

	public static long URShift(long number, int bits)
	{
		// The long version uses the low 6 bits of the count, so URShift(-1L, 60) gives 15.
		return (long) (((ulong) number) >> bits);
	}

	/// <summary>Returns the value it is given.</summary>
	public static long Identity(long literal)
	{
		return literal;
	}

	public static char Identity(char literal)
	{
		return literal;
	}

	/// <summary>Serialises the object into the writer's stream.</summary>
	public static void Serialize(BinaryWriter binaryWriter, object objectToSend)
	{
		// BinaryFormatter writes to the writer's underlying stream. Every object reachable from
		// objectToSend must be serializable, or SerializationException is thrown.
		new BinaryFormatter().Serialize(binaryWriter.BaseStream, objectToSend);
	}

	/// <summary>Calls the named public or non-public instance method on target by reflection.</summary>
	public static object InvokeMethodAsVirtual(object target, string method, object[] args)
	{
		Type targetType = target.GetType();
		Type[] argTypes = new Type[args.Length];
		for (int i = 0; i < args.Length; i++)
			argTypes[i] = args[i] == null ? typeof(object) : args[i].GetType();
		// First asks the default binder for an overload that fits the argument types, covering
		// public and non-public instance methods.
		MethodInfo methodInfo = targetType.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, argTypes, null);
		if (methodInfo == null)
		{
			// As a fallback, takes the first method with this name and argument count in the order
			// GetMethods returns, which has no set order. Invoke throws ArgumentException if the
			// arguments don't fit it.
			foreach (MethodInfo candidate in targetType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (candidate.Name == method && candidate.GetParameters().Length == args.Length)
				{
					methodInfo = candidate;
					break;
				}
			}
		}
		if (methodInfo == null)
			throw new MissingMethodException(targetType.FullName, method);
		// An exception thrown inside the called method comes out wrapped in
		// TargetInvocationException.
		return methodInfo.Invoke(target, args);
	}

	/// <summary>Puts the pair into the table, replacing an existing value; returns the old value.</summary>
	public static object AddToHashTable(Hashtable hashtable, object key, object value)
	{
		// The Hashtable indexer gives null for a missing key, so a null return means either no
		// entry or a stored null.
		object oldValue = hashtable[key];
		hashtable[key] = value;
		return oldValue;
	}

	public static long FileLength(FileInfo file)
	{
		// FileInfo keeps Exists and Length as of its creation or its last Refresh. A missing file
		// reports 0, as in Java.
		if (file.Exists)
			return file.Length;
		return 0;
	}

	public static bool FileCanWrite(FileInfo file)
	{
		try
		{
			// Directories are checked first because FileInfo.Exists is false for a directory. A
			// directory counts as writable unless it has the ReadOnly attribute.
			if (Directory.Exists(file.FullName))
				return (new DirectoryInfo(file.FullName).Attributes & FileAttributes.ReadOnly) == 0;
			return file.Exists && !file.IsReadOnly;
		}
		catch (Exception)
		{
			// Any exception during the checks, such as a bad path or a denied access, reads as not
			// writable.
			return false;
		}
	}

	/// <summary>Java Color.getHSBColor: hue, saturation and brightness each in 0..1.</summary>
	public static Color GetHSBColor(float hue, float saturation, float brightness)
	{
		int r = 0, g = 0, b = 0;
		if (saturation == 0)
		{
			// Adding 0.5 and then truncating rounds to the nearest value for inputs that are not
			// negative. A brightness outside 0..1 gives a part outside 0..255, and Color.FromArgb
			// then throws ArgumentException.
			r = g = b = (int) (brightness * 255.0f + 0.5f);
		}
		else
		{
			// Dropping the integer part wraps hue into 0..1, and scaling by 6 picks one of six
			// sectors. For example, hue 1.25 becomes 0.25, so h is 1.5, the sector is 1 and f is
			// 0.5.
			float h = (hue - (float) Math.Floor(hue)) * 6.0f;
			float f = h - (float) Math.Floor(h);
			float p = brightness * (1.0f - saturation);
			float q = brightness * (1.0f - saturation * f);
			float t = brightness * (1.0f - (saturation * (1.0f - f)));
			// Worked case: hue 0.25 with saturation and brightness 1 gives p=0, q=0.5 and t=0.5.
			// Case 1 then yields r=128, g=255 and b=0.
			switch ((int) h)
			{
				case 0: r = (int) (brightness * 255.0f + 0.5f); g = (int) (t * 255.0f + 0.5f); b = (int) (p * 255.0f + 0.5f); break;
				case 1: r = (int) (q * 255.0f + 0.5f); g = (int) (brightness * 255.0f + 0.5f); b = (int) (p * 255.0f + 0.5f); break;
				case 2: r = (int) (p * 255.0f + 0.5f); g = (int) (brightness * 255.0f + 0.5f); b = (int) (t * 255.0f + 0.5f); break;
				case 3: r = (int) (p * 255.0f + 0.5f); g = (int) (q * 255.0f + 0.5f); b = (int) (brightness * 255.0f + 0.5f); break;
				case 4: r = (int) (t * 255.0f + 0.5f); g = (int) (p * 255.0f + 0.5f); b = (int) (brightness * 255.0f + 0.5f); break;
				case 5: r = (int) (brightness * 255.0f + 0.5f); g = (int) (p * 255.0f + 0.5f); b = (int) (q * 255.0f + 0.5f); break;
			}
		}
		return Color.FromArgb(r, g, b);
	}

	public static bool isUnicodeIdentifierStart(char c)
	{
		// Letters and letter numbers such as Roman numerals may start an identifier; digits and
		// underscore may not.
		return char.IsLetter(c) || char.GetUnicodeCategory(c) == System.Globalization.UnicodeCategory.LetterNumber;
	}

	public static bool isUnicodeIdentifierPart(char c)
	{
		switch (char.GetUnicodeCategory(c))
		{
			case System.Globalization.UnicodeCategory.UppercaseLetter:
			case System.Globalization.UnicodeCategory.LowercaseLetter:
			case System.Globalization.UnicodeCategory.TitlecaseLetter:
			case System.Globalization.UnicodeCategory.ModifierLetter:
			case System.Globalization.UnicodeCategory.OtherLetter:
			case System.Globalization.UnicodeCategory.LetterNumber:
			case System.Globalization.UnicodeCategory.DecimalDigitNumber:
			case System.Globalization.UnicodeCategory.ConnectorPunctuation:
			case System.Globalization.UnicodeCategory.NonSpacingMark:
			case System.Globalization.UnicodeCategory.SpacingCombiningMark:
				return true;
		}
		// Besides the categories above, control characters that are not whitespace count as
		// ignorable parts: '\0' passes, '\t' does not.
		return char.IsControl(c) && !char.IsWhiteSpace(c);
	}

	private static FontStyle styleOf(FontStyle weight, bool italic, bool underline, bool strikeout)
	{
		// Only the Bold bit of weight is kept, so passing Italic as the weight does nothing; the
		// flags add the other styles.
		FontStyle style = weight & FontStyle.Bold;
		if (italic) style |= FontStyle.Italic;
		if (underline) style |= FontStyle.Underline;
		if (strikeout) style |= FontStyle.Strikeout;
		return style;
	}

	/// <summary>Creates a font from a weight (Regular or Bold) and the other style flags.</summary>
	public static Font Font(FontStyle weight, bool italic, bool underline, bool strikeout, float size, GraphicsUnit unit, string family)
	{
		return new Font(family, size, styleOf(weight, italic, underline, strikeout), unit);
	}

	/// <summary>Creates a font like baseFont with the given weight and style flags.</summary>
	public static Font Font(FontStyle weight, bool italic, bool underline, bool strikeout, Font baseFont)
	{
		// Takes the family, size, unit and GDI charset from baseFont and changes only the style.
		return new Font(baseFont.FontFamily, baseFont.Size, styleOf(weight, italic, underline, strikeout), baseFont.Unit, baseFont.GdiCharSet);
	}

	/// <summary>Creates the named font, or returns null when it cannot be created.</summary>
	public static Font Font(string name, float size, FontStyle style, GraphicsUnit unit, byte gdiCharSet)
	{
		try
		{
			return new Font(name, size, style, unit, gdiCharSet);
		}
		catch (Exception)
		{
			// Any failure to build the font, such as an invalid size, gives null, so callers must
			// check the result.
			return null;
		}
	}

	public static bool supportsFontStyle(FontFamily family, bool bold, bool italic)
	{
		FontStyle style = FontStyle.Regular;
		// Regular is 0, so with both flags false this asks whether the plain style is there.
		if (bold) style |= FontStyle.Bold;
		if (italic) style |= FontStyle.Italic;
		return family.IsStyleAvailable(style);
	}

	public static FontStyle getSupportedFontStyle(FontFamily family)
	{
		// Tries the styles in this order and returns the first one the family offers. If none is
		// found it returns Regular, which the family may lack.
		foreach (FontStyle style in new FontStyle[] { FontStyle.Regular, FontStyle.Bold, FontStyle.Italic, FontStyle.Bold | FontStyle.Italic })
		{
			if (family.IsStyleAvailable(style))
				return style;
		}
		return FontStyle.Regular;
	}

	/// <summary>
	/// One generator shared by all callers, so their calls draw from a single sequence.
	/// </summary>
	public static System.Random Random = new System.Random();

	/// <summary>Something that is told when an Observable it watches changes.</summary>
	public interface IObserver
	{
		void Update(Observable observable, object arg);
	}

	/// <summary>Java-style observable: observers are told of changes once SetChanged was called.</summary>
	[Serializable]
	public class Observable
	{
		/// <summary>
		/// The list is guarded by lock(this). Contains compares with Equals, so an observer that
		/// equals one already present is not added twice.
		/// </summary>
		protected ArrayList observers = new ArrayList();
		protected bool changed = false;

		public virtual void AddObserver(IObserver observer)
		{
			if (observer == null)
				throw new ArgumentNullException("observer");
			lock (this)
			{
				if (!observers.Contains(observer))
					observers.Add(observer);
			}
		}

		public virtual void RemoveObserver(IObserver observer)
		{
			lock (this)
			{
				observers.Remove(observer);
			}
		}

		public virtual void RemoveObservers()
		{
			lock (this)
			{
				observers.Clear();
			}
		}

		public virtual void NotifyObservers()
		{
			NotifyObservers(null);
		}

		public virtual void NotifyObservers(object obj)
		{
			object[] local;
			lock (this)
			{
				// The flag is checked and cleared under the lock, so two notifications racing over
				// one change don't both reach the observers.
				if (!changed)
					return;
				// Observers are called on this snapshot outside the lock. An observer can
				// therefore add or remove observers, or call back into this object, without
				// blocking, and such changes affect only later notifications.
				local = observers.ToArray();
				ClearChanged();
			}
			// Like java.util.Observable, the observer added last is told first.
			for (int i = local.Length - 1; i >= 0; i--)
				((IObserver) local[i]).Update(this, obj);
		}

		public virtual int Count
		{
			get
			{
				lock (this)
				{
					return observers.Count;
				}
			}
		}

		/// <summary>
		/// Holds the lock so the list cannot change during the dump; each observer is printed
		/// through its ToString.
		/// </summary>
		public virtual void debugDump(string prefix)
		{
			lock (this)
			{
				Console.WriteLine(prefix + GetType().Name + ": " + observers.Count + " observers");
				foreach (object o in observers)
					Console.WriteLine(prefix + "  " + o);
			}
		}

		protected internal virtual void SetChanged()
		{
			// Without this call, NotifyObservers returns without telling anyone.
			changed = true;
		}

		protected internal virtual void ClearChanged()
		{
			changed = false;
		}

		public virtual bool HasChanged()
		{
			return changed;
		}
	}

	/// <summary>A Java-style thread: a System.Threading.Thread that runs Run() or the given start.</summary>
	public class ThreadClass
	{
		private Thread threadField;

		public ThreadClass()
		{
			// The parameterless constructors run the virtual Run, so a subclass overrides Run.
			// Nothing runs until Start is called.
			threadField = new Thread(new ThreadStart(Run));
		}

		public ThreadClass(string Name)
		{
			threadField = new Thread(new ThreadStart(Run));
			this.Name = Name;
		}

		private ThreadClass(Thread thread)
		{
			// Wraps a thread that already exists; Current uses this.
			threadField = thread;
		}

		public ThreadClass(ThreadStart Start)
		{
			threadField = new Thread(Start);
		}

		public ThreadClass(ThreadStart Start, string Name)
		{
			threadField = new Thread(Start);
			this.Name = Name;
		}

		public virtual void Run()
		{
		}

		public virtual void Start()
		{
			threadField.Start();
		}

		public virtual void Interrupt()
		{
			threadField.Interrupt();
		}

		public Thread Instance
		{
			get { return threadField; }
			set { threadField = value; }
		}

		public string Name
		{
			get { return threadField.Name; }
			set
			{
				// Thread.Name can be set only once, and setting it again throws
				// InvalidOperationException. This check turns every later set into a no-op.
				if (threadField.Name == null)
					threadField.Name = value;
			}
		}

		public ThreadPriority Priority
		{
			get { return threadField.Priority; }
			set { threadField.Priority = value; }
		}

		public bool IsAlive
		{
			get { return threadField.IsAlive; }
		}

		public bool IsBackground
		{
			get { return threadField.IsBackground; }
			set { threadField.IsBackground = value; }
		}

		public void Join()
		{
			threadField.Join();
		}

		public void Join(long MiliSeconds)
		{
			lock (this)
			{
				// Milliseconds become ticks at 10,000 each, so 250 gives 2,500,000 ticks. This
				// object's monitor is held for the whole wait.
				threadField.Join(new TimeSpan(MiliSeconds * 10000));
			}
		}

		public void Abort()
		{
			threadField.Abort();
		}

		public override string ToString()
		{
			return "Thread[" + Name + "," + Priority.ToString() + "," + "" + "]";
		}

		/// <summary>Equal when both stand for the same System.Threading.Thread.</summary>
		public override bool Equals(object obj)
		{
			ThreadClass other = obj as ThreadClass;
			return other != null && other.threadField == threadField;
		}

		public override int GetHashCode()
		{
			// Fits Equals: wrappers of the same thread share one ManagedThreadId.
			return threadField.ManagedThreadId;
		}

		/// <summary>The thread that runs the caller.</summary>
		public static ThreadClass Current()
		{
			// Each call makes a new wrapper. Since Equals compares the wrapped thread, two calls
			// from the same thread compare equal.
			return new ThreadClass(Thread.CurrentThread);
		}
	}

	/// <summary>Java StringTokenizer.</summary>
	public class Tokenizer : IEnumerator
	{
		private long currentPos = 0;
		private bool includeDelims = false;
		private char[] chars = null;
		/// <summary>
		/// The default delimiters are space, tab, newline, carriage return and form feed.
		/// </summary>
		private string delimiters = " \t\n\r\f";

		public Tokenizer(string source)
		{
			chars = source.ToCharArray();
		}

		public Tokenizer(string source, string delimiters) : this(source)
		{
			this.delimiters = delimiters;
		}

		public Tokenizer(string source, string delimiters, bool includeDelims) : this(source, delimiters)
		{
			this.includeDelims = includeDelims;
		}

		public string NextToken()
		{
			return NextToken(delimiters);
		}

		public string NextToken(string delimiters)
		{
			// The given delimiters replace the stored set for every later call, as in Java.
			this.delimiters = delimiters;
			// Reaching the end throws ArgumentOutOfRangeException, which HasMoreTokens and Count
			// catch as the end signal. With includeDelims, a delimiter at the current spot comes
			// back as a one-char token.
			if (currentPos == chars.Length)
				throw new ArgumentOutOfRangeException();
			else if ((Array.IndexOf(delimiters.ToCharArray(), chars[currentPos]) != -1) && includeDelims)
				return "" + chars[currentPos++];
			else
				return nextToken(delimiters.ToCharArray());
		}

		private string nextToken(char[] delimiters)
		{
			string token = "";
			long pos = currentPos;
			// Skips leading delimiters. If only delimiters remain, the position goes back and the
			// call throws, so trailing delimiters mean no more tokens.
			while (Array.IndexOf(delimiters, chars[currentPos]) != -1)
			{
				if (++currentPos == chars.Length)
				{
					currentPos = pos;
					throw new ArgumentOutOfRangeException();
				}
				else if ((Array.IndexOf(delimiters, chars[currentPos]) != -1) && includeDelims)
					return "" + chars[currentPos++];
			}
			// Collects chars up to the next delimiter or the end. With delimiter ",", "a,,b" gives
			// "a" and then "b", and a third call throws. With includeDelims, "a,b" gives "a", ","
			// and "b".
			while (Array.IndexOf(delimiters, chars[currentPos]) == -1)
			{
				token += chars[currentPos];
				if (++currentPos == chars.Length)
					break;
			}
			return token;
		}

		public bool HasMoreTokens()
		{
			// Tries a real NextToken and restores the position in finally, so checking consumes
			// nothing and keeps the stored delimiters.
			long pos = currentPos;
			try
			{
				NextToken();
			}
			catch (ArgumentOutOfRangeException)
			{
				return false;
			}
			finally
			{
				currentPos = pos;
			}
			return true;
		}

		/// <summary>The number of tokens left.</summary>
		public int Count
		{
			get
			{
				// Counts by reading every remaining token and then restoring the position, so each
				// read of Count costs a full pass.
				long pos = currentPos;
				int i = 0;
				try
				{
					while (true)
					{
						NextToken();
						i++;
					}
				}
				catch (ArgumentOutOfRangeException)
				{
					currentPos = pos;
					return i;
				}
			}
		}

		public object Current
		{
			// Each read of Current uses up a token, while MoveNext only peeks. A foreach therefore
			// sees each token once.
			get { return NextToken(); }
		}

		public bool MoveNext()
		{
			return HasMoreTokens();
		}

		public void Reset()
		{
		}
	}

	/// <summary>Java StreamTokenizer.</summary>
	public class StreamTokenizerSupport
	{
		/// <summary>
		/// NextToken returns one of these codes, or an ordinary character as its own code.
		/// </summary>
		public const int TT_EOF = -1;
		public const int TT_EOL = '\n';
		public const int TT_NUMBER = -2;
		public const int TT_WORD = -3;
		private const int TT_NOTHING = -4;

		/// <summary>
		/// Bit flags stored per character code 0..255 in ctype. Codes of 256 and above are treated
		/// as word characters.
		/// </summary>
		private const byte CT_WHITESPACE = 1;
		private const byte CT_DIGIT = 2;
		private const byte CT_ALPHA = 4;
		private const byte CT_QUOTE = 8;
		private const byte CT_COMMENT = 16;

		/// <summary>
		/// These sentinels lie above any char value. SKIP_LF means a '\r' was just returned as
		/// TT_EOL and a '\n' right after it must be dropped.
		/// </summary>
		private const int NEED_CHAR = int.MaxValue;
		private const int SKIP_LF = int.MaxValue - 1;

		public int ttype = TT_NOTHING;
		public string sval;
		public double nval;

		private TextReader reader;
		private Stream stream;
		private byte[] ctype = new byte[256];
		private int peekc = NEED_CHAR;
		private bool pushedBack;
		private bool forceLower;
		private bool eolIsSignificantP;

		/// <summary>
		/// Default syntax: ASCII letters and codes 160..255 are word chars, 0..32 are whitespace,
		/// '/' starts a comment, both quote marks delimit strings, and numbers are parsed.
		/// </summary>
		private StreamTokenizerSupport()
		{
			WordChars('a', 'z');
			WordChars('A', 'Z');
			WordChars(128 + 32, 255);
			WhitespaceChars(0, ' ');
			CommentChar('/');
			QuoteChar('"');
			QuoteChar('\'');
			ParseNumbers();
		}

		public StreamTokenizerSupport(TextReader reader) : this()
		{
			this.reader = reader;
		}

		public StreamTokenizerSupport(Stream stream) : this()
		{
			this.stream = stream;
		}

		private int read()
		{
			// The reader is used when present; otherwise the stream is read one byte at a time
			// without decoding.
			return reader != null ? reader.Read() : stream.ReadByte();
		}

		public void ResetSyntax()
		{
			for (int i = ctype.Length; --i >= 0;)
				ctype[i] = 0;
		}

		public void WordChars(int low, int hi)
		{
			if (low < 0) low = 0;
			if (hi >= ctype.Length) hi = ctype.Length - 1;
			while (low <= hi)
				ctype[low++] |= CT_ALPHA;
		}

		public void WhitespaceChars(int low, int hi)
		{
			if (low < 0) low = 0;
			if (hi >= ctype.Length) hi = ctype.Length - 1;
			// Whitespace, comment and quote chars overwrite a code's flags, while word and digit
			// flags are OR-ed in.
			while (low <= hi)
				ctype[low++] = CT_WHITESPACE;
		}

		public void CommentChar(int ch)
		{
			if (ch >= 0 && ch < ctype.Length)
				ctype[ch] = CT_COMMENT;
		}

		public void QuoteChar(int ch)
		{
			if (ch >= 0 && ch < ctype.Length)
				ctype[ch] = CT_QUOTE;
		}

		public void ParseNumbers()
		{
			for (int i = '0'; i <= '9'; i++)
				ctype[i] |= CT_DIGIT;
			ctype['.'] |= CT_DIGIT;
			ctype['-'] |= CT_DIGIT;
		}

		public void EOLIsSignificant(bool flag)
		{
			eolIsSignificantP = flag;
		}

		public void LowerCaseMode(bool fl)
		{
			forceLower = fl;
		}

		public void PushBack()
		{
			// The next NextToken returns the same ttype and leaves sval as it is, without reading.
			// It is ignored before the first token.
			if (ttype != TT_NOTHING)
				pushedBack = true;
		}

		/// <summary>Reads the next token; returns and sets ttype.</summary>
		public int NextToken()
		{
			if (pushedBack)
			{
				pushedBack = false;
				return ttype;
			}
			byte[] ct = ctype;
			sval = null;

			int c = peekc;
			// A stored -1 from an earlier lookahead becomes a fresh read. At the end of input that
			// gives -1 again and so TT_EOF.
			if (c < 0)
				c = NEED_CHAR;
			if (c == SKIP_LF)
			{
				c = read();
				if (c < 0)
					return ttype = TT_EOF;
				if (c == '\n')
					c = NEED_CHAR;
			}
			if (c == NEED_CHAR)
			{
				c = read();
				if (c < 0)
					return ttype = TT_EOF;
			}
			ttype = c;
			peekc = NEED_CHAR;

			int ctypeC = c < 256 ? ct[c] : CT_ALPHA;
			while ((ctypeC & CT_WHITESPACE) != 0)
			{
				// "\r\n" counts as one line end. When EOL is significant, the '\r' is returned and
				// SKIP_LF drops the '\n' on the next call; otherwise both are skipped.
				if (c == '\r')
				{
					if (eolIsSignificantP)
					{
						peekc = SKIP_LF;
						return ttype = TT_EOL;
					}
					c = read();
					if (c == '\n')
						c = read();
				}
				else
				{
					if (c == '\n')
					{
						if (eolIsSignificantP)
							return ttype = TT_EOL;
					}
					c = read();
				}
				if (c < 0)
					return ttype = TT_EOF;
				ctypeC = c < 256 ? ct[c] : CT_ALPHA;
			}

			if ((ctypeC & CT_DIGIT) != 0)
			{
				bool neg = false;
				// A '-' not followed by a digit or '.' is returned as the ordinary char '-', and
				// the char after it is kept as lookahead.
				if (c == '-')
				{
					c = read();
					if (c != '.' && (c < '0' || c > '9'))
					{
						peekc = c;
						return ttype = '-';
					}
					neg = true;
				}
				double v = 0;
				int decexp = 0;
				int seendot = 0;
				// Trace for "3.25": v grows to 325, and decexp counts the 2 digits after the dot.
				// The divisor is then 100, giving 3.25. A second '.' ends the number.
				while (true)
				{
					if (c == '.' && seendot == 0)
						seendot = 1;
					else if ('0' <= c && c <= '9')
					{
						v = v * 10 + (c - '0');
						decexp += seendot;
					}
					else
						break;
					c = read();
				}
				peekc = c;
				if (decexp != 0)
				{
					double denom = 10;
					decexp--;
					while (decexp > 0)
					{
						denom *= 10;
						decexp--;
					}
					v = v / denom;
				}
				nval = neg ? -v : v;
				return ttype = TT_NUMBER;
			}

			if ((ctypeC & CT_ALPHA) != 0)
			{
				StringBuilder buf = new StringBuilder();
				do
				{
					buf.Append((char) c);
					c = read();
					// End of input counts as whitespace and ends the word. Digits, '.' and '-' may
					// go on a word, so "x1.5" is a single word.
					ctypeC = c < 0 ? CT_WHITESPACE : c < 256 ? ct[c] : CT_ALPHA;
				} while ((ctypeC & (CT_ALPHA | CT_DIGIT)) != 0);
				peekc = c;
				sval = buf.ToString();
				if (forceLower)
					sval = sval.ToLower();
				return ttype = TT_WORD;
			}

			if ((ctypeC & CT_QUOTE) != 0)
			{
				ttype = c;
				StringBuilder buf = new StringBuilder();
				int d = read();
				// A string ends at its matching quote, a line end or the end of input. A string
				// with no closing quote stops at the line end and leaves that char as lookahead.
				while (d >= 0 && d != ttype && d != '\n' && d != '\r')
				{
					if (d == '\\')
					{
						c = read();
						int first = c;
						// Octal escapes take up to three digits, and the third only when the first
						// is at most '3', keeping the value at most 255. "\101" gives 'A'; "\477"
						// gives char 39 followed by a literal '7'.
						if (c >= '0' && c <= '7')
						{
							c = c - '0';
							int c2 = read();
							if ('0' <= c2 && c2 <= '7')
							{
								c = (c << 3) + (c2 - '0');
								c2 = read();
								if ('0' <= c2 && c2 <= '7' && first <= '3')
								{
									c = (c << 3) + (c2 - '0');
									d = read();
								}
								else
									d = c2;
							}
							else
								d = c2;
						}
						else
						{
							// Any other escaped char, such as a backslash or a quote, stands for
							// itself because c is left unchanged.
							switch (c)
							{
								case 'a': c = 0x7; break;
								case 'b': c = '\b'; break;
								case 'f': c = 0xC; break;
								case 'n': c = '\n'; break;
								case 'r': c = '\r'; break;
								case 't': c = '\t'; break;
								case 'v': c = 0xB; break;
							}
							d = read();
						}
					}
					else
					{
						c = d;
						d = read();
					}
					buf.Append((char) c);
				}
				// The closing quote is used up; any other stopping char is kept for the next call.
				peekc = (d == ttype) ? NEED_CHAR : d;
				sval = buf.ToString();
				// ttype is the quote character itself, and sval holds the text between the quotes.
				return ttype;
			}

			if ((ctypeC & CT_COMMENT) != 0)
			{
				// The comment runs to the line end. The line-end char stays as lookahead so EOL
				// handling still sees it, and then a recursive call reads the next real token.
				while ((c = read()) != '\n' && c != '\r' && c >= 0)
					;
				peekc = c;
				return NextToken();
			}

			// Anything else is returned as its own code, with sval left null.
			return ttype = c;
		}
	}

	/// <summary>
	/// Keeps a date for each System.Globalization.Calendar (which carries none itself) and reads
	/// or sets its fields by java.util.Calendar field codes.
	/// </summary>
	public class CalendarManager
	{
		/// <summary>
		/// Field codes use java.util.Calendar's numbers; DATE and DAY_OF_MONTH share 5.
		/// </summary>
		public const int YEAR = 1;
		public const int MONTH = 2;
		public const int DATE = 5;
		public const int DAY_OF_MONTH = 5;
		public const int DAY_OF_YEAR = 6;
		public const int DAY_OF_WEEK = 7;
		public const int AM_PM = 9;
		public const int HOUR = 10;
		public const int HOUR_OF_DAY = 11;
		public const int MINUTE = 12;
		public const int SECOND = 13;
		public const int MILLISECOND = 14;

		public static CalendarManager manager = new CalendarManager();

		private Hashtable dates = Hashtable.Synchronized(new Hashtable());

		private DateTime GetDateTime(System.Globalization.Calendar calendar)
		{
			object d = dates[calendar];
			// A calendar never passed to Set reads the current local time on each call, so
			// successive Gets may see different moments.
			return d == null ? DateTime.Now : (DateTime) d;
		}

		public int Get(System.Globalization.Calendar calendar, int field)
		{
			DateTime d = GetDateTime(calendar);
			switch (field)
			{
				case YEAR: return d.Year;
				// MONTH is zero-based, so October gives 9. DAY_OF_WEEK runs from Sunday=1 to
				// Saturday=7, and HOUR gives 0 at noon.
				case MONTH: return d.Month - 1;
				case DAY_OF_MONTH: return d.Day;
				case DAY_OF_YEAR: return d.DayOfYear;
				case DAY_OF_WEEK: return (int) d.DayOfWeek + 1;
				case AM_PM: return d.Hour < 12 ? 0 : 1;
				case HOUR: return d.Hour % 12;
				case HOUR_OF_DAY: return d.Hour;
				case MINUTE: return d.Minute;
				case SECOND: return d.Second;
				case MILLISECOND: return d.Millisecond;
				default: throw new ArgumentException("Unsupported calendar field " + field);
			}
		}

		public void Set(System.Globalization.Calendar calendar, int year, int month, int day, int hourOfDay, int minute, int second)
		{
			// The incoming month is zero-based and gets 1 added. Out-of-range parts make DateTime
			// throw ArgumentOutOfRangeException. The calendar serves only as a key, and the stored
			// value is a Gregorian DateTime.
			dates[calendar] = new DateTime(year, month + 1, day, hourOfDay, minute, second);
		}
	}

	/// <summary>Keeps the font and colours set for each Graphics (Java Graphics state).</summary>
	public class GraphicsManager
	{
		public static GraphicsManager manager = new GraphicsManager();

		private class GraphicsState
		{
			public Font font = System.Windows.Forms.Control.DefaultFont;
			public Color textColor = Color.Black;
			public Color backColor = Color.White;
		}

		private Hashtable states = Hashtable.Synchronized(new Hashtable());

		private GraphicsState state(Graphics graphics)
		{
			// A Graphics seen for the first time gets a default state of Control.DefaultFont,
			// black text and a white back colour, stored for later calls.
			GraphicsState s = (GraphicsState) states[graphics];
			if (s == null)
			{
				s = new GraphicsState();
				states[graphics] = s;
			}
			return s;
		}

		public Font GetFont(Graphics graphics)
		{
			return state(graphics).font;
		}

		public void SetFont(Graphics graphics, Font font)
		{
			state(graphics).font = font;
		}

		public Color GetTextColor(Graphics graphics)
		{
			return state(graphics).textColor;
		}

		public void SetTextColor(Graphics graphics, Color color)
		{
			state(graphics).textColor = color;
		}

		public Color GetBackColor(Graphics graphics)
		{
			return state(graphics).backColor;
		}

		public void SetBackColor(Graphics graphics, Color color)
		{
			state(graphics).backColor = color;
		}

		public static SizeF GetTextSize(Graphics graphics, Font font, string text)
		{
			// Measures with the given font, not the stored one.
			return graphics.MeasureString(text, font);
		}
	}

	/// <summary>A file stream opened Java-style, with string and byte writers.</summary>
	public class File : FileStream
	{
		/// <summary>
		/// The ints are cast straight to the enums, so callers pass their numeric values; for
		/// example, 2 means FileMode.Create.
		/// </summary>
		public File(string path, int mode) : base(path, (FileMode) mode)
		{
		}

		public File(string path, FileMode mode, FileAccess access) : base(path, mode, access)
		{
		}

		public File(string path, int mode, int access, int share) : base(path, (FileMode) mode, (FileAccess) access, (FileShare) share)
		{
		}

		public void WriteString(string text)
		{
			// Encoding.Default is the system ANSI code page on .NET Framework and UTF-8 on .NET
			// Core and later.
			byte[] bytes = Encoding.Default.GetBytes(text);
			Write(bytes, 0, bytes.Length);
		}

		public void WriteBytes(byte[] bytes)
		{
			Write(bytes, 0, bytes.Length);
		}
	}

	/// <summary>StringFormats for text alignment.</summary>
	public class TextFormat
	{
		public static StringFormat Left()
		{
			// Each call returns a new StringFormat, which is IDisposable and owned by the caller.
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Near;
			return format;
		}

		public static StringFormat Right()
		{
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Far;
			return format;
		}

		public static StringFormat HorizontalCenter()
		{
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			return format;
		}
	}

	/// <summary>Java NumberFormat for plain numbers with grouping.</summary>
	public class TextNumberFormat
	{
		private System.Globalization.NumberFormatInfo numberFormat;
		private int maxFractionDigits = 3;
		private int minFractionDigits = 0;

		private TextNumberFormat()
		{
			// Keeps a copy of the current culture's number format, so separators are fixed when
			// the object is made.
			numberFormat = (System.Globalization.NumberFormatInfo) System.Globalization.CultureInfo.CurrentCulture.NumberFormat.Clone();
		}

		public static TextNumberFormat getTextNumberInstance()
		{
			return new TextNumberFormat();
		}

		public void setMaximumFractionDigits(int newValue)
		{
			maxFractionDigits = newValue;
			// Lowering the maximum below the minimum pulls the minimum down too, so min <= max
			// always holds.
			if (minFractionDigits > newValue)
				minFractionDigits = newValue;
		}

		public void setMinimumFractionDigits(int newValue)
		{
			minFractionDigits = newValue;
			if (maxFractionDigits < newValue)
				maxFractionDigits = newValue;
		}

		public string FormatDouble(double number)
		{
			// With min 1 and max 3 the pattern is "#,##0.0##", so in en-US 1234.5 gives "1,234.5"
			// and 2 gives "2.0". A max of 0 leaves "#,##0", which rounds to a whole number.
			string pattern = "#,##0";
			if (maxFractionDigits > 0)
				pattern += "." + new string('0', minFractionDigits) + new string('#', maxFractionDigits - minFractionDigits);
			return number.ToString(pattern, numberFormat);
		}

		public string FormatLong(long number)
		{
			// Long values ignore the fraction-digit settings.
			return number.ToString("#,##0", numberFormat);
		}
	}

	/// <summary>Something that saves itself to a stream under a file extension of its own.</summary>
	public interface ISerialization
	{
		/// <summary>
		/// Implementers choose the extension and write their own data to the given stream in Save.
		/// </summary>
		string GetExtension();
		void Save(Stream stream);
	}
}
