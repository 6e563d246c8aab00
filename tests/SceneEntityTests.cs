using AgentSystem;
using ASETool;
using UnityEngine;
using Xunit;

// The library and the engine stand-in keep static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ASETool.Tests
{
    public class SceneEntityTests
    {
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
    }
}
