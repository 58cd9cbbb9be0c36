/*
 * Converts strings between upper, lower and proper case, full and half width, and hiragana and
 * katakana by sending a STRCONV query through a text connection opened on a work directory.
 * GetInstance lazily builds the one shared instance, and its constructor checks the work
 * directory, seeds a CSV file there and opens the connection. Each public To… method checks its
 * input and passes a conversion code to Convert, which runs the query and reads back one value.
 * DoDispose disposes the instance and clears it; Dispose closes the connection and deletes the
 * work directory. Every failure is rethrown wrapped with its location.
 */
using ZenvoLin.Class.Abstract;
using ZenvoLin.Class.Error;
using ZenvoLin.Class.Static;
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZenvoLin.Class.Singleton {
	//*****************************************************************************************************
	/// <summary>
	/// 変換を行う機能
	/// </summary>
	public sealed class STClsCommonString : IDisposable {
		//=================================================================================================
		// 変数
		//=================================================================================================
		private static STClsCommonString _clsInstance = null;
		/// <summary>
		/// Work directory path, adjusted in place by PathSeparator and then used as a plain prefix
		/// for the work file path; the same directory is deleted on a failed construction and on
		/// Dispose.
		/// </summary>
		private readonly string _strDir;
		/// <summary>
		/// Log instance fetched first in the constructor, before any directory work.
		/// </summary>
		private readonly STClsCommonLog _clsLog;
		/// <summary>
		/// Connection opened on the work directory; every conversion query runs through it, and
		/// Dispose closes it and sets it back to null.
		/// </summary>
		private ClsCommonConnectText _clsConn = null;

		//=================================================================================================
		// 外部に公開するメソッド
		//=================================================================================================
		/// <summary>
		/// オブジェクトを取得
		/// </summary>
		/// <returns>オブジェクト</returns>
		/// <exception cref="Exception">呼出元へExceptionを送出</exception>
		public static STClsCommonString GetInstance() {
			string strException = string.Empty;
			try {
				// Created on first call only; if the constructor throws, the field stays null, so
				// the next call tries construction again.
				if (_clsInstance == null) {
					_clsInstance = new STClsCommonString();
				}
				return _clsInstance;
			} catch (Exception ex) {
				// Builds a message from the failing class and method name, the trailing "行 N"
				// fragment of the trimmed stack trace, the exception type, a divider and the
				// original message, then rethrows with the original as inner exception; because
				// every method does this, a failure in Convert reaches the caller wrapped once by
				// Convert and once by the public method.
				strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
				strException += "--------------------------------------------------" + Environment.NewLine;
				strException += ex.Message;
				throw new Exception(strException, ex);
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <exception cref="Exception">呼出元へExceptionを送出</exception>
		private STClsCommonString() {
			string strException = string.Empty;
			StreamWriter swFile = null;
			bool blnSuccess = false;
			try {
				_clsLog = STClsCommonLog.GetInstance();

				//作業Dirを取得
				_strDir = SClsCommonDirectory.GetPathWork();
				// The directory must already exist; it is not created here, so a missing one fails
				// construction.
				if (SClsCommonUtil.IsNullValue(_strDir) || !SClsCommonDirectory.IsDirectory(_strDir)) {
					throw new ExCommonSystem("作業用フォルダが不明。");
				}
				SClsCommonDirectory.PathSeparator(ref _strDir, false);

				//作業ファイルが無ければ作成
				string strFile = _strDir + MethodBase.GetCurrentMethod().DeclaringType.Name + ".csv";
				// Written only when missing: a two-row CSV holding a warning text and the creation
				// time in yyyy/MM/dd HH:mm:ss.fff format.
				if (!SClsCommonFile.IsFile(strFile)) {
					swFile = SClsCommonFile.FileOpenWrite(strFile, false, true, false);
					swFile.WriteLine(SClsCommonUtil.JoinCsv(new string[] { "WARNING", "CREATE" }, false, true));
					swFile.WriteLine(SClsCommonUtil.JoinCsv(new string[] { "★このファイルを操作しないで下さい★", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") }, false, true));
					SClsCommonUtil.CloseStream(ref swFile);
				}
				// Attributes are set on every construction, also when the file already existed.
				SClsCommonFile.SetAttribute(strFile, true, true);

				//Connを開く
				_clsConn = new ClsCommonConnectText(_strDir, true, false);
				// Reached only when every step above succeeded; the finally block reads this flag
				// to decide on cleanup.
				blnSuccess = true;
			} catch (Exception ex) {
				blnSuccess = false;
				strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
				strException += "--------------------------------------------------" + Environment.NewLine;
				strException += ex.Message;
				throw new Exception(strException, ex);
			} finally {
				// Closes the writer if an exception left it open between opening and closing the
				// file.
				SClsCommonUtil.CloseStream(ref swFile);

				//失敗時は作業Dirを削除
				if (!blnSuccess && !SClsCommonUtil.IsNullValue(_strDir) && SClsCommonDirectory.IsDirectory(_strDir)) {
					SClsCommonDirectory.DirectoryDelete(_strDir, true, false);
				}
			}
		}

		/// <summary>
		/// 終了処理
		/// </summary>
		/// <exception cref="Exception">呼出元へExceptionを送出</exception>
		public static void DoDispose() {
			string strException = string.Empty;
			try {
				// Calling again after the field is cleared does nothing.
				if (_clsInstance != null) {
					_clsInstance.Dispose();
					GC.ReRegisterForFinalize(_clsInstance);
					// Clearing the field makes the next GetInstance build a new instance through
					// the constructor.
					_clsInstance = null;
					GC.Collect();
				}
			} catch (Exception ex) {
				strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
				strException += "--------------------------------------------------" + Environment.NewLine;
				strException += ex.Message;
				throw new Exception(strException, ex);
			}
		}

		/// <summary>
		/// 終了処理
		/// </summary>
		/// <exception cref="Exception">呼出元へExceptionを送出</exception>
		public void Dispose() {
			string strException = string.Empty;
			try {
				// The connection was opened on the work directory, so it is closed and disposed
				// before the directory is removed; the null check lets a second Dispose skip this
				// step.
				if (_clsConn != null) {
					//Connを閉じる
					_clsConn.Close();
					_clsConn.Dispose();
					GC.ReRegisterForFinalize(_clsConn);
					_clsConn = null;
				}

				//作業Dirが存在していれば削除
				if (!SClsCommonUtil.IsNullValue(_strDir) && SClsCommonDirectory.IsDirectory(_strDir)) {
					SClsCommonDirectory.DirectoryDelete(_strDir, true, false);
				}
			} catch (Exception ex) {
				strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
				strException += "--------------------------------------------------" + Environment.NewLine;
				strException += ex.Message;
				throw new Exception(strException, ex);
			}
		}

		/// <summary>
		/// 文字列を変換する
		/// </summary>
		/// <param name="paramValue">変換元の文字列</param>
		/// <param name="paramConversion">制御記述</param>
		/// <returns>変換されたの文字列</returns>
		/// <exception cref="ExCommonParameter">引数が不正です</exception>
		private string Convert(string paramValue, int paramConversion) {
			string strException = string.Empty;
			ClsCommonRecordset clsRecordset = null;

			try {
				// Accepted codes are 1 through 128; the public methods pass 1, 2, 3, 4, 8, 16 or
				// 32.
				if (SClsCommonUtil.IsNullValue(paramValue) || paramConversion < 1 || paramConversion > 128) {
					throw new ExCommonParameter();
				}

				// Single quotes are doubled so the value stays one SQL string literal, e.g. it's
				// becomes 'it''s'; ToUpper("abc") produces SELECT STRCONV('abc', 1).
				string strSQL = string.Format("SELECT STRCONV('{0}', {1})", new string[] { paramValue.Replace("'", "''"), paramConversion.ToString("0") });

				clsRecordset = _clsConn.SQLSelect(strSQL, true);
				// Exactly one row is expected; no recordset, no row or several rows all count as
				// failure.
				if (clsRecordset == null || clsRecordset.RecordCount != 1) {
					throw new ExCommonSystem("変換に失敗。");
				}
				// The first column of that row holds the converted text; a value rejected by
				// IsNullValue is treated as failure instead of being returned.
				object objData = clsRecordset.Value(0);
				if (SClsCommonUtil.IsNullValue(objData)) {
					throw new ExCommonSystem("変換結果が不明。");
				}

				return objData.ToString();
			} catch (Exception ex) {
				strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
				strException += "--------------------------------------------------" + Environment.NewLine;
				strException += ex.Message;
				throw new Exception(strException, ex);
			} finally {
				//Recordset
				SClsCommonUtil.CloseRecordset(ref clsRecordset);
			}
		}

		/// <summary>
		/// 全て半角で返す
		/// </summary>
		/// <param name="paramValue">変換元の文字列</param>
		/// <returns>変換されたの文字列</returns>
		/// <exception cref="ExCommonParameter">引数が不正です</exception>
		public string ToHalf(string paramValue) {
			string strException = string.Empty;
			try {
				// Same input check as in Convert, so a rejected value fails before any query runs;
				// code 8 requests half-width output.
				if (SClsCommonUtil.IsNullValue(paramValue)) {
					throw new ExCommonParameter();
				}

				//全て半角で返す
				return Convert(paramValue, 8);
			} catch (Exception ex) {
				strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
				strException += "--------------------------------------------------" + Environment.NewLine;
				strException += ex.Message;
				throw new Exception(strException, ex);
			}
		}

		/// <summary>
		/// 全て全角で返す
		/// </summary>
		/// <param name="paramValue">変換元の文字列</param>
		/// <returns>変換されたの文字列</returns>
		/// <exception cref="ExCommonParameter">引数が不正です</exception>
		public string ToWide(string paramValue) {
			string strException = string.Empty;
			try {
				// Code 4 requests full-width output; a rejected value fails before the query.
				if (SClsCommonUtil.IsNullValue(paramValue)) {
					throw new ExCommonParameter();
				}

				//全て全角で返す
				return Convert(paramValue, 4);
			} catch (Exception ex) {
				strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
				strException += "--------------------------------------------------" + Environment.NewLine;
				strException += ex.Message;
				throw new Exception(strException, ex);
			}
		}

		/// <summary>
		/// 全て平仮名で返す
		/// </summary>
		/// <param name="paramValue">変換元の文字列</param>
		/// <returns>変換されたの文字列</returns>
		/// <exception cref="ExCommonParameter">引数が不正です</exception>
		public string ToHiragana(string paramValue) {
			string strException = string.Empty;
			try {
				// Code 32 requests hiragana; a rejected value fails before the query.
				if (SClsCommonUtil.IsNullValue(paramValue)) {
					throw new ExCommonParameter();
				}

				//全て平仮名で返す
				return Convert(paramValue, 32);
			} catch (Exception ex) {
				strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
				strException += "--------------------------------------------------" + Environment.NewLine;
				strException += ex.Message;
				throw new Exception(strException, ex);
			}
		}

		/// <summary>
		/// 全て片仮名で返す
		/// </summary>
		/// <param name="paramValue">変換元の文字列</param>
		/// <returns>変換されたの文字列</returns>
		/// <exception cref="ExCommonParameter">引数が不正です</exception>
		public string ToKatakana(string paramValue) {
			string strException = string.Empty;
			try {
				// Code 16 requests katakana; a rejected value fails before the query.
				if (SClsCommonUtil.IsNullValue(paramValue)) {
					throw new ExCommonParameter();
				}

				//全て片仮名で返す
				return Convert(paramValue, 16);
			} catch (Exception ex) {
				strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
				strException += "--------------------------------------------------" + Environment.NewLine;
				strException += ex.Message;
				throw new Exception(strException, ex);
			}
		}

		/// <summary>
		/// 全て大文字で返す
		/// </summary>
		/// <param name="paramValue">変換元の文字列</param>
		/// <returns>変換されたの文字列</returns>
		/// <exception cref="ExCommonParameter">引数が不正です</exception>
		public string ToUpper(string paramValue) {
			string strException = string.Empty;
			try {
				// Code 1 requests upper case; the conversion runs through the query, not through
				// string.ToUpper.
				if (SClsCommonUtil.IsNullValue(paramValue)) {
					throw new ExCommonParameter();
				}

				//全て大文字で返す
				return Convert(paramValue, 1);
			} catch (Exception ex) {
				strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
				strException += "--------------------------------------------------" + Environment.NewLine;
				strException += ex.Message;
				throw new Exception(strException, ex);
			}
		}

		/// <summary>
		/// 全て小文字で返す
		/// </summary>
		/// <param name="paramValue">変換元の文字列</param>
		/// <returns>変換されたの文字列</returns>
		/// <exception cref="ExCommonParameter">引数が不正です</exception>
		public string ToLower(string paramValue) {
			string strException = string.Empty;
			try {
				// Code 2 requests lower case; the conversion runs through the query, not through
				// string.ToLower.
				if (SClsCommonUtil.IsNullValue(paramValue)) {
					throw new ExCommonParameter();
				}

				//全て小文字で返す
				return Convert(paramValue, 2);
			} catch (Exception ex) {
				strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
				strException += "--------------------------------------------------" + Environment.NewLine;
				strException += ex.Message;
				throw new Exception(strException, ex);
			}
		}

		/// <summary>
		/// 半角スペース区切りの各文字を先頭語のみ大文字に変換
		/// </summary>
		/// <param name="paramValue">変換元の文字列</param>
		/// <returns>変換されたの文字列</returns>
		/// <exception cref="ExCommonParameter">引数が不正です</exception>
		public string ToProper(string paramValue) {
			string strException = string.Empty;
			try {
				// Code 3 requests proper case, capitalising the first letter of each word; a
				// rejected value fails before the query.
				if (SClsCommonUtil.IsNullValue(paramValue)) {
					throw new ExCommonParameter();
				}

				//各語の先頭のみ大文字で返す
				return Convert(paramValue, 3);
			} catch (Exception ex) {
				strException = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strException += Regex.Match(ex.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				strException += "エラー種類：" + ex.GetType().Name + Environment.NewLine;
				strException += "--------------------------------------------------" + Environment.NewLine;
				strException += ex.Message;
				throw new Exception(strException, ex);
			}
		}

	}

}
