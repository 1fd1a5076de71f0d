/*
 * Console check for Selection. Two Selection objects share one TestSelectionContext, and each gets
 * a labelled TestSelectionObserver. Main then activates, selects, toggles and clears them. Before
 * each step it prints a "want" block of the expected observer lines, so a person can compare it
 * with what follows "get". Nothing is asserted: correctness is judged by reading the output, and
 * pause holds the console open at the end.
 */
namespace com.renvonix.utils
{
	using System;
	
	internal class TestSelection
	{
		/// <summary>
		/// Minimal context that only stores whichever Selection is assigned as current; both test
		/// selections are built against this one instance.
		/// </summary>
		private class TestSelectionContext : ISelectionContext
		{
			virtual public Selection CurrentSelection
			{
				get
				{
					return currentSelection;
				}
				
				set
				{
					currentSelection = value;
				}
				
			}
			private Selection currentSelection;
		}
		
		
		[STAThread]
		public static void  Main(System.String[] args)
		{
			TestSelectionContext context = new TestSelectionContext();
			Selection selectionA = new Selection(context, false);
			Selection selectionB = new Selection(context, false);
			
			new TestSelectionObserver(selectionA, "A");
			new TestSelectionObserver(selectionB, "B");
			
			System.Console.Out.WriteLine("want");
			System.Console.Out.WriteLine("    A: =");
			System.Console.Out.WriteLine("get");
			selectionA.activate();
			
			System.Console.Out.WriteLine("want");
			System.Console.Out.WriteLine("    A: =");
			System.Console.Out.WriteLine("get");
			selectionA.deactivate();
			// A second deactivate on an already inactive selection is part of the sequence; the
			// expectation printed for this step still lists a single A line.
			selectionA.deactivate();
			
			System.Console.Out.WriteLine("want");
			System.Console.Out.WriteLine("    B: =");
			System.Console.Out.WriteLine("get");
			selectionB.activate();
			
			System.Console.Out.WriteLine("want");
			System.Console.Out.WriteLine("    B: =");
			System.Console.Out.WriteLine("    A: =");
			System.Console.Out.WriteLine("get");
			selectionA.activate();
			
			// The start and stop with nothing added come before the real batch and print no want
			// block; the adds that follow are checked only when stopSelecting ends the batch
			// below.
			selectionA.startSelecting();
			selectionA.stopSelecting();
			selectionA.startSelecting();
			selectionA.add("A");
			selectionA.add("B");
			System.String c = "C";
			selectionA.add(c);
			// The same string instance is added twice; the expected line shows C once, both among
			// the selected elements and among the added ones.
			selectionA.add(c);
			
			System.Console.Out.WriteLine("want");
			System.Console.Out.WriteLine("    A: A B C =+A+B+C");
			System.Console.Out.WriteLine("get");
			selectionA.stopSelecting();
			
			System.Console.Out.WriteLine("want");
			System.Console.Out.WriteLine("    A: A B =-C");
			System.Console.Out.WriteLine("get");
			selectionA.toggle(c);
			
			System.Console.Out.WriteLine("want");
			System.Console.Out.WriteLine("    A: A B C =+C");
			System.Console.Out.WriteLine("get");
			selectionA.toggle(c);
			
			System.Console.Out.WriteLine("want");
			System.Console.Out.WriteLine("    A: =-A-B-C");
			System.Console.Out.WriteLine("get");
			selectionA.clear();
			
			pause("...");
		}
		public static void  pause(System.String message)
		{
			try
			{
				System.Console.Out.WriteLine(message);
				// Reads one byte at a time and stops at the first newline byte; any exception ends
				// the wait silently.
				sbyte[] line = new sbyte[1];
				do 
				{
					SupportClass.ReadInput(System.Console.In, line, 0, line.Length);
				}
				while (line[0] != '\n');
			}
			catch (System.Exception)
			{
			}
		}
	}
	
}
