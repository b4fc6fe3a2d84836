// Stand-in for Excel: the workbooks and their file, a plain JSON file of the stand-in's own that
// holds each sheet (name, visibility, page setup, shapes, charts), the defined names and the styles.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Excel
{
	/// <summary>
	/// Stands in for Excel's Workbooks collection; Item indexes start at 1.
	/// </summary>
	public class Workbooks
	{
		readonly Application application;
		readonly List<Workbook> workbooks = new List<Workbook>();

		internal Workbooks(Application application)
		{
			this.application = application;
		}

		public int Count
		{
			get { return workbooks.Count; }
		}

		public Workbook this[int index]
		{
			get { return workbooks[index - 1]; }
		}

		/// <summary>
		/// Opens a workbook file; a file that does not exist throws.
		/// </summary>
		public Workbook Open(string fileName)
		{
			Workbook workbook = Workbook.Read<Workbook>(File.ReadAllText(fileName));
			workbook.FullName = Path.GetFullPath(fileName);
			return Attach(workbook);
		}

		/// <summary>
		/// Adds a new workbook holding "Sheet1".
		/// </summary>
		public Workbook Add()
		{
			Workbook workbook = new Workbook();
			workbook.SheetList.Add(new Worksheet { Name = "Sheet1" });
			workbook.StyleList.Add("Normal");
			return Attach(workbook);
		}

		/// <summary>
		/// Closes every workbook without saving; like Excel's, it returns nothing.
		/// </summary>
		public void Close()
		{
			workbooks.Clear();
			application.ActiveWorkbook = null;
		}

		internal void Remove(Workbook workbook)
		{
			workbooks.Remove(workbook);
			if (application.ActiveWorkbook == workbook)
				application.ActiveWorkbook = workbooks.Count == 0 ? null : workbooks[workbooks.Count - 1];
		}

		Workbook Attach(Workbook workbook)
		{
			workbook.Application = application;
			foreach (Worksheet sheet in workbook.SheetList)
				sheet.Workbook = workbook;
			workbook.ActiveSheet = workbook.SheetList[0];
			workbooks.Add(workbook);
			application.ActiveWorkbook = workbook;
			return workbook;
		}
	}

	/// <summary>
	/// Stands in for Excel's Workbook.
	/// </summary>
	public class Workbook
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { WriteIndented = true };
		internal Application Application;
		internal string FullName;

		[JsonInclude]
		internal List<Worksheet> SheetList { get; set; } = new List<Worksheet>();
		[JsonInclude]
		internal List<DefinedName> NameList { get; set; } = new List<DefinedName>();
		[JsonInclude]
		internal List<string> StyleList { get; set; } = new List<string>();

		[JsonIgnore]
		public Sheets Sheets
		{
			get { return new Sheets(this); }
		}

		[JsonIgnore]
		public Names Names
		{
			get { return new Names(this); }
		}

		[JsonIgnore]
		public Styles Styles
		{
			get { return new Styles(this); }
		}

		[JsonIgnore]
		public Worksheet ActiveSheet { get; internal set; }

		/// <summary>
		/// Writes the workbook to fileName; like Excel's, it returns nothing.
		/// </summary>
		public void SaveAs(string fileName)
		{
			File.WriteAllText(fileName, Write(this));
			FullName = Path.GetFullPath(fileName);
		}

		/// <summary>
		/// The stand-in writes its one file form whatever the format code is.
		/// </summary>
		public void SaveAs(string fileName, int fileFormat)
		{
			SaveAs(fileName);
		}

		/// <summary>
		/// Saves to the file the workbook came from; one that never had a file throws. Like Excel's,
		/// it returns nothing.
		/// </summary>
		public void Save()
		{
			if (FullName == null)
				throw new InvalidOperationException("The workbook has no file yet: use SaveAs.");
			SaveAs(FullName);
		}

		public bool PrintOut(int from, int to, int copies, bool preview, string printerName)
		{
			return Application.Print(SheetList, from, to, copies, preview, printerName);
		}

		/// <summary>
		/// Closes the workbook; like Excel's, it returns nothing.
		/// </summary>
		public void Close(bool saveChanges)
		{
			if (saveChanges)
				Save();
			Application.Workbooks.Remove(this);
		}

		internal void Insert(int index, Worksheet sheet)
		{
			sheet.Workbook = this;
			SheetList.Insert(index, sheet);
		}

		internal List<string> SheetNames()
		{
			return SheetList.ConvertAll(sheet => sheet.Name);
		}

		/// <summary>
		/// Reads a workbook from the stand-in's JSON form.
		/// </summary>
		internal static T Read<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, options);
		}

		internal static string Write<T>(T value)
		{
			return JsonSerializer.Serialize(value, options);
		}

		/// <summary>
		/// A copy of a sheet or a shape, made through the same JSON form.
		/// </summary>
		internal static T Copy<T>(T value)
		{
			return Read<T>(Write(value));
		}
	}
}
