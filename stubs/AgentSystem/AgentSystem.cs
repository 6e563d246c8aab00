// Stand-in for the agent system that ASETool serves, not the system itself: only the members the
// extensions call. It invokes the callbacks its own members need; the game invokes the others.
using System.Collections.Generic;
using UnityEngine;

namespace AgentSystem
{
    public class AgentSystem
    {
        public delegate void delDestroyGameobject(GameObject go);

        public delegate void delBindGameObject(Agent agent, string name);

        public delegate void delBingGameObject(Agent agent, GameObject go);

        public delegate GameObject delGetGameObject(string name);

        public delegate GameObject delInstanceAgentObj(string type, Agent agent);

        public static readonly AgentSystem singleton = new AgentSystem();

        public delDestroyGameobject cb_DestroyGameobject;
        public delBindGameObject cb_BindGameObject;
        public delBingGameObject cb_BindGameObjectByobj;
        public delGetGameObject cb_GetGameobjectByTag;
        public delGetGameObject cb_GetGameObject;
        public delInstanceAgentObj cb_InstanceAgentObj;
    }

    public class AgentManager
    {
        List<Agent> m_Agents = new List<Agent>();
        int m_LastId = 0;

        public Agent CreateAgent()
        {
            var tAgent = new Agent(this, ++m_LastId);
            m_Agents.Add(tAgent);
            return tAgent;
        }

        public Agent GetAgentById(int id)
        {
            return m_Agents.Find(agent => agent.id == id);
        }

        /// <summary>
        /// The object that cb_GetGameobjectByTag gives for the tag, then the agent bound to it.
        /// </summary>
        public Agent GetAgentByObjByTag(string tag)
        {
            var tCallback = AgentSystem.singleton.cb_GetGameobjectByTag;
            GameObject tObj = tCallback == null ? null : tCallback(tag);
            return tObj == null ? null : m_Agents.Find(agent => agent.agentObj == tObj);
        }

        internal void Remove(Agent agent)
        {
            m_Agents.Remove(agent);
        }
    }

    public class Agent
    {
        AgentManager m_Manager;

        public readonly int id;

        public GameObject agentObj;

        internal Agent(AgentManager manager, int id)
        {
            m_Manager = manager;
            this.id = id;
        }

        /// <summary>
        /// Hands agentObj to cb_DestroyGameobject and leaves the manager.
        /// </summary>
        public void DestroySelf()
        {
            var tCallback = AgentSystem.singleton.cb_DestroyGameobject;
            if (tCallback != null)
            {
                tCallback(agentObj);
            }
            m_Manager.Remove(this);
        }
    }

    public class AgentComponentBase
    {
        public AgentComponentBase(Agent owner)
        {
            Owner = owner;
        }

        public Agent Owner { get; private set; }
    }
}
