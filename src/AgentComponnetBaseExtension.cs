/*
 * Resolves a bind entity of type T from the Autofac container and sets its GO to the owning
 * agent's game object.
 */
using AgentSystem;
using Autofac;
namespace ASETool
{
    public static class AgentComponnetBaseExtension
    {
        public static T GetAction<T>(this AgentComponentBase origin) where T : ISRBindEntity
        {
            var component = DependencyInjection.Container.Resolve<T>();
            component.GO = origin.Owner.agentObj;

            return component;
        }
    }

}
