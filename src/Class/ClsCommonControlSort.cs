/*
 * Pairs a WinForms control with a text key that orders controls first by nesting level and then by
 * TabIndex when the keys are compared as strings.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using ZenvoLin.Class.Error;
using ZenvoLin.Class.Static;

namespace ZenvoLin.Class
{
    internal sealed class ClsCommonControlSort : IDisposable
    {
        #region プロパティ

        internal Control Ctrl
        {
            get;
            private set;
        }

        internal string SortValue
        {
            get;
            private set;
        }

        #endregion

        #region Constructor＆Destructor

        internal ClsCommonControlSort(Control paramCtrl)
        {
            int intNestLevel;

            try
            {
                if (paramCtrl == null)
                {
                    throw new ExCommonParameter();
                }

                // The level comes from SClsCommonUtil.ControlLevel and forms the first, more
                // significant part of the key.
                intNestLevel = SClsCommonUtil.ControlLevel(paramCtrl);

                Ctrl = paramCtrl;
                // Both numbers are zero-padded to ten digits so that string order matches numeric
                // order; for example level 2 and TabIndex 15 give "0000000002.0000000015", which
                // sorts before level 10 with TabIndex 0.
                SortValue = string.Format("{0}.{1}",
                    intNestLevel.ToString("0000000000"),
                    paramCtrl.TabIndex.ToString("0000000000"));
            }
            catch (Exception exception)
            {
                string strMessage =
                    "発生場所：" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." +
                    System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine;
                strMessage += Regex.Match(exception.StackTrace.Trim(), @"行 +\d{1,}$").Value + Environment.NewLine;
                strMessage += "エラー種類：" + exception.GetType().Name + Environment.NewLine;
                strMessage += "--------------------------------------------------" + Environment.NewLine;
                strMessage += exception.Message;

                throw new Exception(strMessage, exception);
            }
        }

        public void Dispose()
        {
            
        }

        #endregion
    }
}
