/*
 * Binds an agent to the scene game object stored under a guid; returns false and leaves the agent
 * unchanged when no entity manager is set or the guid is unknown.
 */
namespace ASETool
{
    public static class AgentExtension
    {
        public static bool BindGameObjectByGuid(this AgentSystem.Agent origin, string guid)
        {
            var mgr = SRSceneEntityService.SceneEntityMgr;

            if (mgr == null)
            {
                return false;
            }
            var obj = mgr.GetByGuid(guid);

            if (obj == null)
            {
                return false;
            }

            origin.agentObj = obj;

            return true;
        }
    }
}
