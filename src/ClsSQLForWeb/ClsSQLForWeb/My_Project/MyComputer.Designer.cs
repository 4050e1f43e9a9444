using System.CodeDom.Compiler;
using System.ComponentModel;
using Microsoft.VisualBasic.CompilerServices;

namespace ClsSQLForWeb.My
{
    /// <summary>
    /// Class MyComputer
    /// Implements the <see cref="Microsoft.VisualBasic.Devices.Computer" />
    /// </summary>
    /// <seealso cref="Microsoft.VisualBasic.Devices.Computer" />
    [EditorBrowsable(EditorBrowsableState.Never), GeneratedCode("MyTemplate", "8.0.0.0")]
    internal class MyComputer : Microsoft.VisualBasic.Devices.Computer
    {
        /// <summary>
        /// My
        /// </summary>
        [System.Diagnostics.DebuggerHidden(), EditorBrowsable(EditorBrowsableState.Never)]
        public MyComputer()
        {
        }

    }
}
