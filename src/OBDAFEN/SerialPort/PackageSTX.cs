/*
 * Enums naming the optional start marker and end terminator of serial packages.
 */
using System.IO.Ports;

namespace OBDAFEN.SerialPort
{
    public enum PackageHeader
    {
        None,
        STX,
    }

    public enum PackageTailer
    {
        None,
        ETX,
        CR,
        LF,
        CRLF,
    }
}
