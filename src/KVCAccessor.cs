/*
 * Builds property accessors for the key-value system: an Accessor bundles an optional setter,
 * getter and method caller for one key. SetterWrapper and GetterWrapper turn a property's accessor
 * method into an open-instance delegate typed on the declaring type and the property type, and
 * expose untyped Set and Get that cast their arguments. AccessorsFactory picks the closed generic
 * wrapper at run time with MakeGenericType, and for a property it cannot wrap it logs and returns
 * null instead of throwing.
 */
using System;
using UnityEngine;
using System.Reflection;

namespace ASETool
{
    /// <summary>
    /// Any of the three members may be null; CKVCClass checks each before use.
    /// </summary>
    internal class Accessor
    {
        public ISetValue setter;

        public IGetValue getter;

        public MethodCaller caller;
    }

    internal class SetterWrapper<TTarget, TValue> : ISetValue
    {       
        public SetterWrapper(PropertyInfo propertyInfo)
        {
            if (propertyInfo == null)
                throw new ArgumentNullException("propertyInfo");

            if (!propertyInfo.CanWrite)
                throw new NotSupportedException("属性不支持写操作。");

            // GetSetMethod(true) also returns a non-public setter, so properties with private
            // setters can be wrapped.
            var method = propertyInfo.GetSetMethod(true);
            // A null first argument makes an open-instance delegate: the target is passed on each
            // call, so one wrapper serves every instance of TTarget.
            this._setter = (Action<TTarget, TValue>)Delegate.CreateDelegate(typeof(Action<TTarget, TValue>), null, method);
        }

        public void SetValue(TTarget target, TValue val)
        {
            this._setter(target, val);
        }

                
        void ISetValue.Set(object target, object val)
        {
            // The casts throw InvalidCastException when target or val has the wrong type, and a
            // null val for a value-type TValue throws NullReferenceException on unboxing.
            this._setter((TTarget)target, (TValue)val);
        }

        private Action<TTarget, TValue> _setter;
    }

    internal interface IGetValue
    {
        object Get(object target);
    }

    internal class GetterWrapper<TTarget, TValue> : IGetValue
    {
        public GetterWrapper(PropertyInfo propertyInfo)
        {
            if (propertyInfo == null)
                throw new ArgumentNullException("propertyInfo");

            if (!propertyInfo.CanRead)
                throw new InvalidOperationException("属性不支持读操作。");

            var method = propertyInfo.GetGetMethod(true);
            // Open-instance delegate as in the setter, so the target is supplied on each call.
            this._getter = (Func<TTarget, TValue>)Delegate.CreateDelegate(typeof(Func<TTarget, TValue>), null, method);

        }

        public TValue GetValue(TTarget target)
        {
            return this._getter(target);
        }
        
        object IGetValue.Get(object target)
        {
            // A value-type result is boxed on return.
            return this._getter((TTarget)target);
        }

        private Func<TTarget, TValue> _getter;
    }

    internal static class AccessorsFactory
    {
        /// <summary>
        /// Unlike the wrapper constructors, these factory methods return null with a log message
        /// for properties they cannot wrap.
        /// </summary>
        public static ISetValue CreatePropertySetterWrapper(this PropertyInfo propertyInfo)
        {
            if (propertyInfo == null)
            {
                Debug.Log("propertyInfo is null");
                return null;
            }

            if (!propertyInfo.CanWrite)
            {
                Debug.Log("属性不支持写操作。");
                return null;
            }

            var method = propertyInfo.GetSetMethod(true);
            if (method == null)
            {
                return null;
            }


            // A plain property's setter takes exactly one parameter, the value; more means an
            // indexer, which is not wrapped.
            if (method.GetParameters().Length > 1)
            {
                Debug.Log("不支持构造索引器属性的委托。" + method.GetParameters());
                return null;
            }

            // DeclaringType fixes TTarget, so Set later accepts only targets of that type or a
            // subclass.
            return (ISetValue)Activator.CreateInstance(
                typeof(SetterWrapper<,>)
                    .MakeGenericType(propertyInfo.DeclaringType, propertyInfo.PropertyType),
                        propertyInfo);

        }


        public static IGetValue CreatePropertyGetterWrapper(this PropertyInfo propertyInfo)
        {
            if (propertyInfo == null)
            {
                Debug.Log("propertyInfo is null");
                return null;
            }

            if (!propertyInfo.CanRead)
            {
                Debug.Log("属性不支持读操作。");
                return null;
            }

            var method = propertyInfo.GetGetMethod(true);
            if (method == null)
            {
                return null;
            }

            // A getter with parameters belongs to an indexer and is not wrapped.
            if (method.GetParameters().Length != 0)
            {
                Debug.Log("不支持构造索引器属性的委托。" + method.GetParameters());
                return null;
            }

            return (IGetValue)Activator.CreateInstance(
                typeof(GetterWrapper<,>)
                    .MakeGenericType(propertyInfo.DeclaringType, propertyInfo.PropertyType),
                        propertyInfo);

        }
    }
}
