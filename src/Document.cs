using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;

namespace JalvoRia.VBReport
{
	/// <summary>
	/// Paper information class.
	/// </summary>
	public class PaperInfo
	{
		/// <summary>
		/// Paper size type.
		/// </summary>
		public int Kind;
		/// <summary>
		/// Paper Size Name.
		/// </summary>
		public string PaperName;
		/// <summary>
		/// Paper width.
		/// (1/100 unit inch)
		/// </summary>
		public int Width;
		/// <summary>
		/// Paper height.
		/// (1/100 unit inch)
		/// </summary>
		public int Height; 		
	}
	/// <summary>
	/// Shape line class.
	/// </summary>
	public class ShapeLine
	{
		/// <summary>
		/// Line width.
		/// </summary>
		public int width;
		/// <summary>
		/// Line style.
		/// </summary>
		public uint style;
		/// <summary>
		/// Frame color.
		/// </summary>
		public System.Drawing.Color foreColor;
		/// <summary>
		/// Background color.
		/// </summary>
		public System.Drawing.Color backColor;
		/// <summary>
		/// Start direction arrow display type.
		/// </summary>
		public byte arrowStyleS;
		/// <summary>
		/// Start shape size type.
		/// </summary>
		public byte arrowSizeS;
		/// <summary>
		/// End direction arrow display type.
		/// </summary>
		public byte arrowStyleE;
		/// <summary>
		/// End shape size type.
		/// </summary>
		public byte arrowSizeE;
	}
	/// <summary>
	/// Shape fill class.
	/// </summary>
	public class ShapeFill
	{
		/// <summary>
		/// Fill Shape.
		/// </summary>
		public uint style;
		/// <summary>
		/// Frame color.
		/// </summary>
		public System.Drawing.Color foreColor;
		/// <summary>
		/// Background color.
		/// </summary>
		public System.Drawing.Color backColor;
	}
	/// <summary>
	/// shape text class.
	/// </summary>
	public class ShapeText
	{
		/// <summary>
		/// Letter Align.
		/// </summary>
		public byte alcH;
		/// <summary>
		/// Letter Align.
		/// </summary>
		public byte alcV;
		/// <summary>
		/// Balloon letter alignment.
		/// </summary>
		public byte alcO97;
		/// <summary>
		/// Character interval.
		/// </summary>
		public byte space;
		/// <summary>
		/// Text position information.
		/// </summary>
		public long pos;
		/// <summary>
		/// Text margin.
		/// </summary>
		public Rectangle margin;
	}
	/// <summary>
	/// Shape OLE object class.
	/// </summary>
	public class ShapeObject
	{
		/// <summary>
		/// OLE object information location.
		/// </summary>
		public int pos;
		/// <summary>
		/// handle for output processing.
		/// </summary>
		public int handle;
		/// <summary>
		/// Image data for displaying ole objects.
		/// </summary>
		public byte[] oleImage;
	}
    /// <summary>
    /// Page data class.
    /// </summary>
    public class PageData
    {
        /// <summary>
        /// Sheet number.
        /// </summary>
		public int sheetNo;
        /// <summary>
        /// Page number.
        /// </summary>
        public int pageNo;
    }
	/// <summary>
	/// Cell data class.
	/// </summary>
	public class CellData
	{
        /// <summary>
        /// Type.
        /// 0 = Normal cell.
        /// 1 = Cell to which the command was applied.
        /// </summary>
        public int type;
        /// <summary>
        /// Starting cell position.
        /// </summary>
		public Rectangle start;
		/// <summary>
		/// End cell position.
		/// </summary>
		public Rectangle end;
        /// <summary>
        /// End position of print heading. 
		/// </summary>
		public Rectangle printTitleEnd;
		/// <summary>
		/// Position on file.
		/// </summary>
		public long pos;
		/// <summary>
		/// Character string format.
		/// </summary>
		public string fmt;
		/// <summary>
		/// Named cell flag.
		/// </summary>
		public bool isNamedCell;
		/// <summary>
		/// Cell definition string.
		/// </summary>
		public string formula;
		/// <summary>
		/// Is the cell definition string valid?
		/// </summary>
		public bool isValidFormula;
		/// <summary>
		/// Applicable code.
		/// VB_CELL    = 0x0001
		/// VB_NAMED   = 0x0002
		/// VB_FORMULA = 0x0004
		/// </summary>
		public short sign;
	}
	/// <summary>
	/// Stores the text information list and the extended format ID.
	/// </summary>
	public class SerializeText : IDisposable
	{
		public List<TextInfo> textInfoList = new List<TextInfo>();
		/// <summary>
		/// Extended format ID.
		/// </summary>
		public int xfno;

        #region IDisposable members

        /// <summary>
        /// Release the resource.
        /// </summary>
        public void Dispose()
        {
			// Clears and drops the list; any later use of textInfoList after Dispose will throw.
			textInfoList.Clear();
			textInfoList = null;
        }

        #endregion
    }
	/// <summary>
	/// File name change options.
	/// </summary>
	public class FormatFileName
	{
		/// <summary>
		/// Counter value;
		/// </summary>
		int counter = 0;
		/// <summary>
		/// Whether to use this option.
		/// </summary>
		bool useOption = false;
		/// <summary>
		/// Use the original file name.
		/// </summary>
		bool useFileName = true;
		/// <summary>
		/// Leading, trailing.
		/// </summary>
		AddPosition addPosition = AddPosition.After;

		/// <summary>
		/// Whether to add the date.
		/// </summary>
		bool addDate = false;
		/// <summary>
		/// date and time format.
		/// </summary>
		string dateFormat = "";
		/// <summary>
		/// String.
		/// </summary>
		bool addString = false;
		string stringValue = "";
		/// <summary>
		/// digit.
		/// </summary>
		uint digit = 5;
		/// <summary>
		/// Separate parameters.
		/// </summary>
		string paramSeparator = "";
		/// <summary>
		/// Number serial number.
		/// </summary>
		int number = 1;
		/// <summary>
		/// Add number.
		/// </summary>
		bool addNumber = true;
		/// <summary>
		/// Only stored and returned; GetFileName does not read it.
		/// </summary>
		int formatFileNameMode = 0;

		/// <summary>
		/// Whether to use this option.
		/// </summary>
		public bool UseOption
		{
			get { return useOption; }
			set { useOption = value; }
		}
		/// <summary>
		/// Use the original file name.
		/// </summary>
		public bool UseFileName
		{
			get { return useFileName; }
			set { useFileName = value; }
		}
		/// <summary>
		/// Leading, trailing.
		/// </summary>
		public AddPosition AddPosition
		{
			get { return addPosition; }
			set { addPosition = value; }
		}
		/// <summary>
		/// Separate parameters.
		/// </summary>
		public string Separator
		{
			get	
			{
				if (string.IsNullOrEmpty(paramSeparator))
				{
					return "";
				}
				return paramSeparator;
			}
			set
			{
				// Calling ToString on a null value throws here, so the separator cannot be set to
				// null.
				paramSeparator = value.ToString();
			}
		}

		/// <summary>
		/// String.
		/// </summary>
		public string StringValue
		{
			get { return stringValue; }
			set { stringValue = value; }
		}
		/// <summary>
		/// Numbers.
		/// </summary>
		public int Number
		{
			get { return number; }
			set {
				// Setting Number also resets the counter to the same start value.
				number = value;
				counter = value;
			}
		}
		/// <summary>
		/// How many digits to display.
		/// </summary>
		public uint Digit
		{
			get { return digit; }
			set { digit = value; }
		}
		/// <summary>
		/// Whether to add the date.
		/// </summary>
		public bool AddDate
		{
			get { return addDate; }
			set { addDate = value; }
		}
		/// <summary>
		/// Date and time format.
		/// </summary>
		public string DateFormat
		{
			get { return dateFormat; }
			set { dateFormat = value; }
		}
		/// <summary>
		/// Whether to add a string.
		/// </summary>
		public bool AddString
		{
			get { return addString; }
			set { addString = value; }
		}
		/// <summary>
		/// Whether to add a number.
		/// </summary>
		public bool AddNumber
		{
			get { return addNumber; }
			set { addNumber = value; }
		}

		public int FormatFileNameMode
		{
			get { return formatFileNameMode; }
			set { formatFileNameMode = value; }
		}

		/// <summary>
		/// Create a file name.
		/// </summary>
		/// <param name="baseFileName">Base output file name.</param>
		/// <param name="sourceFileName">Source file name.</param>
		/// <param name="count">Number to add.</param>
		/// <param name="defaultExt">Extension used when the base file name has none.</param>
		/// <returns></returns>
		public string GetFileName(string baseFileName, string sourceFileName, int count, string defaultExt)
		{
			string addFileName = "";

			// GetDirectoryName returns null for a root path such as "C:\"; the directory check
			// below covers that case.
			string dir = System.IO.Path.GetDirectoryName(baseFileName);
			if(dir == null && System.IO.Directory.Exists(baseFileName))
			{
				dir = baseFileName;
			}
			// The extension comes from the base output name, not the source; for example
			// "out.xlsx" keeps ".xlsx", while "out" falls back to defaultExt.
			string ext = System.IO.Path.GetExtension(baseFileName).Length != 0 ? System.IO.Path.GetExtension(baseFileName) : defaultExt;
			string name = System.IO.Path.GetFileNameWithoutExtension(sourceFileName);
			// With UseFileName false only the added parts form the name, so with nothing added the
			// result is just the extension.
			if (useFileName == false)
			{
				name = "";
			}

			//Additional file name.
			if (addString)
			{
				// An empty string adds nothing, so no separator is added after it later.
				if (stringValue.Length != 0)
				{
					addFileName += stringValue;
				}
			}
			if (addDate)
			{
				string dateString = GetDateTimeString(dateFormat);
				// Only the first character of the separator is used, and it is only added between
				// two non-empty parts.
				if(addFileName.Length != 0 && paramSeparator.Length != 0)
				{
					addFileName += paramSeparator[0];
				}
				addFileName += dateString;
			}
			// The number field gates the output, but the value printed is the count argument, not
			// number.
			if (addNumber && number >= 0)
			{
				// With digit 5 this builds "{0:D5}", so count 7 becomes "00007"; a value wider
				// than the digit count is not cut.
				string fmt = string.Format("D{0:D}", digit);
				fmt = "{0:" + fmt +"}";
				if (addFileName.Length != 0 && paramSeparator.Length != 0)
				{
					addFileName += paramSeparator[0];
				}
				addFileName += string.Format(fmt, count);
			}

            if (addPosition == AddPosition.Before)
            {
				// In front of the name the separator is added only when both the added text and
				// the name are non-empty, to avoid a leading or trailing separator.
				if (addFileName.Length != 0 && paramSeparator.Length != 0 && name.Length != 0)
				{
					addFileName += paramSeparator[0];
				}
				name = addFileName + name;
            }
            else
            {
				// For example, name "Sales", separator "_", date "20240105" and count 3 with 5
				// digits give "Sales_20240105_00003".
				if (addFileName.Length != 0 && paramSeparator.Length != 0 && name.Length != 0)
				{
					name += paramSeparator[0];
				}
				name += addFileName;
			}
			name += ext;

			// A base name without a folder (dir empty or null) keeps the name in the current folder.
			return System.IO.Path.Combine(dir ?? "", name);
		}

		private string GetDateTimeString(string format)
		{
			DateTime today = DateTime.Now;
			string yyyy, yy;
			yyyy = string.Format("{0:D4}", today.Year);
			yy = yyyy.Substring(2);
			string mm, dd;
			mm = string.Format("{0:D2}", today.Month);
			dd = string.Format("{0:D2}", today.Day);
			string hh, mi, ss;
			hh = string.Format("{0:D2}", today.Hour);
			mi = string.Format("{0:D2}", today.Minute);
			ss = string.Format("{0:D2}", today.Second);

			StringBuilder builder;
			// A null or empty format falls back to "YYYYMMDD-hhmmss".
			if(format == null || format.Length == 0)
			{
				builder = new StringBuilder("YYYYMMDD-hhmmss");
			}
			else
			{
				builder = new StringBuilder(format);
			}
			// "YYYY" is replaced before "YY" so a four-digit year is not turned into two two-digit
			// years.
			builder = builder.Replace("YYYY", yyyy);
			builder = builder.Replace("YY", yy);
			// "MM" (month) and "mm" (minute) differ by case because StringBuilder.Replace matches
			// case-sensitively; "DD" must be upper case and "hh" is the 24-hour hour.
			builder = builder.Replace("MM", mm);
			builder = builder.Replace("DD", dd);
			builder = builder.Replace("hh", hh);
			// Minutes are replaced after hours so "hh" and "mm" do not interfere; any other text
			// in the format is kept as is.
			builder = builder.Replace("mm", mi);
			builder = builder.Replace("ss", ss);

			return builder.ToString();
		}
	}
	/// <summary>
    /// Report error event argument.
	/// </summary>
	public class ReportErrorEventArgs : EventArgs
	{
		/// <summary>
		/// Error number.
		/// </summary>
		readonly ErrorNo errorNo;
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="errorNo"></param>
		public ReportErrorEventArgs(ErrorNo errorNo)
		{
			// The error number cannot change after construction, so every handler sees the same
			// value.
			this.errorNo = errorNo;
		}

        /// <summary>
        /// Get error number.
        /// </summary>
		public ErrorNo ErrorNo
		{
			get {
				return errorNo;
			}
		}
	}
	/// <summary>
	/// Report progress event argument
	/// </summary>
	public class ReportProgressEventArgs : EventArgs
	{
		/// <summary>
		/// Progress type.
		/// </summary>
		readonly ProgressType progressType;
		/// <summary>
		/// Number of items in process.
		/// </summary>
		readonly int count;
		/// <summary>
		/// Total number of items to be processed.
		/// </summary>
		readonly int total;
		/// <summary>
		/// Stop processing.
		/// </summary>
		bool stop;
		/// <summary>
		/// Image.
		/// </summary>
		Object image;

		/// <summary>
		/// Create.
		/// </summary>
		public ReportProgressEventArgs(ProgressType progressType, int count, int total, bool stop)
		{
			this.progressType = progressType;
			this.count = count;
			this.total = total;
			// Handlers can set Stop to true to ask the sender to halt; it is the only settable
			// member.
			this.stop = stop;
		}
		/// <summary>
		/// Create.
		/// </summary>
		/// <param name="progressType"></param>
		/// <param name="count"></param>
		/// <param name="total"></param>
		/// <param name="stop"></param>
		/// <param name="image"></param>
		public ReportProgressEventArgs(ProgressType progressType, int count, int total, bool stop, Image image)
		{
			this.progressType = progressType;
			this.count = count;
			this.total = total;
			this.stop = stop;
			this.image = image;
		}

		/// <summary>
		/// Display type.
		/// </summary>
		public ProgressType Type
		{
			// Type and _Type return the same value.
			get { return progressType; }
		}
		/// <summary>
		/// Display type.
		/// </summary>
		public ProgressType _Type
		{
			get { return progressType; }
		}
		/// <summary>
		/// Items being processed.
		/// </summary>
		public int Count
		{
			get { return count; }
		}
		/// <summary>
		/// Total number of processing items
		/// </summary>
		public int Total
		{
			get { return total; }
		}
		/// <summary>
		/// Stop assessment.
		/// </summary>
		public bool Stop
		{
			get { return stop; }
			set { stop = value; }
		}
		/// <summary>
		/// Image.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]     
		public Image Image
		{
			// The field is only set through the Image constructor, so this is null for events
			// built without an image.
			get { return (Image)this.image; }
		}
	}
	/// <summary>
	/// A document, known by the name it is made with.
	/// </summary>
	public class Document : DisposableBase
	{
		readonly string documentName;

		/// <summary>
		/// Create.
		/// </summary>
		public Document(string documentName)
		{
			this.documentName = documentName;
		}

		/// <summary>
		/// Document name.
		/// </summary>
		public string DocumentName
		{
			get { return documentName; }
		}

		protected override void Dispose(bool disposing)
		{
			// A document holds no resource of its own.
			disposed = true;
		}
	}
	/// <summary>
	/// Sheet name entry, ordered and searched by SortComparer and SearchComparer.
	/// </summary>
	public class SheetNameInfo
	{
		/// <summary>
		/// Sheet name.
		/// </summary>
		public string sheetName;
	}
	/// <summary>
	/// Text information.
	/// </summary>
	public class TextInfo
	{
	}
	/// <summary>
	/// Where the added parts go, in front of or behind the file name.
	/// </summary>
	public enum AddPosition
	{
		Before,
		After
	}
	/// <summary>
	/// Progress type.
	/// </summary>
	public enum ProgressType
	{
	}
	/// <summary>
	/// Error number.
	/// </summary>
	public enum ErrorNo
	{
	}
}
