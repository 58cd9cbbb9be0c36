// Stand-in for the Microsoft Script Control (MSScriptControl, msscript.ocx), a Windows COM
// component that runs VBScript. No served package runs VBScript, so this plain stand-in keeps the
// members STClsCommonDateCalc calls (Language, AddCode, Run): AddCode notes the Function names of
// the script, and Run computes each of the five functions of the VbsSTClsCommonDateCalc resource
// from its arguments, as VBScript does (Microsoft.VisualBasic's DateAndTime where it matches).
// A name the added code does not define throws, as the real control does.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;

namespace MSScriptControl
{
    /// <summary>Script control interface (the COM coclass type).</summary>
    public interface ScriptControl
    {
        string Language { get; set; }
        void AddCode(string Code);
        object Run(string ProcedureName, ref object[] Parameters);
    }

    /// <summary>Script control of the stand-in.</summary>
    public class ScriptControlClass : ScriptControl
    {
        private static readonly string[] WeekdayNames = { "日曜日", "月曜日", "火曜日", "水曜日", "木曜日", "金曜日", "土曜日" };
        private readonly HashSet<string> _functions = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public string Language { get; set; }

        public void AddCode(string Code)
        {
            foreach (Match match in Regex.Matches(Code ?? string.Empty, @"^\s*Function\s+(\w+)", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                _functions.Add(match.Groups[1].Value);
            }
        }

        public object Run(string ProcedureName, ref object[] Parameters)
        {
            if (ProcedureName == null || !_functions.Contains(ProcedureName))
            {
                throw new MissingMethodException("ScriptControl", ProcedureName);
            }
            switch (ProcedureName.ToUpperInvariant())
            {
                case "FUNCINTWEEKROUND":
                    DateTime date = Convert.ToDateTime(Parameters[0]);
                    return DateAndTime.DatePart("ww", date) - DateAndTime.DatePart("ww", new DateTime(date.Year, date.Month, 1)) + 1;
                case "FUNCINTWEEKCOUNT":
                    return DateAndTime.Weekday(Convert.ToDateTime(Parameters[0]));
                case "FUNCDATEDATEADD":
                    return DateAndTime.DateAdd(Convert.ToString(Parameters[0]), Convert.ToDouble(Parameters[1]), Convert.ToDateTime(Parameters[2]));
                case "FUNCINTDATEDIFF":
                    return DateDiff(Convert.ToString(Parameters[0]), Convert.ToDateTime(Parameters[1]), Convert.ToDateTime(Parameters[2]));
                case "FUNCSTRWEEKDAYNAME":
                    string name = WeekdayNames[DateAndTime.Weekday(Convert.ToDateTime(Parameters[0])) - 1];
                    return Convert.ToBoolean(Parameters[1]) ? name.Substring(0, 1) : name;
                default:
                    throw new MissingMethodException("ScriptControl", ProcedureName);
            }
        }

        /// <summary>VBScript's DateDiff: the number of interval boundaries crossed from d1 to d2.</summary>
        private static long DateDiff(string interval, DateTime d1, DateTime d2)
        {
            switch (interval.ToLowerInvariant())
            {
                case "yyyy": return d2.Year - d1.Year;
                case "q": return (d2.Year * 4 + (d2.Month - 1) / 3) - (d1.Year * 4 + (d1.Month - 1) / 3);
                case "m": return (d2.Year * 12 + d2.Month) - (d1.Year * 12 + d1.Month);
                case "y":
                case "d": return (d2.Date - d1.Date).Days;
                case "w": return (d2.Date - d1.Date).Days / 7;
                case "ww": return (d2.Date.AddDays(-(int)d2.DayOfWeek) - d1.Date.AddDays(-(int)d1.DayOfWeek)).Days / 7;
                case "h": return d2.Ticks / TimeSpan.TicksPerHour - d1.Ticks / TimeSpan.TicksPerHour;
                case "n": return d2.Ticks / TimeSpan.TicksPerMinute - d1.Ticks / TimeSpan.TicksPerMinute;
                case "s": return d2.Ticks / TimeSpan.TicksPerSecond - d1.Ticks / TimeSpan.TicksPerSecond;
                default: throw new ArgumentException("Invalid procedure call or argument", "interval");
            }
        }
    }
}
