/*
 * Wraps a worksheet's charts through late-bound COM calls. ChartObjects counts them, ChartObject
 * fetches one by index and reads its name, position, size and covered cells, Chart exports it to a
 * file, and ChartArea copies its area. Each wrapper takes its parent's Type and object, asks the
 * parent for its child with InvokeMember, and keeps the returned object with its runtime Type.
 * Release on a wrapper first releases any child it created, then drops its own COM reference. Once
 * the object is gone, reads return 0, empty text, null or false without calling out.
 */
using System;

using System.Drawing;
using System.Runtime.InteropServices;
using System.Reflection;

namespace JalvoRia.VBReport
{
	public class ChartObjects : DisposableBase
	{
		private Type typeChartObjects;
		private object chartObjects;

		/// <summary>
		/// Calls the worksheet's ChartObjects method with no arguments, which yields the whole
		/// collection; ChartObject calls the same method with an index to get one item.
		/// </summary>
		public ChartObjects(Type typeWorksheet, Object worksheet)
		{
			chartObjects = typeWorksheet.InvokeMember("ChartObjects", BindingFlags.InvokeMethod, null, worksheet, null);
			typeChartObjects = chartObjects.GetType();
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

		/// <summary>
		/// ReleaseComObject returns the number of references left, and the field is cleared only
		/// when that reaches zero, so a further Release can drop a remaining reference. If the call
		/// throws, remain stays 0 and the field is cleared anyway.
		/// </summary>
		public void Release()
		{
			if (chartObjects != null)
			{
				int remain = 0;
				try { remain = Marshal.ReleaseComObject(chartObjects); }
				catch { }	// Ignore error
				if (remain <= 0)
					chartObjects = null;
			}
		}

		public int Count
		{
			get
			{
				if ((typeChartObjects == null) || (chartObjects == null))
					return 0;
				// The unboxing cast requires the property to come back as a boxed int.
				return (int)typeChartObjects.InvokeMember("Count", BindingFlags.GetProperty, null, chartObjects, null);
			}
		}
	}

	public class ChartObject : DisposableBase
	{
		private Type typeChartObject;
		private object chartObject;
		private Chart chart;

		/// <summary>
		/// The index goes straight to the worksheet's ChartObjects method, and this wrapper does no
		/// range check of its own.
		/// </summary>
		public ChartObject(Type typeWorksheet, Object worksheet, int index)
		{
			Object[] arguments = new Object[] { index };
			chartObject = typeWorksheet.InvokeMember("ChartObjects", BindingFlags.InvokeMethod, null, worksheet, arguments);
			typeChartObject = chartObject.GetType();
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

		/// <summary>
		/// The Chart from the latest Chart read is released before this object, child before
		/// parent.
		/// </summary>
		public void Release()
		{
			if (chart != null)
			{
				chart.Release();
				chart = null;
			}
			if (chartObject != null)
			{
				int remain = 0;
				try { remain = Marshal.ReleaseComObject(chartObject); }
				catch { }   // Ignore error
				if (remain <= 0)
					chartObject = null;
			}
		}

		public Chart Chart
		{
			get
			{
				if ((typeChartObject == null) || (chartObject == null))
					return null;

				// Each read builds a new Chart over this object's Chart property and keeps it in
				// the field for Release.
				chart = new Chart(typeChartObject, chartObject);

				return chart;
			}
		}

		public String Name
		{
			get
			{
				if ((typeChartObject == null) || (chartObject == null))
					return "";

				return (String)typeChartObject.InvokeMember("Name", BindingFlags.GetProperty, null, chartObject, null);
			}
		}

		public double Top
		{
			get
			{
				if ((typeChartObject == null) || (chartObject == null))
					return 0;

				// Top, Left, Width and Height are unboxed as double, so the property must come
				// back as a boxed double.
				return (double)typeChartObject.InvokeMember("Top", BindingFlags.GetProperty, null, chartObject, null);
			}
		}

		public double Left
		{
			get
			{
				if ((typeChartObject == null) || (chartObject == null))
					return 0;

				return (double)typeChartObject.InvokeMember("Left", BindingFlags.GetProperty, null, chartObject, null);
			}
		}

		public double Width
		{
			get
			{
				if ((typeChartObject == null) || (chartObject == null))
					return 0;

				return (double)typeChartObject.InvokeMember("Width", BindingFlags.GetProperty, null, chartObject, null);
			}
		}

		public double Height
		{
			get
			{
				if ((typeChartObject == null) || (chartObject == null))
					return 0;

				return (double)typeChartObject.InvokeMember("Height", BindingFlags.GetProperty, null, chartObject, null);
			}
		}

		public Point TopLeftCell
		{
			get
			{
				if ((typeChartObject == null) || (chartObject == null))
					return new Point();

				// The temporary cell object is released once its column and row are read.
				Object cell = typeChartObject.InvokeMember("TopLeftCell", BindingFlags.GetProperty, null, chartObject, null);
				Type typeCell = cell.GetType();
				Object x = typeCell.InvokeMember("Column", BindingFlags.GetProperty, null, cell, null);
				Object y = typeCell.InvokeMember("Row", BindingFlags.GetProperty, null, cell, null);
				try { Marshal.ReleaseComObject(cell); }
				catch { }	// Ignore error

				// Column and Row are each shifted down by one into a Point of (column, row); a
				// cell in column 3, row 5 gives (2, 4).
				return new Point((int)x - 1, (int)y - 1);
			}
		}

		public Point BottomRightCell
		{
			get
			{
				if ((typeChartObject == null) || (chartObject == null))
					return new Point();

				Object cell = typeChartObject.InvokeMember("BottomRightCell", BindingFlags.GetProperty, null, chartObject, null);
				Type typeCell = cell.GetType();
				Object x = typeCell.InvokeMember("Column", BindingFlags.GetProperty, null, cell, null);
				Object y = typeCell.InvokeMember("Row", BindingFlags.GetProperty, null, cell, null);
				try { Marshal.ReleaseComObject(cell); }
				catch { }	// Ignore error

				// This uses the same shift as TopLeftCell, so the cell in column 1, row 1 gives
				// (0, 0).
				return new Point((int)x - 1, (int)y - 1);
			}
		}
	}
	public class Chart : DisposableBase
	{
		private Type typeChart;
		private Object chart;
		private ChartArea chartArea;

		public Chart(Type typeChartObject, Object chartObject)
		{
			// Reads the Chart property of the chart object passed in; ChartObject.Chart supplies
			// its own Type and object here.
			chart = typeChartObject.InvokeMember("Chart", BindingFlags.GetProperty, null, chartObject, null);
			typeChart = chart.GetType();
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

		/// <summary>
		/// Releases the ChartArea from the latest ChartArea read first, then the chart itself,
		/// using the same reference-count rule as the other wrappers.
		/// </summary>
		public void Release()
		{
			if(chartArea!= null)
			{
				chartArea.Release();
				chartArea = null;
			}

			if (chart != null)
			{
				int remain = 0;
				try { remain = Marshal.ReleaseComObject(chart); }
				catch { }	// Ignore error
				if (remain <= 0)
					chart = null;
			}
		}


		public String Name
		{
			get
			{
				if (typeChart == null || chart == null)
					return "";
				return (String)typeChart.InvokeMember("Name", BindingFlags.GetProperty, null, chart, null);
			}

		}

		/// <summary>
		/// Passes the file name, file type and display flag to the chart's Export method in that
		/// order. Any exception from the call gives false; otherwise the returned value must be a
		/// boxed bool.
		/// </summary>
		public Boolean Export(String fileName, String fileType, Boolean isDisplay)
		{
			if (typeChart == null || chart == null)
				return false;
			Object[] arguments = new Object[] { fileName, fileType, isDisplay };
			Object o;
			try
			{
				o = typeChart.InvokeMember("Export", BindingFlags.InvokeMethod, null, chart, arguments);
			}
			catch
			{
				return false;
			}
			return (bool)o;
		}

		public ChartArea ChartArea
		{
			get
			{
				if(typeChart == null || chart == null)
					return null;

				// Like ChartObject.Chart, each read makes a new wrapper and keeps it for Release.
				chartArea = new ChartArea(typeChart,chart);

				return chartArea;
			}
		}
	}
	public class ChartArea : DisposableBase
	{
		private Type typeChartArea;
		private Object chartArea;

		public ChartArea(Type typeChart, Object chart)
		{
			chartArea = typeChart.InvokeMember("ChartArea", BindingFlags.GetProperty, null, chart, null);
			typeChartArea = chartArea.GetType();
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
			if (chartArea != null)
			{
				int remain = 0;
				try { remain = Marshal.ReleaseComObject(chartArea); }
				catch { }	// Ignore error
				if (remain <= 0)
					chartArea = null;
			}
		}

		/// <summary>
		/// Calls the chart area's Copy method with no arguments, and returns without acting if the
		/// object was released.
		/// </summary>
		public void Copy()
		{
			if (typeChartArea == null || chartArea == null)
				return;
			typeChartArea.InvokeMember("Copy", BindingFlags.InvokeMethod, null, chartArea, null);

		}
	}
}
