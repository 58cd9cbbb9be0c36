/*
 * Keeps a subclass's settings as ID/VALUE string pairs in an XML file named after the subclass in
 * the running directory. The constructor builds the path and calls Load once, which creates an
 * empty keyed table file if none exists. Subclass accessors call GetValue or SetValue, which
 * derive the key from the calling member's name and go through Select or Update. Each of those
 * reloads the whole file, and Update writes all of it back through Save. Load, Save and Dispose
 * call SetAttribute on the file around each access.
 */
using ZenvoLin.Class.Error;
using ZenvoLin.Class.Static;
using System;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
namespace ZenvoLin.Class.Abstract
{
	public abstract class AClsCommonConfig : IDisposable
	{
		/// <summary>
		/// Column names of the settings table: ID is its primary key and VALUE holds the setting
		/// text, both as non-null strings.
		/// </summary>
		private const string PCST_FIELD_1_ID = "ID";
		private const string PCST_FIELD_2_VALUE = "VALUE";
		/// <summary>
		/// Full file path, set once by the constructor; every file operation reads it and throws
		/// ExCommonNullInstance if it is empty.
		/// </summary>
		protected internal string Path { get; private set; }
		protected AClsCommonConfig(string paramName = null)
		{
			DataTable objData = null;
			try
			{
				string pathRunning = SClsCommonDirectory.GetPathRunning();
				if (SClsCommonUtil.IsNullValue(pathRunning) || !SClsCommonDirectory.IsDirectory(pathRunning))
				{
					throw new ExCommonSystem("実行フォルダが不明。");
				}
				SClsCommonDirectory.PathSeparator(ref pathRunning, false);
				// The default name is the subclass's own, so each settings class has its own file.
				paramName = (SClsCommonUtil.IsNullValue(paramName) ? this.GetType().Name : paramName);
				// Strips a trailing .config.xml in any letter case so the extension is not
				// doubled, e.g. "App.Config.XML" becomes "App" and the path ends in
				// "App.config.xml".
				paramName = Regex.Replace(paramName, "\\.[cC][oO][nN][fF][iI][gG]\\.[xX][mM][lL]$", string.Empty);
				this.Path = pathRunning + paramName + ".config.xml";
				// Loading here makes sure the file exists before any accessor runs; the returned
				// table is needed only for that and is closed in finally.
				objData = this.Load();
			}
			catch (Exception e)
			{
				// Each method wraps its failure in a new Exception whose message gives the method,
				// the line-number suffix matched at the end of the stack trace, the exception type
				// and the original message, keeping the original as InnerException; nested calls
				// therefore add one wrapper per level.
				string message = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				message = message + Regex.Match(e.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				message = message + "エラー種類：" + e.GetType().Name + Environment.NewLine;
				message = message + "--------------------------------------------------" + Environment.NewLine;
				message += e.Message;
				throw new Exception(message, e);
			}
			finally
			{
				SClsCommonUtil.CloseDataTable(ref objData);
			}
		}
		/// <summary>
		/// Calls SetAttribute with both flags true on the file if it exists, the same state Load
		/// leaves it in; nothing else is released.
		/// </summary>
		public void Dispose()
		{
			try
			{
				string path = this.Path;
				if (!SClsCommonUtil.IsNullValue(path) && SClsCommonFile.IsFile(path))
				{
					SClsCommonFile.SetAttribute(path, true, true);
				}
			}
			catch (Exception e)
			{
				string message = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				message = message + Regex.Match(e.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				message = message + "エラー種類：" + e.GetType().Name + Environment.NewLine;
				message = message + "--------------------------------------------------" + Environment.NewLine;
				message += e.Message;
				throw new Exception(message, e);
			}
		}
		private void Save(DataTable paramData)
		{
			try
			{
				string path = this.Path;
				if (SClsCommonUtil.IsNullValue(path))
				{
					throw new ExCommonNullInstance();
				}
				if (paramData == null)
				{
					throw new ExCommonParameter();
				}
				// Both flags are set false before the write, and again after WriteXml has replaced
				// the file.
				if (SClsCommonFile.IsFile(path))
				{
					SClsCommonFile.SetAttribute(path, false, false);
				}
				// WriteSchema stores the column definitions and primary key with the rows, which
				// is what lets Load rebuild the table with a plain ReadXml.
				paramData.WriteXml(path, XmlWriteMode.WriteSchema, true);
				SClsCommonFile.SetAttribute(path, false, false);
			}
			catch (Exception e)
			{
				string message = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				message = message + Regex.Match(e.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				message = message + "エラー種類：" + e.GetType().Name + Environment.NewLine;
				message = message + "--------------------------------------------------" + Environment.NewLine;
				message += e.Message;
				throw new Exception(message, e);
			}
		}
		private DataTable Load()
		{
			try
			{
				DataTable dataTable = null;
				// The table name comes from the declaring type, so it is AClsCommonConfig for
				// every subclass, not the subclass name.
				string name = MethodBase.GetCurrentMethod().DeclaringType.Name;
				string path = this.Path;
				if (SClsCommonUtil.IsNullValue(path))
				{
					throw new ExCommonNullInstance();
				}
				if (SClsCommonFile.IsFile(path))
				{
					dataTable = new DataTable(name);
					SClsCommonFile.SetAttribute(path, false, false);
					dataTable.ReadXml(path);
				}
				else
				{
					// No file yet: build the empty two-column table with ID as primary key and
					// write it, so later reads find a file.
					DataColumn columnId = new DataColumn(PCST_FIELD_1_ID, typeof(string))
					{
						AllowDBNull = false
					};
					DataColumn columnValue = new DataColumn(PCST_FIELD_2_VALUE, typeof(string))
					{
						AllowDBNull = false
					};
					dataTable = new DataTable(name);
					dataTable.Columns.AddRange(new DataColumn[]
					{
						columnId,
						columnValue
					});
					dataTable.PrimaryKey = new DataColumn[]
					{
						columnId
					};
					dataTable.AcceptChanges();
					this.Save(dataTable);
				}
				// Both branches end with the flags set true, so the file is left that way between
				// accesses.
				SClsCommonFile.SetAttribute(path, true, true);
				return dataTable;
			}
			catch (Exception e)
			{
				string message = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				message = message + Regex.Match(e.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				message = message + "エラー種類：" + e.GetType().Name + Environment.NewLine;
				message = message + "--------------------------------------------------" + Environment.NewLine;
				message += e.Message;
				throw new Exception(message, e);
			}
		}
		private string Select(string paramId)
		{
			DataTable dataTable = null;
			string result;
			try
			{
				if (SClsCommonUtil.IsNullValue(paramId))
				{
					throw new ExCommonParameter();
				}
				// The file is reread on every lookup, so values written by Update are seen at
				// once, at the cost of one file read per access.
				dataTable = this.Load();
				if (dataTable == null || dataTable.Rows == null || dataTable.Rows.Count < 1)
				{
					result = null;
				}
				else
				{
					// Single quotes are doubled for the filter expression, e.g. ID a'b becomes the
					// filter ID = 'a''b'.
					DataRow[] dataRows = dataTable.Select(string.Format("{0} = '{1}'", PCST_FIELD_1_ID, paramId.Replace("'", "''")));
					if (dataRows == null || dataRows.Length < 1)
					{
						result = null;
					}
					else
					{
						// More than one row with the same ID throws rather than picking one of
						// them.
						if (dataRows.Length != 1)
						{
							throw new ExCommonSystem("データが複数存在。[ID:{0}]", new string[]
							{
								paramId
							});
						}
						object objValue = dataRows[0][PCST_FIELD_2_VALUE];
						// A cell that IsNullValue rejects gives null, the same result as a missing
						// ID.
						result = (SClsCommonUtil.IsNullValue(objValue) ? null : objValue.ToString());
					}
				}
			}
			catch (Exception e)
			{
				string message = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				message = message + Regex.Match(e.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				message = message + "エラー種類：" + e.GetType().Name + Environment.NewLine;
				message = message + "--------------------------------------------------" + Environment.NewLine;
				message += e.Message;
				throw new Exception(message, e);
			}
			finally
			{
				SClsCommonUtil.CloseDataTable(ref dataTable);
			}
			return result;
		}
		private void Update(string paramId, string paramValue = null)
		{
			DataTable dataTable = null;
			try
			{
				if (SClsCommonUtil.IsNullValue(paramId))
				{
					throw new ExCommonParameter();
				}
				dataTable = this.Load();
				if (dataTable == null)
				{
					throw new ExCommonSystem("テーブルが存在しません。");
				}
				// Update replaces by delete-then-insert: the old row is removed first, so the new
				// row cannot clash with the primary key.
				if (dataTable.Rows != null && dataTable.Rows.Count > 0)
				{
					for (int i = 0; i < dataTable.Rows.Count; i++)
					{
						DataRow dataRow = dataTable.Rows[i];
						// Letter case is ignored, as the table's primary key does, and only the
						// first matching row is removed.
						if (dataRow[PCST_FIELD_1_ID].ToString().Equals(paramId, StringComparison.OrdinalIgnoreCase))
						{
							dataTable.Rows.Remove(dataRow);
							break;
						}
					}
				}
				// When IsNullValue rejects paramValue nothing is inserted, so SetValue with no
				// value removes the setting.
				if (!SClsCommonUtil.IsNullValue(paramValue))
				{
					DataRow dataRow = dataTable.NewRow();
					dataRow[PCST_FIELD_1_ID] = paramId;
					dataRow[PCST_FIELD_2_VALUE] = paramValue;
					dataTable.Rows.Add(dataRow);
				}
				// The whole table is rewritten, not only the changed row.
				dataTable.AcceptChanges();
				this.Save(dataTable);
			}
			catch (Exception e)
			{
				string message = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				message = message + Regex.Match(e.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				message = message + "エラー種類：" + e.GetType().Name + Environment.NewLine;
				message = message + "--------------------------------------------------" + Environment.NewLine;
				message += e.Message;
				throw new Exception(message, e);
			}
			finally
			{
				SClsCommonUtil.CloseDataTable(ref dataTable);
			}
		}
		protected string GetValue(string paramSection = null)
		{
			string result;
			try
			{
				if (SClsCommonUtil.IsNullValue(paramSection))
				{
					// With no section given, frame 1 is the method that called GetValue, normally
					// a subclass property accessor.
					StackFrame stackFrame = new StackFrame(1);
					paramSection = stackFrame.GetMethod().Name;
				}
				if (!SClsCommonUtil.IsNullValue(paramSection))
				{
					// Accessor names carry a get_ or set_ prefix, so a property Port yields
					// get_Port or set_Port, and both map to the key Port.
					paramSection = Regex.Replace(paramSection, "^[gs]et_", string.Empty).Trim();
				}
				if (SClsCommonUtil.IsNullValue(paramSection))
				{
					throw new ExCommonParameter();
				}
				result = this.Select(paramSection);
			}
			catch (Exception e)
			{
				string message = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				message = message + Regex.Match(e.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				message = message + "エラー種類：" + e.GetType().Name + Environment.NewLine;
				message = message + "--------------------------------------------------" + Environment.NewLine;
				message += e.Message;
				throw new Exception(message, e);
			}
			return result;
		}
		protected void SetValue(string paramSection = null, string paramValue = null)
		{
			try
			{
				if (SClsCommonUtil.IsNullValue(paramSection))
				{
					// Same key derivation as GetValue, so a property's getter and setter read and
					// write one entry.
					StackFrame stackFrame = new StackFrame(1);
					paramSection = stackFrame.GetMethod().Name;
				}
				if (!SClsCommonUtil.IsNullValue(paramSection))
				{
					paramSection = Regex.Replace(paramSection, "^[gs]et_", string.Empty).Trim();
				}
				if (SClsCommonUtil.IsNullValue(paramSection))
				{
					throw new ExCommonParameter();
				}
				this.Update(paramSection, paramValue);
			}
			catch (Exception e)
			{
				string message = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				message = message + Regex.Match(e.StackTrace.Trim(), "行 +\\d{1,}$").Value + Environment.NewLine;
				message = message + "エラー種類：" + e.GetType().Name + Environment.NewLine;
				message = message + "--------------------------------------------------" + Environment.NewLine;
				message += e.Message;
				throw new Exception(message, e);
			}
		}
	}
}
