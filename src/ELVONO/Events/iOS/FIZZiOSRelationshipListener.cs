using System;
using System.Collections.Generic;
using AOT;
using System.Runtime.InteropServices;

using ELVONO.FIZZJSON;
using ELVONO.Utils;
using ELVONO.Models;
using ELVONO.Models.Impl;

using ELVONO.Managers;

using Object = UnityEngine.Object;

using System.Threading;

namespace ELVONO.Events.iOS
{
    /// <summary>
    /// Class for native SDK to communicate with the UnityPlugin.  All functions in this class are called from native code    
    /// </summary>
    public class FIZZiOSRelationshipListener
    {        
	#region C++ Delegates
	/// <summary>
	/// RelationshipsAvailable carries no payload. It only signals that the SDK's relationship cache
	/// is ready, and the data is read elsewhere.
	/// </summary>
	private delegate void RelationshipsAvailableDelegate();
	private delegate void RelationshipsChangedDelegate(string response);
	#endregion
		
	#region C++ Delegate Objects
	private static RelationshipsAvailableDelegate relationshipsAvailableDelegate = null;
	private static RelationshipsChangedDelegate relationshipsChangedDelegate = null;	
	#endregion
		
	#region DLL Imports
	/// <summary>
	/// Both symbols must be exported by the statically linked native plugin for the iOS build to
	/// link.
	/// </summary>
	[DllImport ("__Internal")]
        private static extern void _RegisterRelationshipsAvailableCallback(RelationshipsAvailableDelegate callback);
	[DllImport ("__Internal")]
        private static extern void _RegisterRelationshipsChangedCallback(RelationshipsChangedDelegate callback);	
	#endregion
		
	public FIZZiOSRelationshipListener()
	{}
		
	/// <summary>
	/// Registers the callbacks from iOS on the Unity Thread
	/// </summary>
	public void RegisterCallbacks()
	{
            // Registering here lets native code reach the static handlers below, which are marked
            // MonoPInvokeCallback so they remain callable from native code under ahead-of-time
            // compilation.
            _RegisterRelationshipsAvailableCallback(RelationshipsAvailable);
            _RegisterRelationshipsChangedCallback(RelationshipsChanged);
        }

		/// <summary>
		/// Called as soon as the SDK cached all relationship upon login.
		/// </summary>
		[MonoPInvokeCallback (typeof (RelationshipsAvailableDelegate))]
		protected static void RelationshipsAvailable()
		{
			ELVONOEventManager.OnRelationshipsAvailable ();
		}

		/// <summary>
		/// Called whenever a relationship status was changed by calling a relationship 
		/// manipulation method, or via cache synch between client. 
		/// </summary>
		/// <param name="updatedRelations">Updated relations.</param>
		[MonoPInvokeCallback (typeof (RelationshipsChangedDelegate))]
		protected static void RelationshipsChanged(string updatedRelations)
		{
			// The list is created before parsing so an empty or unparsable payload still
			// dispatches an empty, non-null list.
			List<ELVONORelationshipListChange>relationshipListChangeList = new List<ELVONORelationshipListChange> ();
			JSONArray jsonArray = FIZZJSONParser.MakeJSONArray (updatedRelations);
			// A null parse result or zero elements skips the loop. For example, "[]" produces an
			// event with a count of 0.
			if (jsonArray != null && jsonArray.Count > 0) {
				foreach (JSONClass jsonClass in jsonArray)
				{
					// Each element must be a JSON object, and each is converted in array order, so
					// the order of the list matches the native payload.
					ELVONORelationshipListChange listChange = ELVONORelationshipListChangeImpl.Create(jsonClass);
					relationshipListChangeList.Add (listChange);
				}
			}
			ELVONOEventManager.OnRelationshipsChanged (relationshipListChangeList);
		}
	}
}
