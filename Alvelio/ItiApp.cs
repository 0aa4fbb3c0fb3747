/*
 * Starts the application and, when command-line options name a document, prints it without opening
 * the main window. Main prepares the work and log folders and parses arguments through
 * ProcessArguments. It then either ends after a command-line print, or shows a logo on its own
 * thread and runs MainFrame until it closes, then clears work files and saves registry settings.
 * The command-line path goes from ProcessArguments to ProcessCommandLine, which loads the document
 * and an optional table into the static itiDoc, itiView, fpSpread and printDocument fields, and
 * then to PrintPageOfCommandLine, which prints one table row per page while stepping nNowPage.
 * SheetFormula_CellChanged copies formula-sheet values into linked rectangles in either mode,
 * choosing MainFrame's objects or these statics by IsProcessCommandLine, and the remaining helpers
 * handle logging, numeric and UTF-8 checks, font lookups and cell-tag parsing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.AccessControl;
using System.Linq;
using System.Threading;
using System.Text;
using System.IO;
using System.Drawing;
using FarPoint.Win.Spread;
using Alvelio.Extension;
using Alvelio.PropSheet;
using Alvelio.Properties;
using Alvelio.MainClasses;
using Alvelio.Objects;

namespace Alvelio
{
    class ItiApp
    {
        /// <summary>
        /// Folder under local application data for temporary work files; file names are appended to
        /// it with no separator added, and Main deletes its files on exit.
        /// </summary>
        public static string WorkPath;
        /// <summary>
        /// Directory of the executable, ending in a separator, where WriteBJYLogFile appends its
        /// log.
        /// </summary>
        public static string LogPath;
        private static string strLogFileName;
        /// <summary>
        /// Sequence number written at the start of each log entry, counting up from 0 for the life
        /// of the process.
        /// </summary>
        private static int nIdx = 0;
        [NonSerialized]
        public static float fStrechX = 1;
        [NonSerialized]
        public static float fStrechY = 1;
        [NonSerialized]
        public static float fSolutionX = 1;
        [NonSerialized]
        public static float fSolutionY = 1;
        [NonSerialized]
        public static float fCrdX = 0;
        [NonSerialized]
        public static float fCrdY = 0;

        private static bool _isPreview = false;
        private static bool _isClosing = false;
        private static bool _isRect = false;

        public static Thread threadLogo = null;

        /// <summary>
        /// m_listCharset and m_listFontNames are parallel lists read by GetFontCharset: the charset
        /// at index i belongs to the font name at index i.
        /// </summary>
        [NonSerialized]
        public static List<byte> m_listCharset = new List<byte>();
        [NonSerialized]
        public static List<string> m_listFontNames = new List<string>();
        [NonSerialized]
        public static int m_nBeginRow = 0;

        //コマンドライン用
        public static string FileName = "";
        /// <summary>
        /// Table file given by -d; only names ending in .xls, .xlsx, .csv or .sid are kept, and any
        /// other name leaves it empty.
        /// </summary>
        public static string TableName = "";
        public static string[] command_args;
        /// <summary>
        /// Rows from -r, parsed as one-based numbers and shifted to zero-based by ProcessArguments
        /// before ProcessCommandLine uses them as sheet row indexes.
        /// </summary>
        public static List<int> Rows = new List<int>();
        public static bool IsPrintBackground = false;
        /// <summary>
        /// HasPrintBackground records that -b was given at all, so the document's own setting is
        /// overridden only then; IsPrintBackground carries the on/off value.
        /// </summary>
        public static bool HasPrintBackground = false;
        /// <summary>
        /// Number of copies from -n; values below 1 are rejected before printing.
        /// </summary>
        public static int PageCount = 1;
        public static bool IsBookPrintMode = false;
        /// <summary>
        /// Same pattern as HasPrintBackground: set when -s is given, with IsBookPrintMode carrying
        /// its on/off value.
        /// </summary>
        public static bool HassShowObject = false;
        public static bool IsAllRows = false;
        /// <summary>
        /// Set by ProcessCommandLine; SheetFormula_CellChanged reads it to use these static objects
        /// instead of the main window's.
        /// </summary>
        public static bool IsProcessCommandLine = false;
        /// <summary>
        /// Off-screen spreadsheet whose first sheet PrintPageOfCommandLine selects rows in;
        /// ProcessCommandLine replaces it after loading the document.
        /// </summary>
        public static FpSpread fpSpread = null;
        /// <summary>
        /// Separate spreadsheet and sheet that host formulas in command-line mode; their
        /// CellChanged events feed SheetFormula_CellChanged.
        /// </summary>
        public static FpSpread fpSpreadForFormula = null;
        public static SheetView fpSheetForFormula = null;
        /// <summary>
        /// Zero-based index of the page being printed; -1 when no print job is running, set to 0
        /// before Print and back to -1 after the last page.
        /// </summary>
        private static int nNowPage = -1;
        /// <summary>
        /// Table row that link and rectangle objects are put back on after a command-line print.
        /// </summary>
        private static int nCurRowIdx = 0;

        /// <summary>
        /// Document, view and print job for command-line printing; in windowed mode MainFrame holds
        /// its own document instead.
        /// </summary>
        public static ItiDocument itiDoc = null;
        public static ItiObjectView itiView = null;
        public static System.Drawing.Printing.PrintDocument printDocument = null;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both folders must exist before anything is logged or written, since WriteBJYLogFile
            // writes under LogPath and GetEnumFontFamilies under WorkPath.
            PrepaireWorkPath();
            PrepareLogPath();
            ItiRect.LoadDateTimeFormatList();

            // コマンドライン
            command_args = Environment.GetCommandLineArgs();
            // ProcessArguments returns false on a bad option or missing file and also after any
            // command-line print attempt, so in those cases the program ends here without a logo
            // or main window; it returns true only when no document was named, or when the first
            // argument is a bare .tp2, .tp3 or .tp4 file name.
            if(ProcessArguments() == false)
                return;

            

            // ロゴ
            threadLogo = new Thread(new ThreadStart(ThreadProc));
            // The logo runs as a modal dialog on its own thread so it stays up while this thread
            // loads extensions; WaitShown holds this thread until the dialog is displayed.
            threadLogo.Start();
            LogoDlg.WaitShown();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //Dll Extentionsのロード
            try
            {
                // A failure to load image filters is only logged, and startup goes on without
                // them.
                ImageCodec.LoadAllExtensionFilters(Application.StartupPath);
            }
            catch (System.Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }

            //TWAIN Log 削除
            strLogFileName = ItiApp.LogPath + "TWAIN_LOG.log";

            // ごみログファイルを削除する
            try
            {
                // The log file is cleared once per windowed run, so entries from earlier sessions
                // do not accumulate; a run that ended in ProcessArguments never reaches this point
                // and keeps its entries.
                if (System.IO.File.Exists(strLogFileName))
                    System.IO.File.Delete(strLogFileName);
            }
            catch (System.Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }


            // Run blocks until MainFrame closes; an exception escaping the message loop is logged
            // and the shutdown steps below still run.
            try{ Application.Run(new MainFrame()); }
            catch (System.Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }

            // アクションを消す
            ItiUndoRedoAction.ClearHistory();

            // ワークファイルをクリアする
            DirectoryInfo DI = new DirectoryInfo(WorkPath);

            // Deletes every file directly in WorkPath; subfolders are not touched, and the first
            // file that cannot be deleted ends the loop with the error ignored, leaving the
            // remaining files in place.
            try
            {
                foreach (FileInfo fi in DI.GetFiles())
                    fi.Delete();
            }
            catch
            {
            }
            // Both settings stores are saved after the window is gone, so values changed during
            // the session are written once at exit.
            ItiRegistry.AutoValue.Save();
            ItiRegistry.Default.Save();

            // Waits for the logo thread, which ends once its dialog has been closed.
            threadLogo.Join();
            GC.Collect();
        }

        /// <summary>
        /// Sets LogPath to the executable's folder with its trailing separator, for example a path
        /// ending in \App\Tool.exe becomes one ending in \App\, and creates that folder if missing;
        /// Main ignores the returned copy.
        /// </summary>
        private static String PrepareLogPath()
        {
            LogPath = Application.ExecutablePath;
            int nLastPathIndex = LogPath.LastIndexOf(Path.DirectorySeparatorChar);
            // The range check keeps the whole path when it has no separator or already ends with
            // one.
            if (nLastPathIndex >= 0 && nLastPathIndex < LogPath.Length - 1)
                LogPath = LogPath.Substring(0, nLastPathIndex + 1);

            // 存在しない場合
            if (Directory.Exists(LogPath) == false)
                Directory.CreateDirectory(LogPath);

            return LogPath;
        }
        /// <summary>
        /// Builds WorkPath from local application data, a fixed folder name and Resources.PathWork,
        /// converting backslashes to the platform separator, then creates the folder and grants the
        /// current user full control of it.
        /// </summary>
        private static void PrepaireWorkPath()
        {
            WorkPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            WorkPath += @"\SilverStar_Japan_&_VALRIREX".Replace('\\', Path.DirectorySeparatorChar);
            WorkPath += Resources.PathWork.Replace('\\', Path.DirectorySeparatorChar);

            // 存在しない場合
            if (Directory.Exists(WorkPath) == false)
                Directory.CreateDirectory(WorkPath);

            // 書き込み権の付加
            DirectoryInfo DI = new DirectoryInfo(WorkPath);
            // Only PlatformNotSupportedException is swallowed, so where access control lists are
            // unavailable the folder is used as created; any other error here is not caught by
            // Main either.
            try
            {
            DirectorySecurity DS = DI.GetAccessControl();
            DS.AddAccessRule(new FileSystemAccessRule(Environment.UserDomainName + "\\" + Environment.UserName, FileSystemRights.FullControl, AccessControlType.Allow));
            DI.SetAccessControl(DS);
            }
            catch (PlatformNotSupportedException) { }
        }
        /// <summary>
        /// Searches the open forms on every read and yields null when no MainFrame is open, which
        /// is the case during command-line printing.
        /// </summary>
        public static MainFrame MainFrame
        {
            get
            {
                foreach (Form form in Application.OpenForms)
                    if (form is MainFrame)
                        return (MainFrame)form;

                return null;
            }
        }

        /// <summary>
        /// Falls back to 96 by 96 when no form is open; otherwise reads the DPI through a Graphics
        /// created on the first open form and disposed at once.
        /// </summary>
        public static PointF ScreenResolution
        {
            get
            {
                if (Application.OpenForms.Count < 1)
                    return new PointF(96, 96);
                else
                {
                    using (Graphics gdi = Application.OpenForms[0].CreateGraphics())
                        return new PointF(gdi.DpiX, gdi.DpiY);
                }
            }
        }
        /// <summary>
        /// Body of threadLogo; ShowDialog blocks this thread until the logo dialog closes, which is
        /// what lets Main join it at shutdown.
        /// </summary>
        public static void ThreadProc()
        {
            LogoDlg logoDlg = new LogoDlg();
            logoDlg.ShowDialog();
        }


        #region static functions
        /// <summary>
        /// Appends one entry per call, opening and closing the file each time. Each entry starts on
        /// a new line with the sequence number and the time, e.g. the fourth entry at 14:05:09.120
        /// begins "3\t:14h5m9s120'::\t" followed by the text. Every failure is swallowed, so
        /// callers inside catch blocks can log without raising a second exception.
        /// </summary>
        internal static void WriteBJYLogFile(string strWrite)
        {
            try
            {
                //ログファイルの名前
                strWrite = Environment.NewLine + nIdx.ToString() + "\t:" + String.Format("{0}h{1}m{2}s{3}\'" + "::\t", DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTime.Now.Millisecond) + strWrite;
                nIdx++;
                // Rebuilt on each call because Main also uses strLogFileName for the same file.
                strLogFileName = ItiApp.LogPath + "TWAIN_LOG.log";

                //ログファイルの最後に書き込む
                StreamWriter streamLog = new StreamWriter(strLogFileName, true);
                streamLog.Write(strWrite);

                streamLog.Flush();
                streamLog.Close();
            }
            catch        { }
        }
        /// <summary>
        /// Accepts an optional leading minus, then digits with at most one dot after the first
        /// character. With bForce false the first character must be 1 to 9, so "05" fails while "0"
        /// alone passes; bForce true allows a leading 0. Examples: "3.14" and "-2" pass, "1.2.3"
        /// fails at the second dot, "12a" fails at 'a'. An empty string and a lone "-" return
        /// false.
        /// </summary>
        public static bool IsNumeric(string strValue, bool bForce)
        {
            if (strValue.Length < 1)
                return false;
            if (strValue.Length == 1 && strValue == "0")
                return true;
            if (strValue == "-")
                return false;
            if (strValue[0] != '-')
            {
                if (strValue[0] < (bForce ? '0' : '1') || strValue[0] > '9')
                    return false;
            }
            bool bResult = true;
            bool bGetDot = false;
            for (int i = 1; i < strValue.Length; i++)
            {
                if (bGetDot == false && strValue[i] == '.')
                    bGetDot = true;
                else if (strValue[i] < '0' || strValue[i] > '9')
                {
                    // Reached for any non-digit other than the first dot: a second dot or any
                    // other character ends the scan with false.
                    if (bGetDot == true || strValue[i] != '.') // 数字の後に符合文字があった場合エラー
                    {
                        bResult = false;
                        break;
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// Counts the leading 1 bits of each lead byte to know how many continuation bytes must
        /// follow, and checks that each of those has the form 10xxxxxx. For example 0xE3 (1110
        /// 0011) shifts out three 1 bits, so byte_num is 2 after the decrement and the next two
        /// bytes must be continuations. Reads Length bytes starting at the stream's current
        /// position and leaves the position advanced; pure 7-bit ASCII returns false, as does a
        /// sequence cut off at the end.
        /// </summary>
        public static bool IsUTF8(FileStream sbInputStream)
        {
            int byte_num;
            byte byte_buf, tmp_byte_buf;
            bool m_hasMaj7Block = true;  //whether encoding include block of major 7 bits
            long fileLen = sbInputStream.Length;

            byte_num = 0;
            for (int i = 0; i < fileLen; i++)
            {
                byte_buf = (byte)sbInputStream.ReadByte();
                if ((byte_buf & 0x80) != 0) m_hasMaj7Block = false; //if hasMajor7blocks is true, then it is ASCII encoding


                if (byte_num == 0)  //Not codeing in a multi byte character
                {
                    if (byte_buf >= 0x80)
                    {
                        //The first bit of the first byte is 1
                        do
                        {
                            byte_buf = (byte)(byte_buf << 1);
                            byte_num++;
                        } while ((byte_buf & 0x80) != 0);
                        // The loop counted the lead byte's own top bit, so one is subtracted; a
                        // byte of the form 10xxxxxx gives 0 here and is rejected as a stray
                        // continuation byte.
                        byte_num--;
                        //Error if the first byte is a continuation byte
                        if (byte_num == 0) return false;

                    }
                }
                else
                {
                    tmp_byte_buf = (byte)(byte_buf & 0xC0);
                    if (tmp_byte_buf != 0x80)
                        return false;
                    byte_num--;
                }
            }
            // A multibyte sequence still open at the end of the stream is rejected.
            if (byte_num > 0)
                return false;
            if (m_hasMaj7Block)
                return false;
            return true;
        }

        /// <summary>
        /// Has ItiDocument write the font family list to a temporary file in WorkPath named from
        /// the tick count, reads it back with the system default encoding (a byte order mark
        /// overrides it) and deletes the file. On any error it logs and returns an empty string, or
        /// whatever text had already been read.
        /// </summary>
        public static string GetEnumFontFamilies()
        {
            string strResult = "";
            try
            {
                string strFilename = Environment.TickCount.ToString() + ".log";
                string strFullPath = WorkPath + strFilename;

                ItiDocument.EnumeriateFontFamilies(strFullPath);

                StreamReader reader = null;
                reader = new StreamReader(strFullPath, System.Text.Encoding.Default, true);
                strResult = reader.ReadToEnd();
                reader.Close();

                System.IO.File.Delete(strFullPath);
            }
            catch (System.Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }
            return strResult;
        }

        /// <summary>
        /// Returns the charset stored at the same index as the font name; when the two lists differ
        /// in length or the name is absent it returns 0x80 instead. Name matching is exact and
        /// case-sensitive.
        /// </summary>
        public static byte GetFontCharset(string szFontName)
        {
            if (m_listFontNames.Count != m_listCharset.Count)
                return 0x80;

            int nIndex = m_listFontNames.IndexOf(szFontName);
            if (nIndex < 0)
                return 0x80;

            return m_listCharset[nIndex];
        }

        /// <summary>
        /// Splits a tag such as "AB12" into a zero-based column and the row number as written.
        /// Letters are read as base 26 with A=1: A gives 1, B gives 1*26+2=28, minus 1 makes column
        /// 27; the remainder "12" becomes row 12. Only uppercase letters count, a tag with no
        /// letters gives column -1 and one with no digits row 0. Returns -1 for an empty tag and 0
        /// otherwise.
        /// </summary>
        public static int GetCellFromTag(string strTag, ref int nRow, ref int nColumn)
        {
            nRow = 0;
            nColumn = 0;

            if (strTag == "")
                return -1;

            int i;

            for (i = 0; i < strTag.Length; i++)
            {
                if (strTag[i] < 'A' || 'Z' < strTag[i])
                    break;
                nColumn = nColumn * 26 + (strTag[i] - 'A' + 1);

            }
            nColumn = nColumn - 1;// for '1' offset

            nRow = i < strTag.Length ? Convert.ToInt32(Convert.ToDouble((strTag.Substring(i)))) : 0;

            return 0;
        }

        public static bool IsPreviewObjectPanel
        {
            get { return _isPreview; }
            set { _isPreview = value; }
        }

        public static bool IsClosing
        {
            get
            {
                return _isClosing;
            }
            set
            {
                _isClosing = value;
            }
        }

        public static bool IsRectObject
        {
            get
            {
                return _isRect;
            }
            set
            {
                _isRect = value;
            }
        }

        /// <summary>
        /// Reads the arguments after the executable path as option and value pairs, so each option
        /// consumes the next argument. -i must come first and name a .tp2, .tp3 or .tp4 file; every
        /// other option throws when FileName is not yet set. Any exception, including a missing
        /// value or a non-number, is logged, shown in a message box and turned into false.
        /// </summary>
        internal static bool ProcessArguments()
        {

            

            try
            {                
                // A continue in the cases below still runs i += 2, so it has the same effect as
                // break.
                for (int i = 1; i < command_args.Length; i += 2)
                {
                    switch (command_args[i])
                    {
                        case "-i":
                            if (command_args[i + 1].EndsWith(".tp2") || command_args[i + 1].EndsWith(".tp3") || command_args[i + 1].EndsWith(".tp4"))
                                FileName = command_args[i + 1];
                            else
                                throw new Exception("Expected Jalrelin file name");
                            break;
                        case "-d":
                            if (FileName != "")
                            {
                                // EndsWith is case-sensitive here, so a name ending in ".XLS" is
                                // ignored along with any other extension, leaving TableName empty
                                // without an error.
                                if (command_args[i + 1].EndsWith(".xls") || command_args[i + 1].EndsWith(".xlsx") || command_args[i + 1].EndsWith(".csv") || command_args[i + 1].EndsWith(".sid"))
                                    TableName = command_args[i + 1];
                            }
                            else
                                throw new Exception("Option i must be the first");
                            break;
                        // Row lists accept a single number, a range, or a comma list mixing both:
                        // "3-5" adds 3, 4, 5 and "1,4-6" adds 1, 4, 5, 6. "all" and "0" only set
                        // IsAllRows and add no rows. Numbers are one-based at this point.
                        case "-r":
                            if (FileName != "")
                            {
                                string[] data = command_args[i + 1].Split(',');
                                if (data.Length == 1)
                                {
                                    if (command_args[i + 1].Equals("all"))
                                    {
                                        ItiApp.IsAllRows = true;
                                        continue;
                                    }
                                    else if (command_args[i + 1].Equals("0")) //全部印刷の仕方を変更する25/01/2012
                                    {
                                        ItiApp.IsAllRows = false;
                                        continue;
                                    }
                                    else if (command_args[i + 1].Contains('-'))
                                    {
                                        data = command_args[i + 1].Split('-');
                                        // A reversed range such as "5-3" adds nothing, since the
                                        // loop starts above its bound.
                                        for (int j = Convert.ToInt32(data[0]); j <= Convert.ToInt32(data[1]); j++)
                                            Rows.Add(j);
                                        continue;
                                    }
                                    else
                                        Rows.Add(Convert.ToInt32(command_args[i + 1]));
                                }
                                else
                                {
                                    foreach (string num in data)
                                    {
                                        if (!num.Contains('-'))
                                            Rows.Add(Convert.ToInt32(num));
                                        else
                                        {
                                            string[] num2 = num.Split('-');
                                            for (int j = Convert.ToInt32(num2[0]); j <= Convert.ToInt32(num2[1]); j++)
                                                Rows.Add(j);
                                        }

                                    }
                                }
                            }
                            else
                                throw new Exception("Option i must be the first");
                            break;
                        case "-b":
                            ItiApp.HasPrintBackground = true;
                            if (FileName != "")
                            {
                                // The value is matched case-insensitively; anything other than on
                                // or off throws and ends argument processing.
                                if (command_args[i + 1].ToLower().Equals("on"))
                                {
                                    IsPrintBackground = true;
                                    continue;
                                }
                                else if (command_args[i + 1].ToLower().Equals("off"))
                                {
                                    IsPrintBackground = false;
                                    continue;
                                }
                                else
                                    throw new Exception("Expected on or off");
                            }
                            else
                                throw new Exception("Option i must be the first");
                        case "-s":
                            ItiApp.HassShowObject = true;
                            if (FileName != "")
                            {
                                if (command_args[i + 1].ToLower().Equals("on"))
                                {
                                    IsBookPrintMode = true;
                                    continue;
                                }
                                if (command_args[i + 1].ToLower().Equals("off"))
                                {
                                    IsBookPrintMode = false;
                                    continue;
                                }
                                else
                                    throw new Exception("Expected on or off");
                            }
                            else
                                throw new Exception("Option i must be the first");
                        case "-n":
                            if (FileName != "")
                            {
                                // Non-numeric text makes Convert.ToInt32 throw FormatException,
                                // handled below like the other errors.
                                PageCount = Convert.ToInt32(command_args[i + 1]);
                                if (PageCount < 1)
                                {
                                    MessageBox.Show(Resources.InvalidPrintCopies, Application.ProductName);
                                    return false;
                                }
                            }
                            else
                                throw new Exception("Option i must be the first");
                            break;
                        // An unknown first argument is accepted as a document name when it ends in
                        // .tp2, .tp3 or .tp4; the method then returns true at once, skipping the
                        // existence checks and command-line printing so the main window starts.
                        // The test always looks at args[1], so an unknown option later in the list
                        // throws instead.
                        default:
                            if (command_args[1].EndsWith(".tp2") || command_args[1].EndsWith(".tp3") || command_args[1].EndsWith(".tp4"))
                            {
                                FileName = command_args[1];
                                return true;
                            }
                            else
                                throw new Exception("Unsupported option");
                    }
                }
            }
            catch (FormatException ex)
            {
                WriteBJYLogFile(ex.Message);
                MessageBox.Show(ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                WriteBJYLogFile(ex.Message);
                MessageBox.Show(ex.Message);
                return false;
            }
            // Without -i there is nothing to print, so true lets Main start the main window.
            if (ItiApp.FileName.Length > 0)
            {
                if (!File.Exists(ItiApp.FileName))
                {
                    MessageBox.Show(string.Format(Resources.FileNoFile, FileName), Application.ProductName);
                    return false;
                }
            }
            else
                return true;
            if (ItiApp.TableName.Length > 0)
            {
                if (!File.Exists(ItiApp.TableName))
                {
                    MessageBox.Show(string.Format(Resources.FileNoFile, TableName), Application.ProductName);
                    return false;
                }
            }
            // Converts the one-based row numbers from the command line to zero-based sheet rows:
            // "-r 1-3" ends up as 0, 1, 2.
            for (int i = 0; i < ItiApp.Rows.Count; i++)
                Rows[i] = Rows[i] - 1;
            // From here the result is whatever ProcessCommandLine returns.
            return ProcessCommandLine();
        }

        /// <summary>
        /// Runs for each change to the formula sheet and pushes the new cell values into the
        /// rectangles tied to those cells. Only rectangles in Formula text mode are updated: the
        /// value text goes into m_strNumerical, is stripped of number formatting by
        /// RemoveFormatNumber (replaced by "0" when that fails) and reformatted by
        /// MakeFormatNumber. An empty result from MakeFormatNumber throws to whatever raised the
        /// event.
        /// </summary>
        internal static void SheetFormula_CellChanged(Object sender, SheetViewEventArgs e)
        {
            // Changes reported with a negative starting row or column are ignored.
            if (e.Row < 0 || e.Column < 0)
                return;

            // In windowed mode the sheet and document come from MainFrame, so a main window must
            // be open; command-line mode uses the static fields.
            SheetView sheet = !ItiApp.IsProcessCommandLine ? ItiApp.MainFrame.fpSheetForFormula : ItiApp.fpSheetForFormula;
            if (sheet == null)
                return;

            string strFormat = "";
            for (int r = e.Row; r < e.Row + e.RowCount; r++)
                for (int c = e.Column; c < e.Column + e.ColumnCount; c++)
                {
                    ItiRect itiRect = !ItiApp.IsProcessCommandLine ? ItiApp.MainFrame.m_itiDoc.GetCellRect(r, c) : ItiApp.itiDoc.GetCellRect(r, c);
                    if (itiRect == null) continue;

                    strFormat = Convert.ToString(sheet.GetValue(r, c));

                    ItiRectTextMode textMode = itiRect.TextMode;
                    if (textMode == ItiRectTextMode.Formula)
                    {
                        itiRect.m_strNumerical = strFormat;
                        // Values that start with '#' and end with '!' or '?' are not parsed as
                        // numbers; the rectangle gets an empty formatted value and is redrawn.
                        if (strFormat.Length > 0 && strFormat[0] == '#')
                        {
                            if (strFormat[strFormat.Length - 1] == '!' ||
                                strFormat[strFormat.Length - 1] == '?')
                            {
                                itiRect.m_strNumerical = "";
                                itiRect.TextFormat = itiRect.UnifiedTextFormat(itiRect.m_strNumerical);
                                itiRect.Invalidate();
                                continue;
                            }
                        }

                        if (ItiRect.RemoveFormatNumber(ref itiRect.m_strNumerical) == true)
                        {
                            if ("" == itiRect.MakeFormatNumber())
                            {
                                throw new Exception();
                            }
                        }
                        else
                        {
                            itiRect.m_strNumerical = "0";

                            if ("" == itiRect.MakeFormatNumber())
                            {
                                throw new Exception();
                            }
                        }
                    }
                }
        }

        /// <summary>
        /// Loads the document and optional table, prints the whole job, and then puts the objects
        /// back on nCurRowIdx. It returns false on every path, including a successful print, so
        /// Main always ends after it.
        /// </summary>
        private static bool ProcessCommandLine()
        {
            ItiApp.IsProcessCommandLine = true;
            ItiApp.fpSpread = new FpSpread();
            ItiApp.fpSpreadForFormula = new FpSpread();
            ItiApp.fpSheetForFormula = new SheetView();
            ItiApp.fpSpreadForFormula.Sheets.Add(ItiApp.fpSheetForFormula);
            ItiApp.fpSheetForFormula.ColumnCount = 501;
            ItiApp.fpSheetForFormula.RowCount = 2001;
            // Hooking CellChanged here means every formula value written to this sheet in
            // command-line mode reaches the rectangles through SheetFormula_CellChanged.
            ItiApp.fpSheetForFormula.CellChanged += new SheetViewEventHandler(SheetFormula_CellChanged);
            ItiApp.printDocument = new System.Drawing.Printing.PrintDocument();
            // Print later raises this handler once per page, and it reads the nNowPage, itiDoc and
            // fpSpread values set up below.
            ItiApp.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(ItiApp.PrintPageOfCommandLine);
            BinaryFormatter Converter = new BinaryFormatter();
            // ItiDocumentBinder maps the type names stored in .tp4 files to the types the
            // formatter creates.
            Converter.Binder = new ItiDocumentBinder();
            FileStream fileStream = null;

            try
            {
                string strFileName = ItiApp.FileName;

                // Only the last three characters select the format: names ending in tp4 are
                // deserialized, while .tp2 and .tp3 go through OpenJalrelin3File.
                if (strFileName.Substring(strFileName.Length - 3, 3) != "tp4")
                {
                    ItiApp.itiDoc = new ItiDocument();
                    ItiApp.itiDoc.OpenJalrelin3File(strFileName);
                    ItiApp.itiDoc.m_strFileName = strFileName;
                }
                else
                {
                    fileStream = new FileStream(strFileName, FileMode.Open, FileAccess.Read);
                    ItiApp.itiDoc = new ItiDocument();
                    ItiApp.itiDoc = (ItiDocument)Converter.Deserialize(fileStream);

                    if(ItiApp.itiDoc == null)
                        return false;

                    ItiApp.itiDoc.m_strFileName = strFileName;
                    ItiApp.itiView = new ItiObjectView(itiDoc);

                    // A .tp4 document without a background image is not printed.
                    if (ItiApp.itiDoc.m_bmpBackImage == null)
                        return false;

                    foreach (ItiDrawObject item in ItiApp.itiDoc.m_listObjects)
                        if (item is ItiRectSet)
                            ItiApp.itiView.m_listSelectedObj.Add(item);

                    foreach (ItiDrawObject item in ItiApp.itiDoc.m_listObjects)
                        if (item is ItiGroup)
                            ((ItiGroup)item).m_bDrawOutLine = true;

                    // Orientation and paper size are copied from the document only for .tp4 files;
                    // other formats get none here.
                    ItiApp.printDocument.DefaultPageSettings.Landscape = !ItiApp.itiDoc.m_bPrintPortrait;
                    ItiApp.printDocument.DefaultPageSettings.PaperSize = ItiApp.itiDoc.m_PaperSize;

                }


            }
            catch (FileNotFoundException ex) { MessageBox.Show(ex.Message, Application.ProductName); return false; }
            catch (ArgumentNullException ex) { MessageBox.Show(ex.Message, Application.ProductName); return false; }
            catch (SerializationException ex) { MessageBox.Show(ex.Message, Application.ProductName); return false; }
            catch (System.Security.SecurityException ex) { MessageBox.Show(ex.Message, Application.ProductName); return false; }
            catch (System.Exception ex) { MessageBox.Show(Resources.FileOpenError0 + "\n" + ex.Message, Application.ProductName); return false; }
            finally
            {
                // The stream is closed on every exit from the try, including the early returns.
                if (fileStream != null)
                    fileStream.Close();
            }

            // Captures the header flag and the checked rows of the document's saved table before a
            // new table file may replace it, so both can be carried over to the new sheet.
            bool bSetHeader = ItiApp.itiDoc.m_itiTable.m_bSetHeader;
            List<int> indexRows = new List<int>();
            //save the row indexs that is checked
            if (ItiApp.itiDoc.m_itiTable.m_sheet != null)
                for (int i = 0; i < ItiApp.itiDoc.m_itiTable.m_sheet.RowCount; i++)
                    if (ItiApp.itiDoc.m_itiTable.m_sheet.GetValue(i, 0) != null && //null
                        (Boolean)ItiApp.itiDoc.m_itiTable.m_sheet.GetValue(i, 0))//true
                        indexRows.Add(i);

            //check all checkbox selected for the row index is in command
            if (ItiApp.Rows.Count > 0)
            {
                // When -r was given, column 0's check marks on the saved sheet are set to exactly
                // those rows; row numbers beyond the sheet have no effect.
                SheetView sheetView = ItiApp.itiDoc.m_itiTable.m_sheet;
                if (sheetView == null)
                {
                    System.Windows.Forms.MessageBox.Show("No Sheet, you are mistake.", System.Windows.Forms.Application.ProductName);
                }
                else
                {
                    for (int i = 0; i < sheetView.RowCount; i++)
                    {
                        if (ItiApp.Rows.IndexOf(i) < 0)
                            sheetView.SetValue(i, 0, false);
                        else
                            sheetView.SetValue(i, 0, true);
                    }
                }
            }

            // A fresh spreadsheet replaces the one created at the start, so the table sheet added
            // later becomes its first sheet.
            ItiApp.fpSpread = new FpSpread();
            // When no table was given the extension is empty, no branch below matches, and the
            // document keeps its saved table.
            string stringExtension = System.IO.Path.GetExtension(ItiApp.TableName).ToLower();
            stringExtension = stringExtension.Replace(".", "");
            //make data to table
            bool isOpenTable = false;
            // The old sheet is disposed and cleared before each load so the loader works on a new
            // one.
            if (stringExtension == "csv")
            {
                if (ItiApp.itiDoc.m_itiTable.m_sheet != null)
                {
                    ItiApp.itiDoc.m_itiTable.m_sheet.Dispose();
                    ItiApp.itiDoc.m_itiTable.m_sheet = null;
                }
                isOpenTable = ItiApp.itiDoc.m_itiTable.MakeDataTable(ItiApp.TableName, 0, true);
            }
            if (stringExtension == "xls" || stringExtension == "xlsx")
            {
                if (ItiApp.itiDoc.m_itiTable.m_sheet != null)
                {
                    ItiApp.itiDoc.m_itiTable.m_sheet.Dispose();
                    ItiApp.itiDoc.m_itiTable.m_sheet = null;
                }
                isOpenTable = ItiApp.itiDoc.m_itiTable.MakeExcelTable(ItiApp.TableName);
            }
            if (stringExtension == "sid")
            {
                if (ItiApp.itiDoc.m_itiTable.m_sheet != null)
                {
                    ItiApp.itiDoc.m_itiTable.m_sheet.Dispose();
                    ItiApp.itiDoc.m_itiTable.m_sheet = null;
                }
                // A .sid table is opened as a document file of its own, and the header step below
                // is skipped for it.
                isOpenTable = ItiApp.itiDoc.OpenJalrelin3File(ItiApp.TableName);
            }

            CustomCheckCellType customCheckCellType = new CustomCheckCellType();

            if (isOpenTable)
            {
                if (stringExtension != "sid")
                {
                    // The flag is reset, and SetHeader(true) called only when the saved document
                    // had a header, carrying that setting over to the new sheet.
                    ItiApp.itiDoc.m_itiTable.m_bSetHeader = false;
                    if (bSetHeader)
                        ItiApp.itiDoc.m_itiTable.SetHeader(true);
                }

                if (ItiApp.Rows.Count > 0)
                {

                    SheetView sheetView = ItiApp.itiDoc.m_itiTable.m_sheet;
                    if (sheetView == null)
                    {
                        System.Windows.Forms.MessageBox.Show("No Sheet, you are mistake.", System.Windows.Forms.Application.ProductName);
                    }
                    else
                    {
                        for (int i = 0; i < sheetView.RowCount; i++)
                        {
                            if (ItiApp.Rows.IndexOf(i) < 0)
                                sheetView.SetValue(i, 0, false);
                            else
                                sheetView.SetValue(i, 0, true);
                        }
                    }
                }
                else
                {
                    // Without -r, rows checked in the saved table are checked again in the new
                    // one, matched by index, and column 0 gets the check-box cell type where it
                    // lacks one. This branch expects the loader to have produced a sheet.
                    for (int i = 0; i < ItiApp.itiDoc.m_itiTable.m_sheet.Rows.Count; i++)
                    {
                        if (!(itiDoc.m_itiTable.m_sheet.GetCellType(i, 0) is CustomCheckCellType))
                            itiDoc.m_itiTable.m_sheet.Cells[i, 0].CellType = customCheckCellType;
                        if (indexRows.IndexOf(i) < 0)
                            itiDoc.m_itiTable.m_sheet.SetValue(i, 0, false);
                        else
                            itiDoc.m_itiTable.m_sheet.SetValue(i, 0, true);
                    }
                }

                //4.0.4.1レヲイアウトモード時に交互表示データがシートデータに反映されない対策
                foreach (ItiDrawObject pdo in ItiApp.itiDoc.m_listObjects)
                {
                    //intro_50-70_#8
                    pdo.m_pDocument = ItiApp.itiDoc;
                    // Assigning BeginRow to itself runs its setter again, so each link, including
                    // those inside groups, is re-evaluated against the newly loaded table.
                    if (pdo is ItiTableLink)
                    {
                        ((ItiTableLink)(pdo)).BeginRow = ((ItiTableLink)(pdo)).BeginRow;
                    }
                    else if (pdo is ItiGroup)
                    {
                        foreach (ItiDrawObject pdo2 in ((ItiGroup)pdo).m_listGroupObject)
                        {
                            if (pdo2 is ItiTableLink)
                            {
                                ((ItiTableLink)(pdo2)).BeginRow = ((ItiTableLink)(pdo2)).BeginRow;
                            }
                        }
                    }
                }

                // Every rectangle, at top level or in a group, is refreshed from the new table
                // after its m_pDocument is set to itiDoc.
                foreach (ItiDrawObject pdo in ItiApp.itiDoc.m_listObjects)
                {
                    pdo.m_pDocument = ItiApp.itiDoc;
                    if (pdo is ItiRect)
                    {
                        ((ItiRect)(pdo)).Refresh();
                    }
                    else if (pdo is ItiGroup)
                    {
                        foreach (ItiDrawObject pdo2 in ((ItiGroup)pdo).m_listGroupObject)
                        {
                            if (pdo2 is ItiRect)
                            {
                                ((ItiRect)(pdo2)).Refresh();
                            }
                        }
                    }
                }
            }

            // The document's own settings stay in force unless -b or -s was passed.
            if (ItiApp.HasPrintBackground)
                ItiApp.itiDoc.m_bPrintBackImage = ItiApp.IsPrintBackground;

            if (ItiApp.HassShowObject)
                ItiApp.itiDoc.m_bIsBookPrintMode = ItiApp.IsBookPrintMode;


            int nBeginRow = -1, nBeginColumn = -1;
            // The table sheet is added only while fpSpread is empty, so it is Sheets[0] for
            // PrintPageOfCommandLine.
            if (ItiApp.itiDoc.m_itiTable.m_sheet != null && ItiApp.fpSpread.Sheets.Count < 1)
                ItiApp.fpSpread.Sheets.Add(ItiApp.itiDoc.m_itiTable.m_sheet);

            // GetPrintInfo fills in the print job from the document; the begin row and column it
            // returns are not used further here.
            ItiApp.itiDoc.GetPrintInfo(ref ItiApp.printDocument, ref nBeginRow, ref nBeginColumn);

            if (ItiApp.itiView == null)
                ItiApp.itiView = new ItiObjectView(itiDoc);

            ItiApp.printDocument.PrinterSettings.Copies = (short)ItiApp.PageCount;
            // nNowPage must be 0 before Print, since PrintPageOfCommandLine takes it as the first
            // page's index.
            ItiApp.nNowPage = 0;
            ItiApp.nCurRowIdx = 0;

            // With no printer installed the job is abandoned with a message.
            if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count < 1)
            {
                System.Windows.Forms.MessageBox.Show(Resources.NoPrinter, Application.ProductName);
                return false;
            }

            bool bHasInstalledPrinter = false;
            // The saved printer name is matched as a substring of each installed name, so a saved
            // "Front" matches "Front Desk"; without any match a warning is shown and the default
            // printer is used.
            for (int i = 0; i < System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count; i++)
            {
                if (System.Drawing.Printing.PrinterSettings.InstalledPrinters[i].Contains(ItiApp.itiDoc.m_strPrinterName))
                {
                    bHasInstalledPrinter = true;
                    break;
                }
            }

            // vivi背景2018-04-23td
            if (ItiApp.fpSpread != null && ItiApp.fpSpread.Sheets != null && ItiApp.fpSpread.Sheets.Count > 1)
                nCurRowIdx = ItiApp.fpSpread.Sheets[0].ActiveRowIndex;

            if (bHasInstalledPrinter == false)
            {
                System.Windows.Forms.MessageBox.Show("設定されたプリンタがありません。", Application.ProductName);
                System.Drawing.Printing.PrinterSettings DefaultPrinterSet = new System.Drawing.Printing.PrinterSettings();
                ItiApp.printDocument.PrinterSettings.PrinterName = DefaultPrinterSet.PrinterName;
            }

            try
            {
                // Print runs synchronously, calling PrintPageOfCommandLine for each page until it
                // reports no more pages; that handler changes the active row and the objects' rows
                // as it goes.
                ItiApp.printDocument.Print();


                //リンク確認 2016 03 10
                bool bPrintLink = false;
                // Looks for any table link, at top level or inside a group; if one exists,
                // rectangles are left alone below unless book print mode is on.
                ItiGroup itigroup = null;
                foreach (ItiDrawObject pdo in itiDoc.m_listObjects)
                {
                    if (pdo is ItiTableLink)
                        bPrintLink = true;
                    if (pdo is ItiGroup)
                    {
                        itigroup = pdo as ItiGroup;
                        foreach (ItiDrawObject pdo2 in itigroup.m_listGroupObject)
                            if (pdo2 is ItiTableLink)
                            {
                                bPrintLink = true;
                                break;
                            }
                    }
                    if (bPrintLink)
                        break;
                }
                // vivi背景2018-04-23td
                if (ItiApp.fpSpread != null && ItiApp.fpSpread.Sheets != null && ItiApp.fpSpread.Sheets.Count > 1)
                    ItiApp.fpSpread.Sheets[0].ActiveRowIndex = nCurRowIdx; //201604

                // After printing, every link, including those in groups, is set back to
                // nCurRowIdx.
                foreach (ItiDrawObject pdo in ItiApp.itiDoc.m_listObjects)
                {
                    if (pdo is ItiTableLink)
                    {
                        ((ItiTableLink)(pdo)).BeginRow = nCurRowIdx;
                    }
                    else if (pdo is ItiGroup)
                    {
                        foreach (ItiDrawObject pdo2 in ((ItiGroup)pdo).m_listGroupObject)
                        {
                            if (pdo2 is ItiTableLink)//リンクを復活
                            {
                                ((ItiTableLink)(pdo2)).BeginRow = nCurRowIdx;
                            }
                        }
                    }
                }

                // ※ リンクがある場合はクリアしてしまうと印刷が連続に行われない 2016 03 10
                foreach (ItiDrawObject pdo in ItiApp.itiDoc.m_listObjects)
                {
                    // Rectangles are pointed back at nCurRowIdx and refreshed only when there are
                    // no links or book print mode is on.
                    if (pdo is ItiRect)
                    {
                        if (!bPrintLink || itiDoc.m_bIsBookPrintMode)
                        {
                            // リンクデータしか印刷していない場合にここのリフレッシュを実施すると
                            // リンクを解除した時にすぐ下に値が表示されないことがあった
                            ((ItiRect)(pdo)).TableRowIndex = nCurRowIdx;
                            ((ItiRect)(pdo)).Refresh();
                        }
                    }
                    else if (pdo is ItiGroup)
                    {
                        foreach (ItiDrawObject pdo2 in ((ItiGroup)pdo).m_listGroupObject)
                        {
                            if (pdo2 is ItiRect)
                            {
                                if (!bPrintLink || itiDoc.m_bIsBookPrintMode)
                                {
                                    ((ItiRect)(pdo2)).TableRowIndex = nCurRowIdx;
                                    ((ItiRect)(pdo2)).Refresh();
                                }
                            }
                        }
                    }
                }



            }
            catch (Exception ex) { WriteBJYLogFile(ex.ToString()); return false; }

            // Returning false after the print makes Main exit instead of opening the main window.
            return false;
        }

        /// <summary>
        /// Print handler for command-line mode, called once per page by printDocument.Print. Each
        /// page is one table row: nNowPage picks the row through GetRowIdxOfPage, that row becomes
        /// the active row of fpSpread's first sheet, the objects are moved to it, and the view
        /// paints the result. nNowPage then advances, and goes back to -1 after the last page.
        /// </summary>
        private static void PrintPageOfCommandLine(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            try
            {
                //marginの設定
                e.PageSettings.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);

                // Returning here leaves HasMorePages at its default of false, so the job ends
                // after this page and nNowPage is not advanced.
                if (ItiApp.itiDoc == null)
                    return;
                if (ItiApp.itiDoc.m_bmpBackImage == null)
                    return;

                // For a current-page print range no row is selected, and a single page is painted
                // from the objects' present state.
                if (ItiApp.printDocument.PrinterSettings.PrintRange != System.Drawing.Printing.PrintRange.CurrentPage)
                {
                    int nRow = itiDoc.GetRowIdxOfPage(ItiApp.nNowPage);

                    // FromPage and ToPage are one-based while nNowPage is zero-based, hence the
                    // -1. With FromPage 1 and ToPage 3, pages 0 to 2 get rows, and at page 2 the
                    // next index 3 fails the test, ending the job.
                    if (nRow >= 0 && nRow < ItiApp.itiDoc.m_itiTable.m_sheet.RowCount &&
                       nNowPage >= printDocument.PrinterSettings.FromPage - 1 && nNowPage <= printDocument.PrinterSettings.ToPage - 1)
                    {
                        // Selecting the row and making it active is how the row reaches the
                        // objects below, which read ActiveRowIndex.
                        fpSpread.Sheets[0].AddSelection(nRow, -1, 1, -1);
                        fpSpread.Sheets[0].SetActiveCell(nRow, 0, false);

                        bool bPrintLink = false;
                        // This scan checks only top-level objects for table links, unlike the one
                        // in ProcessCommandLine, which also looks inside groups.
                        foreach (ItiDrawObject pdo in itiDoc.m_listObjects)
                        {
                            if (pdo is ItiTableLink)
                            {
                                bPrintLink = true;
                                break;
                            }
                        }

                        //v4.0.4.1 intro_50-70_#8
                        foreach (ItiDrawObject pdo in ItiApp.itiDoc.m_listObjects)
                        {
                            // Links follow the active row except in book print mode.
                            if (pdo is ItiTableLink && !ItiApp.itiDoc.m_bIsBookPrintMode)
                            {
                                ((ItiTableLink)(pdo)).BeginRow = fpSpread.Sheets[0].ActiveRowIndex;
                            }
                            else if (pdo is ItiGroup)
                            {
                                foreach (ItiDrawObject pdo2 in ((ItiGroup)pdo).m_listGroupObject)
                                {
                                    if (pdo2 is ItiTableLink && !ItiApp.itiDoc.m_bIsBookPrintMode)
                                    {
                                        ((ItiTableLink)(pdo2)).BeginRow = fpSpread.Sheets[0].ActiveRowIndex;
                                    }
                                }
                            }
                        }

                        foreach (ItiDrawObject pdo in ItiApp.itiDoc.m_listObjects)
                        {
                            if (pdo is ItiRect)
                            {
                                if (!bPrintLink || ItiApp.itiDoc.m_bIsBookPrintMode)
                                {
                                    ((ItiRect)pdo).TableRowIndex = fpSpread.Sheets[0].ActiveRowIndex;
                                    ((ItiRect)pdo).Refresh();
                                }
                            }
                            else if (pdo is ItiGroup)
                            {
                                foreach (ItiDrawObject pdo2 in ((ItiGroup)pdo).m_listGroupObject)
                                {
                                    if (pdo2 is ItiRect)
                                    {
                                        if (!bPrintLink || ItiApp.itiDoc.m_bIsBookPrintMode)
                                        {
                                            ((ItiRect)(pdo2)).TableRowIndex = fpSpread.Sheets[0].ActiveRowIndex;
                                            ((ItiRect)(pdo2)).Refresh();
                                        }
                                    }
                                }
                            }
                        }
                        // More pages follow only while the next index still maps to a row and
                        // stays within the page range.
                        e.HasMorePages = itiDoc.GetRowIdxOfPage(nNowPage + 1) >= 0 && nNowPage + 1 >= printDocument.PrinterSettings.FromPage - 1 && nNowPage + 1 <= printDocument.PrinterSettings.ToPage - 1;
                    }
                    else
                    {
                        // A page outside the row or page range is still painted with the objects'
                        // current rows, and the job then stops.
                        e.HasMorePages = false;
                    }
                }
                else
                {
                    e.HasMorePages = false;
                }

                // The counter advances before painting, while the objects already hold the row
                // chosen for this page.
                nNowPage++;
                // Paints offset by the printer's hard margins and using the document's coordinate
                // origin; the page margins were set to zero above.
                itiView.Paint(sender, e.Graphics, true, true, new PointF(e.PageSettings.HardMarginX, e.PageSettings.HardMarginY), ItiApp.itiDoc.m_ptCoordinate);

                // Resetting to -1 marks the job as finished for the next print.
                if (!e.HasMorePages)
                {
                    ItiApp.nNowPage = -1;
                }

            }
            catch (Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }

        }
        #endregion
        
    }
}
