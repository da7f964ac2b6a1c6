/*
 * Relays relationship callbacks from Java to ELVONOEventManager on the main thread. The
 * availability signal carries no data. A change notification carries a JSON array, which becomes a
 * list with one ELVONORelationshipListChange per array object.
 */
namespace ELVONO.Events.Android
{
    using System.Collections.Generic;
    using ELVONO.Bridge.Android;
    using ELVONO.FIZZJSON;
    using ELVONO.Managers;
    using ELVONO.Models;
    using ELVONO.Models.Impl;
    using ELVONO.Utils;

    internal class ELVONOAndroidRelationshipListener : JavaInterfaceProxy
    {
        internal ELVONOAndroidRelationshipListener() : base("com.elvono.sdk.platform.unity.listener.ELVONOUnityRelationshipListener")
        {
        }

        public void onRelationshipsAvailable()
        {
            ELVONOMainThreadExecutor.Queue(ELVONOEventManager.OnRelationshipsAvailable);
        }

        public void onRelationshipsChanged(string updatedRelations)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var list = new List<ELVONORelationshipListChange>();
                // If the payload fails to parse or has no entries, the list stays empty and
                // OnRelationshipsChanged is still called with it.
                var updatedRelationsJsonArray = FIZZJSONParser.MakeJSONArray(updatedRelations);

                if (updatedRelationsJsonArray != null && updatedRelationsJsonArray.Count > 0)
                {
                    // The foreach casts each entry to JSONClass, so entries must be JSON objects.
                    foreach (JSONClass item in updatedRelationsJsonArray)
                    {
                        var relationshipListChange = ELVONORelationshipListChangeImpl.Create(item);

                        list.Add(relationshipListChange);
                    }
                }

                ELVONOEventManager.OnRelationshipsChanged(list);
            });
        }
    }
}
