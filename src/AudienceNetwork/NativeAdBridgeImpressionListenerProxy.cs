/*
 * Makes the Java ImpressionListener interface callable from C#. When the Java side reports an
 * impression, it raises NativeAdWillLogImpression, if anyone has subscribed, through the
 * NativeAd's main-thread queue.
 */
namespace AudienceNetwork
{
  internal class NativeAdBridgeImpressionListenerProxy : UnityEngine.AndroidJavaProxy
  {
    private NativeAd nativeAd;

    private UnityEngine.AndroidJavaObject bridgedNativeAd;

    public NativeAdBridgeImpressionListenerProxy(NativeAd nativeAd, UnityEngine.AndroidJavaObject bridgedNativeAd) : base("com.facebook.ads.ImpressionListener")
    {
      this.nativeAd = nativeAd;
      this.bridgedNativeAd = bridgedNativeAd;
    }

    /// <summary>
    /// Unity dispatches calls to an AndroidJavaProxy by method name, so this name must match the
    /// Java interface method.
    /// </summary>
    void onLoggingImpression(UnityEngine.AndroidJavaObject ad)
    {
      this.nativeAd.executeOnMainThread(delegate() {
        if (this.nativeAd.NativeAdWillLogImpression != null) {
          this.nativeAd.NativeAdWillLogImpression();
        }
      });
    }
  }
}
