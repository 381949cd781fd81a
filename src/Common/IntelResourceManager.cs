/*
 * Extends ResourceManager to return the culture named as the executing assembly's neutral
 * resources language.
 */
using System.Resources;
using System.Reflection;
using System.Globalization;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Common
{
    class IntelResourceManager : ResourceManager
    {
        public CultureInfo GetUltimateFallbackCulture()
        {
            return ResourceManager.GetNeutralResourcesLanguage(Assembly.GetExecutingAssembly());
        }
    }
}
