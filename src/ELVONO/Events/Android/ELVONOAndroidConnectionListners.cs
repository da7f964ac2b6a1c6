/*
 * Receives connection and service state callbacks from the Java side and replays each one on the
 * Unity main thread through ELVONOMainThreadExecutor. Connect and disconnect carry no data, so
 * they queue the ELVONOEventManager method group directly. The three service callbacks keep the
 * raw JSON string in a lambda, parse it into an ELVONOStatusImpl only when the queued action runs,
 * and hand the result to the matching manager method.
 */
namespace ELVONO.Events.Android
{
    using ELVONO.Bridge.Android;
    using ELVONO.Managers;
    using ELVONO.Models.Impl;
    using ELVONO.Utils;

    internal class ELVONOAndroidConnectionListners : JavaInterfaceProxy
    {
        /// <summary>
        /// The base constructor receives the fully qualified name of the Java listener interface
        /// this proxy answers for.
        /// </summary>
        internal ELVONOAndroidConnectionListners() : base("com.elvono.sdk.platform.unity.listener.ELVONOUnityConnectionListener")
        {
        }

        public void onElvonoConnected()
        {
            ELVONOMainThreadExecutor.Queue(ELVONOEventManager.OnElvonoConnected);
        }

        public void onElvonoDisconnected()
        {
            ELVONOMainThreadExecutor.Queue(ELVONOEventManager.OnElvonoDisconnected);
        }

        public void onServiceActive(string json)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                // Parsing sits inside the lambda, so the JSON string is not read when the callback
                // arrives, only when the executor runs the queued work.
                var statusJSONObj = FIZZJSONParser.MakeJSONClass(json);
                var status = ELVONOStatusImpl.Create(statusJSONObj);

                ELVONOEventManager.OnServiceActive(status);
            });
        }

        public void onServiceSuspensionImminent(string json)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var statusJSONObj = FIZZJSONParser.MakeJSONClass(json);
                var status = ELVONOStatusImpl.Create(statusJSONObj);

                ELVONOEventManager.OnServiceSuspensionImminent(status);
            });
        }

        public void onServiceSuspended(string json)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var statusJSONObj = FIZZJSONParser.MakeJSONClass(json);
                var status = ELVONOStatusImpl.Create(statusJSONObj);

                ELVONOEventManager.OnServiceSuspended(status);
            });
        }
    }
}
