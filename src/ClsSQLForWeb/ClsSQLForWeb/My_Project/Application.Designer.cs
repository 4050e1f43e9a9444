using System.CodeDom.Compiler;
using System.ComponentModel;

namespace ClsSQLForWeb.My
{
    /// <summary>
    /// Class MyApplication
    /// Implements the <see cref="Microsoft.VisualBasic.ApplicationServices.ApplicationBase" />
    /// </summary>
    /// <seealso cref="Microsoft.VisualBasic.ApplicationServices.ApplicationBase" />
    [EditorBrowsable(EditorBrowsableState.Never), GeneratedCode("MyTemplate", "8.0.0.0")]
    internal class MyApplication : Microsoft.VisualBasic.ApplicationServices.ApplicationBase
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        public MyApplication()
        {
        }
    }
}
