/*
 * Wraps a worksheet's shape collection and single shapes through late-bound COM calls. Shapes
 * reads the worksheet's Shapes property, and each Item call builds a Shape by index or by name and
 * records it. Release on Shapes then releases every recorded Shape before the collection itself. A
 * Shape reads and writes its size, reads its position, nudges its position, and copies or deletes
 * itself. Once an object has been released, reads return 0 or null and other calls return without
 * acting.
 */
using System;
using System.Collections.Generic;

using System.Runtime.InteropServices;
using System.Reflection;

namespace JalvoRia.VBReport
{
	public class Shapes : DisposableBase
	{
		private Type typeShapes;
		private Object shapes;
		/// <summary>
		/// This holds every Shape handed out by Item, kept so Release can release them, and is set
		/// to null once that is done.
		/// </summary>
		private List<Shape> shapeArray;

		public Shapes(Type typeWorksheet, Object worksheet)
		{
			shapes = typeWorksheet.InvokeMember("Shapes", BindingFlags.GetProperty, null, worksheet, null);
			typeShapes = shapes.GetType();
			shapeArray = new List<Shape>();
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
				if ((typeShapes == null) || (shapes == null))
					return 0;
				return (int)typeShapes.InvokeMember("Count", BindingFlags.GetProperty, null, shapes, null);
			}
		}

		/// <summary>
		/// Recorded shapes go first, then the collection; the collection field is cleared only when
		/// ReleaseComObject reports no references left or throws.
		/// </summary>
		public void Release()
		{
			if (shapeArray != null)
			{
				foreach (Shape shape in shapeArray)
					shape.Release();
				shapeArray = null;
			}

			if (shapes != null)
			{
				int remain = 0;
				try { remain = Marshal.ReleaseComObject(shapes); }
				catch { }	// Ignore error
				if (remain <= 0)
					shapes = null;
			}
		}

		/// <summary>
		/// The index is passed as it is to the collection's Item method, so its range and base are
		/// set by the COM collection.
		/// </summary>
		public Shape Item(int index)
		{
			if ((typeShapes == null) || (shapes == null))
				return null;

			Shape shape = new Shape(typeShapes, shapes, index);
			shapeArray.Add(shape);

			return shape;
		}

		/// <summary>
		/// This is the same as the index form but passes the name to Item, letting the collection
		/// look the shape up by name.
		/// </summary>
		public Shape Item(String name)
		{
			if ((typeShapes == null) || (shapes == null))
				return null;

			Shape shape = new Shape(typeShapes, shapes, name);
			shapeArray.Add(shape);

			return shape;
		}

		/// <summary>
		/// Unlike Item, the new Shape is not recorded, so Release on this collection does not
		/// release it.
		/// </summary>
		private Shape GetShape(int index)
		{
			if ((typeShapes == null) || (shapes == null))
				return null;

			return new Shape(typeShapes, shapes, index);
		}
	}
	public class Shape : DisposableBase
	{
		private Type typeShape;
		private Object shape;

		/// <summary>
		/// Each constructor fetches one item from the collection and keeps it with its runtime
		/// Type; the two differ only in the key passed.
		/// </summary>
		public Shape(Type typeShapes, Object shapes, int index)
		{
			Object[] arguments = new Object[]{index};
			shape = typeShapes.InvokeMember("Item", BindingFlags.InvokeMethod, null, shapes, arguments);
			typeShape = shape.GetType();
		}
		public Shape(Type typeShapes, Object shapes, String name)
		{
			Object[] arguments = new Object[]{name};
			shape = typeShapes.InvokeMember("Item", BindingFlags.InvokeMethod, null, shapes, arguments);
			typeShape = shape.GetType();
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
		public bool LockAspectRatio
		{
			// This property is write-only; the bool is sent as the property value through
			// PutDispProperty.
			set
			{
				if ((typeShape == null) || (shape == null))
					return;
				Object[] arguments = new Object[]{value};
				typeShape.InvokeMember("LockAspectRatio", BindingFlags.PutDispProperty, null, shape, arguments);
			}
		}
		public float Height
		{
			get
			{
				if ((typeShape == null) || (shape == null))
					return 0;
				// Height, Width, Left and Top are unboxed as float, so the property must come back
				// as a boxed float.
				return (float)typeShape.InvokeMember("Height", BindingFlags.GetProperty, null, shape, null);
			}
			set
			{
				if ((typeShape == null) || (shape == null))
					return ;
				Object[] arguments = new Object[]{value};
				typeShape.InvokeMember("Height", BindingFlags.PutDispProperty, null, shape, arguments);
			}
		}
		public float Width
		{
			get
			{
				if (typeShape == null || shape == null)
					return 0;
				return (float)typeShape.InvokeMember("Width", BindingFlags.GetProperty, null, shape, null);
			}
			set
			{
				if (typeShape == null || shape == null)
					return;
				Object[] arguments = new Object[]{value};
				typeShape.InvokeMember("Width", BindingFlags.PutDispProperty, null, shape, arguments);
			}
		}
		public float Left
		{
			get
			{
				if ((typeShape == null) || (shape == null))
					return 0;
				return (float)typeShape.InvokeMember("Left", BindingFlags.GetProperty, null, shape, null);
			}
		}
		public float Top
		{
			get
			{
				if ((typeShape == null) || (shape == null))
					return 0;
				return (float)typeShape.InvokeMember("Top", BindingFlags.GetProperty, null, shape, null);
			}
		}

		public void Release()
		{
			if (shape != null)
			{
				int remain = 0;
				try { remain = Marshal.ReleaseComObject(shape); }
				catch { }	// Ignore error
				if (remain <= 0)
					shape = null;
			}
		}

		/// <summary>
		/// Passes the offset to the shape's IncrementLeft method; IncrementTop does the same for
		/// the vertical position.
		/// </summary>
		public void IncrementLeft(float increment)
		{
			if (typeShape == null || shape == null)
				return;
			Object[] arguments = new Object[]{increment};
			typeShape.InvokeMember("IncrementLeft", BindingFlags.InvokeMethod, null, shape, arguments);
		}

		public void IncrementTop(float increment)
		{
			if (typeShape == null || shape == null)
				return;
			Object[] arguments = new Object[]{increment};
			typeShape.InvokeMember("IncrementTop", BindingFlags.InvokeMethod, null, shape, arguments);
		}

		public void Copy()
		{
			if (typeShape == null || shape == null)
				return;
			typeShape.InvokeMember("Copy", BindingFlags.InvokeMethod, null, shape, null);
		}

		/// <summary>
		/// Deletes the shape through COM but keeps the wrapper's reference, which only Release
		/// drops.
		/// </summary>
		public void Delete()
		{
			if (typeShape == null || shape == null)
				return;
			typeShape.InvokeMember("Delete", BindingFlags.InvokeMethod, null, shape, null);
		}
	}
}
