/*
 * Offers five fixed baud rates as the standard values for property editing, and converts between
 * each integer rate and its decimal text. The constructor fills one rate-to-text map that every
 * override reads. GetStandardValues lists its keys, ConvertTo looks up the text for a rate, and
 * ConvertFrom searches the texts to return the matching rate. Any other input goes to the base
 * TypeConverter.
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
    public class BaudrateConverter : TypeConverter
    {
        /// <summary>
        /// Keys are the rates and values are their display strings. The standard values and both
        /// conversions depend on this map.
        /// </summary>
        Dictionary<Int32, String> _BaudrateValues;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BaudrateConverter()
        {
            _BaudrateValues = new Dictionary<Int32, String>
            {
                {9600, "9600"},
                {19200, "19200"},
                {38400, "38400"},
                {57600, "57600"},
                {115200, "115200"}
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(_BaudrateValues.Keys);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value is Int32)
                return _BaudrateValues[(Int32)value];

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
            if (value != null && _BaudrateValues.ContainsValue(value.ToString()))
            {
                // ContainsValue has already proved that a matching pair exists, so FirstOrDefault
                // cannot return the default pair with key 0. For example, "19200" yields 19200.
                return _BaudrateValues.Where(pair => pair.Value == value.ToString()).FirstOrDefault().Key;
            }

            // Text outside the map, such as "4800", reaches the base TypeConverter, which throws
            // NotSupportedException.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
