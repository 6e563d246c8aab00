/*
 * Generic delegate shapes that MethodCaller uses for non-void methods with zero to eight
 * parameters.
 */
using UnityEngine;

namespace ASETool
{
    /// <summary>
    /// 代理定义
    /// </summary>
    internal class TCallerDefine
    {
        /// <summary>
        /// In every variant the return type is the first type argument, so MethodCaller lists it
        /// before the parameter types.
        /// </summary>
        public delegate TReturn Caller<TReturn>();

        public delegate TReturn Caller<TReturn, T>(T obj);

        public delegate TReturn Caller<TReturn, T, T1>(T obj, T1 obj1);

        public delegate TReturn Caller<TReturn, T, T1, T2>(T obj, T1 obj1, T2 obj2);

        public delegate TReturn Caller<TReturn, T, T1, T2, T3>(T obj, T1 obj1, T2 obj2, T3 obj3);

        public delegate TReturn Caller<TReturn, T, T1, T2, T3, T4>(T obj, T1 obj1, T2 obj2, T3 obj3, T4 obj4);

        public delegate TReturn Caller<TReturn, T, T1, T2, T3, T4, T5>(T obj, T1 obj1, T2 obj2, T3 obj3, T4 obj4, T5 obj5);

        public delegate TReturn Caller<TReturn, T, T1, T2, T3, T4, T5, T6>(T obj, T1 obj1, T2 obj2, T3 obj3, T4 obj4, T5 obj5, T6 obj6);

        /// <summary>
        /// The largest shape, with eight parameters, sets MethodCaller's parameter limit.
        /// </summary>
        public delegate TReturn Caller<TReturn, T, T1, T2, T3, T4, T5, T6, T7>(T obj, T1 obj1, T2 obj2, T3 obj3, T4 obj4, T5 obj5, T6 obj6, T7 obj7);
    }
}
