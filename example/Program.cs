// Does the game's and the engine's part: starts ASETool as a game does, then runs each job once.
using System;
using AgentSystem;
using Autofac;
using NLua;
using UnityEngine;

namespace ASETool.Example
{
    /// <summary>
    /// The KVC tags let Set, Get and Call reach Hp and Heal by the names hp and heal.
    /// </summary>
    class Hero : CKVCClass
    {
        [KVC("hp")]
        public int Hp { get; set; }

        [KVC("heal", KVCAttribute.KVCType.Method)]
        public int Heal(int amount)
        {
            // Returns the new Hp, so from 30 a heal of 12 gives 42.
            return Hp += amount;
        }
    }

    static class Program
    {
        /// <summary>
        /// The engine's == counts a destroyed Object as null, so destroyed objects also print
        /// "none".
        /// </summary>
        static string Name(GameObject go)
        {
            return go == null ? "none" : go.name;
        }

        static void Main()
        {
            // This must run before the cb_ calls below, because it sets those callbacks on
            // AgentSystem.singleton.
            SRSceneEntityService.Init();
            var tBuilder = new ContainerBuilder();
            tBuilder.RegisterType<SRBaseBindEntity>();
            // GetAction below resolves from this container, so SRBaseBindEntity must be registered
            // first.
            DependencyInjection.Container = tBuilder.Build();

            var tSystem = AgentSystem.AgentSystem.singleton;
            var tManager = new AgentManager();
            var tKnight = tManager.CreateAgent();
            var tKnightObj = new GameObject("Knight");
            // The registration makes GetGuid give "knight-guid" and lets BindGameObjectByGuid bind
            // Knight and return true.
            tManager.AddUnbindGameObject("knight-guid", tKnightObj);
            Console.WriteLine("registry: Knight has guid '{0}'; bound by it: {1}, to {2}", tKnightObj.GetGuid(), tKnight.BindGameObjectByGuid("knight-guid"), Name(tKnight.agentObj));
            // The ulong cast steers the call away from AgentManager's own GetAgentById(int).
            Console.WriteLine("lookup: agent of 'knight-guid' has id {0}; agent {0} has {1}", tManager.GetAgentByGuid("knight-guid").id, Name(tManager.GetAgentById((ulong)tKnight.id).agentObj));

            var tScout = tManager.CreateAgent();
            tSystem.cb_BindGameObject(tScout, "Knight");
            string tByName = Name(tScout.agentObj);
            tSystem.cb_BindGameObjectByobj(tScout, new GameObject("Scout"));
            // tByName was read before the rebind; the tag lookup takes a guid, so "knight-guid"
            // gives Knight.
            Console.WriteLine("callbacks: bound by name to {0}, by object to {1}; got {2} by name, {3} by guid", tByName, Name(tScout.agentObj), Name(tSystem.cb_GetGameObject("Knight")), Name(tSystem.cb_GetGameobjectByTag("knight-guid")));

            new GameObject("GuardInScene");
            var tGuard = tManager.CreateAgent();
            var tSoldier = tManager.CreateAgent();
            // Guard takes GuardInScene from the scene, Soldier is cloned from Resources as
            // Soldier(Clone), and Bystander gives none.
            Console.WriteLine("role config: Guard {0}, Soldier {1}, Bystander {2}", Name(tSystem.cb_InstanceAgentObj("Guard", tGuard)), Name(tSystem.cb_InstanceAgentObj("Soldier", tSoldier)), Name(tSystem.cb_InstanceAgentObj("Bystander", tScout)));
            tManager.AddUnbindGameObject("guard-guid", tGuard.agentObj);
            tManager.AddUnbindGameObject("soldier-guid", tSoldier.agentObj);

            // The entity's GO is the owner's agentObj, here Soldier(Clone).
            var tEntity = new AgentComponentBase(tSoldier).GetAction<SRBaseBindEntity>();
            Console.WriteLine("bind entity: {0} on {1}", tEntity.GetType().Name, Name(tEntity.GO));

            var tHero = new Hero();
            tHero.Set("hp", 30);
            Console.WriteLine("KVC: hp {0}, heal 12 gives {1}", tHero.Get("hp"), tHero.Call("heal", 12));

            using (var tLua = new Lua())
            {
                // Index 0 holds the sequence and index 1 the keyed table.
                var tTables = tLua.DoString("return {3, 1, 4}, {wood = 5, stone = 2}");
                var tArray = LuaConvert.LuaTable2Array<long>((LuaTable)tTables[0]);
                var tStock = LuaConvert.LuaTable2Dictionary<string, int>((LuaTable)tTables[1]);
                Console.WriteLine("Lua: array [{0}], wood {1}, stone {2}", string.Join(", ", tArray), tStock["wood"], tStock["stone"]);
            }

            // Green (0, 1, 0) gives the tag #00FF00.
            ColoredLogger.LogInfo(new Color(0, 1, 0), "logger: {0} agents", 4);

            // Registered objects leave the scene one per frame, not all at once, so the loop runs
            // frames, at most 10, until none of the three names is found.
            tManager.DestroyAllEntity();
            int tFrames = 0;
            string[] tNames = { "Knight", "GuardInScene", "Soldier(Clone)" };
            while (tFrames < 10 && Array.Exists(tNames, name => GameObject.Find(name) != null))
            {
                GameObject.RunFrame();
                tFrames++;
            }
            Console.WriteLine("destroy: after {0} frames {1} found: {2}", tFrames, string.Join(", ", tNames), Array.Exists(tNames, name => GameObject.Find(name) != null));
        }
    }
}
