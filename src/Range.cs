using System;

using System.Runtime.InteropServices;
using System.Reflection;

namespace JalvoRia.VBReport
{
	/// <summary>
	/// Wraps a single cell obtained through the worksheet's Cells property.
	/// </summary>
	public class Range : DisposableBase
	{
		private Type typeRange;
		private object  range;

		public Range(Type typeWorksheet, Object worksheet, int y, int x)
		{
			// Row comes first, then column, matching the Cells(row, column) order.
			Object[] arguments = new Object[]{ y, x};
			range = typeWorksheet.InvokeMember("Cells", BindingFlags.GetProperty, null, worksheet, arguments);
			typeRange = range.GetType();
		}

		protected override void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if (!disposed)
			{
				// If disposing equals true, dispose all managed 
				// and unmanaged resources.
				if (disposing)
				{
					// Dispose managed resources.
					Release();
				}

				// Note disposing has been done.
				disposed = true;
			}
		}

		public void Release()
		{
			if (range != null)
			{
				int remain = 0;
				try { remain = Marshal.ReleaseComObject(range); }
				catch { }	// Ignore error
				if (remain <= 0)
					range = null;
			}
		}

		public bool Select()
		{
			if (typeRange == null || range == null)
				return false;
			// The cast assumes the call returns a boxed bool; a null or other result throws.
			return (bool)typeRange.InvokeMember("Select", BindingFlags.InvokeMethod, null, range, null);

		}

		public bool Activate()
		{
			if (typeRange == null || range == null)
				return false;
			return (bool)typeRange.InvokeMember("Activate", BindingFlags.InvokeMethod, null, range, null);
		}

		/// <summary>
		/// Returns the raw COM object, which this wrapper still owns and may release; the caller
		/// must not release it separately.
		/// </summary>
		public Object GetObject()
		{
			return range;
		}

	}
}
