// Stands in for the garbage-free StringBuilder formatting extension (ConcatFormat).
using System;
using System.Globalization;
using System.Text;

public static class StringBuilderExtensions
{
    /// <summary>
    /// Appends the format with its items filled: {0}, {1:D2} (zero-padded) and {0:2} (two decimals
    /// for a float, the plain number for an integer). The builder is not cleared first.
    /// </summary>
    public static StringBuilder ConcatFormat(this StringBuilder builder, string format, params object[] args)
    {
        int i = 0;
        while (i < format.Length)
        {
            char c = format[i];
            if ((c == '{' || c == '}') && i + 1 < format.Length && format[i + 1] == c)
            {
                builder.Append(c);
                i += 2;
                continue;
            }
            int end = c == '{' ? format.IndexOf('}', i) : -1;
            if (end < 0)
            {
                builder.Append(c);
                i++;
                continue;
            }
            string item = format.Substring(i + 1, end - i - 1);
            int colon = item.IndexOf(':');
            string spec = colon < 0 ? null : item.Substring(colon + 1);
            object arg = args[int.Parse(colon < 0 ? item : item.Substring(0, colon), CultureInfo.InvariantCulture)];
            if (spec != null && spec.Length > 0 && char.IsDigit(spec[0]))
            {
                spec = arg is float || arg is double || arg is decimal ? "F" + spec : null;
            }
            IFormattable formattable = arg as IFormattable;
            builder.Append(formattable != null ? formattable.ToString(spec, CultureInfo.InvariantCulture) : Convert.ToString(arg, CultureInfo.InvariantCulture));
            i = end + 1;
        }
        return builder;
    }
}
