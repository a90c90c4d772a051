/*
 * Reports the Audience Network SDK version as a fixed build string.
 */
namespace AudienceNetwork
{
  public class SdkVersion
  {
    public static string Build
    {
      get
      {
        return "4.17.0";
      }
    }
  }
}
