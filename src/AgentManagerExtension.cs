/*
 * Extends the agent manager with guid bookkeeping and supplies the callbacks the agent system uses
 * to find, bind, create and destroy game objects. The callbacks are installed only when
 * AddAgentManagerCallback runs, which SRSceneEntityService.Init does after setting the shared
 * entity manager. Guid lookups go through SRSceneEntityService.SceneEntityMgr and do nothing, or
 * return null, when it is unset. Destruction is deferred: an object leaves the guid map at once
 * but is handed to SREntityMgrMono to be destroyed on a later frame.
 */
using System;
using AgentSystem;
using UnityEngine;
using System.Xml;

namespace ASETool
{
    public static class AgentManagerExtension
    {

        /// <summary>
        /// Registers go under guid in the shared entity map; the manager argument only attaches the
        /// extension, and nothing happens when no entity manager is set.
        /// </summary>
        public static void AddUnbindGameObject(this AgentManager origin, string guid, GameObject go)
        {
            var mgr = SRSceneEntityService.SceneEntityMgr;

            if (mgr == null)
            {
                return;
            }

            mgr.Add(guid, go);
        }
        
        /// <summary>
        /// Destroys every agent found for a guid in the entity map, then empties the map.
        /// </summary>
        public static void DestroyAllEntity(this AgentManager origin)
        {
            var mgr = SRSceneEntityService.SceneEntityMgr;

            if (mgr == null)
            {
                return;
            }

            // The default manager returns a fresh list, so entries removed from the map while
            // agents are destroyed do not disturb this loop.
            var guids = mgr.GetAllGuid();

            foreach (var item in guids)
            {
                // A guid with no matching agent is skipped here but is still cleared by RemoveAll
                // below.
                var agent = origin.GetAgentByGuid(item);

                if (agent != null)
                {
                    agent.DestroySelf();
                }
            }

            mgr.RemoveAll();
        }

        public static Agent GetAgentById(this AgentManager origin, UInt64 id)
        {
            // Forwards to the manager's int overload with the id cast to int.
            return origin.GetAgentById((int)id);
        }

        public static Agent GetAgentByGuid(this AgentManager origin, string guid)
        {
            // Guids serve as agent tags, so the lookup goes through GetAgentByObjByTag.
            return origin.GetAgentByObjByTag(guid);
        }

        /// <summary>
        /// Assigns the agent system's game-object callbacks on its singleton; each assignment
        /// replaces whatever callback was set before.
        /// </summary>
        public static void AddAgentManagerCallback()
        {
            AgentSystem.AgentSystem.singleton.cb_DestroyGameobject = new AgentSystem.AgentSystem.delDestroyGameobject(DestoryAgentGameObject);
            AgentSystem.AgentSystem.singleton.cb_BindGameObject = new AgentSystem.AgentSystem.delBindGameObject(BindAgentGameObjectByName);
            AgentSystem.AgentSystem.singleton.cb_BindGameObjectByobj = new AgentSystem.AgentSystem.delBingGameObject(BindAgentGameObjectByGO);
            // Tag lookups resolve through the guid map, unlike the name lookup on the next line,
            // which searches the scene with GameObject.Find.
            AgentSystem.AgentSystem.singleton.cb_GetGameobjectByTag = new AgentSystem.AgentSystem.delGetGameObject(GetAgentGameObjectByGuid);
            AgentSystem.AgentSystem.singleton.cb_GetGameObject = new AgentSystem.AgentSystem.delGetGameObject(GetAgentGameObjectByName);
            AgentSystem.AgentSystem.singleton.cb_InstanceAgentObj = new AgentSystem.AgentSystem.delInstanceAgentObj(InstanceAgentObj);
        }

        static void BindAgentGameObjectByGO(Agent agent, GameObject obj)
        {
            agent.agentObj = obj;
        }

        static void BindAgentGameObjectByName(Agent agent, string name)
        {
            // GameObject.Find returns null when no active object has that name, so the agent can
            // end up with no object.
            agent.agentObj = GameObject.Find(name);
        }

        static GameObject GetAgentGameObjectByName(string name)
        {
            return GameObject.Find(name);
        }

        /// <summary>
        /// Drops go from the guid map at once and queues it for destruction on a later Update,
        /// skipping either step when its service is unavailable.
        /// </summary>
        static void DestoryAgentGameObject(GameObject go)
        {
            if (go == null)
            {
                return;
            }

            var mgr = SRSceneEntityService.SceneEntityMgr;

            if (mgr != null)
            {
                // GetGuid gives an empty string for an unregistered object, and the default
                // manager's Remove ignores an empty guid.
                mgr.Remove(go.GetGuid());
            }

            if (SREntityMgrMono.Instance != null)
            {
                SREntityMgrMono.Instance.PushReadyToDelete(go);
            }
        }

        static GameObject GetAgentGameObjectByGuid(string guid)
        {
            var mgr = SRSceneEntityService.SceneEntityMgr;

            if (mgr == null)
            {
                return null;
            }

            return mgr.GetByGuid(guid);
        }

        /// <summary>
        /// Finds or creates the game object for an agent of the given type, as described in
        /// CrateRoleConfig.xml under streaming assets; the file is loaded again on every call.
        /// </summary>
        static GameObject InstanceAgentObj(string name, Agent agent)
        {
            string path = Application.streamingAssetsPath + "/CrateRoleConfig.xml";
            XmlDocument xmldoc = new XmlDocument();
            // A null XmlResolver keeps the loader from fetching external DTDs or entities.
            xmldoc.XmlResolver = null;
            xmldoc.Load(path);
            XmlNode xmlnode = xmldoc.SelectSingleNode("Roleconfig");
            GameObject tObjInstance = null;
            // Every matching element is processed, so with several matches the last one decides
            // the return value.
            foreach (XmlElement item in xmlnode.ChildNodes)
            {
                // An element matches when its type attribute equals name and IsAgentReplicate
                // parses to a nonzero integer; int.Parse throws when that attribute is missing or
                // not a number.
                if (item.GetAttribute("type") == name && int.Parse(item.GetAttribute("IsAgentReplicate")) != 0)
                {
                    string tLoadtype = item.GetAttribute("LoadType");
                    XmlElement tper = item.SelectSingleNode("RoleObjType") as XmlElement;
                    string tGoPathStr = tper.GetAttribute("path");
                    // LoadType is read as an integer and cast to LoadActorType; a value matching
                    // neither case below leaves tObjInstance as it was.
                    LoadActorType tactortype = (LoadActorType)int.Parse(tLoadtype);

                    switch (tactortype)
                    {
                        case LoadActorType.LoadFromScene:
                            {
                                // The path is used as a scene object name or hierarchy path for
                                // GameObject.Find.
                                tObjInstance = GameObject.Find(tGoPathStr);
                                if (tObjInstance != null)
                                {
                                    agent.agentObj = tObjInstance;
                                }
                                else
                                {
                                    Debug.Log("the path:" + tGoPathStr + "do not have the obj in scene!");
                                }
                            }

                            break;
                        case LoadActorType.New:
                            {
                                // Loads a prefab from a Resources folder and clones it into the
                                // scene.
                                tObjInstance = GameObject.Instantiate(Resources.Load<GameObject>(tGoPathStr));
                                if (tObjInstance != null)
                                {
                                    agent.agentObj = tObjInstance;
                                }
                            }
                            break;
                    }
                }
            }

            // Null when no element matched, or when the last match found no object in the scene.
            return tObjInstance;
        }

    }

}
