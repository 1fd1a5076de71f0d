/*
 * Prints one console line per selection update, prefixed by its label. The line holds the selected
 * elements, then " =", then each added element marked with "+" and each removed one with "-", for
 * example "    A: A B C =+A+B+C".
 */
namespace com.renvonix.utils
{
	using System;
	
	internal class TestSelectionObserver : SelectionObserver
	{
		private System.String label;
		
		internal TestSelectionObserver(Selection selection, System.String label) : base(selection)
		{
			this.label = label;
		}
		
		public override void  updateSelectionObserver(Selection selection, System.Object argument)
		{
			System.Console.Out.Write("    " + label + ":");
			for (com.objectspace.jgl.ForwardIterator elements = selection.SelectedElements.start(); !elements.atEnd(); elements.advance())
				System.Console.Out.Write(" " + ((elements.get() != null) ? elements.get().ToString() : null));
			System.Console.Out.Write(" =");
			for (com.objectspace.jgl.ForwardIterator elements = selection.AddedElements.start(); !elements.atEnd(); elements.advance())
				System.Console.Out.Write("+" + ((elements.get() != null) ? elements.get().ToString() : null));
			for (com.objectspace.jgl.ForwardIterator elements = selection.RemovedElements.start(); !elements.atEnd(); elements.advance())
				System.Console.Out.Write("-" + ((elements.get() != null) ? elements.get().ToString() : null));
			System.Console.Out.WriteLine();
		}
	}
}
