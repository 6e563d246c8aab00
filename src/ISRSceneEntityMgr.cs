/*
 * Contract for the store that maps guid strings to scene game objects, with lookups in both
 * directions and bulk removal.
 */
using System.Collections.Generic;
using UnityEngine;
namespace ASETool
{
    public interface ISRSceneEntityMgr
    {
        #region Public API

        void Add(string guid, GameObject go);

        void Remove(string guid);

        void RemoveAll();

        List<string> GetAllGuid();

        string GetGuid(GameObject go);

        GameObject GetByGuid(string guid);

       # endregion
    }

}
