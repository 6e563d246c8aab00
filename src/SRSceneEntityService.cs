/*
 * Holds the shared entity manager and wires the tool up: Init installs the given manager or a new
 * CSRSceneEntityMgr, creates the deferred-delete behaviour, then installs the agent callbacks.
 */
using UnityEngine;

namespace ASETool
{
    public class SRSceneEntityService
    {
        internal static ISRSceneEntityMgr SceneEntityMgr {get; set;}
        
        public static void Init(ISRSceneEntityMgr mgr = null)
        {
            if(mgr == null)
            {
                SceneEntityMgr = new CSRSceneEntityMgr();
            }
            else
            {
                SceneEntityMgr = mgr;
            }

            if (SREntityMgrMono.Instance != null)
            {
                SREntityMgrMono.Instance.Init();
            }

            AgentManagerExtension.AddAgentManagerCallback();
        }
    }
}
