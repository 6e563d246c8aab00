using UnityEngine;
using AgentSystem;

namespace ASETool
{
    public enum LoadActorType
    {
        /// <summary>
        /// First member, so zero and the default for uninitialized fields.
        /// </summary>
        New,
        LoadFromScene,
    }
}
