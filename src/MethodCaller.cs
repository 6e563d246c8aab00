/*
 * Wraps a reflected method in a delegate so it can be run by key with an argument array. Init
 * picks the delegate type from the method's parameter count and return type, a
 * TCallerDefine.Caller variant with the return type first or an Action type for void methods, and
 * binds it to the given object. Create returns null when the method has too many parameters.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;

namespace ASETool
{
    /// <summary>
    /// 为某方法创建
    /// </summary>
    internal class MethodCaller
    {

        /// <summary>
        /// Only the parameter-count check yields null; a signature that CreateDelegate cannot bind
        /// throws instead.
        /// </summary>
        public static MethodCaller Create(System.Object obj, MethodInfo methodInfo)
        {
            MethodCaller tMethodCaller = new MethodCaller();
            if (tMethodCaller.Init(obj, methodInfo))
            {
                return tMethodCaller;
            }
            return null;
        }

        private bool Init(System.Object obj, MethodInfo methodInfo)
        {
            ParameterInfo[] tInfos = methodInfo.GetParameters();
            if (tInfos != null && tInfos.Length > 0)
            {
                int tCount = tInfos.Length;
                // callerTypes has nine entries covering 0 to 8 parameters, so a method with 9 or
                // more is rejected; a 3-parameter method uses entry 3, Caller with four type
                // arguments.
                if (tCount >= callerTypes.Length)
                {
                    Debug.LogError("the KVC method has too many param count: is over 8");
                    return false;
                }
                // Slot 0 holds the return type and the rest the parameter types, in Caller's
                // generic order: int F(string, float) gives {int, string, float}.
                System.Type[] paramsType = new Type[tCount + 1];
                paramsType[0] = methodInfo.ReturnType;
                
                for (int i = 1; i <= tCount; ++i)
                {
                    paramsType[i] = tInfos[i - 1].ParameterType;
                }

                // Caller<TReturn, ...> cannot take System.Void, so a void method binds to an
                // Action of its parameters.
                Type tCallType = methodInfo.ReturnType == typeof(void)
                    ? Expression.GetActionType(paramsType.Skip(1).ToArray())
                    : callerTypes[tCount].MakeGenericType(paramsType);

                // The delegate is closed over obj; Call rebinds it to the instance it is called on.
                _caller = Delegate.CreateDelegate(tCallType, obj, methodInfo);
            }
            else
            {
                // Caller<TReturn> needs a return type, so a void method binds to Action.
                Type tCallType = methodInfo.ReturnType == typeof(void)
                    ? typeof(Action)
                    : callerTypes[0].MakeGenericType(new Type[] { methodInfo.ReturnType });
                // CreateDelegate throws ArgumentException when the method's signature does not fit
                // tCallType.
                _caller = Delegate.CreateDelegate(tCallType, obj, methodInfo);
            }

            return true;
        }

        /// <summary>
        /// Runs the method on target; a void method gives null.
        /// </summary>
        public System.Object Call(System.Object target, params System.Object[] args)
        {
            if (_caller != null)
            {
                // The target test is by reference; for any other target a new delegate of the same
                // type is built on every call and not kept.
                Delegate tCaller = _caller.Target == target ? _caller : Delegate.CreateDelegate(_caller.GetType(), target, _caller.Method);
                // DynamicInvoke throws when args do not match the parameters in count or type, and
                // an exception from the method arrives wrapped in TargetInvocationException.
                return tCaller.DynamicInvoke(args);
            }

            return null;
        }

        protected Delegate _caller;

        /// <summary>
        /// Indexed by parameter count; each generic definition takes one more type argument than
        /// its index, the first being the return type.
        /// </summary>
        private readonly System.Type[] callerTypes = new System.Type[] 
        { 
            typeof(TCallerDefine.Caller<>), 
            typeof(TCallerDefine.Caller<,>), 
            typeof(TCallerDefine.Caller<,,>), 
            typeof(TCallerDefine.Caller<,,,>), 
            typeof(TCallerDefine.Caller<,,,,>),
            typeof(TCallerDefine.Caller<,,,,,>), 
            typeof(TCallerDefine.Caller<,,,,,,>), 
            typeof(TCallerDefine.Caller<,,,,,,,>),
            typeof(TCallerDefine.Caller<,,,,,,,,>),
        };
    }
}
