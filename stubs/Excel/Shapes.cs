// Stand-in for Excel: the shapes of a sheet, and the application's clipboard that Copy and Paste use.
using System;
using System.Text.Json.Serialization;

namespace Excel
{
	/// <summary>
	/// Stands in for Excel's Shapes collection of a sheet; Item indexes start at 1.
	/// </summary>
	public class Shapes
	{
		readonly Worksheet sheet;

		internal Shapes(Worksheet sheet)
		{
			this.sheet = sheet;
		}

		public int Count
		{
			get { return sheet.ShapeList.Count; }
		}

		public Shape Item(int index)
		{
			return sheet.ShapeList[index - 1].On(sheet);
		}

		/// <summary>
		/// The shape of that name; an unknown name throws.
		/// </summary>
		public Shape Item(string name)
		{
			Shape shape = sheet.ShapeList.Find(s => s.Name == name);
			if (shape == null)
				throw new ArgumentException("No shape is named " + name + ".");
			return shape.On(sheet);
		}
	}

	/// <summary>
	/// Stands in for Excel's Shape.
	/// </summary>
	public class Shape
	{
		Worksheet sheet;
		float width;
		float height;

		public string Name { get; set; }

		public float Left { get; set; }

		public float Top { get; set; }

		/// <summary>
		/// While LockAspectRatio is true, a new width scales the height in proportion.
		/// </summary>
		public float Width
		{
			get { return width; }
			set
			{
				if (LockAspectRatio && width != 0)
					height *= value / width;
				width = value;
			}
		}

		/// <summary>
		/// While LockAspectRatio is true, a new height scales the width in proportion.
		/// </summary>
		public float Height
		{
			get { return height; }
			set
			{
				if (LockAspectRatio && height != 0)
					width *= value / height;
				height = value;
			}
		}

		[JsonIgnore]
		public bool LockAspectRatio { get; set; }

		public void IncrementLeft(float increment)
		{
			Left += increment;
		}

		public void IncrementTop(float increment)
		{
			Top += increment;
		}

		/// <summary>
		/// Puts a copy of the shape on the application's clipboard.
		/// </summary>
		public void Copy()
		{
			sheet.Workbook.Application.Clipboard = Workbook.Copy(this);
		}

		public void Delete()
		{
			sheet.ShapeList.Remove(this);
		}

		internal Shape On(Worksheet sheet)
		{
			this.sheet = sheet;
			return this;
		}
	}
}
