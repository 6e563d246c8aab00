/*
 * Base for objects whose members are reached by string key: Set, Get and Call look the key up in a
 * map of accessors that KVCAttributeHelper.InitKVC builds from KVCAttribute markings. The map is
 * built once per concrete type and kept in a static cache shared by every instance of that type.
 * An unknown key, or a key without the needed setter, getter or caller, makes Set do nothing and
 * Get or Call return null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ASETool
{
    public class CKVCClass : IKVC
    {
        private Dictionary<string, Accessor> accessors
        {
            get
            {
                // After the first read _hasLoadSetter stays true, so each read fetches the map
                // from the static cache again; the map is built only when the cache has none for
                // this type.
                if (_accessors == null || _hasLoadSetter)
                {
                    _hasLoadSetter = true;
                    _cache.TryGetValue(this.GetType(), out _accessors);
                    if (_accessors == null)
                    {
                        _accessors = KVCAttributeHelper.InitKVC(this);
                        _cache[GetType()] = _accessors;
                    }                        
                }
                return _accessors;

            }
        }

        Dictionary<string, Accessor> _accessors = null;
        bool _hasLoadSetter = false;

        /// <summary>
        /// Keyed by runtime type, so each subclass gets its own map.
        /// </summary>
        static Dictionary<Type, Dictionary<string, Accessor>> _cache = new Dictionary<Type, Dictionary<string, Accessor>>();

        public CKVCClass ()
	    {
	    }

        public void Set(string attributeName, System.Object obj)
        {
            if (accessors != null && accessors.ContainsKey(attributeName))
            {
                Accessor tAccessor = accessors[attributeName];
                if (tAccessor.setter != null)
                {
                    tAccessor.setter.Set(this, obj);
                }
            }
        }

        public System.Object Get(string attributeName)
        {
            if (accessors != null && accessors.ContainsKey(attributeName))
            {
                Accessor tAccessor = accessors[attributeName];
                if (tAccessor.getter != null)
                {
                    return tAccessor.getter.Get(this);
                }
            }
            return null;
        }

        public System.Object Call(string attributeName, params object[] args)
        {
            if (accessors != null && accessors.ContainsKey(attributeName))
            {
                Accessor tAccessor = accessors[attributeName];
                if (tAccessor.caller != null)
                {
                    return tAccessor.caller.Call(this, args);
                }
            }

            return null;
        }
    }
}
