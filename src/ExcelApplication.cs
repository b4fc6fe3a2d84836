using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace JalvoRia.VBReport
{
    /// <summary>
    /// Excel's file format codes, as DefaultSaveFormat gives and takes them.
    /// </summary>
    public enum FileFormat
    {
    }

    /// <summary>
    /// Represents the Excel class that wraps Microsoft Excel application.
    /// Functionality present in this class ideally corresponds to
    /// _Excel object model.
    /// This class deals with the application level Excel properties,
    /// methods, etc. 
    /// This class also deals with the Windows and Workbooks class of Excel.    
    /// </summary>
    public class ExcelApplication : DisposableBase
    {
        Type excelApplication;
        Object excelInstance;
        /// <summary>
        /// Set only when useTwoExcelTasks is true. Its single use is the release in Dispose.
        /// </summary>
        Object excelInstancedmy;
        bool useTwoExcelTasks;
        Workbooks workBooks;
        double version;
        bool isValid;
        // ====================================
        // Constructor
        // ====================================

        /// <summary>
        /// 构造函数
        /// </summary>
        public ExcelApplication()
        {
            // by default, a single excel task is created
            // this might make printing the excel sheet troublesome when running on multiple threads
            // but definitely is more desirable when running in multiple instances of web/app servers
            useTwoExcelTasks = false;
            InitExcelApplication();
        }

        /// <summary>
        /// 构造函数, 增加参数,控制是否使用多个Excel进程
        /// </summary>
        /// <param name="useTwoExcelTasks"></param>
        public ExcelApplication(bool useTwoExcelTasks)
        {
            this.useTwoExcelTasks = useTwoExcelTasks;
            InitExcelApplication();
        }

        private void InitExcelApplication()
        {
            try
            {
                excelApplication = Type.GetTypeFromProgID("Excel.Application");
            }
            catch { }


            // If the version-independent ProgID is not registered, this tries version-specific
            // ProgIDs from newest to oldest, e.g. "Excel.Application.16", then ".15", down to
            // ".8". It stops at the first one that resolves.
            if (excelApplication == null)
            {
                for (int i = 16; i >= 8; i--)
                {
                    try
                    {
                        excelApplication = Type.GetTypeFromProgID("Excel.Application." + i.ToString());
                    }
                    catch { }
                    if (excelApplication != null)
                    {
                        break;
                    }
                }
            }
            // With no registered ProgID, excelInstance and workBooks stay null. Each guarded
            // member then returns its fallback value, and IsValid reads false.
            if (excelApplication == null)
            {
                return;
            }


            // The second instance is created before the working one. Nothing is ever invoked on
            // it; Dispose only releases its reference.
            if (useTwoExcelTasks)
            {
                // 处理Excel可能残留的问题
                excelInstancedmy = Activator.CreateInstance(excelApplication);
            }

            excelInstance = Activator.CreateInstance(excelApplication);

            if (excelInstance == null)
            {
                return;
            }

            // Events are switched off before the Workbooks wrapper exists, so every workbook
            // opened or added through this object is handled with application events disabled.
            EnableEvents = false;

            workBooks = new Workbooks(excelApplication, excelInstance);


            if ((excelApplication != null) && (excelInstance != null))
            {
                Object objVersion = excelApplication.InvokeMember("Version", BindingFlags.GetProperty, null, excelInstance, null);

                // Keeps only digits and '.' from the reported version. For example, "16.0" becomes
                // 16.0. If nothing is left, version stays 0.
                string strVersion = "";
                string strTmp = objVersion.ToString();
                for (int i = 0; i < strTmp.Length; i++)
                {
                    char c = strTmp[i];
                    if ((char.IsDigit(c)) || (c == '.'))
                    {
                        strVersion += c.ToString();
                    }
                }
                if (strVersion.Length > 0)
                {
                    // Invariant culture makes '.' the decimal separator whatever the thread
                    // culture is. A culture using ',' would otherwise misread "16.0".
                    version = Convert.ToDouble(strVersion, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            isValid = true;
        }


        // ====================================
        // Properties
        // ====================================


        /// <summary>
        /// 是否有效
        /// </summary>
        public bool IsValid
        {
            get
            {
                try
                {
                    // Asks the live instance for its version on every read instead of trusting
                    // cached state. Any exception, including one from a null type or instance,
                    // turns into false.
                    excelApplication.InvokeMember("Version", BindingFlags.GetProperty, null, excelInstance, null);
                }
                catch
                {
                    return false;
                }
                return true;
            }
        }



        /// <summary>
        /// Sets display alerts, the display of Exce alert windows
        /// </summary>
        public bool DisplayAlerts
        {
            set
            {
                if ((excelApplication == null) || (excelInstance == null))
                {
                    return;
                }
                Object[] oParam = new Object[1];
                oParam[0] = value;
                excelApplication.InvokeMember("DisplayAlerts", BindingFlags.PutDispProperty, null, excelInstance, oParam);
            }
        }


        /// <summary>
        /// Excel version
        /// </summary>
        public double Version
        {
            get
            {
                return version;
            }
        }

        /// <summary>
        /// Gets or sets the default save format (one of the FileFormat enumeration) for the application object.
        /// </summary>
        public FileFormat DefaultSaveFormat
        {
            get
            {
                object o = excelApplication.InvokeMember("DefaultSaveFormat",
                                            BindingFlags.GetProperty,
                                            null, excelInstance, null);
                // Requires a started instance, because this accessor has no null check.
                return (FileFormat)o;
            }
            set
            {
                Object[] parameters = { value };
                excelApplication.InvokeMember("DefaultSaveFormat",
                                            BindingFlags.SetProperty,
                                            null, excelInstance, parameters);
            }
        }

        /// <summary>
        /// Sets whether this application responds to events
        /// </summary>
        public bool EnableEvents
        {
            set
            {
                if ((excelApplication == null) || (excelInstance == null))
                {
                    return;
                }
                Object[] oParam = new Object[1];
                oParam[0] = value;
                excelApplication.InvokeMember("EnableEvents", BindingFlags.PutDispProperty, null, excelInstance, oParam);
            }
        }


        // ====================================
        // Methods
        // ====================================

        /// <summary>
        /// Returns the collection of excel workbooks
        /// </summary>
        /// <returns>workbook collection</returns>
        public Workbooks Workbooks()
        {
            if ((excelApplication == null) || (excelInstance == null))
            {
                return null;
            }
            // The same wrapper is returned on every call. Disposing the application releases it.
            return workBooks;
        }

        /// <summary>
        /// Returns a workbook from the workbook collection
        /// </summary>
        /// <param name="nIndex">nIndex of the workbook in the workbook collection</param>
        /// <returns>workbook object</returns>
        public Workbook Workbooks(int nIndex)
        {
            if ((excelApplication == null) || (excelInstance == null))
            {
                return null;
            }
            // Delegates to Workbooks.Item, so the returned workbook is tracked and released with
            // the collection.
            return workBooks.Item(nIndex);
        }


        /// <summary>
        /// Gets or sets the active state zoom state 
        /// </summary>
        public double ActiveWindowZoom
        {
            get
            {
                // -1 means there is no instance, or reading the zoom failed.
                double ret = -1;
                if ((excelApplication == null) || (excelInstance == null))
                {
                    return ret;
                }
                try
                {
                    // A fresh window wrapper is made per call and released before returning. No
                    // window reference is kept between calls.
                    ActiveWindow wnd = new ActiveWindow(excelApplication, excelInstance);
                    if (wnd == null)
                    {
                        return ret;
                    }
                    ret = wnd.Zoom;
                    wnd.Release();
                    wnd = null;
                }
                catch { }
                return ret;
            }
            set
            {
                // Negative values are ignored without error.
                if (value < 0)
                {
                    return;
                }
                if ((excelApplication == null) || (excelInstance == null))
                {
                    return;
                }
                try
                {
                    ActiveWindow wnd = new ActiveWindow(excelApplication, excelInstance);
                    if (wnd == null)
                    {
                        return;
                    }
                    // Released even when Excel rejects the zoom value.
                    try
                    {
                        wnd.Zoom = value;
                    }
                    finally
                    {
                        wnd.Release();
                    }
                    wnd = null;
                }
                catch { }
            }
        }


        /// <summary>
        /// Gets the address of the currently selected cell(s)
        /// </summary>
        public Point ActiveCellAddress
        {
            get
            {
                // (1, 1) is returned when there is no instance or the read fails. X holds the
                // column and Y the row, so cell C5 gives X = 3, Y = 5.
                Point pRet = new Point(1, 1);
                if ((excelApplication == null) || (excelInstance == null))
                {
                    return pRet;
                }
                try
                {
                    ActiveCell cell = new ActiveCell(excelApplication, excelInstance);
                    if (cell == null)
                    {
                        return pRet;
                    }
                    pRet.X = cell.Column;
                    pRet.Y = cell.Row;
                    cell.Release();
                    cell = null;
                }
                catch { }
                return pRet;
            }
        }

        /// <summary>
        /// Quits the current running Excel instance
        /// </summary>
        public void Quit()
        {
            if ((excelApplication == null) || (excelInstance == null))
            {
                return;
            }
            try
            {
                excelApplication.InvokeMember("Quit", BindingFlags.InvokeMethod, null, excelInstance, null);
            }
            catch { }

        }

        /// <summary>
        /// Recalculates the workbook
        /// </summary>
        public void CalculateFull()
        {
            if ((excelApplication == null) || (excelInstance == null))
            {
                return;
            }
            try
            {
                excelApplication.InvokeMember("CalculateFull", BindingFlags.InvokeMethod, null, excelInstance, null);
            }
            catch { }
        }

        /// <summary>
        /// Frees the resources used by this object
        /// </summary>
        /// <param name="disposing">has disposing started</param>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // This returns before disposed is set. A later Dispose call therefore repeats
                    // the check.
                    if ((excelApplication == null) || (excelInstance == null))
                    {
                        return;
                    }

                    // Child wrappers are released before the application reference, so workbook,
                    // sheet and style objects do not outlive the instance that owns them.
                    // workBooks is always assigned whenever excelInstance is non-null.
                    workBooks.Release();

                    if (excelInstance != null)
                    {
                        int nRet = 0;
                        // 退出Excel进程
                        if (useTwoExcelTasks)
                        {
                            // Quit is sent only in two-task mode. With a single task, Dispose
                            // releases the COM reference without asking the application to quit.
                            this.Quit();
                        }

                        // 释放当前Excel进程
                        try
                        {
                            // ReleaseComObject returns the reference count still held by the
                            // runtime wrapper. If it throws, nRet stays 0 and the field is cleared
                            // anyway.
                            nRet = Marshal.ReleaseComObject(excelInstance);
                        }
                        catch { }

                        if (nRet == 0)
                        {
                            excelInstance = null;
                        }

                        if (useTwoExcelTasks)
                        {
                            // 释放另一个进程
                            try
                            {
                                // nRet is reused here. If this release throws, nRet keeps the
                                // count from the main instance's release, and that value decides
                                // whether excelInstancedmy is cleared.
                                nRet = Marshal.ReleaseComObject(excelInstancedmy);
                            }
                            catch { }

                            if (nRet == 0)
                            {
                                excelInstancedmy = null;
                            }
                        }
                        // Forces a collection after the explicit releases, so wrappers that are no
                        // longer referenced are queued for finalization.
                        GC.Collect();
                    }
                }
                this.disposed = true;
            }
        }
    }


    /// <summary>
    /// Represents the ActiveWindow class of Excel
    /// This class wraps _ActiveWindow
    ///    
    /// </summary>
    public class ActiveWindow : DisposableBase
    {
        Type typeActiveWindow;
        Object activeWindow;

        // ====================================
        // Constructor
        // ====================================

        /// <summary>
        /// Initializes a new instance of the ActiveWindow
        /// </summary>
        /// <param name="excelApplication">System.Type of excel application</param>
        /// <param name="excelInstance">excel application instance</param>
        public ActiveWindow(Type excelApplication, Object excelInstance)
        {
            // This throws if there is no active window, because GetType is then called on null.
            // ActiveWindowZoom catches that and reports -1.
            activeWindow = excelApplication.InvokeMember("ActiveWindow", BindingFlags.GetProperty, null, excelInstance, null);
            typeActiveWindow = activeWindow.GetType();
        }


        /// <summary>
        /// Frees the resources owned by this object
        /// </summary>
        /// <param name="disposing">true, if the function is being called from the Dispose method</param>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    Release();
                }
                this.disposed = true;
            }
        }

        /// <summary>
        /// Gets or sets the zoom state  
        /// </summary>
        public double Zoom
        {
            get
            {
                double ret = -1;
                try
                {
                    if ((typeActiveWindow == null) || (activeWindow == null))
                    {
                        return ret;
                    }
                    Object obj = typeActiveWindow.InvokeMember("Zoom", BindingFlags.GetProperty,
                        null, activeWindow, null);
                    if (obj == null)
                    {
                        return ret;
                    }
                    ret = (double)obj;
                }
                catch { }
                return ret;
            }
            set
            {
                if ((typeActiveWindow == null) || (activeWindow == null))
                {
                    return;
                }
                Object[] oParam = new Object[1];
                oParam[0] = value;
                typeActiveWindow.InvokeMember("Zoom", BindingFlags.SetProperty,
                    null, activeWindow, oParam);

            }
        }


        /// <summary>
        /// Releases the excel app window object
        /// </summary>
        public void Release()
        {
            if (activeWindow != null)
            {
                int nRel = 0;
                try
                {
                    nRel = Marshal.ReleaseComObject(activeWindow);
                }
                catch { }
                // A release that throws leaves nRel at 0, so the field is cleared in that case
                // too.
                if (nRel <= 0)
                {
                    activeWindow = null;
                }
            }
        }
    }

    /// <summary>
    /// Represents the ActiveCell class of Excel
    /// This class wraps _ActiveCell
    /// </summary>
    public class ActiveCell : DisposableBase
    {
        Type typeActiveCell;
        Object activeCell;

        // ====================================
        // Constructor
        // ====================================

        /// <summary>
        /// Initializes a new instance of the ActiveCell class
        /// </summary>
        /// <param name="excelApplication">System.Type of excel application</param>
        /// <param name="excelInstance">excel application instance</param>
        public ActiveCell(Type excelApplication, Object excelInstance)
        {
            // A null result is allowed here, for example when no sheet is active. Column and Row
            // then return 0.
            activeCell = excelApplication.InvokeMember("ActiveCell", BindingFlags.GetProperty, null, excelInstance, null);
            if (activeCell != null)
            {
                typeActiveCell = activeCell.GetType();
            }
        }


        /// <summary>
        /// Frees the resources owned by this object
        /// </summary>
        /// <param name="disposing">true, if the function is being called from the Dispose method</param>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    Release();
                }
                this.disposed = true;
            }
        }


        /// <summary>
        /// Gets the column number of the currently active cell
        /// </summary>
        public int Column
        {
            get
            {
                int nRet = 0;
                try
                {
                    if ((typeActiveCell == null) || (activeCell == null))
                    {
                        return nRet;
                    }
                    Object obj = typeActiveCell.InvokeMember("Column", BindingFlags.GetProperty, null, activeCell, null);
                    if (obj == null)
                    {
                        return nRet;
                    }
                    // Any non-int result or failure is caught and yields 0. Since Excel rows and
                    // columns start at 1, 0 always means "unknown".
                    nRet = (int)obj;
                }
                catch { }
                return nRet;
            }
        }


        /// <summary>
        /// Gets the row number of the currently active cell
        /// </summary>
        public int Row
        {
            get
            {
                int nRet = 0;
                try
                {
                    if ((typeActiveCell == null) || (activeCell == null))
                    {
                        return nRet;
                    }
                    Object obj = typeActiveCell.InvokeMember("Row", BindingFlags.GetProperty, null, activeCell, null);
                    if (obj == null)
                    {
                        return nRet;
                    }
                    nRet = (int)obj;
                }
                catch { }
                return nRet;
            }
        }


        /// <summary>
        /// Releases the excel active cell object
        /// </summary>
        public void Release()
        {
            if (activeCell != null)
            {
                int nRel = 0;
                try
                {
                    nRel = Marshal.ReleaseComObject(activeCell);
                }
                catch { }
                if (nRel <= 0)
                {
                    activeCell = null;
                }
            }
        }
    }


    /// <summary>
    /// Represents the Workbooks class of Excel
    /// This class wraps _Workbooks
    /// This class deals with the workbooks in the Excel application
    /// </summary>
    public class Workbooks : DisposableBase
    {
        Type typeWorkbooks;
        Object workbooks;
        List<Workbook> workBookArray;

        // ====================================
        // Constructor
        // ====================================

        /// <summary>
        /// Initializes a new instance of the Workbooks class
        /// </summary>
        /// <param name="excelApplication">System.Type of excel application</param>
        /// <param name="excelInstance">excel application instance</param>
        public Workbooks(Type excelApplication, Object excelInstance)
        {
            workbooks = excelApplication.InvokeMember("Workbooks", BindingFlags.GetProperty, null, excelInstance, null);
            // If the collection cannot be read, workBookArray also stays null and every member
            // returns its empty result.
            if (workbooks == null)
            {
                return;
            }
            typeWorkbooks = workbooks.GetType();
            workBookArray = new List<Workbook>();
        }


        /// <summary>
        /// Frees the resources owned by this object
        /// </summary>
        /// <param name="disposing">true, if the function is being called from the Dispose method</param>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    Release();
                }
                this.disposed = true;
            }
        }


        /// <summary>
        /// Gets the count of the workbooks in the workbook collection
        /// </summary>
        public int Count
        {
            get
            {
                if ((typeWorkbooks == null) || (workbooks == null))
                {
                    return 0;
                }
                return (int)typeWorkbooks.InvokeMember("Count",
                                            BindingFlags.GetProperty,
                                            null, workbooks, null);
            }
        }


        /// <summary>
        /// Releases the excel workbooks collection object
        /// </summary>
        public void Release()
        {
            Release(true);
        }

        /// <summary>
        /// Releases the excel workbooks collection object
        /// </summary>
        public void Release(bool releaseCom)
        {
            // Tracked workbook wrappers are always released, whatever releaseCom is.
            if (workBookArray != null)
            {
                foreach (Workbook wb in workBookArray)
                {
                    wb.Release();
                }
            }
            // With releaseCom false, the tracking list and the collection reference are kept, so
            // the same wrappers are released again on the next call.
            if (releaseCom && workbooks != null)
            {
                workBookArray = null;
                int nRel = 0;
                try
                {
                    nRel = Marshal.ReleaseComObject(workbooks);
                }
                catch { }
                if (nRel <= 0)
                {
                    workbooks = null;
                }
            }
        }


        /// <summary>
        /// Opens a new workbook and returns the workbook class
        /// </summary>
        /// <param name="fileName">file name of the workbook to be opened</param>
        /// <returns>Workbook object</returns>
        public Workbook Open(string fileName)
        {
            if ((typeWorkbooks == null) || (workbooks == null))
            {
                return null;
            }

            Object[] oParam = new Object[1];
            oParam[0] = fileName;
            Object wb = null;
            try
            {
                wb = typeWorkbooks.InvokeMember("Open",
                                        BindingFlags.InvokeMethod,
                                        null, workbooks, oParam);
            }
            catch
            {
                return null;
            }
            if (wb == null)
            {
                return null;
            }
            Workbook workBook = new Workbook(wb);
            // Tracked so that Release frees this workbook's COM references together with the
            // collection.
            workBookArray.Add(workBook);
            return workBook;
        }


        /// <summary>
        /// Closes the current workbook collection
        /// </summary>
        /// <returns>true if the workbook is sucessfully closed. false otherwise</returns>
        public bool Close()
        {
            if ((typeWorkbooks == null) || (workbooks == null))
            {
                return false;                
            }

            // Excel's Close returns nothing; a failure reaches the caller.
            typeWorkbooks.InvokeMember("Close",
                                            BindingFlags.InvokeMethod,
                                            null, workbooks, null);
            return true;
        }


        /// <summary>
        /// Creates a new workbook as a Workbook
        /// </summary>
        /// <returns>Workbook object</returns>
        public Workbook Add()
        {
            if ((typeWorkbooks == null) || (workbooks == null))
            {
                return null;
            }
            // Not wrapped in try/catch, unlike Open. A failure from Excel propagates to the
            // caller.
            Workbook newWorkBook = new Workbook(typeWorkbooks.InvokeMember("Add",
                                            BindingFlags.InvokeMethod,
                                            null, workbooks, null));
            workBookArray.Add(newWorkBook);
            return newWorkBook;
        }

        /// <summary>
        /// Only drops the wrapper from the tracking list. The workbook is neither closed nor
        /// released here, and Release() will no longer reach it.
        /// </summary>
        public bool Remove(Workbook wb)
        {
            if ((typeWorkbooks == null) || (workbooks == null))
            {
                return false;
            }

            for (int i = 0; i < workBookArray.Count; ++i)
            {
                if (wb.Equals(workBookArray[i]))
                {
                    workBookArray.RemoveAt(i);
                    GC.Collect();
                    System.Threading.Thread.Sleep(1);
                    break;
                }
            }

            // Returns true whenever the collection exists, whether or not wb was tracked.
            return true;
        }


        /// <summary>
        /// Gets a workbook object from the workbooks collection
        /// </summary>
        /// <param name="index">index property in the workbooks collection</param>
        /// <returns>Workbook object</returns>
        public Workbook Item(int index)
        {
            if ((typeWorkbooks == null) || (workbooks == null))
            {
                return null;
            }

            // Each call creates and tracks a new wrapper, even for the same index. Calling
            // repeatedly grows the tracking list until Release.
            Workbook workBook = new Workbook(typeWorkbooks, workbooks, index);
            workBookArray.Add(workBook);
            return workBook;
        }
    }


    /// <summary>
    /// Represents the Workbook class of Excel
    /// This class wraps _Workbook
    /// This workbook class deals with the ranges, saving, printing
    /// </summary>
    public class Workbook : DisposableBase
    {
        Type typeWorkbook;
        Object workbook;
        Sheets sheets;
        Styles styles;
        Names names;
        Worksheet activeSheet;

        // ====================================
        // Constructor
        // ====================================

        /// <summary>
        /// Initializes a new instance of the Workbook class
        /// </summary>
        /// <param name="typeWorkbooks">System.Type of workbooks collection</param>
        /// <param name="workbooks">workbooks collection</param>
        /// <param name="index">index of the workbook in the collection</param>
        public Workbook(Type typeWorkbooks, Object workbooks, int index)
        {
            // The index is passed as is to Excel's Item, whose collection indexes start at 1.
            Object[] oParam = { index };
            workbook = typeWorkbooks.InvokeMember("Item",
                                        BindingFlags.GetProperty,
                                        null, workbooks, oParam);
            // GetType runs before the null check, so a null from Item throws here. The check below
            // is reached only with an object.
            typeWorkbook = workbook.GetType();

            if ((typeWorkbook == null) || (workbook == null))
            {
                return;
            }

            // The child wrappers are created eagerly. If any of their property reads fails, the
            // constructor throws.
            sheets = new Sheets(typeWorkbook, workbook);
            styles = new Styles(typeWorkbook, workbook);
            names = new Names(typeWorkbook, workbook);
            activeSheet = null;
        }


        /// <summary>
        /// Initializes a new instance of the Workbook class
        /// </summary>
        /// <param name="objWorkbook">workbook object</param>
        public Workbook(Object objWorkbook)
        {
            workbook = objWorkbook;
            // objWorkbook must be non-null, because GetType is called on it before the check.
            typeWorkbook = workbook.GetType();
            if ((typeWorkbook == null) || (workbook == null))
            {
                return;
            }

            sheets = new Sheets(typeWorkbook, workbook);
            styles = new Styles(typeWorkbook, workbook);
            names = new Names(typeWorkbook, workbook);
            activeSheet = null;
        }


        /// <summary>
        /// Frees the resources owned by this object
        /// </summary>
        /// <param name="disposing">true, if the function is being called from the Dispose method</param>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    Release();
                }
                this.disposed = true;
            }
        }


        // ====================================
        // Properties
        // ====================================


        /// <summary>
        /// Gets the styles defined in the current workbook
        /// </summary>
        public Styles Styles
        {
            get
            {
                if ((typeWorkbook == null) || (workbook == null))
                {
                    return null;
                }
                return styles;
            }
        }


        /// <summary>
        /// Gets the collection of named entities defined for the current workbook
        /// </summary>
        public Names Names
        {
            get
            {
                if ((typeWorkbook == null) || (workbook == null))
                {
                    return null;
                }
                return names;
            }
        }


        /// <summary>
        /// Releases the excel workbook object
        /// </summary>
        public void Release()
        {
            // Children are released before the workbook itself, which is the reverse of the order
            // in which they were obtained.
            sheets.Release();
            styles.Release();
            names.Release();
            if (activeSheet != null)
            {
                activeSheet.Release();
                activeSheet = null;
            }
            if (workbook != null)
            {
                int nRel = 0;
                try
                {
                    nRel = Marshal.ReleaseComObject(workbook);
                }
                catch { }
                if (nRel <= 0)
                {
                    workbook = null;
                }
            }
        }


        /// <summary>
        /// Saves the workbook under the given name
        /// </summary>
        /// <param name="fileName">file name of the workbook</param>
        /// <returns>true if save was sucessful, false otherwise</returns>
        public bool SaveAs(string fileName)
        {
            if ((typeWorkbook == null) || (workbook == null))
            {
                return false;
            }

            Object[] oParam = new Object[1];
            oParam[0] = fileName;
            try
            {
                typeWorkbook.InvokeMember("SaveAs",
                                            BindingFlags.InvokeMethod,
                                            null, workbook, oParam);
            }
            catch
            {
                // Any exception from Excel is reported as false, not rethrown.
                return false;
            }
            // Excel's SaveAs returns nothing; getting here means it succeeded.
            return true;
        }

        /// <summary>
        /// Saves the workbook under the given name
        /// </summary>
        /// <param name="fileName">file name of the workbook</param>
        /// <param name="version">excel file version to save</param>
        /// <returns>true if save was sucessful, false otherwise</returns>
        public bool SaveAs(string fileName, int version)
        {
            if ((typeWorkbook == null) || (workbook == null))
            {
                return false;
            }

            Object[] oParam = new Object[2];
            oParam[0] = fileName;
            // The second positional SaveAs argument is Excel's file format, so version must be a
            // file-format code.
            oParam[1] = version;
            try
            {
                typeWorkbook.InvokeMember("SaveAs", BindingFlags.InvokeMethod,
                                            null, workbook, oParam);
            }
            catch
            {
                return false;
            }
            return true;
        }



        /// <summary>
        /// Saves the current workbook
        /// </summary>
        /// <returns>true if save was sucessful, false otherwise</returns>
        public bool Save()
        {
            if ((typeWorkbook == null) || (workbook == null))
            {
                return false;
            }
            try
            {
                typeWorkbook.InvokeMember("Save",
                                        BindingFlags.InvokeMethod,
                                        null, workbook, null);
            }
            catch
            {
                return false;
            }
            // Excel's Save returns nothing; getting here means it succeeded.
            return true;
        }


        /// <summary>
        /// Method prints the current workbook
        /// </summary>
        /// <returns>true if printing was sucessful, false otherwise</returns>
        public bool PrintOut(int from, int to, int copies, bool preview, string printerName)
        {
            if ((typeWorkbook == null) || (workbook == null))
            {
                return false;
            }

            // The order must match Excel's PrintOut parameters: From, To, Copies, Preview,
            // ActivePrinter.
            Object[] oParam = new Object[5];
            oParam[0] = from;
            oParam[1] = to;
            oParam[2] = copies;
            oParam[3] = preview;
            oParam[4] = printerName;
            Object bRet;
            try
            {
                bRet = typeWorkbook.InvokeMember("PrintOut",
                                        BindingFlags.InvokeMethod,
                                        null, workbook, oParam);
            }
            catch
            {
                return false;
            }
            return (bool)bRet;
        }


        /// <summary>
        /// Closes the current workbook
        /// </summary>
        /// <param name="saveChanges">should save changes be stored</param>
        /// <returns>true if successful, false otherwise</returns>
        public bool Close(bool saveChanges)
        {
            if ((typeWorkbook == null) || (workbook == null))
            {
                return false;
            }


            Object[] oParam = { saveChanges };
            // No try/catch here. An exception from Excel reaches the caller; Excel's Close
            // returns nothing.
            typeWorkbook.InvokeMember("Close",
                                        BindingFlags.InvokeMethod,
                                        null, workbook, oParam);
            return true;
        }


        /// <summary>
        /// Gets the active worksheet
        /// </summary>                        
        /// <returns>Worksheet object</returns>
        public Worksheet ActiveSheet()
        {
            if ((typeWorkbook == null) || (workbook == null))
            {
                return null;
            }
            // Only one active-sheet wrapper is held. A Worksheet returned by an earlier call is
            // released at this point and must not be used afterwards.
            if (activeSheet != null)
            {
                activeSheet.Release();
                activeSheet = null;
            }
            Object obj = typeWorkbook.InvokeMember("ActiveSheet", BindingFlags.GetProperty, null, workbook, null);
            // Tracked only in activeSheet, not in the Sheets list, so it is released by the next
            // call or by Release.
            activeSheet = new Worksheet(obj);
            return activeSheet;
        }


        /// <summary>
        /// Returns the sheets collection of the workbook
        /// </summary>
        /// <returns>Sheets object</returns>                                
        public Sheets Sheets()
        {
            if ((typeWorkbook == null) || (workbook == null))
            {
                return null;
            }
            // The same wrapper on every call, owned by this workbook.
            return sheets;
        }

        /// <summary>
        /// Returns the worksheet object given the sheet index
        /// </summary>
        /// <param name="index">sheet index</param>
        /// <returns>Worksheet object</returns>                                
        public Worksheet Sheets(int index)
        {
            return Worksheets(index);
        }

        /// <summary>
        /// Returns the worksheet given the sheet name
        /// </summary>
        /// <param name="sheetName">sheet name</param>
        /// <returns>Worksheet object</returns>        
        public Worksheet Sheets(string sheetName)
        {
            return Worksheets(sheetName);
        }

        /// <summary>
        /// Returns the worksheet object given the sheet index
        /// </summary>
        /// <param name="index">sheet index</param>
        /// <returns>Worksheet object</returns>                                
        public Worksheet Worksheets(int index)
        {
            if ((typeWorkbook == null) || (workbook == null))
            {
                return null;
            }
            // Goes through the shared Sheets wrapper, so the returned worksheet is tracked and
            // released with the workbook.
            return sheets.Item(index);
        }


        /// <summary>
        /// Returns the worksheet given the sheet name
        /// </summary>
        /// <param name="sheetName">sheet name</param>
        /// <returns>Worksheet object</returns>        
        public Worksheet Worksheets(string sheetName)
        {
            if ((typeWorkbook == null) || (workbook == null))
            {
                return null;
            }
            return sheets.Item(sheetName);
        }

        /// <summary>
        /// Gets the underlying Excel workbook object enabling to access the Excel object model directly
        /// </summary>
        /// <returns>The underlying excel instance which represents this workbook</returns>                                
        public Object GetObject()
        {
            // This is the wrapper's own reference. It becomes invalid once Release has run, so
            // callers should not release it themselves.
            return workbook;
        }
    }


    /// <summary>
    /// Represents the Sheets class of Excel
    /// This class wraps the _Sheets
    /// </summary>
    public class Sheets : DisposableBase
    {
        Type typeSheets;
        Object sheets;
        List<Worksheet> worksheetArray;


        // ====================================
        // Constructor
        // ====================================

        /// <summary>
        /// Initializes a new instance of the Sheets class
        /// </summary>
        /// <param name="typeWorkbook">System.Type of workbook object</param>
        /// <param name="workbook">workbook object</param>
        public Sheets(Type typeWorkbook, Object workbook)
        {
            sheets = typeWorkbook.InvokeMember("Sheets", BindingFlags.GetProperty, null, workbook, null);
            // If the workbook has no Sheets collection, this throws, and so does the Workbook
            // constructor.
            typeSheets = sheets.GetType();
            worksheetArray = new List<Worksheet>();
        }


        /// <summary>
        /// Frees the resources owned by this object
        /// </summary>
        /// <param name="disposing">true, if the function is being called from the Dispose method</param>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    Release();
                }
                this.disposed = true;
            }
        }


        /// <summary>
        /// Gets the count of sheets defined
        /// </summary>
        public int Count
        {
            get
            {
                if ((typeSheets == null) || (sheets == null))
                {
                    return 0;
                }
                return (int)typeSheets.InvokeMember("Count", BindingFlags.GetProperty, null, sheets, null);
            }
        }


        /// <summary>
        /// Releases the excel Sheets collection object
        /// </summary>
        public void Release()
        {
            if (worksheetArray != null)
            {
                // Releases every worksheet wrapper handed out by Add or Item, so those objects are
                // unusable afterwards.
                foreach (Worksheet ws in worksheetArray)
                {
                    ws.Release();
                }
                worksheetArray = null;
            }

            if (sheets != null)
            {
                int nRel = 0;
                try
                {
                    nRel = Marshal.ReleaseComObject(sheets);
                }
                catch { }
                if (nRel <= 0)
                {
                    sheets = null;
                }
            }
        }


        /// <summary>
        /// Adds a new worksheet to the sheets collection
        /// </summary>
        /// <returns>Worksheet object</returns>
        public Worksheet Add()
        {
            if ((typeSheets == null) || (sheets == null))
            {
                return null;
            }

            Object newWS;
            try
            {
                newWS = typeSheets.InvokeMember("Add", BindingFlags.InvokeMethod, null, sheets, null);
            }
            catch
            {
                return null;
            }
            Worksheet ws = new Worksheet(newWS);
            // Tracked so Release frees the new sheet's references.
            worksheetArray.Add(ws);
            return ws;
        }


        /// <summary>
        /// Copies the sheets of this collection before or after the given worksheet 
        /// </summary>
        /// <param name="worksheet">worksheet object</param>
        /// <param name="before">is the copy done before the current worksheet</param>
        /// <returns>true if copy was sucessful, false otherwise</returns>
        public bool Copy(Worksheet worksheet, bool before)
        {
            if ((typeSheets == null) || (sheets == null))
            {
                return false;
            }

            string strBeforeAfter = before ? "Before" : "After";
            // As in Worksheet.Copy, the reference sheet is bound by name to Excel's Before or After
            // parameter.
            string[] strargNames = { strBeforeAfter };
            // worksheet must be non-null.
            Object[] oParam = new Object[1];
            oParam[0] = worksheet.GetObject();
            try
            {
                typeSheets.InvokeMember("Copy", BindingFlags.InvokeMethod, null, sheets, oParam, null, null, strargNames);
            }
            catch { return false; }
            // Excel's Copy returns nothing; getting here means it succeeded.
            return true;
        }


        /// <summary>
        /// Deletes the sheets
        /// </summary>
        /// <returns>true if delete was sucessful, false otherwise</returns>
        public bool Delete()
        {
            if ((typeSheets == null) || (sheets == null))
            {
                return false;
            }
            Object bRet;
            try
            {
                bRet = typeSheets.InvokeMember("Delete", BindingFlags.InvokeMethod, null, sheets, null);
            }
            catch { return false; }
            return (bool)bRet;
        }


        /// <summary>
        /// Prints out the sheets
        /// </summary>   
        /// <param name="from">from page</param>
        /// <param name="to">to page</param>
        /// <param name="copies">number of copies to print</param>
        /// <param name="preview">print out mode</param>   
        /// <param name="printerName">print to this printer</param>     
        /// <returns>true if successful, false otherwise</returns>
        public bool PrintOut(int from, int to, int copies, bool preview, string printerName)
        {
            if ((typeSheets == null) || (sheets == null))
            {
                return false;
            }

            // Same positional order as Excel's PrintOut: From, To, Copies, Preview, ActivePrinter.
            Object[] oParam = new Object[5];
            oParam[0] = from;
            oParam[1] = to;
            oParam[2] = copies;
            oParam[3] = preview;
            oParam[4] = printerName;
            Object bRet;
            try
            {
                bRet = typeSheets.InvokeMember("PrintOut",
                                        BindingFlags.InvokeMethod,
                                        null, sheets, oParam);
            }
            catch
            {
                return false;
            }
            return (bool)bRet;
        }

        /// <summary>
        /// Gets the worksheet object given the index
        /// </summary>
        /// <param name="index">sheet index</param>
        /// <returns>Worksheet object</returns>
        public Worksheet Item(int index)
        {
            if ((typeSheets == null) || (sheets == null))
            {
                return null;
            }
            // Like Workbooks.Item, each call adds a new wrapper to the list, even when the index
            // repeats.
            Worksheet ws = new Worksheet(typeSheets, sheets, index);
            worksheetArray.Add(ws);
            return ws;
        }


        /// <summary>
        /// Gets the worksheet object given the sheet name
        /// </summary>
        /// <param name="sheetName">sheet name</param>
        /// <returns>Worksheet object</returns>
        public Worksheet Item(string sheetName)
        {
            if ((typeSheets == null) || (sheets == null))
            {
                return null;
            }
            Worksheet ws = new Worksheet(typeSheets, sheets, sheetName);
            worksheetArray.Add(ws);
            return ws;
        }
    }


    /// <summary>
    /// Represents an Excel worksheet. 
    /// This class wraps _Worksheet
    /// </summary>
    public class Worksheet : DisposableBase
    {
        Type typeWorksheet;
        Object worksheet;
        Shapes shapes;
        PageSetup pageSetup;
        List<Range> rangeArray;
        List<ChartObject> chartObjectArray;

        // ====================================
        // Constructor
        // ====================================

        /// <summary>
        /// Initializes a new instance of the Worksheet class
        /// </summary>
        /// <param name="typeSheets">System.Type of sheets</param>
        /// <param name="sheets">sheets collection</param>
        /// <param name="index">index of the worsheet in the sheets</param>
        public Worksheet(Type typeSheets, Object sheets, int index)
        {
            Object[] oParam = { index };
            worksheet = typeSheets.InvokeMember("Item", BindingFlags.GetProperty,
                                                        null, sheets, oParam);
            // The Item result must be non-null, because GetType runs before the check.
            typeWorksheet = worksheet.GetType();
            if ((typeWorksheet == null) || (worksheet == null))
            {
                return;
            }
            shapes = new Shapes(typeWorksheet, worksheet);
            pageSetup = new PageSetup(typeWorksheet, worksheet);
            rangeArray = new List<Range>();
            chartObjectArray = new List<ChartObject>();
        }


        /// <summary>
        /// Initializes a new instance of the Worksheet class
        /// </summary>
        /// <param name="typeSheets">System.Type of sheets</param>
        /// <param name="sheets">sheets collection</param>
        /// <param name="sheetName">name of the worksheet in the sheets</param>
        public Worksheet(Type typeSheets, object sheets, string sheetName)
        {
            Object[] oParam = { sheetName };

            worksheet = typeSheets.InvokeMember("Item", BindingFlags.GetProperty,
                                                        null, sheets, oParam);
            // An unknown sheet name makes Item throw, and the exception propagates from this
            // constructor.
            typeWorksheet = worksheet.GetType();
            if ((typeWorksheet == null) || (worksheet == null))
            {
                return;
            }

            shapes = new Shapes(typeWorksheet, worksheet);
            pageSetup = new PageSetup(typeWorksheet, worksheet);
            rangeArray = new List<Range>();
            chartObjectArray = new List<ChartObject>();
        }


        /// <summary>
        /// Initializes a new instance of the Worksheet class
        /// </summary>
        /// <param name="activeSheet">active sheet object</param>
        public Worksheet(Object activeSheet)
        {
            worksheet = activeSheet;
            // activeSheet must be non-null, because GetType is called before the check.
            typeWorksheet = worksheet.GetType();
            if ((typeWorksheet == null) || (worksheet == null))
            {
                return;
            }

            shapes = new Shapes(typeWorksheet, worksheet);
            pageSetup = new PageSetup(typeWorksheet, worksheet);
            rangeArray = new List<Range>();
            chartObjectArray = new List<ChartObject>();
        }


        /// <summary>
        /// Frees the resources owned by this object
        /// </summary>
        /// <param name="disposing">true, if the function is being called from the Dispose method</param>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    Release();
                }
                this.disposed = true;
            }
        }


        /// <summary>
        /// Gets or sets the worksheet name
        /// </summary>
        public string Name
        {
            get
            {
                if ((typeWorksheet == null) || (worksheet == null))
                {
                    return "";
                }
                return (string)typeWorksheet.InvokeMember("Name", BindingFlags.GetProperty,
                                            null, worksheet, null);
            }
            set
            {
                if ((typeWorksheet == null) || (worksheet == null))
                {
                    return;
                }
                Object[] oName = { value };
                typeWorksheet.InvokeMember("Name", BindingFlags.PutDispProperty,
                    null, worksheet, oName);
            }
        }


        /// <summary>
        /// Gets or sets the worksheet visibility state
        /// </summary>
        public int Visible
        {
            get
            {
                if ((typeWorksheet == null) || (worksheet == null))
                {
                    // -1 marks a wrapper without a worksheet. Otherwise Excel's visibility value
                    // is returned as an int.
                    return -1;
                }
                return (int)typeWorksheet.InvokeMember("Visible", BindingFlags.GetProperty,
                                            null, worksheet, null);
            }
            set
            {
                if ((typeWorksheet == null) || (worksheet == null))
                {
                    return;
                }
                Object[] oName = { value };
                typeWorksheet.InvokeMember("Visible", BindingFlags.PutDispProperty,
                    null, worksheet, oName);
            }
        }


        /// <summary>
        /// Gets the PageSetup object
        /// </summary>
        public PageSetup PageSetup
        {
            get
            {
                if ((typeWorksheet == null) || (worksheet == null))
                {
                    return null;
                }
                // Owned by the worksheet and released with it.
                return pageSetup;
            }
        }


        /// <summary>
        /// Releases the excel worksheet object
        /// </summary>
        public void Release()
        {
            // Shapes and PageSetup are released first, then tracked ranges and charts, and the
            // worksheet reference last.
            shapes.Release();
            pageSetup.Release();
            if (rangeArray != null)
            {
                foreach (Range r in rangeArray)
                {
                    r.Release();
                }
                rangeArray = null;
            }
            if (chartObjectArray != null)
            {
                foreach (ChartObject c in chartObjectArray)
                {
                    c.Release();
                }
                chartObjectArray = null;
            }
            if (worksheet != null)
            {
                int nRel = 0;
                try
                {
                    nRel = Marshal.ReleaseComObject(worksheet);
                }
                catch { }
                if (nRel <= 0)
                {
                    worksheet = null;
                }
            }
        }

        /// <summary>
        /// Deletes the worksheet
        /// </summary>
        /// <returns>true if delete was sucessful, false otherwise</returns>
        public bool Delete()
        {
            if ((typeWorksheet == null) || (worksheet == null))
            {
                return false;
            }
            Object bRet;
            try
            {
                bRet = typeWorksheet.InvokeMember("Delete", BindingFlags.InvokeMethod,
                                                    null, worksheet, null);
            }
            catch { return false; }
            return (bool)bRet;
        }


        /// <summary>
        /// Copies a worksheet 
        /// </summary>
        /// <param name="ws">reference worksheet</param>
        /// <param name="before">should the copy be done before or after (true for before)</param>
        /// <returns>true if copy was sucessful, false otherwise</returns>
        public bool Copy(Worksheet ws, bool before)
        {
            if ((typeWorksheet == null) || (worksheet == null))
            {
                return false;
            }
            string strBeforeAfter = before ? "Before" : "After";
            // The single argument is bound by name through the namedParameters array, so the
            // reference sheet goes to Excel's Before or After parameter.
            string[] strargNames = { strBeforeAfter };
            // ws must be non-null.
            Object[] oParam = new Object[1];
            oParam[0] = ws.GetObject();
            try
            {
                typeWorksheet.InvokeMember("Copy",
                                          BindingFlags.InvokeMethod, null,
                                          worksheet, oParam, null, null, strargNames);
            }
            catch { return false; }
            // Excel's Copy returns nothing; getting here means it succeeded.
            return true;
        }


        /// <summary>
        /// Paste the content from the clipboard
        /// </summary>
        /// <param name="range">the (optional) range for paste</param>
        /// <returns>true if paste was sucessful, false otherwise</returns>
        public bool Paste(Range range)
        {
            if ((typeWorksheet == null) || (worksheet == null))
            {
                return false;
            }
            // Unlike Select and Delete, Paste does not catch exceptions from Excel.
            if (range != null)
            {
                // With a range, the paste goes to its destination object; with null, Paste is
                // called without arguments.
                Object[] oParam = { range.GetObject() };
                typeWorksheet.InvokeMember("Paste",
                BindingFlags.InvokeMethod,
                null, worksheet, oParam);
            }
            else
            {
                typeWorksheet.InvokeMember("Paste",
                    BindingFlags.InvokeMethod,
                    null, worksheet, null);
            }
            // Excel's Paste returns nothing.
            return true;
        }


        /// <summary>
        /// Select the worksheet 
        /// </summary>
        /// <param name="replace">Replaces the selection if true, else its added to the existing selections</param>
        /// <returns>true if select was sucessful, false otherwise</returns>
        public bool Select(bool replace)
        {
            if ((typeWorksheet == null) || (worksheet == null))
            {
                return false;
            }
            // Passed positionally as Excel's Replace argument.
            Object[] oParam = { replace };
            try
            {
                typeWorksheet.InvokeMember("Select",
                    BindingFlags.InvokeMethod,
                    null, worksheet, oParam);
            }
            catch { return false; }
            // Excel's Select returns nothing; getting here means it succeeded.
            return true;
        }


        /// <summary>
        /// Prints out the sheet
        /// </summary>   
        /// <param name="from">from page</param>
        /// <param name="to">to page</param>
        /// <param name="copies">number of copies to print</param>
        /// <param name="preview">print out mode</param>   
        /// <param name="printerName">print to this printer</param>     
        /// <returns>true if successful, false otherwise</returns>
        public bool PrintOut(int from, int to, int copies, bool preview, string printerName)
        {
            if ((typeWorksheet == null) || (worksheet == null))
            {
                return false;
            }

            Object[] oParam = new Object[5];
            oParam[0] = from;
            oParam[1] = to;
            oParam[2] = copies;
            oParam[3] = preview;
            oParam[4] = printerName;
            Object bRet;
            try
            {
                bRet = typeWorksheet.InvokeMember("PrintOut",
                                        BindingFlags.InvokeMethod,
                                        null, worksheet, oParam);
            }
            catch
            {
                return false;
            }
            return (bool)bRet;
        }


        /// <summary>
        /// Returns the cell range in the excel worksheet
        /// </summary>
        /// <param name="y">row of the cell</param>
        /// <param name="x">column of the cell</param>
        /// <returns>the Excel range object</returns>
        public Range Cells(int y, int x)
        {
            if ((typeWorksheet == null) || (worksheet == null))
            {
                return null;
            }
            // The arguments are passed on as row y, then column x. For example, Cells(2, 3) asks
            // for row 2, column 3.
            Range range = new Range(typeWorksheet, worksheet, y, x);
            // Every call adds a wrapper, and all of them are released with the worksheet.
            rangeArray.Add(range);
            return range;
        }


        /// <summary>
        /// Gets the collection of shapes in the current worksheet - pictures, drawing objects, etc.,
        /// </summary>
        public Shapes Shapes()
        {
            if ((typeWorksheet == null) || (worksheet == null))
            {
                return null;
            }
            // Owned by the worksheet and released with it.
            return shapes;
        }


        /// <summary>
        /// Gets a shape object given the index
        /// </summary>
        /// <param name="index">index property in the shapes collection</param>
        /// <returns>the shape object</returns>
        public Shape Shapes(int index)
        {
            if ((typeWorksheet == null) || (worksheet == null))
            {
                return null;
            }
            return shapes.Item(index);
        }


        /// <summary>
        /// Gets a shape object given the name
        /// </summary>
        /// <param name="name">name of the shape</param>
        /// <returns>the shape object</returns>
        public Shape Shapes(string name)
        {
            if ((typeWorksheet == null) || (worksheet == null))
            {
                return null;
            }
            return shapes.Item(name);
        }


        /// <summary>
        /// Gets the collection of charts in the current document
        /// </summary>
        /// <returns>null if the document is not valid</returns>
        public ChartObjects ChartObjects()
        {
            if ((typeWorksheet == null) || (worksheet == null))
            {
                return null;
            }
            // This wrapper is not tracked, so the caller owns it and must release it.
            return new ChartObjects(typeWorksheet, worksheet);
        }


        /// <summary>
        /// returns an individual chart from the chartobjects collection
        /// </summary>
        /// <param name="index">index of the chart in the chart collection</param>
        /// <returns>ChartObject object</returns>
        public ChartObject ChartObjects(int index)
        {
            if ((typeWorksheet == null) || (worksheet == null))
            {
                return null;
            }
            ChartObject chartObject = new ChartObject(typeWorksheet, worksheet, index);
            // Tracked so Release frees the chart reference together with the worksheet.
            chartObjectArray.Add(chartObject);
            return chartObject;
        }


        /// <summary>
        /// Gets the underlying Excel worksheet object enabling to access the Excel object model directly
        /// </summary>
        /// <returns>The underlying excel worksheet which represents this worksheet</returns>      
        public Object GetObject()
        {
            return worksheet;
        }
    }


    /// <summary>
    /// Represents a collection of styles in the Excel workbook
    /// This class wraps the Styles of Excel
    /// </summary>
    public class Styles : DisposableBase
    {
        Type typeStyles;
        Object styles;

        // ====================================
        // Constructor
        // ====================================

        /// <summary>
        /// Initializes a new instance of the Styles class
        /// </summary>
        /// <param name="typeWorkbook">type of the workbook object</param>
        /// <param name="workbook">workbook object</param>
        public Styles(Type typeWorkbook, Object workbook)
        {
            styles = typeWorkbook.InvokeMember("Styles", BindingFlags.GetProperty, null, workbook, null);
            // If the Styles property cannot be read, this throws, and so does the Workbook
            // constructor.
            typeStyles = styles.GetType();
        }


        /// <summary>
        /// Frees the resources owned by this object
        /// </summary>
        /// <param name="disposing">true, if the function is being called from the Dispose method</param>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    Release();
                }
                this.disposed = true;
            }
        }


        /// <summary>
        /// Releases the styles collection
        /// </summary>
        public void Release()
        {
            if (styles != null)
            {
                int nRel = 0;
                try
                {
                    nRel = Marshal.ReleaseComObject(styles);
                }
                catch { }
                if (nRel <= 0)
                {
                    styles = null;
                }
            }
        }


        /// <summary>
        /// Adds a new style to the styles collection
        /// </summary>
        /// <param name="newName">name of the new style</param>
        /// <returns>true if add was sucessful, false otherwise</returns>
        public bool Add(string newName)
        {
            if ((typeStyles == null) || (styles == null))
            {
                return false;
            }
            Object[] oParam = new Object[1];
            oParam[0] = newName;
            // No try/catch. A duplicate name or another failure from Excel reaches the caller.
            // Excel returns the new style.
            return typeStyles.InvokeMember("Add", BindingFlags.InvokeMethod, null, styles, oParam) != null;
        }


        /// <summary>
        /// Merges the styles of the given workbook into this styles collection
        /// </summary>
        /// <param name="workbook">source of the styles</param>
        /// <returns>true if Merge was sucessful, false otherwise</returns>
        public bool Merge(Workbook workbook)
        {
            if ((typeStyles == null) || (styles == null))
            {
                return false;
            }
            // workbook must be non-null. Its underlying object is passed to Excel's Merge, so the
            // source workbook must not be released yet.
            Object[] oParam = new Object[1];
            oParam[0] = workbook.GetObject();
            return (bool)typeStyles.InvokeMember("Merge", BindingFlags.InvokeMethod, null, styles, oParam);
        }
    }
}
