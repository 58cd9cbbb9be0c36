/*
 * Gives subclasses a Process field and a shared way to end it. Dispose calls ProcessDispose, which
 * kills the held process through SClsCommonUtil.ProcessKill when the field is set and then forces
 * a garbage collection.
 */
using ZenvoLin.Class.Static;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
namespace ZenvoLin.Class.Abstract
{
	public abstract class AClsCommonProcess : IDisposable
	{
		/// <summary>
		/// Set by subclasses; it may be null, and ProcessDispose checks it before killing.
		/// </summary>
		protected Process _objProcess;
		protected AClsCommonProcess()
		{
		}
		public void Dispose()
		{
			try
			{
				this.ProcessDispose();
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
		/// <summary>
		/// Called by Dispose and open to subclasses; GC.Collect runs even when _objProcess is null.
		/// </summary>
		protected void ProcessDispose()
		{
			try
			{
				if (this._objProcess != null)
				{
					SClsCommonUtil.ProcessKill(ref this._objProcess);
				}
				GC.Collect();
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
