/*
 * Default in-memory entity manager mapping guid strings to game objects, one object per guid. Add
 * skips an empty guid or a null object and overwrites an existing guid; Remove ignores empty or
 * unknown guids.
 */
using System.Collections.Generic;
using UnityEngine;
namespace ASETool
{
    public class CSRSceneEntityMgr : ISRSceneEntityMgr
    {
        #region members

        Dictionary<string, GameObject> m_EnitityStore = new Dictionary<string, GameObject>();

        #endregion

        #region ISRSceneEntityMgr members

        /// <summary>
        /// Returns a copy of the keys, so callers may change the map while looping over the result.
        /// </summary>
        public List<string> GetAllGuid()
        {
            var guidLst = new List<string>();
            foreach (var item in m_EnitityStore)
            {
                guidLst.Add(item.Key);
            }

            return guidLst;
        }


        public void Add(string guid, GameObject go)
        {
            if (string.IsNullOrEmpty(guid) || go == null)
            {
                return;
            }
            if (m_EnitityStore.ContainsKey(guid) == true)
            {
                m_EnitityStore[guid] = go;
                return;
            }

            m_EnitityStore.Add(guid, go);
        }

        public void Remove(string guid)
        {
            if (string.IsNullOrEmpty(guid))
            {
                return;
            }
            if (m_EnitityStore.ContainsKey(guid) == true)
            {
                m_EnitityStore.Remove(guid);
            }
        }

        public GameObject GetByGuid(string guid)
        {
            GameObject o = null;
            // A null guid makes TryGetValue throw ArgumentNullException; an unknown guid gives
            // null.
            m_EnitityStore.TryGetValue(guid, out o);
            return o;
        }


        /// <summary>
        /// Reverse lookup by scanning every entry; returns the first guid holding go, or an empty
        /// string when go is null or unregistered.
        /// </summary>
        public string GetGuid(GameObject go)
        {
            if (go == null)
            {
                return string.Empty;
            }

            string guid = string.Empty;
            foreach (var item in m_EnitityStore)
            {
                if (item.Value == go)
                {
                    guid = item.Key;
                    break;
                }
            }

            return guid;
        }

        public void RemoveAll()
        {
            m_EnitityStore.Clear();
        }


        #endregion
    }
}
