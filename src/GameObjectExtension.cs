/*
 * Returns the guid under which a game object is registered in the shared entity manager, or an
 * empty string without a manager.
 */
using UnityEngine;

namespace ASETool
{
    public static class GameObjectExtension
    {
        public static string GetGuid(this GameObject o)
        {
            string guid = string.Empty;
            var mgr = SRSceneEntityService.SceneEntityMgr;

            if (mgr != null)
            {
                guid = mgr.GetGuid(o);
            }
            return guid;
        }
    }
}
