/*
 * Default bind entity: keeps its game object in GO and accepts any entity id, Bind returning true
 * unless overridden.
 */
using System;
using AgentSystem;
using UnityEngine;

namespace ASETool
{
    public class SRBaseBindEntity : ISRBindEntity
    {
        #region ISRBindEntity members

        public virtual bool Bind(UInt64 entityID)
        {
            return true;
        }
        #endregion

        public GameObject GO {get;set;}
    }

}
