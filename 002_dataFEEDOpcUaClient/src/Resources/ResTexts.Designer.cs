using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Resources;
using System.Runtime.CompilerServices;

namespace dataFEEDOpcUaClient.Resources
{
    /// <summary>The strings of ResTexts.resx.</summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    [CompilerGenerated]
    internal class ResTexts
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("dataFEEDOpcUaClient.Resources.ResTexts", typeof(ResTexts).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string ShellTitle
        {
            get { return ResourceManager.GetString("ShellTitle"); }
        }

        internal static string OpenProjectDialgFilter
        {
            get { return ResourceManager.GetString("OpenProjectDialgFilter"); }
        }

        internal static string OpenProjectDialgTlt
        {
            get { return ResourceManager.GetString("OpenProjectDialgTlt"); }
        }

        internal static string MainSaveAsIodDialgTlt
        {
            get { return ResourceManager.GetString("MainSaveAsIodDialgTlt"); }
        }

        internal static string CloseProjectConfirmationQuestion
        {
            get { return ResourceManager.GetString("CloseProjectConfirmationQuestion"); }
        }

        internal static string CloseProjectConfirmationHeader
        {
            get { return ResourceManager.GetString("CloseProjectConfirmationHeader"); }
        }
    }
}
