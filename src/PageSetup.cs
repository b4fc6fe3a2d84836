/*
 * Exposes a worksheet's page setup through late-bound COM calls: the first page number can be
 * written, and the six header and footer sections can be read and written as text. The constructor
 * reads the worksheet's PageSetup property and keeps the object and its runtime Type for every
 * later call. Once Release has dropped the object, reads return empty text and writes do nothing.
 */
using System;

using System.Runtime.InteropServices;
using System.Reflection;

namespace JalvoRia.VBReport
{
	public class PageSetup : DisposableBase
	{
		private Type typePageSetup;
		private Object pageSetup;

		public PageSetup(Type typeWorksheet, Object worksheet)
		{
			pageSetup = typeWorksheet.InvokeMember("PageSetup", BindingFlags.GetProperty, null, worksheet, null);
			typePageSetup = pageSetup.GetType();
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

		// プロパティ
		public int FirstPageNumber
		{
			// This property is write-only; the value is sent with PutDispProperty as a plain
			// property assignment.
			set
			{
				if (typePageSetup == null || pageSetup == null)
					return;
				Object[] arguments = new Object[] { value };
				typePageSetup.InvokeMember("FirstPageNumber", BindingFlags.PutDispProperty, null, pageSetup, arguments);
			}
		}

		public String LeftHeader
		{
			get
			{
				if (typePageSetup == null || pageSetup == null)
					return "";
				// The section may come back null, which is mapped to empty text; any other value
				// goes through ToString.
				Object retval = typePageSetup.InvokeMember("LeftHeader", BindingFlags.GetProperty, null, pageSetup, null);
				if (retval == null)
					return "";
				return retval.ToString();
			}
			set
			{
				if (typePageSetup == null || pageSetup == null)
					return;
				// The string is sent as it is, with no escaping or length check done here.
				Object[] arguments = new Object[] { value };
				typePageSetup.InvokeMember("LeftHeader", BindingFlags.PutDispProperty, null, pageSetup, arguments);
			}
		}
		public String CenterHeader
		{
			get
			{
				if (typePageSetup == null || pageSetup == null)
					return "";
				// This follows the same rule as LeftHeader: a null section reads as empty text.
				Object retval = typePageSetup.InvokeMember("CenterHeader", BindingFlags.GetProperty, null, pageSetup, null);
				if (retval == null)
					return "";
				return retval.ToString();
			}
			set
			{
				if (typePageSetup == null || pageSetup == null)
					return;
				Object[] arguments = new Object[] { value };
				typePageSetup.InvokeMember("CenterHeader", BindingFlags.PutDispProperty, null, pageSetup, arguments);
			}
		}
		public String RightHeader
		{
			get
			{
				if (typePageSetup == null || pageSetup == null)
					return "";
				// This follows the same rule as LeftHeader: a null section reads as empty text.
				Object retval = typePageSetup.InvokeMember("RightHeader", BindingFlags.GetProperty, null, pageSetup, null);
				if (retval == null)
					return "";
				return retval.ToString();
			}
			set
			{
				if (typePageSetup == null || pageSetup == null)
					return;
				Object[] arguments = new Object[] { value };
				typePageSetup.InvokeMember("RightHeader", BindingFlags.PutDispProperty, null, pageSetup, arguments);
			}
		}
		public String LeftFooter {
			get
			{
				if (typePageSetup == null || pageSetup == null)
					return "";
				// The footers follow the header pattern: null reads as empty text, and other
				// values go through ToString.
				Object retval = typePageSetup.InvokeMember("LeftFooter", BindingFlags.GetProperty, null, pageSetup, null);
				if (retval == null)
					return "";
				return retval.ToString();
			}
			set
			{
				if (typePageSetup == null || pageSetup == null)
					return;
				Object[] arguments = new Object[] { value };
				typePageSetup.InvokeMember("LeftFooter", BindingFlags.PutDispProperty, null, pageSetup, arguments);
			}
		}

		public String CenterFooter {
			get
			{
				if (typePageSetup == null || pageSetup == null)
					return "";
				// This follows the same rule as LeftHeader: a null section reads as empty text.
				Object retval = typePageSetup.InvokeMember("CenterFooter", BindingFlags.GetProperty, null, pageSetup, null);
				if (retval == null)
					return "";
				return retval.ToString();
			}
			set
			{
				if (typePageSetup == null || pageSetup == null)
					return;
				Object[] arguments = new Object[] { value };
				typePageSetup.InvokeMember("CenterFooter", BindingFlags.PutDispProperty, null, pageSetup, arguments);
			}
		}

		public String RightFooter {
			get
			{
				if (typePageSetup == null || pageSetup == null)
					return "";
				// This follows the same rule as LeftHeader: a null section reads as empty text.
				Object retval = typePageSetup.InvokeMember("RightFooter", BindingFlags.GetProperty, null, pageSetup, null);
				if (retval == null)
					return "";
				return retval.ToString();
			}
			set
			{
				if (typePageSetup == null || pageSetup == null)
					return;
				// As with every setter here, a failure inside InvokeMember is not caught and
				// reaches the caller.
				Object[] arguments = new Object[] { value };
				typePageSetup.InvokeMember("RightFooter", BindingFlags.PutDispProperty, null, pageSetup, arguments);
			}
		}

		/// <summary>
		/// The field is cleared only when ReleaseComObject reports no references left or throws;
		/// otherwise a further Release drops another reference.
		/// </summary>
		public void Release()
		{
			if (pageSetup != null)
			{
				int remain = 0;
				try { remain = Marshal.ReleaseComObject(pageSetup); }
				catch { }	// Ignore error
				if (remain <= 0)
					pageSetup = null;
			}
		}
	}
}
