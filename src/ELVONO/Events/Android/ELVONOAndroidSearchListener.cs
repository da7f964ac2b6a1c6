/*
 * Delivers user and room search results from Java to ELVONOEventManager on the main thread. Each
 * callback carries two JSON objects, the search request and its result. Both are parsed inside the
 * queued action and passed together, so subscribers can pair a result with the request it answers.
 */
namespace ELVONO.Events.Android
{
    using ELVONO.Bridge.Android;
    using ELVONO.Managers;
    using ELVONO.Models.Impl;
    using ELVONO.Requests.Impl;
    using ELVONO.Utils;

    internal class ELVONOAndroidSearchListener : JavaInterfaceProxy
    {
        internal ELVONOAndroidSearchListener() : base("com.elvono.sdk.platform.unity.listener.ELVONOUnitySearchListener")
        {
        }

        public void onSearchUserResult(string result, string request)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var requestJSONObj = FIZZJSONParser.MakeJSONClass(request);
                // The same ELVONOSearchRequestImpl parses the request for both user and room
                // searches; only the result model differs.
                var searchRequest = ELVONOSearchRequestImpl.Create(requestJSONObj);
                var resultJSONObj = FIZZJSONParser.MakeJSONClass(result);
                var searchResult = ELVONOUserSearchResultImpl.Create(resultJSONObj);

                ELVONOEventManager.OnSearchUserResult(searchResult, searchRequest);
            });
        }

        public void onSearchRoomResult(string result, string request)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var requestJSONObj = FIZZJSONParser.MakeJSONClass(request);
                var searchRequest = ELVONOSearchRequestImpl.Create(requestJSONObj);
                var resultJSONObj = FIZZJSONParser.MakeJSONClass(result);
                var searchResult = ELVONORoomSearchResultImpl.Create(resultJSONObj);

                ELVONOEventManager.OnSearchRoomResult(searchResult, searchRequest);
            });
        }
    }
}
