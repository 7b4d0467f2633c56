/*
 * Exposes the DefaultCulture value from the application configuration's appSettings section.
 */
using System.Configuration;

namespace RenneDor.Dornevik.Core.Common
{
  public static class AppSettings
  {
    public static string DefaultCulture
    {
      get
      {
        // Read anew on each access; null when the key is absent.
        return ConfigurationManager.AppSettings["DefaultCulture"];
      }
    }
  }
}
