// Stand-in for the Windows Script Host object model (IWshRuntimeLibrary, wshom.ocx): only the
// shell-link members that SClsCommonFile/SClsCommonDirectory.CreateShortcut call. There is no
// Windows shell here, so Save writes a small text file at the shortcut path that names its target.
using System.IO;

namespace IWshRuntimeLibrary
{
    /// <summary>Shell link (.lnk) of the stand-in.</summary>
    public interface IWshShortcut
    {
        string FullName { get; }
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        void Save();
    }

    /// <summary>Stand-in for WshShell: CreateShortcut returns a link object for the path.</summary>
    public class WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }

        private sealed class WshShortcut : IWshShortcut
        {
            public WshShortcut(string paramPath) { FullName = Path.GetFullPath(paramPath); }
            public string FullName { get; private set; }
            public string TargetPath { get; set; }
            public string WorkingDirectory { get; set; }

            public void Save()
            {
                File.WriteAllLines(FullName, new[] { "TargetPath=" + TargetPath, "WorkingDirectory=" + WorkingDirectory });
            }
        }
    }
}
