/*
 * Offers PackageHeader.None and PackageHeader.STX as standard values and converts each one to and
 * from a display string. The constructor builds the member-to-text map. GetStandardValues lists
 * the keys, ConvertTo looks up a member's text, and ConvertFrom returns the member whose text
 * matches exactly. Everything else goes to the base TypeConverter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Globalization;

using OBDAFEN.SerialPort;

namespace SerialPortDesign
{
    internal class PackageHeaderConverter : TypeConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PackageHeaderConverter()
        {
            // Only these two members can be shown or parsed. Any other PackageHeader member makes
            // ConvertTo throw KeyNotFoundException.
            m_Values = new Dictionary<PackageHeader, string> {
           { PackageHeader.None, "无"}, 
           { PackageHeader.STX, "STX"}
     
          };
        }
        private Dictionary<PackageHeader, string> m_Values;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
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
            // Only a boxed PackageHeader passes the exact type test; an integer of the same value
            // falls to the base conversion.
            if (destinationType == typeof(string) && value != null && value.GetType() == typeof(PackageHeader))
                return m_Values[(PackageHeader)value];

            return base.ConvertTo(context, culture, value, destinationType);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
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
                // ContainsValue has already proved a match exists, so "STX" returns
                // PackageHeader.STX and never the default member.
                return m_Values.Where(pair => pair.Value == value.ToString()).FirstOrDefault().Key;
            }

            // Text such as "None" does not match, because None is mapped to its own display text,
            // so it goes to the base conversion.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
