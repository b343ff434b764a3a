/*
 * Offers the PackageTailer members as standard values and converts each one to and from a display
 * string. The constructor maps None, ETX, CR, LF and CRLF to their texts. GetStandardValues lists
 * the keys, ConvertTo returns the text for a member, and ConvertFrom returns the member whose text
 * matches exactly. Anything else goes to the base TypeConverter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Globalization;

namespace OBDAFEN.SerialPort
{
    public class PackageTailerConverter : TypeConverter
    {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PackageTailerConverter()
        {
            // None is shown with its own text rather than its member name, so "None" typed as text
            // does not match and falls to the base conversion.
            m_Values = new Dictionary<PackageTailer, String>
            {
                {PackageTailer.None, "无"},
                {PackageTailer.ETX, "ETX"},
                {PackageTailer.CR, "CR"},
                {PackageTailer.LF, "LF"},
                {PackageTailer.CRLF, "CRLF"},
            };
        }

        Dictionary<PackageTailer, String> m_Values;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(m_Values.Keys);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
        {
            // The exact runtime-type test admits only a boxed PackageTailer. Other types,
            // including integers, take the base path.
            if (destinationType == typeof(string) && value != null && value.GetType() == typeof(PackageTailer))
                return m_Values[(PackageTailer)value];

            return base.ConvertTo(context, culture, value, destinationType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Boolean CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            if (value != null && m_Values.ContainsValue(value.ToString()))
            {
                // The match is an exact, case-sensitive string comparison, so "crlf" is not found
                // and goes to the base conversion.
                return m_Values.Where(pair => pair.Value == value.ToString()).FirstOrDefault().Key;
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
}
