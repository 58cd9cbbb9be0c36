/*
 * Keeps a process-wide log that stamps each line with the time, echoes it to the console and
 * appends it to a file named after the construction date, inside a "Log" folder under the path
 * from SClsCommonDirectory.GetPathRunning. The public Output overloads add lines to a shared
 * buffer and write it once five or more are waiting, while a one-second timer forces out whatever
 * is left. Both paths take _objLock before calling the private Output, which clears the file's
 * read-only flag, appends, and sets the flag again. The file path is fixed at construction, so a
 * logger that outlives midnight keeps writing to the earlier day's file until DoDispose clears the
 * instance and GetInstance builds a new one. Disposing stops the timer, flushes the buffer and
 * then prunes the log folder down to the newest 60 non-empty dated files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.IO;
using System.IO.Compression;
using System.Diagnostics;
using System.Reflection;
using System.Data;
using Microsoft.Win32;

using ZenvoLin.Class.Static;

namespace ZenvoLin.Class.Singleton
{
    /// <summary>
    /// ログ出力クラス
    /// </summary>
    public sealed class STClsCommonLog : IDisposable
    {
        #region " 定数 "
        /// <summary>
        /// ログファイル保持数
        /// </summary>
        private const int PCST_MAX = 60;

        /// <summary>
        /// バッファ上限
        /// </summary>
        private const int PCST_BUFF_SIZE = 5;

        /// <summary>
        /// バッファ書き込み間隔(ミリ秒)
        /// </summary>
        private const int PCST_TIMER_INTERVAL = 1000;
        #endregion

        #region " メンバ "
        /// <summary>
        /// シングルトン実装
        /// </summary>
        private static STClsCommonLog _clsInstance;

        /// <summary>
        /// 日付
        /// </summary>
        private readonly string _strDate;

        /// <summary>
        /// ログファイル名
        /// </summary>
        private readonly string _strName;

        /// <summary>
        /// ログファイル名(フル)
        /// </summary>
        private readonly string _strPath;

        /// <summary>
        /// ログファイル格納フォルダ名
        /// </summary>
        private readonly string _strDir;

        /// <summary>
        /// ログファイル書式
        /// </summary>
        private readonly string _strFormatFile;

        /// <summary>
        /// ログファイル書式用正規表現
        /// </summary>
        private readonly string _strFormatMatch;

        /// <summary>
        /// ログ出力バッファ
        /// </summary>
        private List<string> _listBuff;

        /// <summary>
        /// バッファ書き込みタイマー
        /// </summary>
        private readonly System.Timers.Timer _timer;

        /// <summary>
        /// バッファ排他(タイマーの書き込みと呼び出し元の Output が交互に使う)
        /// </summary>
        private readonly object _objLock = new object();
        #endregion

        #region " 構築・消滅 "
        /// <summary>
        /// インスタンスの取得
        /// </summary>
        /// <returns></returns>
        public static STClsCommonLog GetInstance()
        {
            string strWork;
            try
            {
                // The first call builds the logger, which also starts the flush timer. Later calls
                // return the same object until DoDispose sets the field back to null.
                if (_clsInstance == null)
                {
                    _clsInstance = new STClsCommonLog();
                }
                return _clsInstance;
            }
            catch (Exception ex)
            {
                // Wraps the failure in a new Exception whose message holds the class and method
                // name, the trailing "行 N" marker from the stack trace (an empty line when the
                // trace has none), the exception type and the original message. The original stays
                // as the inner exception.
                strWork = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strWork += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strWork += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strWork += "--------------------------------------------------" + Environment.NewLine;
                strWork += ex.Message;
                throw new Exception(strWork, ex);
            }
        }

        /// <summary>
        /// 日付取得（構築用）
        /// </summary>
        private readonly DateTime _dateNow = new DateTime();

        /// <summary>
        /// 構築子
        /// </summary>
        private STClsCommonLog()
        {
            string strWork = "";
            
            try
            {
                // This replaces the default value from the field initializer, so every name below
                // comes from one reading of the clock.
                _dateNow = DateTime.Now;
                _strDate = _dateNow.ToString("yyyyMMdd");
                _strName = _strDate + ".log";
                // Every digit becomes '?', so an eight-digit yyyyMMdd string gives the wildcard
                // "????????.log" used by FindFile in Adjust. Non-digit names of that length also
                // pass this filter, so the regex on the next line narrows the result.
                _strFormatFile = Regex.Replace(_strDate, @"\d", "?") + ".log";
                // The digit count follows the date string's length, giving ^(?<DATE>\d{8})\.log$
                // for yyyyMMdd. Adjust relies on the DATE group being exactly eight digits when it
                // cuts out year, month and day.
                _strFormatMatch = @"^(?<DATE>\d{" + _strDate.Length.ToString("0") + @"})\.log$";
                strWork = SClsCommonDirectory.GetPathRunning();
                // Construction fails if the running path is empty or is not an existing folder.
                // GetInstance then rethrows the wrapped error and _clsInstance stays null.
                if (SClsCommonUtil.IsNullValue(strWork) || !SClsCommonDirectory.IsDirectory(strWork))
                {
                    throw new Class.Error.ExCommonSystem("実行フォルダが不明。");
                }
                SClsCommonDirectory.PathSeparator(ref strWork, false);
                // The "Log" name and later the file name are joined by plain concatenation, so
                // both joins depend on the path form that PathSeparator leaves.
                _strDir = strWork + "Log";
                if (!SClsCommonDirectory.IsDirectory(_strDir))
                {
                    // The folder is created on first use, so the logger works on a fresh install
                    // without setup.
                    SClsCommonDirectory.DirectoryCreate(_strDir, false);
                }
                SClsCommonDirectory.PathSeparator(ref _strDir, false);
                _strPath = _strDir + _strName;
                // バッファ書き込みタイマー開始
                _timer = new System.Timers.Timer(PCST_TIMER_INTERVAL);
                // The timer starts only after _strPath is set, so a tick never reaches Output with
                // an unset path. AutoReset is left at its default of true, so ticks repeat every
                // PCST_TIMER_INTERVAL milliseconds until Dispose stops them.
                _timer.Elapsed += EventTimer;
                _timer.Start();
            }
            catch (Exception ex)
            {
                strWork = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strWork += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strWork += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strWork += "--------------------------------------------------" + Environment.NewLine;
                strWork += ex.Message;
                throw new Exception(strWork, ex);
            }
        }
        #endregion

        #region " 静的メソッド "
        /// <summary>
        /// インスタンス解放
        /// </summary>
        /// <exception cref="System.Exception"></exception>
        public static void DoDispose()
        {
            try
            {
                if (_clsInstance != null)
                {
                    // If Dispose throws, the field below is not cleared and the wrapped exception
                    // propagates, so the old instance stays in place.
                    _clsInstance.Dispose();
                    GC.ReRegisterForFinalize(_clsInstance);
                    // Clearing the static field makes the next GetInstance build a new logger,
                    // with a new timer and a file name taken from that moment's date.
                    _clsInstance = null;
                    GC.Collect();
                }
            }
            catch (Exception ex)
            {
                string strWork;
                strWork = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strWork += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strWork += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strWork += "--------------------------------------------------" + Environment.NewLine;
                strWork += ex.Message;
                throw new Exception(strWork, ex);
            }
        }
        #endregion

        #region " 解放処理 "
        /// <summary>
        /// リソース開放
        /// </summary>
        public void Dispose()
        {
            try
            {
                // タイマー停止
                _timer.Stop();
                // ログ出力
                lock (_objLock)
                {
                    // Forced output writes even fewer than PCST_BUFF_SIZE lines, so nothing
                    // buffered is lost at shutdown.
                    Output(true);
                }
                // ログファイル調整
                Adjust();
            }
            catch (Exception ex)
            {
                string strWork;
                strWork = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strWork += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strWork += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strWork += "--------------------------------------------------" + Environment.NewLine;
                strWork += ex.Message;
                throw new Exception(strWork, ex);
            }
        }
        #endregion

        #region " イベント処理 "
        /// <summary>
        /// イベント受信処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EventTimer(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Timer ticks force a write of whatever is buffered, even below the batch size of
                // five. The timer runs on a pool thread, so it takes turns with Output on the
                // buffer.
                lock (_objLock)
                {
                    // When the buffer is null or empty, Output returns before opening anything, so
                    // idle ticks touch no file.
                    Output(true);
                }
            }
            catch (Exception ex)
            {
                string strWork;
                strWork = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strWork += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strWork += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strWork += "--------------------------------------------------" + Environment.NewLine;
                strWork += ex.Message;
                throw new Exception(strWork, ex);
            }
        }
        #endregion

        #region " メソッド "
        /// <summary>
        /// バッファ書き込み
        /// </summary>
        /// <param name="paramImmediately">true：強制出力 false：通常</param>
        /// <exception cref="System.Exception"></exception>
        private void Output(bool paramImmediately = false)
        {
            // Every call shown here holds _objLock, which keeps the timer thread and callers from
            // using _listBuff at the same moment.
            StreamWriter swWork = null;

            try
            {
                // パス未設定ならエラー
                if (SClsCommonUtil.IsNullValue(_strPath))
                {
                    // A missing path is an error rather than a silent skip, because the buffered
                    // lines would otherwise pile up with nowhere to go.
                    throw new Class.Error.ExCommonNullInstance();
                }
                // バッファがないなら抜ける
                if (_listBuff == null || _listBuff.Count < 1)
                {
                    return;
                }
                // 通常
                if (!paramImmediately)
                {
                    // バッファ数が指定件数未満なら抜ける
                    if (_listBuff.Count < PCST_BUFF_SIZE)
                    {
                        return;
                    }
                }
                // リード専用オフ
                if (!SClsCommonUtil.IsNullValue(_strPath) && SClsCommonFile.IsFile(_strPath))
                {
                    // The file is kept read-only between writes, so the flag is lifted just before
                    // opening it for append.
                    SClsCommonFile.SetAttribute(_strPath, false, null);
                }
                // ファイルオープン
                swWork = SClsCommonFile.FileOpenWrite(_strPath, true, true, false);
                // Joining with NewLine and ending with WriteLine puts one entry on each line and
                // ends the file with a line break. A call that added seven lines writes all seven,
                // not just five.
                swWork.WriteLine(string.Join(Environment.NewLine, _listBuff.ToArray()));
                // バッファクローズ
                SClsCommonUtil.CloseStream(ref swWork);
                // バッファ削除
                _listBuff.Clear();
                // メモリ使用量削減
                _listBuff = null;
            }
            catch (Exception ex)
            {
                string strWork;
                strWork = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strWork += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strWork += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strWork += "--------------------------------------------------" + Environment.NewLine;
                strWork += ex.Message;
                throw new Exception(strWork, ex);
            }
            // この辺は例外が発生しても必ず実行
            finally
            {
                // ファイルクローズ
                SClsCommonUtil.CloseStream(ref swWork);
                // リード専用オン
                if (!SClsCommonUtil.IsNullValue(_strPath) && SClsCommonFile.IsFile(_strPath))
                {
                    // The finally block restores the read-only flag even after a failed write, as
                    // long as the file exists.
                    SClsCommonFile.SetAttribute(_strPath, true, null);
                }
            }
        }

        /// <summary>
        /// ログファイル調整
        /// </summary>
        /// <exception cref="System.Exception"></exception>
        private void Adjust()
        {
            // Scans the log folder and keeps only names made of eight digits plus ".log" that
            // parse as a real calendar date. Each kept file is set read-only, an empty one is
            // deleted, and the rest are ranked by date so that only the newest PCST_MAX remain.
            string[] strFiles;
            List<ClsCommonIDValue> listFile;
            string strWork;
            Match matchReg;
            string strDate, strYear, strMonth, strDay;
            DateTime dateWork;
            ClsCommonIDValue[] clsLists;
            try
            {
                // ログフォルダが未設定ならば抜ける
                if (SClsCommonUtil.IsNullValue(_strDir) || !SClsCommonDirectory.IsDirectory(_strDir))
                {
                    return;
                }
                // ログファイル一覧
                strFiles = SClsCommonFile.FindFile(_strDir, _strFormatFile, false);
                // An empty folder, or one with no matching names, leaves nothing to prune.
                if (strFiles == null || strFiles.Length < 1)
                {
                    return;
                }
                listFile = new List<ClsCommonIDValue>();
                foreach (string strPath in strFiles)
                {
                    strWork = SClsCommonFile.GetName(strPath, true);
                    if (!SClsCommonUtil.IsNullValue(strWork))
                    {
                        matchReg = Regex.Match(strWork, _strFormatMatch);
                        if (matchReg != null && matchReg.Success && matchReg.Groups != null && matchReg.Groups.Count >= 1)
                        {
                            strDate = matchReg.Groups["DATE"].Value;
                            // The DATE group always has eight digits here, so these positional
                            // cuts stay in range and split yyyyMMdd into year, month and day.
                            strYear = strDate.Substring(0, 4);
                            strMonth = strDate.Substring(4, 2);
                            strDay = strDate.Substring(6, 2);
                            dateWork = new DateTime();
                            // 妥当な日付のとき
                            if (DateTime.TryParse(string.Format("{0}/{1}/{2} 00:00:00"
                                                              , strYear
                                                              , strMonth
                                                              , strDay), out dateWork)
                                                              && !SClsCommonUtil.IsEmptyDate(dateWork))
                            {
                                // リード専用オン
                                SClsCommonFile.SetAttribute(strPath, true, null);
                                // ファイル内容が無ければ削除
                                if (SClsCommonFile.GetRowCount(strPath) < 1)
                                {
                                    // A file with no rows is removed and skipped, so it never
                                    // takes up one of the PCST_MAX places.
                                    SClsCommonFile.FileDelete(strPath, true);
                                    continue;
                                }
                                // ファイル一覧更新
                                listFile.Add(new ClsCommonIDValue(dateWork.ToString("yyyyMMdd"), strPath, null, null, null, null));
                            }
                        }
                    }
                }
                // With 60 or fewer dated files, nothing is deleted.
                if (listFile == null || listFile.Count <= PCST_MAX)
                {
                    return;
                }
                // 日付降順に並び替え
                clsLists = listFile.OrderByDescending(d => d.ID.ToString()).ToArray();
                // Once sorted newest first, everything from index PCST_MAX onward is older than
                // the files kept. For example, with 63 files, indexes 60 to 62 (the three oldest)
                // are deleted.
                for (int i = PCST_MAX; i < clsLists.Length; i += 1)
                {
                    SClsCommonFile.FileDelete(clsLists[i].VALUE_1.ToString(), true);
                }
            }
            catch (Exception ex)
            {
                strWork = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strWork += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strWork += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strWork += "--------------------------------------------------" + Environment.NewLine;
                strWork += ex.Message;
                throw new Exception(strWork, ex);
            }
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="paramLog"></param>
        /// <param name="paramDispOnly">true：表示のみ false：書き込み + 表示</param>
        /// <exception cref="System.Exception"></exception>
        public void Output(string paramLog, bool paramDispOnly = false)
        {
            string[] strLines;
            string strText, strWork;
            try
            {
                if (SClsCommonUtil.IsNullValue(paramLog))
                {
                    return;
                }
                // ログデータが改行していた場合は分ける
                strLines = Regex.Split(paramLog, @"[\r\n]");
                if (strLines == null || strLines.Length < 1)
                {
                    return;
                }
                foreach (string strLine in strLines)
                {
                    if (!SClsCommonUtil.IsNullValue(strLine))
                    {
                        // ログファイル書き込み
                        strText = (paramDispOnly ? "<" : "[") + DateTime.Now.ToString("HH:mm:ss") + (paramDispOnly ? ">" : "]") + strLine.Trim();
                        Console.WriteLine(strText);
                        // Console-only lines never enter the buffer, so they never reach the file.
                        if (!paramDispOnly)
                        {
                            // バッファに追加(タイマーの書き込みと交互に使う)
                            lock (_objLock)
                            {
                                if (_listBuff == null)
                                {
                                    _listBuff = new List<string>();
                                }
                                _listBuff.Add(strText);
                            }
                        }
                    }
                }
                // バッファ書き込み処理実行
                lock (_objLock)
                {
                    // The batch write runs even after console-only calls, but it returns early
                    // unless five or more lines are waiting.
                    Output(false);
                }
            }
            catch (Exception ex)
            {
                strWork = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strWork += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strWork += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strWork += "--------------------------------------------------" + Environment.NewLine;
                strWork += ex.Message;
                throw new Exception(strWork, ex);
            }
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="paramFormat"></param>
        /// <param name="paramValue"></param>
        /// <param name="paramDispOnly">true：表示のみ false：書き込み + 表示</param>
        /// <exception cref="System.Exception"></exception>
        public void Output(string paramFormat, string paramValue, bool paramDispOnly = false)
        {
            try
            {
                // A null or empty format or value makes the call do nothing, with no console
                // output.
                if (SClsCommonUtil.IsNullValue(paramFormat) || SClsCommonUtil.IsNullValue(paramValue))
                {
                    return;
                }
                Output(paramFormat, new string[] { paramValue }, paramDispOnly);
            }
            catch (Exception ex)
            {
                string strWork;
                strWork = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strWork += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strWork += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strWork += "--------------------------------------------------" + Environment.NewLine;
                strWork += ex.Message;
                throw new Exception(strWork, ex);
            }
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="paramFormat"></param>
        /// <param name="paramValues"></param>
        /// <param name="paramDispOnly">true：表示のみ false：書き込み + 表示</param>
        /// <exception cref="System.Exception"></exception>
        public void Output(string paramFormat, string[] paramValues, bool paramDispOnly = false)
        {
            try
            {
                // An empty array is skipped here, so a format with no values is never logged
                // through this overload.
                if (SClsCommonUtil.IsNullValue(paramFormat) || paramValues == null || paramValues.Length < 1)
                {
                    return;
                }
                // The string[] is passed through array covariance as the params object[], so each
                // element fills its own placeholder: "{0}-{1}" with {"a","b"} gives "a-b". A
                // placeholder index beyond the array makes Format throw, and the catch below wraps
                // that error.
                Output(string.Format(paramFormat, paramValues), paramDispOnly);
            }
            catch (Exception ex)
            {
                string strWork;
                strWork = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strWork += Regex.Match(ex.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strWork += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
                strWork += "--------------------------------------------------" + Environment.NewLine;
                strWork += ex.Message;
                throw new Exception(strWork, ex);
            }
        }
        #endregion
    }
}
