/*
 * Receives user and room search results from the native iOS layer and forwards each one to
 * ELVONOEventManager, paired with the request that produced it. RegisterCallbacks hands the two
 * static handlers to native code. Each handler parses two JSON strings, builds a request object
 * and a typed result, and passes both on together.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using AOT;
using ELVONO.FIZZJSON;
using ELVONO.Utils;
using ELVONO.Managers;
using ELVONO.Models;
using ELVONO.Models.Impl;
using ELVONO.Requests;
using ELVONO.Requests.Impl;

namespace ELVONO.Events.iOS
{
	public class FIZZiOSSearchListener
	{
        /// <summary>
        /// Native code supplies two JSON strings: the result first, then the request it answers.
        /// </summary>
        private delegate void SearchUserResultDelegate(string result, string request);
        private static SearchUserResultDelegate _SearchUserResultDelegate;
        [DllImport("__Internal")]
        private static extern void _RegisterSearchUserResultCallback(SearchUserResultDelegate callback);

        private delegate void SearchRoomResultDelegate(string result, string request);
        private static SearchRoomResultDelegate _SearchRoomResultDelegate;
        [DllImport ("__Internal")] 
        private static extern void _RegisterSearchRoomResultCallback (SearchRoomResultDelegate callback);

		public FIZZiOSSearchListener()
		{
		}

        /// <summary>
        /// Must run before searches are issued, or their results have no managed handler to arrive
        /// at.
        /// </summary>
        public void RegisterCallbacks()
        {
            _RegisterSearchUserResultCallback (SearchUserResult);
            _RegisterSearchRoomResultCallback (SearchRoomResult);
        }

        [MonoPInvokeCallback (typeof (SearchUserResultDelegate))]
        protected static void SearchUserResult(string result, string request)
        {
            // The request is rebuilt alongside the result so subscribers can tell which search
            // this result answers, for example when a user search and a room search are
            // outstanding at once.
            JSONClass jsonRequest = FIZZJSONParser.MakeJSONClass(request);
            IFIZZSearchRequest requestInfo = ELVONOSearchRequestImpl.Create(jsonRequest);
            JSONClass json = FIZZJSONParser.MakeJSONClass(result);
            ELVONOUserSearchResult ELVONOSearchResult = ELVONOUserSearchResultImpl.Create(json);
            ELVONOEventManager.OnSearchUserResult(ELVONOSearchResult, requestInfo);
        }

        [MonoPInvokeCallback (typeof (SearchRoomResultDelegate))]
        protected static void SearchRoomResult(string result, string request)
        {
            // Identical to SearchUserResult except that the result is built as a room search
            // result and sent to OnSearchRoomResult.
            JSONClass jsonRequest = FIZZJSONParser.MakeJSONClass(request);
            IFIZZSearchRequest requestInfo = ELVONOSearchRequestImpl.Create(jsonRequest);
            JSONClass json = FIZZJSONParser.MakeJSONClass(result);
            ELVONORoomSearchResult ELVONOSearchResult = ELVONORoomSearchResultImpl.Create(json);
            ELVONOEventManager.OnSearchRoomResult(ELVONOSearchResult, requestInfo);
        }
	}
}
