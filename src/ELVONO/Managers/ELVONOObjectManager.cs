/*
 * Keeps two process-wide tables behind one lazily created instance. The first holds per-id
 * reference counts, which ELVONOObject raises when its ObjectId is set and lowers in that setter
 * and in its finalizer. The second is a keyed map of arbitrary objects. When a count reaches zero,
 * the id is dropped and the bridge is told to remove its object for that id. Each table has its
 * own lock, so work on one never waits on the other.
 */
using System.Collections.Generic;
using UnityEngine;
using ELVONO.Bridge;

namespace ELVONO.Managers
{
    class ELVONOObjectManager
    {
        private static ELVONOObjectManager s_instance = null;
        private static System.Object m_refLock = new System.Object();
        private static System.Object m_mapLock = new System.Object();

        private Dictionary<string, int> m_references = new Dictionary<string, int>();
        private Dictionary<string, System.Object> m_objectsMap = new Dictionary<string, System.Object>();

        public ELVONOObjectManager() { }

        internal static ELVONOObjectManager Instance
        {
            get
            {
                // Created on first access, then kept and reused.
                if (s_instance == null)
                {
                    s_instance = new ELVONOObjectManager();
                }
                return s_instance;
            }
        }

        internal void ReserveObjectReference(string id)
        {
            lock (m_refLock)
            {
                if (string.IsNullOrEmpty(id))
                {
                    return;
                }

                int count;
                // Example: reserving "a" twice stores 1, then 2.
                if (m_references.TryGetValue(id, out count))
                {
                    m_references[id] = count + 1;
                }
                else
                {
                    m_references.Add(id, 1);
                }
            }
        }

        /// <summary>
        /// Returns true only for the release that brings the count to zero. Example: with a count
        /// of 2, one release leaves 1 and returns false; the next reaches 0, removes the entry,
        /// calls the bridge while m_refLock is still held and returns true. Empty or unknown ids
        /// return false and change nothing.
        /// </summary>
        internal bool ReleaseObjectReference(string id)
        {
            lock (m_refLock)
            {
                if (string.IsNullOrEmpty(id) || !m_references.ContainsKey(id))
                {
                    return false;
                }

                int count = m_references[id];
                if (--count <= 0)
                {
                    m_references.Remove(id);

                    // release object from elvono object map
                    ELVONOBridge.Instance.RemoveElvonoObjectReference(id);

                    return true;
                }
                else
                {
                    m_references[id] = count;
                }
                return false;
            }
        }

        internal System.Object GetObjectInGlobalObjectMap(string key)
        {
            lock (m_mapLock)
            {
                if (string.IsNullOrEmpty(key))
                {
                    return null;
                }

                System.Object result;
                // For a missing key, TryGetValue already leaves result null, so an absent key
                // returns null.
                if (m_objectsMap.TryGetValue(key, out result))
                {
                    result = m_objectsMap[key];
                }
                return result;
            }
        }

        internal void SaveObjectInGlobalObjectMap(string key, System.Object obj)
        {
            lock (m_mapLock)
            {
                // Removing first turns the Add into a replace. The nested lock on m_mapLock is
                // allowed because lock is reentrant on the same thread. An empty key still reaches
                // Add and is stored, while a null key makes Add throw ArgumentNullException.
                RemoveObjectInGlobalObjectMap(key);
                m_objectsMap.Add(key, obj);
            }
        }

        internal void RemoveObjectInGlobalObjectMap(string key)
        {
            lock (m_mapLock)
            {
                if (string.IsNullOrEmpty(key))
                {
                    return;
                }

                if (m_objectsMap.ContainsKey(key))
                {
                    m_objectsMap.Remove(key);
                }
            }
        }
    }
}
