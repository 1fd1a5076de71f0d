/*
 * Console check for ChangeContext: each block prints the expected apply and undo steps as a want
 * line, then the steps the TestChangeItems actually print, for comparison by eye. It covers single
 * undo and redo, going past either end of history, a transaction reversed as a unit, and nested
 * transactions cancelled at two levels.
 */
using System;

namespace com.renvonix.utils
{
	class TestChanges
	{
		[STAThread]
		public static void Main(string[] args)
		{
			try{
				ChangeContext cc = new ChangeContext(false);
				
				Console.WriteLine("want: a(A) a(B) a(C) u(C) u(B) u(A)");
				Console.Write("get:  ");
				cc.recordChange(new TestChangeItem("A"));
				cc.recordChange(new TestChangeItem("B"));
				cc.recordChange(new TestChangeItem("C"));
				cc.undo();
				cc.undo();
				cc.undo();
				Console.WriteLine();
				try{
					// Three undos have emptied the history, so this fourth call is expected to
					// throw, and its exception is printed.
					cc.undo();
				}catch(Exception e){
					Console.WriteLine("Problem expected: "+e);
				}
				Console.WriteLine();
				
				Console.WriteLine("want: a(A) a(B) a(C)");
				Console.Write("get:  ");
				cc.redo();
				cc.redo();
				cc.redo();
				Console.WriteLine();
				try{
					cc.redo();
				}catch(Exception e){
					Console.WriteLine("Problem expected: "+e);
				}
				Console.WriteLine();  
				
				Console.WriteLine("want: a(X) a(Y) a(Z) u(Z) u(Y) u(X) a(X) a(Y) a(Z)");
				Console.Write("get:  ");
				cc.openTransaction();
				cc.recordChange(new TestChangeItem("X"));
				cc.recordChange(new TestChangeItem("Y"));
				cc.recordChange(new TestChangeItem("Z"));
				cc.closeTransaction();
				// One undo and one redo cover all three changes, since they were recorded inside a
				// single closed transaction.
				cc.undo();
				cc.redo();
				Console.WriteLine();
				Console.WriteLine();
				
				Console.WriteLine("want: a(P) a(Q) a(R) a(S) a(T) a(U) u(U) u(T) u(S) u(R) u(Q) u(P)");
				Console.Write("get:  ");
				ChangeTransaction t = cc.openTransaction();
				cc.openTransaction();
				cc.recordChange(new TestChangeItem("P"));
				cc.openTransaction();
				cc.recordChange(new TestChangeItem("Q"));
				cc.recordChange(new TestChangeItem("R"));
				cc.openTransaction();
				cc.recordChange(new TestChangeItem("S"));
				cc.recordChange(new TestChangeItem("T"));
				cc.recordChange(new TestChangeItem("U"));
				cc.cancelTransaction();
				// cancelTransaction cancels the innermost open level first; the want line expects
				// that, once the outermost level t is cancelled too, all six changes are reversed
				// from U back to P.
				t.cancel();
				
				pause("...");

			}catch(Exception e){
				Console.WriteLine(e.Message);
			}
		}

		public static void pause(String message)
		{
			try{
				Console.WriteLine(message);
				sbyte[] charValue = new sbyte[1];
				do{
					SupportClass.ReadInput(Console.In, charValue, 0, charValue.Length);
				}while (charValue[0] != '\n');
			}catch(Exception){}
		}
	}
}
