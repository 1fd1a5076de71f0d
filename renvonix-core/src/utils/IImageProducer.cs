/*
 * Declares one method that builds a System.Drawing Image from signed byte data.
 */
using System.Drawing;

namespace com.renvonix.utils
{
	public interface IImageProducer
	{
		Image createImage(sbyte[] imageData);
	}
}
