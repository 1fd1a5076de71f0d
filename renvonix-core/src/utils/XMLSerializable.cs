/*
 * Base class for objects saved to and loaded from XML by overriding serialize and deserialize.
 * During saveToFile, serialize builds a tree in memory with startCollection, addTerminatedTag and
 * endCollection; that tree becomes an XmlDocument written with tab indents. During loadFromFile,
 * the file is parsed and deserialize walks it with a stack of cursors, using moveToRoot,
 * iterateChildren, moveToNextChild and moveToParent, and reads values through getAttribute and
 * Text. The document, cursor stack and root collections exist only during those calls and are
 * cleared in finally blocks, so the helpers return null or false outside them.
 */
using System.IO;
using System.Xml;

using com.objectspace.jgl;

namespace com.renvonix.utils
{
	public abstract class XMLSerializable
	{
		/// <summary>
		/// The collection now open during serialize; null means the next startCollection creates a
		/// root collection.
		/// </summary>
		private Collection currentCollection;
		/// <summary>
		/// Top-level collections in the order they were opened, each written directly under the
		/// document.
		/// </summary>
		private Array rootCollections;
		private XmlDocument document;
		/// <summary>
		/// The cursor on top is the current element; deeper cursors are its ancestors on the way
		/// down.
		/// </summary>
		private Stack cursorStack;

		public virtual void loadFromFile(FileInfo file)
		{
			System.IO.FileStream fileReader = file.OpenRead();

			XmlTextReader textReader = null;

			try
			{
				// Load XML document
				textReader = new XmlTextReader(fileReader);
				// With no resolver, external DTDs and entities named in the file are not fetched.
				textReader.XmlResolver = null;

				document = new XmlDocument();
				document.Load(textReader);
				textReader.Close(); // Close before finally block releases the channel

				// Deserialize
				cursorStack = new Stack();
				deserialize();
			}
			finally
			{
				FileHelper.closeStream(fileReader);
				document = null;
				if (cursorStack != null)
				{
					cursorStack.clear();
					cursorStack = null;
				}
				textReader = null;
			}
		}

		protected internal abstract void deserialize();

		public virtual void saveToFile(FileInfo file)
		{
			FileStream fileWriter = null;
            XmlTextWriter textWriter = null;

			try
			{
				// Serialize
				rootCollections = new Array();
				// serialize runs only after rootCollections exists, because a top-level
				// startCollection adds to it. Each startCollection must be matched by
				// endCollection.
				serialize();

				// Create document
				fileWriter = file.Open(System.IO.FileMode.Create, System.IO.FileAccess.Write); //$NON-NLS-1$
                textWriter = new XmlTextWriter(fileWriter, System.Text.Encoding.GetEncoding("UCS-2"));
				document = new XmlDocument();
				// An XmlDocument holds one root element, so more than one root collection would
				// make AppendChild throw.
				for (int i = 0; i < rootCollections.size(); i++)
				{
					((Collection) rootCollections.at(i)).addToParent(document, document);
				}

				// Write to file
				textWriter.Formatting = Formatting.Indented;
				textWriter.IndentChar = '\t';
				document.Save(textWriter);
			}
			finally
			{
                // The XML writer is closed before the file stream under it.
                FileHelper.closeStream(textWriter);
				FileHelper.closeStream(fileWriter);
				if (rootCollections != null)
				{
					rootCollections.clear();
					rootCollections = null;
				}
			}
		}

		protected internal abstract void serialize();

		/// <summary>
		/// Scans every cursor on the stack, not just the top, and collects elements whose name
		/// matches ignoring case, plus any matching direct children. It returns null when no load
		/// is in progress.
		/// </summary>
		public virtual Array getElementsByTagName(string strTagName)
		{
			if ((cursorStack == null) || cursorStack.isEmpty())
			{
				return null;
			}
			System.Collections.IEnumerator i = cursorStack.elements();
			Array list = new Array();
			while (i.MoveNext())
			{
				XmlElement e = ((Cursor) i.Current).element;
				string name = e != null ? e.Name : null; //$NON-NLS-1$
				if ((name != null) && name.ToUpper().Equals(strTagName.ToUpper()))
				{
					//$NON-NLS-1$
					list.add(e);
				}
				for (XmlNode n = e.FirstChild; n != null; n = n.NextSibling)
				{
					if (n is XmlElement)
					{
						XmlElement childElement = (XmlElement) n;
						string childName = childElement != null ? childElement.Name : null;
						if ((childName != null) && childName.ToUpper().Equals(strTagName.ToUpper()))
						{
							//$NON-NLS-1$
							list.add(childElement);
						}
					}
				}
			}
			return (Array) list.Clone();
		}

		/// <summary>
		/// Both overloads need an open collection; otherwise currentCollection is null and the add
		/// throws.
		/// </summary>
		protected internal void addTerminatedTag(string name, Attribute[] attributes)
		{
            Tag tag = new Tag(name, null, attributes);
            currentCollection.tags.add(tag);
		}

		protected internal void addTerminatedTag(string name, string elementText, Attribute[] attributes)
		{
            Tag tag = new Tag(name, elementText, attributes);
            currentCollection.tags.add(tag);
		}

		/// <summary>
		/// Closing a root collection sets currentCollection back to null, so the next
		/// startCollection begins another root.
		/// </summary>
		protected internal virtual void endCollection()
		{
            currentCollection = currentCollection.parent;
		}

		/// <summary>
		/// XmlElement.GetAttribute returns an empty string, not null, when the attribute is absent.
		/// </summary>
		protected internal virtual string getAttribute(string name)
		{
			if ((cursorStack == null) || cursorStack.isEmpty())
			{
				return null;
			}
			Cursor cur = (Cursor) cursorStack.top();
			return cur.element.GetAttribute(name);
		}

		/// <summary>
		/// Must be called on the current element before moveToNextChild. It sets the tag to match
		/// and restarts the search at position 0.
		/// </summary>
		protected internal virtual bool iterateChildren(string tagName)
		{
			if ((cursorStack == null) || cursorStack.isEmpty())
			{
				return false;
			}
			Cursor cur = (Cursor) cursorStack.top();
			cur.childCollection = cur.element.ChildNodes;
			cur.childTag = tagName;
			cur.childIndex = 0;
			return true;
		}

		/// <summary>
		/// Counts every child node, including text and non-matching ones, and takes the first child
		/// matching childTag (case-sensitive) at or after childIndex. It then moves childIndex one
		/// past that child and pushes a cursor for it. With children [a, b, a] and tag "a", the
		/// first call picks position 0 and sets childIndex to 1, the second call picks position 2
		/// and sets it to 3, and a third call finds nothing and returns false. Because the new
		/// cursor becomes the top, the caller must call moveToParent before asking for the next
		/// sibling.
		/// </summary>
		protected internal virtual bool moveToNextChild()
		{
			if ((cursorStack == null) || cursorStack.isEmpty())
			{
				return false;
			}
			Cursor cur = (Cursor) cursorStack.top();
			XmlNodeList childCollection = null;
			childCollection = cur.childCollection;
			if (childCollection == null)
			{
				return false;
			}
			XmlNode child = null;

            System.Collections.IEnumerator enumerator = childCollection.GetEnumerator();
            int curIndex = 0;
            while(enumerator.MoveNext())
            {
				child = (XmlNode) enumerator.Current;
				if (child != null)
				{
					if (child.Name.Equals(cur.childTag))
					{
						if ((curIndex == 0 && cur.childIndex == 0) || (curIndex > 0 && curIndex >= cur.childIndex))
						{
							cur.childIndex = curIndex;
							break;
						}
                        child = null;
					}
                    else
                    {
						child = null;
					}
				}
				curIndex++;
			}
			curIndex = 0;
            cur.childIndex++;
			XmlElement element = null;
			if (child != null && child.NodeType == XmlNodeType.Element)
			{
				element = (XmlElement) child;
			}
			// A match that is not an element is treated as no match.
			if (element == null)
			{
				return false;
			}
			cursorStack.push(new Cursor(element));
			return true;
		}

		/// <summary>
		/// Returns true whenever it pops, even when it pops the root and leaves the stack empty.
		/// </summary>
		protected internal virtual bool moveToParent()
		{
			if ((cursorStack == null) || cursorStack.isEmpty())
			{
				return false;
			}
			else
			{
				cursorStack.pop();
				return true;
			}
		}

		/// <summary>
		/// Discards all cursors and makes the document element current.
		/// </summary>
		protected internal virtual bool moveToRoot(string tagName)
		{
			if ((cursorStack == null) || (document == null) || (document.DocumentElement == null))
			{
				return false;
			}
			else
			{
				cursorStack.clear();
				cursorStack.push(new Cursor(document.DocumentElement));
				return true;
			}
		}

		protected internal virtual string Text
		{
			get
			{
				// InnerText joins the text of the element and all of its descendants.
				if ((cursorStack == null) || cursorStack.isEmpty())
				{
					return null;
				}
				else
				{
					return ((Cursor) cursorStack.top()).element.InnerText;
				}
			}
		}

		protected internal virtual void startCollection(string name)
		{
			startCollection(name, null);
		}

		/// <summary>
		/// The new collection records the open one as its parent, or becomes a root when none is
		/// open, and then becomes the open collection.
		/// </summary>
		protected internal virtual void startCollection(string name, Attribute[] attributes)
		{
			Collection newCollection = new Collection(currentCollection, name, attributes);
            if (currentCollection == null)
            {
                rootCollections.add(newCollection);
            }
            else
            {
                currentCollection.collections.add(newCollection);
            }
            currentCollection = newCollection;
		}

		/// <summary>
		/// Reading position for one element, plus the child tag, child list and next index that
		/// moveToNextChild uses.
		/// </summary>
		protected internal class Cursor
		{
			internal readonly XmlElement element;

			internal string childTag;

			internal XmlNodeList childCollection;

			internal int childIndex;

			internal Cursor(XmlElement element)
			{
				this.element = element;
			}
		}

		protected internal class Attribute
		{
			internal readonly string name;

			internal readonly string value;

			public Attribute(string name, string value)
			{
				this.name = name;
				this.value = value;
			}
		}

		/// <summary>
		/// Element built in memory during serialize and written out by addToParent.
		/// </summary>
		private class Collection
		{
			internal readonly Collection parent;

			internal readonly string name;

			internal readonly Attribute[] attributes;

			internal readonly Array collections = new Array();

			internal readonly Array tags = new Array();

			internal Collection(Collection parent, string name, Attribute[] attributes)
			{
				this.parent = parent;
				this.name = name;
				this.attributes = attributes;
			}

			internal virtual void addToParent(XmlDocument document, XmlNode parentElement)
			{
				XmlNode collectionElement = document.CreateNode(XmlNodeType.Element, name, null);
				parentElement.AppendChild(collectionElement);
				for (int i = 0; (attributes != null) && (i < attributes.Length); i++)
				{
					Attribute attribute = attributes[i];
					XmlAttribute att = document.CreateAttribute(attribute.name);
					att.Value = attribute.value;
					collectionElement.Attributes.Append(att);
				}
				// Nested collections are written before tags, so in the file every nested
				// collection comes before the tags of its parent, whatever the call order was.
				for (int i = 0; i < collections.size(); i++)
				{
					((Collection) collections.at(i)).addToParent(document, collectionElement);
				}
				for (int i = 0; i < tags.size(); i++)
				{
					((Tag) tags.at(i)).addToParent(document, collectionElement);
				}
			}
		}

		private class Tag
		{
			internal readonly string name;

			internal readonly string elementText;

			internal readonly Attribute[] attributes;

			public Tag(string name, string elementText, Attribute[] attributes)
			{
				this.name = name;
				this.elementText = elementText;
				this.attributes = attributes;
			}

			/// <summary>
			/// The name, attributes and elementText (when not null) are written to the XML.
			/// </summary>
			internal virtual void addToParent(XmlDocument document, XmlNode parentElement)
			{
				XmlNode tagElement = document.CreateNode(XmlNodeType.Element, name, null);
				parentElement.AppendChild(tagElement);
				if (elementText != null)
				{
					tagElement.AppendChild(document.CreateTextNode(elementText));
				}
				for (int i = 0; (attributes != null) && (i < attributes.Length); i++)
				{
					Attribute attribute = attributes[i];
					XmlAttribute att = document.CreateAttribute(attribute.name);
					att.Value = attribute.value;
					tagElement.Attributes.Append(att);
				}
			}
		}
    }
}
