/*
 * Lets a typed character choose an item in list controls bound to a DataTable. The handler
 * compares the key with each row's ValueMember cell and selects the first row whose value, as
 * text, is exactly that character. Controls are attached either by collecting every ListControl on
 * a form through SClsCommonUtil.GetAllControls, or from a single control or an array. Each control
 * gets this instance's KeyPress handler, and the attached controls are remembered so Dispose can
 * detach the handler from each of them. Until then, those controls' events keep the instance
 * referenced.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using ZenvoLin.Class.Error;
using ZenvoLin.Class.Static;

namespace ZenvoLin.Class
{

	/// <summary>
	/// ListControlコントロール入力支援用クラス（keypress入力パクリクラス）
	/// </summary>
	public sealed class ClsCommonListControlInputSupport : IDisposable
	{

		// ********************************************************* クラス内ファイル

		List<ListControl> _listControl;

		// ********************************************************* コンストラクタ


		/// <summary>
		/// コンストラクタ（フォームに登録されていた場合は一括処理へ切り替え）
		/// ※フォームのKeyPressイベントプロパティは「ドロップダウンリスト以外の選択」を無効に設定すること。
		/// </summary>
		/// <param name="paramForm">対象フォーム</param>
		/// <param name="paramIgnore">部品見つからなくても無視（true：有効）</param>
		public ClsCommonListControlInputSupport(Form paramForm, bool paramIgnore = true)
		{

			// ********************************************************* 変数宣言

			Control[] buf;
			ListControl strWk_ListControl;

			// ********************************************************** 処理実行

			try
			{

				// ------------------------------------------------------ 基本処理

				if (paramForm == null || paramForm.Controls == null || paramForm.Controls.Count < 1)
				{
					// A missing form, or a form with no child controls, is a parameter error.
					throw new ExCommonParameter();
				}

				// フォームに登録されていたリストコントロールを全て取得
				buf = SClsCommonUtil.GetAllControls(paramForm, typeof(ListControl));
				// The else belongs to the inner if. When no list controls are found and
				// paramIgnore is true, the constructor returns with nothing attached; otherwise it
				// throws with the form's name.
				if (buf == null || buf.Length < 1)
					if (paramIgnore)
					{
						return;
					}
				else
					{
						throw new ExCommonSystem("画面部品が見つかりません。[{0}]", paramForm.Name);
					}

				// ------------------------------------------- リストコントロール登録処理

				foreach (Control buf2 in buf)
				{

					// ---------------------------- リストコントロール「型」へ変更

					strWk_ListControl = (ListControl)buf2;
					// The list is created on the first registration, and only controls whose
					// handler was attached are added to it, so Dispose later walks exactly those.
					if (strWk_ListControl != null)
					{
						// ---------------------------- 配列がインスタンスされてなければ作成

						if (_listControl == null || _listControl.Count < 1)
						{
							_listControl = new List<ListControl>();
						}

						// ------------- 二重登録しないようにするため一旦イベントを解放

						strWk_ListControl.KeyPress -= this.EventKeyPress;

						// --------------------------------------------------- 配列へ登録

						strWk_ListControl.KeyPress += this.EventKeyPress;
						// The handler is removed just before it is added, so this instance's
						// handler runs once per key press even if the same control turns up again.
						_listControl.Add(strWk_ListControl);
					}
				}
			}
			catch (Exception e)
			{
				string strErrMess = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strErrMess += Regex.Match(e.StackTrace.Trim(), "行 +" + @"\d{1,}" + "$").Value + Environment.NewLine;
				strErrMess += "エラー種類：" + e.GetType().Name + Environment.NewLine;
				strErrMess += "--------------------------------------------------" + Environment.NewLine;
				strErrMess += e.Message;
				throw new Exception(strErrMess, e);
			}
		}

		/// <summary>
		/// コンストラクタ（指定したものの全てを制御する）
		/// </summary>
		/// <param name="paramListControl">対象リストコントロール</param>
		public ClsCommonListControlInputSupport(ListControl paramListControl) : this(new ListControl[] {paramListControl})
		{
		}

        /// <summary>
        /// コンストラクタ（指定したものの全てを制御する）
        /// </summary>
        /// <param name="paramListControls">対象リストコントロール</param>
        public ClsCommonListControlInputSupport(ListControl[] paramListControls)
        {

            // ********************************************************** 処理実行

            try
            {

                // ------------------------------------------------------ 基本処理

                if (paramListControls == null || paramListControls.Length < 1)
                {
                    // Null entries in the array are skipped below, but an array yielding no usable
                    // control at all is rejected after the loop.
                    throw new ExCommonParameter();
                }

                // ------------------------------------------- リストコントロール登録処理

                foreach (ListControl buf in paramListControls)
                {

                    // ---------------------------- リストコントロール「型」へ変更

                    if (buf != null)
                    {
                        // ---------------------------- 配列がインスタンスされてなければ作成

                        if (_listControl == null || _listControl.Count < 1)
                        {
                            _listControl = new List<ListControl>();
                        }

                        // ------------- 二重登録しないようにするため一旦イベントを解放

                        buf.KeyPress -= this.EventKeyPress;

                        // --------------------------------------------------- 配列へ登録

                        buf.KeyPress += this.EventKeyPress;
                        // Same remove-then-add subscription as in the form constructor, so each
                        // control carries this handler at most once.
                        _listControl.Add(buf);
                    }
                }

                // -------------------------------------------------------- 戻り値設定

                if (_listControl == null || _listControl.Count < 1)
                {
                    // Reached when every array entry was null, so at least one control must be
                    // attached for the constructor to succeed.
                    throw new ExCommonSystem("有効な部品がありません。");
                }
            }
            catch (Exception e)
            {
                string strErrMess = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strErrMess += Regex.Match(e.StackTrace.Trim(), "行 +" + @"\d{1,}" + "$").Value + Environment.NewLine;
                strErrMess += "エラー種類：" + e.GetType().Name + Environment.NewLine;
                strErrMess += "--------------------------------------------------" + Environment.NewLine;
                strErrMess += e.Message;
                throw new Exception(strErrMess, e);
            }
        }

        /// <summary>
        /// Dispose処理
        /// </summary>
        public void Dispose()
		{

			// ********************************************************** 処理実行

			try
			{

				// ------------------------------------------------------ 基本処理

				// リストコントロールの破棄
				if (_listControl != null && _listControl.Count > 0)
				{
					// Only the KeyPress handler is detached; the controls and the list are left as
					// they are, and with nothing registered Dispose does nothing.
					foreach (ListControl buf in _listControl)
					{
						buf.KeyPress -= this.EventKeyPress;
					}
				}
			}
			catch (Exception e)
			{
				string strErrMess = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strErrMess += Regex.Match(e.StackTrace.Trim(), "行 +" + @"\d{1,}" + "$").Value + Environment.NewLine;
				strErrMess += "エラー種類：" + e.GetType().Name + Environment.NewLine;
				strErrMess += "--------------------------------------------------" + Environment.NewLine;
				strErrMess += e.Message;
				throw new Exception(strErrMess, e);
			}
		}

		/// <summary>
		/// Shared by every registered control; sender tells which control received the key.
		/// </summary>
		private void EventKeyPress(object sender, KeyPressEventArgs e)
		{

			// ********************************************************* 変数宣言

			string strWk_Key;
			ListControl strWk_ListControl;
			object objWk_DataSource;
			DataTable dtbWk_DataSource;

			// ********************************************************** 処理実行

			try
			{

				// ------------------------------------------------- 入力チェック

				if (sender == null)
				{
					throw new ExCommonParameter();
				}

				// 文字列変換
				strWk_Key = e.KeyChar.ToString();
				// KeyChar is a single character, so only values whose text is one character long
				// can ever match. In an int column, pressing 3 selects the value 3, but 13 cannot
				// be reached this way.
				if (SClsCommonUtil.IsNullValue(strWk_Key))
				{
					return;
				}

				// リストコントロール「型」へ変更
				strWk_ListControl = (ListControl)sender;

				// データソースがNULLでなくデータテーブル型ならば
				objWk_DataSource = strWk_ListControl.DataSource;
				// Controls bound to nothing, or to anything other than a DataTable, keep their
				// normal key handling because e.Handled stays false.
				if (objWk_DataSource == null || !(objWk_DataSource is DataTable))
				{
					return;
				}

				// ------------------------------------------------ データ検索処理

				dtbWk_DataSource = (DataTable)objWk_DataSource;
				foreach (DataRow buf in dtbWk_DataSource.Rows)
				{

					// 表示用の値が入力されたキーと一致するか
					objWk_DataSource = buf[strWk_ListControl.ValueMember];
					// The match is made against the ValueMember column, not the displayed text;
					// null and DBNull cells are skipped, and the first matching row in table order
					// wins.
					if (!SClsCommonUtil.IsNullValue(objWk_DataSource) && objWk_DataSource.ToString().Equals(strWk_Key))
					{

						// 一致していれば値を抽出
						strWk_ListControl.SelectedValue = objWk_DataSource;
						// The key is used up here, so the control's own first-letter search does not
						// run afterwards and move the selection.
						e.Handled = true;
						return;
					}
				}
			}
			catch (Exception e2)
			{
				string strErrMess = "発生場所：" + MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MethodBase.GetCurrentMethod().Name + Environment.NewLine;
				strErrMess += Regex.Match(e2.StackTrace.Trim(), "行 +" + @"\d{1,}" + "$").Value + Environment.NewLine;
				strErrMess += "エラー種類：" + e2.GetType().Name + Environment.NewLine;
				strErrMess += "--------------------------------------------------" + Environment.NewLine;
				strErrMess += e2.Message;
				throw new Exception(strErrMess, e2);
			}
		}
	}
}
