/*
 * Pairs a localizable string key with an argument and renders that argument as text, through
 * GetArgumentFunction by default or through a caller-supplied UnaryFunction.
 */
using com.objectspace.jgl;

namespace com.renvonix.utils
{
	public class MessageHelper
	{
		private string localizableStringKey;
		private object argument;

		public MessageHelper(string localizableStringkey, object argument)
		{
			this.localizableStringKey = localizableStringkey;
			this.argument = argument;
		}

		public virtual string LocalizableString
		{
			set
			{
				localizableStringKey = value;
			}

		}

		public virtual string LocalizableStringKey
		{
			get
			{
				return localizableStringKey;
			}
		}

		public virtual void setArgument(object argument)
		{
			this.argument = argument;
		}

		public virtual string getArgument()
		{
			return getArgument(new GetArgumentFunction());
		}

		public virtual string getArgument(UnaryFunction function)
		{
			// The function's result is cast to string, so a function returning another type throws
			// InvalidCastException.
			return (string)function.execute(argument);
		}

		private class GetArgumentFunction : UnaryFunction
		{
			public virtual object execute(object argument)
			{
				if (argument is string)
				{
					return (string)argument;
				}
				else if (argument is Array)
				{
					Array array = (Array)argument;
					// Starts as null, which concatenation treats as empty: an Array holding "a"
					// and 5 gives "a5", while an empty Array returns null.
					string str = null;
					for (int i = 0; i < array.size(); i++)
					{
						object o = array.at(i);
						string localizableString;
						if (o is string)
							localizableString = (string)o;
						else
							localizableString = o.ToString();
						str += localizableString;
					}
					return str;
				}
				// Any other type uses ToString; a null argument throws NullReferenceException
				// here.
				return argument.ToString();
			}
		}
    }
}
