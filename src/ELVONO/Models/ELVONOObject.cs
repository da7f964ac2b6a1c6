using System;
using UnityEngine;
using ELVONO.FIZZJSON;
using ELVONO.Managers;
using ELVONO.Utils;

namespace ELVONO.Models
{
    /// <summary>
    /// Base of the JSON-backed models. Each instance holds one reference on its ObjectId in
    /// ELVONOObjectManager. Equality and hashing go by ObjectId alone.
    /// </summary>
    public abstract class ELVONOObject : IFIZZObject
    {
        /// <summary>
        /// KEY VALUE
        /// </summary>
        private const string KEY_OBJECT_ID = "objectId"; // string
        private const string KEY_CLASS_NAME = "className"; // string
        private const string KEY_INTERNAL_ELVONO_ID = "internalElvonoId";  // int

        private string m_objectId;

        protected ELVONOObject() 
        {
            m_objectId = string.Empty;
            InternalElvonoID = 0;
        }

        internal string ClassName { get { return this.GetType().Name; } }
        public string ObjectId
        {
            get
            {
                return m_objectId;
            }
            // Changing the id releases the old id's reference before reserving the new one. Both
            // calls skip empty ids.
            private set
            {
                ELVONOObjectManager.Instance.ReleaseObjectReference(m_objectId);
                m_objectId = value;
                ELVONOObjectManager.Instance.ReserveObjectReference(m_objectId);
            }
        }
        protected int InternalElvonoID { get; private set; }

        /// <summary>
        /// Runs on the finalizer thread. ELVONOFinalizer runs only for the instance whose release
        /// drops the id's count to zero, the last holder of that id.
        /// </summary>
        ~ELVONOObject()
        {
            if (ELVONOObjectManager.Instance.ReleaseObjectReference(m_objectId))
            {
                ELVONOFinalizer();
            }
        }

        protected virtual void ELVONOFinalizer()
        {
            // base class should be called last.
        }

        protected virtual void Init(JSONClass dict)
        {
            ObjectId = FIZZJSONParser.GetString(dict, KEY_OBJECT_ID, ClassName);
            InternalElvonoID = FIZZJSONParser.GetInt(dict, KEY_INTERNAL_ELVONO_ID, ClassName);
        }

        public override bool Equals(System.Object obj)
        {
            if (obj == null)
            {
                return false;
            }
            ELVONOObject item = obj as ELVONOObject;
            if (item == null)
            {
                return false;
            }
            return ObjectId.Equals(item.ObjectId);
        }

        public bool Equals(ELVONOObject item)
        {
            if (item == null)
            {
                return false;
            }
            return ObjectId.Equals(item.ObjectId);
        }

        /// <summary>
        /// Matches Equals: instances that share an ObjectId share a hash, so they act as one key in
        /// dictionaries and sets.
        /// </summary>
        public override int GetHashCode()
        {
            return ObjectId.GetHashCode();
        }

        /// <summary>
        /// Subclasses add their own fields to this object. className records the concrete type
        /// name.
        /// </summary>
        public virtual JSONClass ToJson()
        {
            JSONClass jsonObj = new JSONClass();
            jsonObj.Add(KEY_CLASS_NAME, ClassName);
            jsonObj.Add(KEY_OBJECT_ID, ObjectId);
            jsonObj.Add(KEY_INTERNAL_ELVONO_ID, new JSONData(InternalElvonoID));
            return jsonObj;
        }
    }
}
