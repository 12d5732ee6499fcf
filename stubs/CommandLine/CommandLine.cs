// Stand-in for the old CommandLine 1.x parser library (CommandLine.dll): only the members lorneRa (010) calls.
// It parses for real: "-X value", "-Xvalue", "--Long value", "--Long=value"; bool options are switches.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using CommandLine.Attributes;

namespace CommandLine.Attributes
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class OptionAttribute : Attribute
    {
        public OptionAttribute(string shortName, string longName) { ShortName = shortName; LongName = longName; }
        public string ShortName { get; private set; }
        public string LongName { get; private set; }
        public bool Required { get; set; }
        public string HelpText { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class HelpOptionAttribute : Attribute
    {
        public string ShortName = "h";
        public string LongName = "help";
        public string HelpText { get; set; }
    }
}

namespace CommandLine.Parser
{
    public class CommandLineParserSettings
    {
        public CommandLineParserSettings(TextWriter helpWriter) { HelpWriter = helpWriter; }
        public TextWriter HelpWriter { get; private set; }
    }

    public class CommandLineParser
    {
        private readonly CommandLineParserSettings _settings;

        public CommandLineParser(CommandLineParserSettings settings) { _settings = settings; }

        /// <summary>Fills the options' fields; on a wrong, missing or help option writes the usage and returns false.</summary>
        public bool ParseArguments(string[] args, object options)
        {
            if (Parse(args, options)) return true;
            MethodInfo help = HelpMethod(options);
            if (help != null && _settings != null && _settings.HelpWriter != null)
                _settings.HelpWriter.WriteLine(help.Invoke(options, null));
            return false;
        }

        private static MethodInfo HelpMethod(object options)
        {
            foreach (MethodInfo m in options.GetType().GetMethods())
                if (m.GetCustomAttributes(typeof(HelpOptionAttribute), true).Length > 0) return m;
            return null;
        }

        private static bool Parse(string[] args, object options)
        {
            var fields = new List<KeyValuePair<OptionAttribute, FieldInfo>>();
            foreach (FieldInfo f in options.GetType().GetFields())
                foreach (OptionAttribute a in f.GetCustomAttributes(typeof(OptionAttribute), true))
                    fields.Add(new KeyValuePair<OptionAttribute, FieldInfo>(a, f));
            MethodInfo helpMethod = HelpMethod(options);
            var help = helpMethod == null ? null : (HelpOptionAttribute)helpMethod.GetCustomAttributes(typeof(HelpOptionAttribute), true)[0];

            var seen = new HashSet<FieldInfo>();
            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];
                if (arg.Length < 2 || arg[0] != '-') continue; // a value without option is ignored
                bool isLong = arg.StartsWith("--");
                string name = isLong ? arg.Substring(2) : arg.Substring(1, 1);
                string value = isLong ? null : (arg.Length > 2 ? arg.Substring(2) : null);
                if (isLong && name.Contains("="))
                {
                    value = name.Substring(name.IndexOf('=') + 1);
                    name = name.Substring(0, name.IndexOf('='));
                }
                if (help != null && (isLong ? name == help.LongName : name == help.ShortName)) return false;

                FieldInfo field = null;
                foreach (var kv in fields)
                    if (isLong ? kv.Key.LongName == name : kv.Key.ShortName == name) field = kv.Value;
                if (field == null) return false;

                if (field.FieldType == typeof(bool))
                {
                    if (value != null) return false;
                    field.SetValue(options, true);
                }
                else
                {
                    if (value == null)
                    {
                        if (i + 1 >= args.Length) return false;
                        value = args[++i];
                    }
                    Type t = Nullable.GetUnderlyingType(field.FieldType) ?? field.FieldType;
                    try { field.SetValue(options, Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture)); }
                    catch (FormatException) { return false; }
                    catch (OverflowException) { return false; }
                }
                seen.Add(field);
            }
            foreach (var kv in fields)
                if (kv.Key.Required && !seen.Contains(kv.Value)) return false;
            return true;
        }
    }
}

namespace CommandLine.Text
{
    public class HeadingInfo
    {
        private readonly string _programName;
        public HeadingInfo(string programName) { _programName = programName; }
        public override string ToString() { return _programName; }
    }

    public class CopyrightInfo
    {
        private readonly string _author;
        private readonly int _from, _to;
        public CopyrightInfo(string author, int fromYear, int toYear) { _author = author; _from = fromYear; _to = toYear; }
        public override string ToString() { return "Copyright (C) " + _from + " - " + _to + " " + _author; }
    }

    public class HelpText
    {
        private readonly HeadingInfo _heading;
        private readonly StringBuilder _pre = new StringBuilder();
        private readonly StringBuilder _options = new StringBuilder();

        public HelpText(HeadingInfo heading) { _heading = heading; }

        public bool AdditionalNewLineAfterOption { get; set; }
        public CopyrightInfo Copyright { get; set; }

        public void AddPreOptionsLine(string value) { _pre.AppendLine(value); }

        public void AddOptions(object options)
        {
            foreach (FieldInfo f in options.GetType().GetFields())
                foreach (OptionAttribute a in f.GetCustomAttributes(typeof(OptionAttribute), true))
                    AddOption("-" + a.ShortName + ", --" + a.LongName, (a.Required ? "Required. " : "") + a.HelpText);
            foreach (MethodInfo m in options.GetType().GetMethods())
                foreach (HelpOptionAttribute h in m.GetCustomAttributes(typeof(HelpOptionAttribute), true))
                    AddOption("-" + h.ShortName + ", --" + h.LongName, h.HelpText);
        }

        private void AddOption(string names, string text)
        {
            _options.AppendLine("  " + names.PadRight(30) + " " + text);
            if (AdditionalNewLineAfterOption) _options.AppendLine();
        }

        public override string ToString()
        {
            var s = new StringBuilder();
            s.AppendLine(_heading.ToString());
            if (Copyright != null) s.AppendLine(Copyright.ToString());
            s.Append(_pre).AppendLine().Append(_options);
            return s.ToString();
        }

        public static implicit operator string(HelpText help) { return help.ToString(); }
    }
}
