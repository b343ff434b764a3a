/*
 * Registers a class as a toolbox control when used as a Visual Studio Shell registration
 * attribute. Register writes a key under ToolboxControls\Installer\ followed by the component
 * assembly's full name. That key holds the control name as its default value, the code base, and
 * an IsWpfControl flag when requested. Unregister removes the same key, so both methods must build
 * the path identically.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Globalization;

namespace OBDAFEN.SerialPort
{
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class ProvideToolboxControlAttribute : Microsoft.VisualStudio.Shell.RegistrationAttribute
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProvideToolboxControlAttribute(string name, bool areWPFControls)
        {
            if (name == null)
            {
                // A null name is rejected here, so Register can rely on m_controlName being set.
                throw new ArgumentNullException("name");
            }
            this.m_controlName = name;
            this.m_isWpfControl = areWPFControls;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Register(RegistrationContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            // The key is named after the component assembly's full name, so each assembly gets a
            // single entry.
            using (Key key = context.CreateKey(string.Format(CultureInfo.InvariantCulture, @"ToolboxControls\{0}\{1}", new object[] { "Installer", context.ComponentType.Assembly.FullName })))
            {
                key.SetValue(string.Empty, this.m_controlName);
                key.SetValue("Codebase", context.CodeBase);
                if (this.m_isWpfControl)
                {
                    // The flag is written only for WPF controls, so its absence marks the control
                    // as not WPF.
                    key.SetValue("IsWpfControl", @"true");
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Unregister(RegistrationContext context)
        {
            // Unlike Register, a null context is ignored here instead of throwing.
            if (context != null)
            {
                context.RemoveKey(string.Format(CultureInfo.InvariantCulture, @"ToolboxControls\{0}\{1}", new object[] { "Installer", context.ComponentType.Assembly.FullName }));
            }
        }

        private readonly string m_controlName;
        private readonly bool m_isWpfControl;
    }
}
