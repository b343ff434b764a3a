/*
 * Offers the serial port names found on the machine as standard values, and accepts typed text
 * only if it equals one of those names. The constructor takes a single snapshot of the port names.
 * GetStandardValues and ConvertFrom both read that snapshot, so a port added after construction is
 * neither listed nor accepted.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Globalization;

namespace OBDAFEN.SerialPort
{
    public class PortNameConverter : TypeConverter
    {
		/// <summary>
		/// These names are captured once by the constructor and are not refreshed afterwards.
		/// </summary>
		String[] m_Values;
		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(m_Values);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value is Int32)
                return value.ToString();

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
            if (value != null && m_Values.Contains(value.ToString()))
                return value;

            return base.ConvertFrom(context, culture, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PortNameConverter()
        {
            m_Values = System.IO.Ports.SerialPort.GetPortNames();
        }
    }
}
