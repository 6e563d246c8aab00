/*
 * Scans an object's public properties and methods for KVCAttribute and builds the key-to-Accessor
 * map that CKVCClass caches per type. Properties are read first and methods merged in afterwards,
 * so a method that shares a key with a property adds its caller to that property's accessor.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

namespace ASETool
{
    internal static class KVCAttributeHelper
    {
        public static Dictionary<string, Accessor> InitKVC(this IKVC obj)
        {

            Dictionary<string, Accessor> tContainer = new Dictionary<string, Accessor>();
                        
            // GetProperties returns public properties only, inherited ones included.
            PropertyInfo[] tPInfos = obj.GetType().GetProperties();
            foreach (var item in tPInfos)
            {
                // Attribute.GetCustomAttribute also searches inherited declarations, in line with
                // the Inherited=true usage.
                KVCAttribute tAttribute = System.Attribute.GetCustomAttribute(item, typeof(KVCAttribute)) as KVCAttribute;
                if (tAttribute != null)
                {
                    ISetValue tSetter = AccessorsFactory.CreatePropertySetterWrapper(item);
                    IGetValue tGetter = AccessorsFactory.CreatePropertyGetterWrapper(item);
                    // A property is kept if it can be read or written; Add throws
                    // ArgumentException when two properties use the same key.
                    if (tSetter != null || tGetter != null)
                    {
                        tContainer.Add(tAttribute.GetPropertyName(), new Accessor() {setter = tSetter, getter = tGetter});
                    }
                }
            }

            // Methods are merged after properties so they can share a key with one.
            InitKVCMethod(obj, ref tContainer);

            return tContainer;
        }

        private static void InitKVCMethod(IKVC obj, ref Dictionary<string, Accessor> container)
        {
            // GetMethods returns public methods, inherited ones and property accessors included;
            // only those marked with KVCType.Method pass the check below.
            MethodInfo[] tMethodInfos = obj.GetType().GetMethods();
            foreach (MethodInfo item in tMethodInfos)
            {
                KVCAttribute tKvcAttribute = System.Attribute.GetCustomAttribute(item, typeof(KVCAttribute)) as KVCAttribute;
                // Methods marked with the default Property kind are ignored.
                if (tKvcAttribute != null && tKvcAttribute.GetKvcType() == KVCAttribute.KVCType.Method)
                {//Method 解析
                    // The map is cached per type, so the caller is bound to this instance only
                    // until Call rebinds it to the instance called on.
                    MethodCaller tMethodCaller = MethodCaller.Create(obj, item);
                    if (tMethodCaller != null)
                    {
                        Accessor tAccessor = null;
                        // An existing entry, from a property or an earlier method, has its caller
                        // replaced; a new key gets a fresh Accessor.
                        bool tResult = container.TryGetValue(tKvcAttribute.GetPropertyName(), out tAccessor);
                        if (tAccessor == null)
                        {
                            tAccessor = new Accessor();
                        }
                        tAccessor.caller = tMethodCaller;

                        if (!tResult)
                        {
                            container.Add(tKvcAttribute.GetPropertyName(), tAccessor);
                        }
                        

                    }
                    
                }
            }
        }

    }
}
