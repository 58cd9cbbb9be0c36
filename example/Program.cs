/*
 * Runs the library end to end as a sample. It first opens the date picker and the year-month
 * picker, with a timer that presses the cancel button of any open dialog, so the run finishes
 * without a user. It then writes and reads back an INI value and converts a date to Japanese era
 * form and back. Finally it zips a folder and expands the archive. All files live in one fresh
 * work folder from GetPathWork, which is deleted at the end before the singletons are disposed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZenvoLin.Class.Singleton;
using ZenvoLin.Class.Static;

namespace ZenvoLin.Example
{
    /// <summary>
    /// ZenvoLin の使用例: 日付・年月の選択画面、INIファイル、和暦、Zip圧縮と解凍。
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // 選択画面は10秒操作が無ければ「閉じる」を押す(操作する人のいない xvfb-run でも最後まで動くように)
            var timer = new Timer { Interval = 10000 };
            // The Windows Forms timer fires on the UI thread while a dialog's modal loop runs.
            // ToArray takes a snapshot first, because clicking a cancel button can close a form
            // and change Application.OpenForms during the loop.
            timer.Tick += (sender, e) => { foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.CancelButton != null).ToArray()) { form.CancelButton.PerformClick(); } };
            timer.Start();

            // 日付選択画面: 日付をクリックすると true とその日付、閉じると false
            DateTime date;
            bool selected = SClsCommonUtil.CallCalendar(out date, DateTime.Today, "日付を選んでください", false);
            Console.WriteLine("CallCalendar: {0} {1:yyyy/MM/dd}", selected, date);

            // 年月選択画面: "yyyy/MM"、閉じると null
            string month = SClsCommonUtil.CallMonthCalendar(DateTime.Today.ToString("yyyy/MM"), "年月を選んでください", false, false, false);
            Console.WriteLine("CallMonthCalendar: {0}", month ?? "(未選択)");
            timer.Stop();

            // INIファイルの書き込みと読み込み
            string work = SClsCommonDirectory.GetPathWork();
            string ini = Path.Combine(work, "Example.ini");
            // Creates or empties the file, so the value read back comes only from the write below.
            File.WriteAllText(ini, string.Empty);
            SClsCommonUtil.SetIniValue(ini, "Main", "Name", "山田太郎");
            Console.WriteLine("GetIniValue: {0}", SClsCommonUtil.GetIniValue(ini, "Main", "Name"));

            // 和暦
            STClsCommonWareki wareki = STClsCommonWareki.GetInstance();
            Console.WriteLine("ConvWarekiJapanese: {0}", wareki.ConvWarekiJapanese(new DateTime(2019, 5, 1)));
            // Round trip: the alphabet-style era string is fed back into ConvDate, which should
            // print the starting date again.
            Console.WriteLine("ConvDate: {0:yyyy/MM/dd}", wareki.ConvDate(wareki.ConvWarekiAlphabet(new DateTime(2019, 5, 1))));

            // フォルダをZip圧縮して別のフォルダへ解凍
            string folder = Path.Combine(work, "データ");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "メモ.txt"), "こんにちは");
            // The archive is written beside the data folder, not inside it, so it is not packed
            // into itself.
            string zip = work + "\\データ.zip";
            Console.WriteLine("ZipCompress: {0}", SClsCommonUtil.ZipCompress(folder, zip));
            foreach (string path in SClsCommonUtil.ZipExpand(zip, Path.Combine(work, "解凍")))
            {
                // Prints each path minus the work-folder prefix, which assumes ZipExpand returns
                // paths beginning with work.
                Console.WriteLine("ZipExpand: {0} [{1}]", path.Substring(work.Length), File.ReadAllText(path));
            }

            // Deletes the work folder and everything in it, including the zip and the expanded
            // copy. It raises no error if the folder is already gone.
            work.DirectoryDelete(true, false);
            SClsCommonUtil.DisposeSingleton();
        }
    }
}
