using AgentSystem;
using ASETool;
using Autofac;
using UnityEngine;
using Xunit;

// The library and the engine stand-in keep static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ASETool.Tests
{
    public class SceneEntityTests
    {
        /// <summary>
        /// Returns the singleton whose callbacks Init fills in.
        /// </summary>
        static AgentSystem.AgentSystem System
        {
            get { return AgentSystem.AgentSystem.singleton; }
        }

        [Fact]
        public void RegisteredObjectIsFoundAndBound()
        {
            SRSceneEntityService.Init();
            var tManager = new AgentManager();
            var tObj = new GameObject("registry-obj");

            tManager.AddUnbindGameObject("g-registry", tObj);
            var tAgent = tManager.CreateAgent();

            Assert.Equal("g-registry", tObj.GetGuid());
            Assert.True(tAgent.BindGameObjectByGuid("g-registry"));
            Assert.Same(tObj, tAgent.agentObj);
        }

        [Fact]
        public void AgentsAreFoundByGuidAndById()
        {
            SRSceneEntityService.Init();
            var tManager = new AgentManager();
            // A first agent takes id 1, so tAgent has id 2 and the lookup by id must pick the
            // right one.
            tManager.CreateAgent();
            var tAgent = tManager.CreateAgent();
            tAgent.agentObj = new GameObject("lookup-obj");
            tManager.AddUnbindGameObject("g-lookup", tAgent.agentObj);

            Assert.Same(tAgent, tManager.GetAgentByGuid("g-lookup"));
            // The ulong cast steers the call away from AgentManager's own GetAgentById(int).
            Assert.Same(tAgent, tManager.GetAgentById((ulong)tAgent.id));
        }

        [Fact]
        public void DestroyAllEntityEmptiesRegistryAndFramesDestroyOneObjectEach()
        {
            var tRegistry = new CSRSceneEntityMgr();
            // Passing the registry in lets the test read its guids afterwards.
            SRSceneEntityService.Init(tRegistry);
            var tManager = new AgentManager();
            foreach (var name in new[] { "doomed-a", "doomed-b" })
            {
                var tAgent = tManager.CreateAgent();
                tAgent.agentObj = new GameObject(name);
                tManager.AddUnbindGameObject("g-" + name, tAgent.agentObj);
            }

            tManager.DestroyAllEntity();

            Assert.Empty(tRegistry.GetAllGuid());
            // Agent 1 is no longer in the manager.
            Assert.Null(tManager.GetAgentById(1UL));
            // Destruction is deferred: each RunFrame removes one object, doomed-a first, in the
            // order they were registered.
            Assert.NotNull(GameObject.Find("doomed-a"));
            GameObject.RunFrame();
            Assert.Null(GameObject.Find("doomed-a"));
            Assert.NotNull(GameObject.Find("doomed-b"));
            GameObject.RunFrame();
            Assert.Null(GameObject.Find("doomed-b"));
        }

        [Fact]
        public void InitRegistersBindAndGetCallbacks()
        {
            SRSceneEntityService.Init();
            var tManager = new AgentManager();
            var tAgent = tManager.CreateAgent();
            var tByName = new GameObject("callback-named");
            var tByObj = new GameObject("callback-obj");
            tManager.AddUnbindGameObject("g-callback", tByObj);

            System.cb_BindGameObject(tAgent, "callback-named");
            Assert.Same(tByName, tAgent.agentObj);
            System.cb_BindGameObjectByobj(tAgent, tByObj);
            Assert.Same(tByObj, tAgent.agentObj);
            Assert.Same(tByName, System.cb_GetGameObject("callback-named"));
            // The tag here is the registered guid.
            Assert.Same(tByObj, System.cb_GetGameobjectByTag("g-callback"));
        }

        [Fact]
        public void InstanceAgentObjLoadsFromSceneAndFromResources()
        {
            SRSceneEntityService.Init();
            var tManager = new AgentManager();
            var tGuard = tManager.CreateAgent();
            var tSoldier = tManager.CreateAgent();
            var tInScene = new GameObject("GuardInScene");

            Assert.Same(tInScene, System.cb_InstanceAgentObj("Guard", tGuard));
            Assert.Same(tInScene, tGuard.agentObj);

            // Soldier is loaded from Resources, which needs its prefab file under Assets/Resources
            // beside the test build; the clone enters the scene and is bound to the agent.
            var tClone = System.cb_InstanceAgentObj("Soldier", tSoldier);
            Assert.Equal("Soldier(Clone)", tClone.name);
            Assert.Same(tClone, tSoldier.agentObj);
            Assert.Same(tClone, GameObject.Find("Soldier(Clone)"));
        }

        [Fact]
        public void GetActionResolvesEntityOnOwnersObject()
        {
            var tBuilder = new ContainerBuilder();
            tBuilder.RegisterType<SRBaseBindEntity>();
            // GetAction resolves from this static container, so the test builds one with
            // SRBaseBindEntity registered.
            DependencyInjection.Container = tBuilder.Build();
            var tAgent = new AgentManager().CreateAgent();
            tAgent.agentObj = new GameObject("action-owner");

            var tEntity = new AgentComponentBase(tAgent).GetAction<SRBaseBindEntity>();

            Assert.Same(tAgent.agentObj, tEntity.GO);
        }

        [Fact]
        public void UnknownGuidsEmptyEntriesAndUnloadableRolesGiveNothing()
        {
            SRSceneEntityService.Init();
            var tManager = new AgentManager();
            var tAgent = tManager.CreateAgent();
            var tOwn = new GameObject("error-own");
            tAgent.agentObj = tOwn;
            var tLoose = new GameObject("error-loose");

            // A failed bind returns false and leaves the agent's object in place.
            Assert.False(tAgent.BindGameObjectByGuid("g-unknown"));
            Assert.Same(tOwn, tAgent.agentObj);
            Assert.Null(tManager.GetAgentByGuid("g-unknown"));
            Assert.Equal("", tLoose.GetGuid());

            // An empty guid and a null object are not registered, so tLoose still has no guid and
            // g-null binds nothing.
            tManager.AddUnbindGameObject("", tLoose);
            tManager.AddUnbindGameObject("g-null", null);
            Assert.Equal("", tLoose.GetGuid());
            Assert.False(tAgent.BindGameObjectByGuid("g-null"));

            Assert.Null(System.cb_InstanceAgentObj("Bystander", tAgent));
            // Removes any GuardInScene that another test left behind (DestroyObject ignores null),
            // so the Guard role has nothing to take and gives null.
            UnityEngine.Object.DestroyObject(GameObject.Find("GuardInScene"));
            Assert.Null(System.cb_InstanceAgentObj("Guard", tAgent));
            Assert.Same(tOwn, tAgent.agentObj);
        }
    }
}
