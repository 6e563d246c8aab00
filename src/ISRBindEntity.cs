/*
 * Contract for an object tied to a game object through GO and to an entity id through Bind.
 */
using System;
using UnityEngine;
namespace ASETool
{
    public interface ISRBindEntity
    {
        #region Public API

        GameObject GO
        {
            get;set;
        }

        bool Bind(UInt64 entityID);

        #endregion
    }

}
