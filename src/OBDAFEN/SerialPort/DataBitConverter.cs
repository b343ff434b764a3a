/*
 * Offers data-bit counts of 5 to 8 as standard values and converts between each count and its
 * decimal text. The constructor fills one count-to-text map. GetStandardValues exposes its keys,
 * ConvertTo indexes it by count, and ConvertFrom scans its values to get the count back. Anything
 * outside the map goes to the base TypeConverter.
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
    public class DataBitConverter : TypeConverter
    {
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

        /// <summary>
        /// This map is filled by the constructor and read by every override, so changing it changes
        /// both the offered list and the conversions.
        /// </summary>
        Dictionary<Int32, String> m_Values;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value is Int32)
                return m_Values[(Int32)value];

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
                // The ContainsValue guard means a pair always matches, so "7" returns 7 and never
                // the default key 0.
                return m_Values.Where(pair => pair.Value == value.ToString()).FirstOrDefault().Key;
            }

            return base.ConvertFrom(context, culture, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataBitConverter()
        {
            m_Values = new Dictionary<Int32, String>
            {
                {5, "5"},
                {6, "6"},
                {7, "7"},
                {8, "8"}
            };
        }
    }
}
