/*
 * Static helpers of SClsCommonUtil: one splits a file into numbered pieces and writes a Windows
 * batch file that joins them again, and the others work with dates, forms, controls, shortcuts,
 * singletons and picker dialogs. The splitter does all its work inside the folder returned by
 * GetPathWork. It copies the source there, writes the pieces and the batch file there, and copies
 * them to the output folder; its finally block then deletes that folder. The four picker methods
 * follow one sequence: build the form, choose StartPosition and Location, show it modally, read
 * its selected value, then close and dispose it in finally. Every method catches any exception and
 * rethrows a plain System.Exception whose message adds the method name, the line number taken from
 * the stack trace and the exception type, with the original kept as InnerException.
 */
using System.Linq;

namespace ZenvoLin.Class.Static
{
    /// <summary>
    /// ユーティリティ群
    /// </summary>
    public static partial class SClsCommonUtil
    {
        #region 静的メソッド

        /// <summary>
        /// 指定ファイルを指定数に分割して取り扱いやすいファイルを作成します。
        /// </summary>
        /// <param name="paramTargetPath">分割対象ファイル名</param>
        /// <param name="paramOutputDir">分割対象ファイル格納ディレクトリ</param>
        /// <param name="paramSplitPiece">分割片数</param>
        public static void CreateFileJoinBatchPiece(string paramTargetPath, string paramOutputDir, int paramSplitPiece)
        {
            // These are declared outside the try so that the finally block can close the streams
            // and delete the work folder, wherever the method stops.
            string _strPathWork = null;
            System.IO.FileStream _fsSrc = null;
            System.IO.FileStream _fsDest = null;
            System.IO.StreamWriter _swBat = null;
            // Holds the file names (not full paths) of the pieces in the order they are created.
            // The batch commands and the final copy to the output folder both depend on this
            // order, and the batch file name is added last.
            var _lstPathName = new System.Collections.Generic.List<string>();

            try
            {
                #region 引数チェック

                // A missing or unnamed source, a source under 2 bytes, a missing output folder or
                // a count below 1 is a parameter error. A count of exactly 1 passes this check and
                // is rejected next with its own message.
                if (IsNullValue(paramTargetPath)
                 || !SClsCommonFile.IsFile(paramTargetPath)
                 || SClsCommonFile.GetSize(paramTargetPath) < 2
                 || IsNullValue(paramOutputDir)
                 || !SClsCommonDirectory.IsDirectory(paramOutputDir)
                 || paramSplitPiece < 1)
                {
                    throw new Error.ExCommonParameter();
                }

                if (paramSplitPiece < 2)
                {
                    throw new Error.ExCommonSystem("分割数は２以上を指定して下さい。");
                }

                #endregion

                #region 引数補正

                // Normalizes the output folder path in place, because file names are later
                // appended to it by plain string concatenation.
                SClsCommonDirectory.PathSeparator(ref paramOutputDir, false);

                #endregion

                #region 変数取得(1)

                var _intLengthSrc = SClsCommonFile.GetSize(paramTargetPath);
                // The base piece size is the source size divided by the count, rounded down. For a
                // 10,000-byte file in 3 pieces this is 3333, and the remainder is 1.
                var _intLengthDest = (long)System.Math.Floor((decimal)_intLengthSrc / (decimal)paramSplitPiece);

                // Happens when the count is larger than the file size; for example, 5 bytes in 10
                // pieces gives 0.
                if (_intLengthDest < 1)
                {
                    throw new Error.ExCommonSystem("分割サイズ不正。");
                }

                // The remainder is added to the size of the first piece only.
                var _intSurplusSize = _intLengthSrc % paramSplitPiece;

                #endregion

                #region 作業用フォルダ取得

                // Every piece and the batch file are first written here and only copied to the
                // output folder at the end.
                _strPathWork = SClsCommonDirectory.GetPathWork();

                if (IsNullValue(_strPathWork) || !SClsCommonDirectory.IsDirectory(_strPathWork))
                {
                    throw new Error.ExCommonSystem("作業用フォルダが不明。");
                }

                SClsCommonDirectory.PathSeparator(ref _strPathWork, false);

                #endregion

                #region 変数取得(2)

                var _strPath01 = paramTargetPath;
                // The source is copied into the work folder and the split loop reads the copy, so
                // the file at paramTargetPath is opened only by that copy.
                var _strPath01Work = _strPathWork + SClsCommonFile.GetName(_strPath01);

                #endregion

                #region ファイルコピー

                SClsCommonFile.FileCopy(_strPath01, _strPath01Work);

                #endregion

                #region ストリーム作成

                // The source copy is opened read-only; the loop reads it front to back in blocks.
                _fsSrc = new System.IO.FileStream(_strPath01Work, System.IO.FileMode.Open, System.IO.FileAccess.Read);

                #endregion

                #region 変数宣言(1)

                // _intIndex counts the pieces opened so far and numbers their file names from 1.
                // _intInnerBuffer is the running byte count of the current piece and is set back
                // to 0 when a piece is finished.
                int _intIndex = 0;
                long _intInnerBuffer = 0;

                // The start time and the time of the latest pass feed the elapsed-time check at
                // the top of the loop.
                var _lngMilliSecondStart = GetMilliSecond();
                var _lngMilliSecondNow = _lngMilliSecondStart;

                #endregion

                // Each pass reads one block of at most 9216 bytes and appends it to the current
                // piece, opening a new piece file when none is open. The loop ends when a read
                // returns no bytes, or when the elapsed-time check throws.
                while (true)
                {
                    // If the time between the start and the latest pass, as measured by
                    // GetMilliSecond, is more than Int32.MaxValue, the loop stops with a timeout.
                    if (System.Math.Abs(_lngMilliSecondNow - _lngMilliSecondStart) > System.Int32.MaxValue)
                    {
                        throw new Error.ExCommonTimeout(System.Int32.MaxValue);
                    }

                    // Target size of the current piece. Before the first piece is opened the index
                    // is 0, which is below 1. While it is open the index is 1, which is below 2.
                    // So the remainder is counted only for the first piece: 3334, 3333 and 3333
                    // bytes for 10,000 bytes in 3 pieces.
                    var _intSize = _intLengthDest
                                 + (_intIndex < (_fsDest == null ? 1 : 2) ? _intSurplusSize : 0);

                    byte[] _bytes = null;

                    // The block is counted before it is read, so the check below can tell whether
                    // a full block would run past the end of the piece.
                    _intInnerBuffer += 9216;

                    // With a piece size of 10,000, the first pass counts 9216 and reads a full
                    // block. The second pass counts 18,432, so only 9216 − 8432 = 784 bytes are
                    // read, which brings the piece to exactly 10,000.
                    if (_intInnerBuffer > _intSize)
                    {
                        var _tmpBufferSize = 9216 - (int)System.Math.Abs(_intInnerBuffer - _intSize);

                        // A result below 1 means the previous block already ended exactly on the
                        // piece boundary. The current piece is closed and the next pass starts
                        // the next piece with the count at zero.
                        if (_tmpBufferSize < 1)
                        {
                            CloseStream(ref _fsDest);
                            _intInnerBuffer = 0;
                            continue;
                        }
                        else
                        {
                            // Setting the count to 0 here also marks this block as the last one of
                            // the piece, so the piece is closed right after the write.
                            _intInnerBuffer = 0;
                            _bytes = new byte[_tmpBufferSize];
                        }
                    }
                    else
                    {
                        // The piece still has room for a whole block, so the count keeps growing
                        // and the piece stays open.
                        _bytes = new byte[9216];
                    }

                    // Read returns fewer bytes at the end of the source, so the last block of the
                    // last piece is usually shorter; only _intReadSize bytes are written.
                    int _intReadSize = _fsSrc.Read(_bytes, 0, _bytes.Length);

                    // End of source. The piece that is still open is closed after the loop.
                    if (_intReadSize < 1)
                    {
                        break;
                    }

                    if (_fsDest == null)
                    {
                        // The index is raised before the name is built, so the first piece is
                        // numbered 001.
                        _intIndex++;

                        // A piece name is GetName(path, false), a dot and the index as at least
                        // three digits: 001, 002 and so on, and 1000 once there are that many
                        // pieces.
                        var _strPathName = string.Format("{0}.{1}",
                                              SClsCommonFile.GetName(_strPath01, false),
                                              _intIndex.ToString("000"));

                        var _strPath02 = _strPathWork + _strPathName;

                        // CreateNew throws if a file with this name already exists in the work
                        // folder; it does not overwrite it.
                        _fsDest = new System.IO.FileStream(_strPath02, System.IO.FileMode.CreateNew, System.IO.FileAccess.Write);

                        // Only the bare name is stored, because the batch file refers to pieces
                        // relative to its own folder.
                        _lstPathName.Add(_strPathName);
                    }

                    _fsDest.Write(_bytes, 0, _intReadSize);

                    // A count of 0 here means the block just written finished the piece.
                    if (_intInnerBuffer < 1)
                    {
                        CloseStream(ref _fsDest);
                    }

                    // Updated after each pass for the elapsed-time check.
                    _lngMilliSecondNow = GetMilliSecond();
                }

                // Both streams are closed here so that every piece is complete on disk before the
                // batch file is built and the files are copied out.
                CloseStream(ref _fsSrc);
                CloseStream(ref _fsDest);

                #region バッチ作成

                // 進捗状況
                int _intPercent = (int)System.Math.Floor(100M / (decimal)_lstPathName.Count);

                // バッチ名
                var _strBatFileName = string.Format("ファイル結合({0}){1}",
                                            SClsCommonFile.GetName(_strPath01, false),
                                            System.DateTime.Now.ToString("yyyyMMddHHmmssfff"));
                // The batch name joins the source name and a timestamp down to milliseconds, so
                // each run gets its own batch and log names. The same base name with .bat names
                // the batch file and, with & escaped, the log file.
                var _strBatFileNameDsp = _strBatFileName + ".bat";
                // "&" is escaped with "^" because the log name is used in an unquoted SET line,
                // where a bare "&" would start a new command. The closing DEL quotes the plain
                // name.
                var _strLogFileNameDsp = _strBatFileName.Replace("&", "^&") + ".log";

                // コマンド文字列
                var _lstCommand = new System.Collections.Generic.List<string>();

                // @ECHO OFF hides the commands as they run. COLOR 79 sets the console colors shown
                // during the join.
                _lstCommand.Add("@ECHO OFF");
                _lstCommand.Add("COLOR 79");
                // The parentheses in the title are escaped with ^ so the console does not read
                // them as command grouping.
                _lstCommand.Add("TITLE ■ファイル結合^(分割数指定^)■");
                _lstCommand.Add("ECHO しばらくお待ち下さい.....");
                _lstCommand.Add("ECHO.");

                // ログファイル
                _lstCommand.Add(string.Format("SET LOG_FILE=.\\{0}", _strLogFileNameDsp));

                // 作業用フォルダ
                _lstCommand.Add("SET WORK_DIR=.\\work");

                // 作業用フォルダ削除
                _lstCommand.Add("IF EXIST #DC#%WORK_DIR%#DC# (RMDIR /S /Q #DC#%WORK_DIR%#DC#>NUL)");

                // 作業用フォルダ作成
                _lstCommand.Add("IF NOT EXIST #DC#%WORK_DIR%#DC# (MKDIR #DC#%WORK_DIR%#DC#>NUL)");
                // The work folder is removed and made again just above, so nothing from an earlier
                // interrupted run is mixed into this join; then it is hidden.
                _lstCommand.Add("ATTRIB +H #DC#%WORK_DIR%#DC#>NUL");

                #region 結合コマンド

                // 1ファイル目
                _lstCommand.Add(string.Format("COPY /B /V /Y #DC#.\\{0}#DC# #DC#%WORK_DIR%\\{0}#DC#>#DC#%LOG_FILE%#DC# || GOTO JOIN_END", _lstPathName[0]));
                // The first piece is moved into the work folder by a copy and a delete. Its COPY
                // writes the log with >, which starts a new log, and every later command appends
                // with >>.
                _lstCommand.Add(string.Format("DEL /F #DC#.\\{0}#DC#>>#DC#%LOG_FILE%#DC#", _lstPathName[0]));

                // ２ファイル目から最終ファイルまで
                for (int _indexCommand = 1; _indexCommand < _lstPathName.Count; _indexCommand++)
                {
                    // "%%" produces a literal percent sign in a batch file. With 3 pieces,
                    // _intPercent is floor(100 / 3) = 33, so the lines show 33% and then 66%.
                    _lstCommand.Add(string.Format("ECHO [{0}%%]", (_intPercent * _indexCommand).ToString("##0")));
                    // In binary mode, joins the running result (kept in work under the previous
                    // piece's name) with the next piece from the current folder, and saves it
                    // under the next piece's name. The old result and the source piece are then
                    // deleted. For A.001, A.002 and A.003, the joined file ends as work\A.003 and
                    // is then copied out as the original name.
                    _lstCommand.Add(string.Format("COPY /B /V /Y #DC#%WORK_DIR%\\{0}#DC#+#DC#.\\{1}#DC# #DC#%WORK_DIR%\\{1}#DC#>>#DC#%LOG_FILE%#DC# || GOTO JOIN_END", _lstPathName[_indexCommand - 1], _lstPathName[_indexCommand]));
                    _lstCommand.Add(string.Format("DEL /F #DC#%WORK_DIR%\\{0}#DC#>>#DC#%LOG_FILE%#DC#", _lstPathName[_indexCommand - 1]));
                    _lstCommand.Add(string.Format("DEL /F #DC#.\\{0}#DC#>>#DC#%LOG_FILE%#DC#", _lstPathName[_indexCommand]));
                }

                // 最終ファイル
                _lstCommand.Add(string.Format("COPY /B /V /Y #DC#%WORK_DIR%\\{0}#DC# #DC#.\\{1}#DC#>>#DC#%LOG_FILE%#DC# || GOTO JOIN_END", _lstPathName[_lstPathName.Count - 1], SClsCommonFile.GetName(_strPath01)));

                #endregion

                // 作業用フォルダ削除
                _lstCommand.Add("IF EXIST #DC#%WORK_DIR%#DC# (RMDIR /S /Q #DC#%WORK_DIR%#DC#>NUL)");

                // 終了コード
                // A failed COPY jumps here past every later DEL and the RMDIR, so the pieces and
                // the work folder are kept, and its ERRORLEVEL becomes RESULT.
                _lstCommand.Add(":JOIN_END");
                // The normal path also falls through to this label, so on success RESULT is the
                // error level left by the RMDIR line just before it.
                _lstCommand.Add("SET /A RESULT=%ERRORLEVEL%");
                // The result code is appended to the log on both paths.
                _lstCommand.Add("ECHO ERROR:%RESULT%>>#DC#%LOG_FILE%#DC#");

                _lstCommand.Add("ECHO.");
                // Both sides are quoted, because #DC# becomes a double quote when the file is
                // written, so the IF stays valid even if RESULT were empty.
                _lstCommand.Add("IF #DC#%RESULT%#DC# NEQ #DC#0#DC# (");
                // The tab only indents the commands inside the IF block of the batch file.
                _lstCommand.Add(string.Format("{0}COLOR 4E", SClsCommonInfo.GCST_CHAR_TAB));
                _lstCommand.Add(string.Format("{0}ECHO 結合エラー[%RESULT%]", SClsCommonInfo.GCST_CHAR_TAB));
                // On failure the window waits for a key press. The log, the remaining pieces and
                // the batch file are all kept.
                _lstCommand.Add(string.Format("{0}PAUSE", SClsCommonInfo.GCST_CHAR_TAB));
                _lstCommand.Add(") ELSE (");
                _lstCommand.Add(string.Format("{0}COLOR 1B", SClsCommonInfo.GCST_CHAR_TAB));
                _lstCommand.Add(string.Format("{0}ECHO 結合が完了しました。", SClsCommonInfo.GCST_CHAR_TAB));

                // Pings a host name built from %RANDOM% values with a 2000 ms timeout and discards
                // the output. This gives a short pause so the completion message can be read
                // before the colors change.
                _lstCommand.Add(string.Format("{0}PING -n 1 -w 2000 #DC#localhost.%RANDOM%.%RANDOM%.%RANDOM%#DC#>NUL", SClsCommonInfo.GCST_CHAR_TAB));
                _lstCommand.Add(string.Format("{0}COLOR 01", SClsCommonInfo.GCST_CHAR_TAB));
                // On success the log is deleted under its plain, unescaped name, and then the
                // batch file deletes itself.
                _lstCommand.Add(string.Format("{0}DEL /F #DC#.\\{1}#DC#>NUL", SClsCommonInfo.GCST_CHAR_TAB, _strBatFileName + ".log"));
                _lstCommand.Add(string.Format("{0}DEL /F #DC#.\\{1}#DC#>NUL", SClsCommonInfo.GCST_CHAR_TAB, _strBatFileNameDsp));

                // 終了コードで終了すると開いていたか分からないのでホワイトに戻しておく。
                _lstCommand.Add(")");
                // EXIT %RESULT% passes the join result out as the batch file's exit code.
                _lstCommand.Add("COLOR");
                _lstCommand.Add("EXIT %RESULT%");

                // バッチファイル作成
                var _strPath03 = _strPathWork + _strBatFileNameDsp;
                // The batch file is created in the work folder beside the pieces, under the same
                // display name it keeps in the output folder.
                _swBat = SClsCommonFile.FileOpenWrite(_strPath03);

                // The commands are joined with Environment.NewLine, and every #DC# placeholder is
                // replaced with SClsCommonInfo.GCST_CHAR_DOUBLEQUOTATION in one pass as the text
                // is written.
                _swBat.WriteLine(string.Join(System.Environment.NewLine, _lstCommand.ToArray()).Replace("#DC#", SClsCommonInfo.GCST_CHAR_DOUBLEQUOTATION));

                // Closed before the copy below, so the copied batch file contains the full text.
                CloseStream(ref _swBat);

                #region ファイルコピー

                // リストにバッチファイル名を追加
                _lstPathName.Add(_strBatFileNameDsp);

                // 出力フォルダへ出力
                foreach (var _strName in _lstPathName)
                {
                    // Each piece, and then the batch file, is copied from the work folder to the
                    // output folder under the same name. FileCopy gets a third argument of true
                    // here, which the first copy into the work folder did not pass.
                    _strPath01 = _strPathWork + _strName;
                    _strPath01Work = paramOutputDir + _strName;

                    SClsCommonFile.FileCopy(_strPath01, _strPath01Work, true);
                }

                #endregion

                #endregion
            }
            catch (System.Exception _er)
            {
                #region 例外

                // The message lists the declaring type and method, the "行 n" line marker matched
                // at the end of the trimmed stack trace (empty if there is no match), the
                // exception type, a separator and the original message.
                string _strMessage =
                    "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine
                  + System.Text.RegularExpressions.Regex.Match(_er.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine
                  + "エラー種類：" + _er.GetType().Name + System.Environment.NewLine
                  + "--------------------------------------------------" + System.Environment.NewLine
                  + _er.Message;

                // The original exception is kept as InnerException, so its type and stack remain
                // available under this wrapper.
                throw new System.Exception(_strMessage, _er);

                #endregion
            }
            finally
            {
                #region 終了処理

                // Closing again here covers every exit: on success they are already closed, and on
                // failure any stream left open is released.
                CloseStream(ref _fsSrc);
                CloseStream(ref _fsDest);
                CloseStream(ref _swBat);

                // The work folder is deleted together with its contents on success and on failure.
                // Only files already copied to the output folder remain.
                if (!IsNullValue(_strPathWork) && SClsCommonDirectory.IsDirectory(_strPathWork))
                {
                    SClsCommonDirectory.DirectoryDelete(_strPathWork, true, false);
                }

                #endregion
            }
        }

        /// <summary>
        /// 両日付間の月差を取得します。
        /// </summary>
        /// <param name="paramDateFrom">日付From</param>
        /// <param name="paramDateTo">日付To</param>
        /// <returns>月差</returns>
        public static int MonthDiff(System.DateTime paramDateFrom, System.DateTime paramDateTo)
        {
            try
            {
                #region 変数宣言

                // Records whether the dates were swapped, so the sign of the result can be put
                // back at the end.
                var _blReverse = false;

                #endregion

                #region 引数チェック

                // Dates that IsEmptyDate reports as empty are rejected as parameter errors.
                if (IsEmptyDate(paramDateFrom)
                 || IsEmptyDate(paramDateTo))
                {
                    throw new Error.ExCommonParameter();
                }

                #endregion

                #region 日付From＞日付Toの調整

                // When DateCompare returns a positive value, the two dates are swapped so the
                // calculation below always subtracts in one direction.
                if (DateCompare(paramDateFrom, paramDateTo) > 0)
                {
                    _blReverse = true;

                    var _dtTmp = paramDateFrom;
                    paramDateFrom = paramDateTo;
                    paramDateTo = _dtTmp;
                }

                #endregion

                #region 戻り値生成

                // Only month boundaries are counted; the day is ignored. So 2023-01-31 to
                // 2023-02-01 gives 1, and 2023-02-01 to 2023-02-28 gives 0. With From 2024-11-15
                // and To 2023-02-10, the swap gives 11 + (2024 − 2023) × 12 − 2 = 21.
                var _intResult = ((paramDateTo.Month)
                               + (paramDateTo.Year - paramDateFrom.Year) * 12
                               - (paramDateFrom.Month));

                // The sign is restored for swapped input, so the example above returns −21.
                return _intResult * (_blReverse ? -1 : 1);

                #endregion
            }
            catch (System.Exception _er)
            {
                #region 例外

                // Same wrapping as every method here: location, stack-trace line marker and
                // exception type are added, and the original is kept as the inner exception.
                string _strMessage =
                    "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine
                  + System.Text.RegularExpressions.Regex.Match(_er.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine
                  + "エラー種類：" + _er.GetType().Name + System.Environment.NewLine
                  + "--------------------------------------------------" + System.Environment.NewLine
                  + _er.Message;

                throw new System.Exception(_strMessage, _er);

                #endregion
            }
        }

        /// <summary>
        /// 現在、最上位のアクティブな子フォーム(Visible=true)を取得します。
        /// </summary>
        /// <returns>子フォーム</returns>
        public static System.Windows.Forms.Form FindActiveWindow()
        {
            try
            {
                #region 現在、アクティブ状態および可視状態のある子フォームを戻す

                // The application's active form is returned only while it is visible; a hidden
                // active form falls through to the search below.
                if (System.Windows.Forms.Form.ActiveForm != null
                 && System.Windows.Forms.Form.ActiveForm.Visible)
                {
                    return System.Windows.Forms.Form.ActiveForm;
                }

                #endregion

                // No open forms means no candidate, so null is returned.
                if (System.Windows.Forms.Application.OpenForms == null
                 || System.Windows.Forms.Application.OpenForms.Count < 1)
                {
                    return null;
                }

                #region オープン中の子フォームの中から可視状態のある子フォームを戻す

                // Walks OpenForms from the last index down and returns the first visible form, so
                // later entries win over earlier ones. Hidden forms are skipped, and null means
                // every open form is hidden.
                for (int _intIndex = System.Windows.Forms.Application.OpenForms.Count - 1; _intIndex >= 0; _intIndex--)
                {
                    var _frmResult = System.Windows.Forms.Application.OpenForms[_intIndex];

                    if (_frmResult.Visible)
                    {
                        return _frmResult;
                    }
                }

                return null;

                #endregion
            }
            catch (System.Exception _er)
            {
                #region 例外

                // Wrapped the same way as in the other methods.
                string _strMessage =
                    "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine
                  + System.Text.RegularExpressions.Regex.Match(_er.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine
                  + "エラー種類：" + _er.GetType().Name + System.Environment.NewLine
                  + "--------------------------------------------------" + System.Environment.NewLine
                  + _er.Message;

                throw new System.Exception(_strMessage, _er);

                #endregion
            }
        }

        /// <summary>
        /// コントロールの階層位置を取得します。
        /// </summary>
        /// <param name="paramControl">対象部品</param>
        /// <returns>階層位置(1～)</returns>
        public static int ControlLevel(System.Windows.Forms.Control paramControl)
        {
            try
            {
                #region 引数チェック

                // A null control is a parameter error, not level 0.
                if (paramControl == null)
                {
                    throw new Error.ExCommonParameter();
                }

                #endregion

                // A control with no parent is level 1, and each ancestor adds one. A button inside
                // a panel on a top-level form gives 3.
                int _intResult = 1;

                System.Windows.Forms.Control _ctrlParent = paramControl.Parent;

                // Follows Parent links until one is null, counting each ancestor on the way.
                while (_ctrlParent != null)
                {
                    _intResult++;
                    _ctrlParent = _ctrlParent.Parent;
                }

                return _intResult;
            }
            catch (System.Exception _er)
            {
                #region 例外

                string _strMessage =
                    "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine
                  + System.Text.RegularExpressions.Regex.Match(_er.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine
                  + "エラー種類：" + _er.GetType().Name + System.Environment.NewLine
                  + "--------------------------------------------------" + System.Environment.NewLine
                  + _er.Message;

                throw new System.Exception(_strMessage, _er);

                #endregion
            }
        }

        /// <summary>
        /// 指定部品群を座標順に並べ替えて戻します。
        /// </summary>
        /// <param name="paramControls">対象部品群</param>
        /// <param name="paramDesc">降順ならばtrue</param>
        /// <returns>並び替え済み部品群</returns>
        public static System.Windows.Forms.Control[] ControlSort(System.Windows.Forms.Control[] paramControls, bool paramDesc = false)
        {
            try
            {
                #region ソート判定値作成

                #region 引数チェック

                // A null or empty array is a parameter error.
                if (paramControls == null
                 || paramControls.Length < 1)
                {
                    throw new Error.ExCommonParameter();
                }

                #endregion

                System.Collections.Generic.List<ClsCommonControlSort> _lstControl = new System.Collections.Generic.List<ClsCommonControlSort>();

                // Null entries are skipped without error, so the result can be shorter than the
                // input.
                foreach (System.Windows.Forms.Control _ctrl in paramControls)
                {
                    if (_ctrl != null)
                    {
                        _lstControl.Add(new ClsCommonControlSort(_ctrl));
                    }
                }

                // An array made only of null entries is an error, not an empty result.
                if (_lstControl == null
                 || _lstControl.Count < 1)
                {
                    throw new Error.ExCommonSystem("ソート可能部品がありません。");
                }

                #endregion

                #region 並べ替え

                System.Collections.Generic.List<ClsCommonControlSort> _lstControlSort = null;

                if (paramDesc)
                {
                    // Sorting uses SortValue, which ClsCommonControlSort computes from each
                    // control. LINQ ordering is stable, so controls with equal SortValue keep
                    // their input order in both directions.
                    _lstControlSort = _lstControl.OrderByDescending(c => c.SortValue).ToList();
                }
                else
                {
                    _lstControlSort = _lstControl.OrderBy(c => c.SortValue).ToList();
                }

                System.Collections.Generic.List<System.Windows.Forms.Control> _lstResult = new System.Collections.Generic.List<System.Windows.Forms.Control>();

                foreach (ClsCommonControlSort _ctrl in _lstControlSort)
                {
                    // Unwraps each sort entry back to the control it was built from, in sorted
                    // order.
                    _lstResult.Add(_ctrl.Ctrl);
                }

                #endregion

                // The result is a new array; the input array is not reordered.
                return (_lstResult == null || _lstResult.Count < 1 ? null : _lstResult.ToArray());
            }
            catch (System.Exception _er)
            {
                #region 例外

                string _strMessage =
                    "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine
                  + System.Text.RegularExpressions.Regex.Match(_er.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine
                  + "エラー種類：" + _er.GetType().Name + System.Environment.NewLine
                  + "--------------------------------------------------" + System.Environment.NewLine
                  + _er.Message;

                throw new System.Exception(_strMessage, _er);

                #endregion
            }
        }

        /// <summary>
        /// 指定パスのショートカットを作成します。
        /// </summary>
        /// <param name="paramPathTarget">ターゲットフルパス</param>
        /// <param name="paramOutputDir">出力先ディレクトリ</param>
        /// <returns>ショートカットフルパス</returns>
        public static string CreateShortcut(string paramPathTarget, string paramOutputDir = null)
        {
            try
            {
                #region 引数チェック

                // The target must exist as a file or a folder. The output folder may be left
                // empty, but if it is given it must be an existing folder.
                if (IsNullValue(paramPathTarget)
                 || (
                    (!SClsCommonFile.IsFile(paramPathTarget) && !SClsCommonDirectory.IsDirectory(paramPathTarget))
                    || (!IsNullValue(paramOutputDir) && !SClsCommonDirectory.IsDirectory(paramOutputDir))))
                {
                    throw new Error.ExCommonParameter();
                }

                #endregion

                // A file check comes first, so a path that is a file goes to the file version and
                // a folder goes to the folder version; the output folder is passed on unchanged.
                if (SClsCommonFile.IsFile(paramPathTarget))
                {
                    return SClsCommonFile.CreateShortcut(paramPathTarget, paramOutputDir);
                }
                else if (SClsCommonDirectory.IsDirectory(paramPathTarget))
                {
                    return SClsCommonDirectory.CreateShortcut(paramPathTarget, paramOutputDir);
                }
                else
                {
                    // Reached only if the target no longer exists as a file or a folder between
                    // the check above and this point.
                    throw new Error.ExCommonSystem("作成対象が不明。[{0}]", paramPathTarget);
                }
            }
            catch (System.Exception _er)
            {
                #region 例外

                string _strMessage =
                    "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine
                  + System.Text.RegularExpressions.Regex.Match(_er.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine
                  + "エラー種類：" + _er.GetType().Name + System.Environment.NewLine
                  + "--------------------------------------------------" + System.Environment.NewLine
                  + _er.Message;

                throw new System.Exception(_strMessage, _er);

                #endregion
            }
        }

        /// <summary>
        /// 利用した全シングルトンクラスをDisposeします。
        /// </summary>
        /// <param name="paramLogDispose">ログクラスも破棄するならばtrue(破棄した場合はログ出力できません)</param>
        public static void DisposeSingleton(bool paramLogDispose = true)
        {
            try
            {
                #region 破棄

                // Disposes STClsCommonDateCalc, STClsCommonString and STClsCommonWareki. The log
                // singleton comes last and only on request, so passing false leaves logging usable
                // afterwards.
                Singleton.STClsCommonDateCalc.DoDispose();
                Singleton.STClsCommonString.DoDispose();
                Singleton.STClsCommonWareki.DoDispose();

                if (paramLogDispose)
                {
                    Singleton.STClsCommonLog.DoDispose();
                }

                #endregion

                #region ガベージ・コレクション

                // Requests a full garbage collection after the disposals.
                System.GC.Collect();

                #endregion
            }
            catch (System.Exception _er)
            {
                #region 例外

                string _strMessage =
                    "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine
                  + System.Text.RegularExpressions.Regex.Match(_er.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine
                  + "エラー種類：" + _er.GetType().Name + System.Environment.NewLine
                  + "--------------------------------------------------" + System.Environment.NewLine
                  + _er.Message;

                throw new System.Exception(_strMessage, _er);

                #endregion
            }
        }

        /// <summary>
        /// 「共通日付選択画面」をコールします。
        /// </summary>
        /// <param name="resultDate">選択日付(未選択時は初期値)</param>
        /// <param name="paramDefaultDate">初期表示日付(空白可)</param>
        /// <param name="paramMessage">メッセージ(表示しない場合は空白可)</param>
        /// <param name="paramShowMousePosition">表示位置(マウス／中央)</param>
        /// <param name="paramOwnerForm">親フォーム(モーダル表示する場合は指定。モードレスで親フォームが不要な場合は空白でOK)</param>
        /// <returns>選択されたらtrue</returns>
        public static bool CallCalendar(out System.DateTime resultDate,
                                        System.DateTime paramDefaultDate = new System.DateTime(),
                                        string paramMessage = null,
                                        bool paramShowMousePosition = true,
                                        System.Windows.Forms.Form paramOwnerForm = null)
        {
            // Declared outside the try so that finally can close and dispose the form whether
            // showing it succeeded or threw.
            Window.FrmCommonCalendar _frmCalendar = null;

            try
            {
                #region 共通日付選択画面起動

                // The out value starts as default(DateTime); the form's selection replaces it only
                // after the dialog has closed.
                resultDate = new System.DateTime();
                _frmCalendar = new Window.FrmCommonCalendar(paramDefaultDate, paramMessage);

                // Places the dialog's top-left corner at the mouse cursor's screen position;
                // otherwise it is centered on the screen.
                if (paramShowMousePosition)
                {
                    _frmCalendar.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                    _frmCalendar.Location = new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X,
                                                                     System.Windows.Forms.Cursor.Position.Y);
                }
                else
                {
                    _frmCalendar.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                }

                // The dialog is modal either way; paramOwnerForm, when given, becomes its owner.
                if (paramOwnerForm == null)
                {
                    _frmCalendar.ShowDialog();
                }
                else
                {
                    _frmCalendar.ShowDialog(paramOwnerForm);
                }

                #endregion

                #region 戻り値生成

                // SelectedDate is passed out even when the method returns false. The return is
                // true only when IsEmptyDate does not report the selected date as empty.
                resultDate = _frmCalendar.SelectedDate;

                return !IsEmptyDate(resultDate);

                #endregion
            }
            catch (System.Exception _er)
            {
                #region 例外

                string _strMessage =
                    "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine
                  + System.Text.RegularExpressions.Regex.Match(_er.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine
                  + "エラー種類：" + _er.GetType().Name + System.Environment.NewLine
                  + "--------------------------------------------------" + System.Environment.NewLine
                  + _er.Message;

                throw new System.Exception(_strMessage, _er);

                #endregion
            }
            finally
            {
                #region 終了処理

                // Close, Dispose and dropping the reference run on both success and failure.
                if (_frmCalendar != null)
                {
                    _frmCalendar.Close();
                    _frmCalendar.Dispose();
                    System.GC.ReRegisterForFinalize(_frmCalendar);
                    _frmCalendar = null;
                }

                #endregion
            }
        }

        /// <summary>
        /// 「共通年月選択画面」をコールします。
        /// </summary>
        /// <param name="paramDefaultYYYYMM">初期表示月(空白可)</param>
        /// <param name="paramMessage">メッセージ(表示しない場合は空白可)</param>
        /// <param name="paramModeNendo">年度選択</param>
        /// <param name="paramReturnWareki">戻り文字列が和暦で良いならばtrue</param>
        /// <param name="paramShowMousePosition">表示位置(マウス／中央)</param>
        /// <param name="paramOwnerForm">親フォーム(モーダル表示する場合は指定。モードレスで親フォームが不要な場合は空白でOK)</param>
        /// <returns>YYYY/MM(選択されなかった場合は空白)</returns>
        public static string CallMonthCalendar(string paramDefaultYYYYMM = null,
                                               string paramMessage = null,
                                               bool paramModeNendo = false,
                                               bool paramReturnWareki = false,
                                               bool paramShowMousePosition = true,
                                               System.Windows.Forms.Form paramOwnerForm = null)
        {
            // Declared outside the try so the finally block can close and dispose it.
            Window.FrmCommonMonthlyCalendar _frmMonthlyCalendar = null;

            try
            {
                #region 共通年月選択画面起動

                // The default year-month, the message and the year-selection mode are passed
                // straight to the form.
                _frmMonthlyCalendar = new Window.FrmCommonMonthlyCalendar(paramDefaultYYYYMM, paramMessage, paramModeNendo);

                if (paramShowMousePosition)
                {
                    _frmMonthlyCalendar.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                    _frmMonthlyCalendar.Location = new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X,
                                                                            System.Windows.Forms.Cursor.Position.Y);
                }
                else
                {
                    _frmMonthlyCalendar.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                }

                if (paramOwnerForm == null)
                {
                    _frmMonthlyCalendar.ShowDialog();
                }
                else
                {
                    _frmMonthlyCalendar.ShowDialog(paramOwnerForm);
                }

                #endregion

                #region 戻り値生成

                // Returns the form's Wareki or slash-style year-month string, chosen by
                // paramReturnWareki. It is read before finally disposes the form.
                return (paramReturnWareki ? _frmMonthlyCalendar.SelectedYYYYMMWareki
                                          : _frmMonthlyCalendar.SelectedYYYYMMSlash);

                #endregion
            }
            catch (System.Exception _er)
            {
                #region 例外

                string _strMessage =
                    "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine
                  + System.Text.RegularExpressions.Regex.Match(_er.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine
                  + "エラー種類：" + _er.GetType().Name + System.Environment.NewLine
                  + "--------------------------------------------------" + System.Environment.NewLine
                  + _er.Message;

                throw new System.Exception(_strMessage, _er);

                #endregion
            }
            finally
            {
                #region 終了処理

                // Cleanup runs whether the dialog returned normally or threw.
                if (_frmMonthlyCalendar != null)
                {
                    _frmMonthlyCalendar.Close();
                    _frmMonthlyCalendar.Dispose();
                    System.GC.ReRegisterForFinalize(_frmMonthlyCalendar);
                    _frmMonthlyCalendar = null;
                }

                #endregion
            }
        }

        /// <summary>
        /// 「共通年月選択画面」をコールします。
        /// </summary>
        /// <param name="paramDefaultYYYYMM">初期表示月(空白可)</param>
        /// <param name="paramMessage">メッセージ(表示しない場合は空白可)</param>
        /// <param name="paramModeNendo">年度選択 </param>
        /// <param name="paramReturnWareki">戻り文字列が和暦で良いならばtrue</param>
        /// <param name="paramOwnerControl">親フォームか部品(親フォーム部品とした指定)</param>
        /// <param name="paramPosition">親フォーム部品基準の表示位置</param>
        /// <returns>YYYY/MM(選択されなかった場合は空白)</returns>
        public static string CallMonthCalendar(string paramDefaultYYYYMM = null,
                                               string paramMessage = null,
                                               bool paramModeNendo = false,
                                               bool paramReturnWareki = false,
                                               System.Windows.Forms.Control paramOwnerControl = null,
                                               EnumCommon.CalendarPosition paramPosition = EnumCommon.CalendarPosition.RIGHT)
        {
            // Declared outside the try so the finally block can close and dispose it.
            Window.FrmCommonMonthlyCalendar _frmMonthlyCalendar = null;

            try
            {
                #region 変数宣言

                // Stays null unless a non-form control is given, and then the dialog is shown
                // without an owner.
                System.Windows.Forms.Form _frmOwner = null;

                #endregion

                #region 親フォーム取得

                // GetParentForm is called only for controls that are not forms. When a Form is
                // passed, _frmOwner stays null, so the dialog has no owner and is centered.
                if (paramOwnerControl != null
                 && !(paramOwnerControl is System.Windows.Forms.Form))
                {
                    _frmOwner = GetParentForm(paramOwnerControl);
                }

                #endregion

                #region 共通年月選択画面起動

                _frmMonthlyCalendar = new Window.FrmCommonMonthlyCalendar(paramDefaultYYYYMM, paramMessage, paramModeNendo);

                // The dialog is centered when there is no control, when it is hidden, or when it
                // is a Form; only a visible control that is not a form sets the position.
                if (paramOwnerControl == null
                 || !paramOwnerControl.Visible
                 || paramOwnerControl is System.Windows.Forms.Form)
                {
                    _frmMonthlyCalendar.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                }
                else
                {
                    _frmMonthlyCalendar.StartPosition = System.Windows.Forms.FormStartPosition.Manual;

                    int _intX = -1;
                    int _intY = -1;

                    // Screen coordinates of the control's top-left corner, the base for every
                    // placement below.
                    var _ptParent = paramOwnerControl.PointToScreen(new System.Drawing.Point(0, 0));

                    // Example: a control at screen (100, 200) sized 80×20 with a 250×300 dialog
                    // gives LEFT (−150, 200), LOWER (100, 220), UPPER (100, −100), CENTER (140,
                    // 210) and RIGHT (180, 200).
                    if (paramPosition == EnumCommon.CalendarPosition.LEFT)
                    {
                        _intX = _ptParent.X - _frmMonthlyCalendar.Size.Width;
                        _intY = _ptParent.Y;
                    }
                    else if (paramPosition == EnumCommon.CalendarPosition.LOWER)
                    {
                        _intX = _ptParent.X;
                        _intY = _ptParent.Y + paramOwnerControl.Size.Height;
                    }
                    else if (paramPosition == EnumCommon.CalendarPosition.UPPER)
                    {
                        _intX = _ptParent.X;
                        _intY = _ptParent.Y - _frmMonthlyCalendar.Size.Height;
                    }
                    else if (paramPosition == EnumCommon.CalendarPosition.CENTER)
                    {
                        _intX = _ptParent.X + paramOwnerControl.Size.Width / 2;
                        _intY = _ptParent.Y + paramOwnerControl.Size.Height / 2;
                    }
                    else
                    {
                        // RIGHT, and any value not handled above, put the dialog against the
                        // control's right edge, top-aligned.
                        _intX = _ptParent.X + paramOwnerControl.Size.Width;
                        _intY = _ptParent.Y;
                    }

                    // The position is not limited to the screen, so LEFT or UPPER near an edge can
                    // give negative coordinates.
                    _frmMonthlyCalendar.Location = new System.Drawing.Point(_intX, _intY);
                }

                // The dialog is modal in both cases; only the owner differs.
                if (_frmOwner == null)
                {
                    _frmMonthlyCalendar.ShowDialog();
                }
                else
                {
                    _frmMonthlyCalendar.ShowDialog(_frmOwner);
                }

                #endregion

                #region 戻り値生成

                // The value is read before finally disposes the form. As in the other overload,
                // paramReturnWareki picks the Wareki or the slash form.
                return (paramReturnWareki ? _frmMonthlyCalendar.SelectedYYYYMMWareki
                                          : _frmMonthlyCalendar.SelectedYYYYMMSlash);

                #endregion
            }
            catch (System.Exception _er)
            {
                #region 例外

                string _strMessage =
                    "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine
                  + System.Text.RegularExpressions.Regex.Match(_er.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine
                  + "エラー種類：" + _er.GetType().Name + System.Environment.NewLine
                  + "--------------------------------------------------" + System.Environment.NewLine
                  + _er.Message;

                throw new System.Exception(_strMessage, _er);

                #endregion
            }
            finally
            {
                #region 終了処理

                // Cleanup runs whether the dialog returned normally or threw.
                if (_frmMonthlyCalendar != null)
                {
                    _frmMonthlyCalendar.Close();
                    _frmMonthlyCalendar.Dispose();
                    System.GC.ReRegisterForFinalize(_frmMonthlyCalendar);
                    _frmMonthlyCalendar = null;
                }

                #endregion
            }
        }

        /// <summary>
        /// 「共通日付選択画面」をコールします。
        /// </summary>
        /// <param name="resultDate">選択日付(未選択時は初期値)</param>
        /// <param name="paramDefaultDate">初期表示日付(空白可)</param>
        /// <param name="paramMessage">メッセージ(表示しない場合は空白可)</param>
        /// <param name="paramOwnerControl">親フォームか部品(親フォーム部品とした指定)</param>
        /// <param name="paramPosition">親フォーム部品基準の表示位置</param>
        /// <returns>選択されたらtrue</returns>
        public static bool CallCalendar(out System.DateTime resultDate,
                                        System.DateTime paramDefaultDate = new System.DateTime(),
                                        string paramMessage = null,
                                        System.Windows.Forms.Control paramOwnerControl = null,
                                        EnumCommon.CalendarPosition paramPosition = EnumCommon.CalendarPosition.RIGHT)
        {
            // Declared outside the try so the finally block can close and dispose the form.
            Window.FrmCommonCalendar _frmCalendar = null;

            try
            {
                #region 変数宣言

                // The out value starts as default(DateTime) and is replaced after the dialog
                // closes.
                resultDate = new System.DateTime();
                System.Windows.Forms.Form _frmOwner = null;

                #endregion

                #region 親フォーム取得

                // As in the year-month version, a Form passed as the control gives no owner, and a
                // plain control gives its parent form as the owner.
                if (paramOwnerControl != null
                 && !(paramOwnerControl is System.Windows.Forms.Form))
                {
                    _frmOwner = GetParentForm(paramOwnerControl);
                }

                #endregion

                #region 共通日付選択画面起動

                _frmCalendar = new Window.FrmCommonCalendar(paramDefaultDate, paramMessage);

                // Centered with no control, a hidden control or a Form; otherwise placed around
                // the visible control.
                if (paramOwnerControl == null
                 || !paramOwnerControl.Visible
                 || paramOwnerControl is System.Windows.Forms.Form)
                {
                    _frmCalendar.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                }
                else
                {
                    _frmCalendar.StartPosition = System.Windows.Forms.FormStartPosition.Manual;

                    int _intX = -1;
                    int _intY = -1;

                    // The control's top-left corner in screen coordinates; every placement below
                    // is measured from it.
                    var _ptParent = paramOwnerControl.PointToScreen(new System.Drawing.Point(0, 0));

                    // LEFT and UPPER subtract the dialog's own width or height, LOWER adds the
                    // control's height, and CENTER puts the dialog's corner at the control's
                    // midpoint.
                    if (paramPosition == EnumCommon.CalendarPosition.LEFT)
                    {
                        _intX = _ptParent.X - _frmCalendar.Size.Width;
                        _intY = _ptParent.Y;
                    }
                    else if (paramPosition == EnumCommon.CalendarPosition.LOWER)
                    {
                        _intX = _ptParent.X;
                        _intY = _ptParent.Y + paramOwnerControl.Size.Height;
                    }
                    else if (paramPosition == EnumCommon.CalendarPosition.UPPER)
                    {
                        _intX = _ptParent.X;
                        _intY = _ptParent.Y - _frmCalendar.Size.Height;
                    }
                    else if (paramPosition == EnumCommon.CalendarPosition.CENTER)
                    {
                        _intX = _ptParent.X + paramOwnerControl.Size.Width / 2;
                        _intY = _ptParent.Y + paramOwnerControl.Size.Height / 2;
                    }
                    else
                    {
                        _intX = _ptParent.X + paramOwnerControl.Size.Width;
                        _intY = _ptParent.Y;
                    }

                    // No limit to the screen area is applied to this location.
                    _frmCalendar.Location = new System.Drawing.Point(_intX, _intY);
                }

                if (_frmOwner == null)
                {
                    _frmCalendar.ShowDialog();
                }
                else
                {
                    _frmCalendar.ShowDialog(_frmOwner);
                }

                #endregion

                #region 戻り値生成

                // The selected date is passed out even when the method returns false.
                resultDate = _frmCalendar.SelectedDate;

                // Returns true only when IsEmptyDate does not report the selected date as empty.
                return !IsEmptyDate(resultDate);

                #endregion
            }
            catch (System.Exception _er)
            {
                #region 例外

                // Wrapped the same way as the other methods, with the original kept as the inner
                // exception.
                string _strMessage =
                    "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine
                  + System.Text.RegularExpressions.Regex.Match(_er.StackTrace.Trim(), "行 +\\d{1,}$").Value + System.Environment.NewLine
                  + "エラー種類：" + _er.GetType().Name + System.Environment.NewLine
                  + "--------------------------------------------------" + System.Environment.NewLine
                  + _er.Message;

                throw new System.Exception(_strMessage, _er);

                #endregion
            }
            finally
            {
                #region 終了処理

                // The form is closed and disposed whether the dialog completed or an exception
                // occurred.
                if (_frmCalendar != null)
                {
                    _frmCalendar.Close();
                    _frmCalendar.Dispose();
                    System.GC.ReRegisterForFinalize(_frmCalendar);
                    _frmCalendar = null;
                }

                #endregion
            }
        }

        #endregion
    }
}
