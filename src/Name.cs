using System;
using System.Collections.Generic;

using System.Runtime.InteropServices;
using System.Reflection;

namespace JalvoRia.VBReport
{
	/// <summary>
	/// Wraps a workbook's defined names and owns every Name returned by Item.
	/// </summary>
	public class Names : DisposableBase
	{
		private Type typeNames;
		private Object names;
		private List<Name> nameArray;

		public Names(Type typeWorkbook, Object workbook)
		{
			names = typeWorkbook.InvokeMember("Names", BindingFlags.GetProperty, null, workbook, null);
			typeNames = names.GetType();
			nameArray = new List<Name>();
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
		public int Count
		{
			get
			{
				if ((typeNames == null) || (names == null))
					return 0;
				return (int)typeNames.InvokeMember("Count", BindingFlags.GetProperty, null, names, null);
			}
		}

		public void Release()
		{
			// Names handed out are released first, then the collection; Item must not be called
			// after this.
			if(nameArray != null)
			{
				foreach (Name name in nameArray)
					name.Release();
				nameArray = null;
			}

			if (names != null)
			{
				int remain = 0;
				try { remain = Marshal.ReleaseComObject(names); }
				catch { }	// Ignore error
				if (remain <= 0)
					names = null;
			}
		}

		/// <summary>
		/// A new tracked wrapper is made on every call, even for an index already fetched.
		/// </summary>
		public Name Item(int index)
		{
			if ((typeNames == null) || (names == null))
				return null;

			Name name = new Name(typeNames, names, index);
			nameArray.Add(name);

			return name;
		}
	}
	/// <summary>
	/// Wraps one defined name; reads give an empty string once it has been released.
	/// </summary>
	public class Name : DisposableBase
	{
		private Type typeName;
		private Object name;

		public Name(Type typeNames, Object names, int index)
		{
			Object[] arguments = new Object[]{index};
			name = typeNames.InvokeMember("Item", BindingFlags.InvokeMethod, null, names, arguments);
			typeName = name.GetType();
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
		public String Value
		{
			get
			{
				if ((typeName == null) || (name == null))
					return "";
				// A direct cast, so a non-string result throws instead of being converted.
				return (String)typeName.InvokeMember("Value", BindingFlags.GetProperty, null, name, null);
			}
			set
			{
				if ((typeName == null) || (name == null))
					return;
				Object[] arguments = new Object[]{value};
				typeName.InvokeMember("Value", BindingFlags.PutDispProperty, null, name, arguments);
			}
		}

		/// <summary>
		/// Exposes the application's Name property under another member name, because Name is
		/// already the name of this class.
		/// </summary>
		public String NameValue
		{
			get
			{
				if ((typeName == null) || (name == null))
					return "";
				return (String)typeName.InvokeMember("Name", BindingFlags.GetProperty, null, name, null);
			}
			set
			{
				if ((typeName == null) || (name == null))
					return;
				Object[] arguments = new Object[] { value };
				typeName.InvokeMember("Name", BindingFlags.PutDispProperty, null, name, arguments);
			}
		}

		public String RefersToR1C1
		{
			get
			{
				if ((typeName == null) || (name == null))
					return "";
				return (String)typeName.InvokeMember("RefersToR1C1", BindingFlags.GetProperty, null, name, null);
			}
			set
			{
				if ((typeName == null) || (name == null))
					return;
				Object[] arguments = new Object[]{value};
				// As with Value and NameValue, a reference the application rejects reaches the caller.
				typeName.InvokeMember("RefersToR1C1", BindingFlags.PutDispProperty, null, name, arguments);
			}
		}

		public void Release()
		{
			if (name != null)
			{
				int remain = 0;
				try { remain = Marshal.ReleaseComObject(name); }
				catch { }	// Ignore error
				if (remain <= 0)
					name = null;
			}
		}

		public void Delete()
		{
			if (typeName == null || name == null)
				return;
			// A failure reaches the caller. The wrapper still holds its object afterwards; call
			// Release as well.
			typeName.InvokeMember("Delete", BindingFlags.InvokeMethod, null, name, null);
		}

	}
}
