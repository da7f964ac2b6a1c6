/*
 * Forwards login and registration outcomes from the Java listener to ELVONOEventManager on the
 * main thread. Success callbacks keep the updated token string in a lambda and pass it on
 * unparsed. Cancel callbacks have no payload and queue the method group directly.
 */
namespace ELVONO.Events.Android
{
    using ELVONO.Bridge.Android;
    using ELVONO.Managers;

    internal class ELVONOAndroidIAMListener : JavaInterfaceProxy
    {
        internal ELVONOAndroidIAMListener() : base("com.elvono.sdk.platform.unity.listener.ELVONOUnityIAMListener")
        {
        }

        public void onLoginSuccess(string updatedToken)
        {
            // The token is kept by the lambda and delivered exactly as received, with no JSON
            // parsing.
            ELVONOMainThreadExecutor.Queue(() => ELVONOEventManager.OnLoginSuccess(updatedToken));
        }

        public void onLoginCancel()
        {
            ELVONOMainThreadExecutor.Queue(ELVONOEventManager.OnLoginCancel);
        }

        public void onRegisterSuccess(string updatedToken)
        {
            ELVONOMainThreadExecutor.Queue(() => ELVONOEventManager.OnRegisterSuccess(updatedToken));
        }

        public void onRegisterCancel()
        {
            ELVONOMainThreadExecutor.Queue(ELVONOEventManager.OnRegisterCancel);
        }
    }
}
