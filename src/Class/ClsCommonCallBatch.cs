/*
 * Runs a batch file as a child process, waits for it to finish and returns its exit code. The
 * process is held in the inherited _objProcess field, so one instance can run only one batch at a
 * time, and ProcessDispose is called in finally only once a process has been started. A timeout
 * below 1 waits with no limit. A timeout that expires, or an InvalidOperationException while
 * waiting, gives int.MinValue instead of an exit code. Any other error is rethrown wrapped, with a
 * message naming the class, method, source line and exception type.
 */
using System;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Reflection;

namespace ZenvoLin.Class
{
    /// <summary>
    /// バッチコールクラス
    /// </summary>
    internal sealed class ClsCommonCallBatch : Abstract.AClsCommonProcess
    {
        /// <summary>
        /// コンストラクタ
        /// </summary> 
        internal ClsCommonCallBatch()
            : base()
        {
        }

        /// <summary>
        /// バッチ実行
        /// </summary>
        /// <param name="paramBatchPath">バッチファイルパス</param>
        /// <param name="paramWindowStyle">呼出ウィンドウスタイル</param>
        /// <param name="paramTimeoutMilliSecond">タイムアウトミリ秒（１以下無限まち）</param>
        /// <returns>実行環境の戻り値</returns>
        internal int Execute(string paramBatchPath, ProcessWindowStyle paramWindowStyle = ProcessWindowStyle.Hidden, int paramTimeoutMilliSecond = -1)
        {
            bool booIsCreateProcess = false;
            try
            {
                //引数ﾁｪｯｸ
                if (Static.SClsCommonUtil.IsNullValue(paramBatchPath) == true || Static.SClsCommonFile.IsFile(paramBatchPath) == false) { throw new Error.ExCommonParameter(); }
                // A non-null _objProcess means another run on this instance has not been released
                // yet; refusing here keeps that process from being overwritten.
                if (this._objProcess != null) { throw new Error.ExCommonSystem("プロセス使用中のため実行できません。"); }
                //実行
                string strBatchPath = Static.SClsCommonUtil.ConvPath(paramBatchPath);
                // The batch runs with its own folder as working directory, so relative paths
                // inside it resolve next to the batch file.
                string strWorkingDir = Static.SClsCommonUtil.ConvPath(Static.SClsCommonFile.FileDirectory(paramBatchPath));
                ProcessStartInfo psInfo = new ProcessStartInfo(strBatchPath);//引数に実行するファイルを指定
                psInfo.WorkingDirectory = strWorkingDir;
                // Only Hidden suppresses the console window; every other style lets a window be
                // created.
                psInfo.CreateNoWindow = (paramWindowStyle == ProcessWindowStyle.Hidden) ? true : false;
                // CreateNoWindow only takes effect when the shell is not used, so this must stay
                // false for Hidden to work.
                psInfo.UseShellExecute = false;
                psInfo.ErrorDialog = false;
                psInfo.WindowStyle = paramWindowStyle;
                this._objProcess = Process.Start(psInfo);

                // The flag is set only after Start, so a failed argument check or a busy instance
                // does not dispose a process that belongs to another run.
                booIsCreateProcess = true;

                try
                {
                    //プロセス終了を待つ
                    bool booIsExec = false;

                    // For example 0 or -1 waits with no limit, while 5000 waits at most 5000 ms.
                    if (paramTimeoutMilliSecond < 1)
                    {
                        this._objProcess.WaitForExit();
                        booIsExec = true;
                    }
                    else
                    {
                        booIsExec = this._objProcess.WaitForExit(paramTimeoutMilliSecond);
                    }

                    if (booIsExec == true)
                    {
                        return this._objProcess.ExitCode;
                    }
                    else
                    {
                        // A timeout returns int.MinValue so callers can tell it from a real exit
                        // code; nothing here stops the process.
                        return int.MinValue;
                    }

                }
                catch (InvalidOperationException exp)
                {
                    GC.ReRegisterForFinalize(exp);
                    exp = null;
                    // An invalid process state is reported the same way as a timeout, not as an
                    // exception.
                    return int.MinValue;
                }
                catch (Exception exp)
                {
                    //再送出
                    throw exp;
                }
            }
            catch (Exception exp)
            {
                string strMessage = null;
                //メッセージ
                strMessage = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + System.Environment.NewLine;
                // Keeps only the trailing "行 N" part of the stack trace; if the trace has no line
                // info, this adds an empty line.
                strMessage += Regex.Match(exp.StackTrace.Trim(), @"行 +\d{1,}$").Value + System.Environment.NewLine;
                strMessage += "エラー種類：" + exp.GetType().Name + System.Environment.NewLine;
                strMessage += "--------------------------------------------------" + System.Environment.NewLine;
                strMessage += exp.Message;
                //例外再送出
                throw new Exception(strMessage, exp);
            }
            finally
            {
                if (booIsCreateProcess == true)
                {
                    this.ProcessDispose();
                }
            }
        }
    }
}
