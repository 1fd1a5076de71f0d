using System;

namespace com.renvonix.utils
{
	/// <summary>
	/// Test change that prints a(value) on apply and u(value) on unapply, so the output shows the
	/// order of operations.
	/// </summary>
	class TestChangeItem : ChangeItem
	{
		private String value;

		internal TestChangeItem(String value)
		{
			this.value = value;
		}

		protected internal override System.Object implementApply()
		{
			Console.Write("a("+value+") ");
			return null;
		}

		protected internal override System.Object implementUnapply()
		{
			Console.Write("u("+value+") ");
			return null;
		}

		/// <summary>
		/// Always allows unapply; it prints nothing, so the output holds only the a() and u() steps
		/// that the "want" lines of TestChanges list.
		/// </summary>
		protected override bool implementCanExecuteUnapply()
		{
			return true;
		}
 	}
}
