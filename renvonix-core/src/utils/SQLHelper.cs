namespace com.renvonix.utils
{

	public class SQLHelper
	{
		public const int MAX_COMMAND_LENGTH = 8192;

		public static bool isQueryCommand(string sqlCommand)
		{
			// The command is classified by its first token only, compared without regard to case.
			return new global::SupportClass.Tokenizer(sqlCommand).NextToken().ToUpper().Equals("SELECT");
		}

		/// <summary>
		/// Replace any occurrences of single quote character
		/// with two single quote characters and prepend/append
		/// single quote character to the string.
		/// </summary>
		/// <param name="value"> input string to convert </param>
		/// <returns> a string that has single quote and double single quotes
		///         applied. </returns>
		public static string quoteString(string value)
		{
			// Null passes through without quotes. For example, O'Neil becomes 'O''Neil'.
			if (value == null)
			{
				return value;
			}
			char[] chars = new char[value.Length];
			global::SupportClass.GetCharsFromString(value, 0, chars.Length, chars, 0);
			System.Text.StringBuilder newValue = new System.Text.StringBuilder();
			newValue.Append('\'');
			for (int i = 0; i < chars.Length; i++)
			{
				if (chars[i] == '\'')
				{
					newValue.Append("''");
				}
				else
				{
					newValue.Append(chars[i]);
				}
			}
			newValue.Append('\'');
			return newValue.ToString();
		}
	}

}
