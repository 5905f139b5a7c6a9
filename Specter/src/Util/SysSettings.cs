/*
 * Empty settings class whose only member is a no-argument constructor.
 */
using System.Web;
using System.Web.Configuration;

namespace Specter.Util
{
    public class SysSettings
    {
        public SysSettings()
        {
        }
    }
}
