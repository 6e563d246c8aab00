using NLua;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace ASETool
{
    /// <summary>
    /// Converts NLua tables into plain .NET arrays and dictionaries.
    /// </summary>
    public class LuaConvert
    {
        /// <summary>
        /// Converts LuaTable to generic T[]
        /// </summary>
        public static T[] LuaTable2Array<T>(LuaTable table)
        {
            // An empty or null table gives null rather than an empty array.
            if (table == null || table.Values == null || table.Values.Count <= 0)
            {
                return null;
            }
           
            var collectVal = table.Values;
            var t = new T[collectVal.Count];
            int index = 0;
            var isNumber = IsNumberType(typeof(T));
            // Elements come in the table's enumeration order, which for a Lua table is not
            // guaranteed to be key order.
            foreach(var ele in collectVal)
            {
                // Lua 5.4 integers come through as long and other numbers as double, so a number is
                // converted to a numeric T; an element of another type becomes default(T) instead of
                // throwing.
                t[index] = ele is T ? (T)ele : isNumber && (ele is double || ele is long) ? (T)Convert.ChangeType(ele, typeof(T)) : default(T);              
                index++;
            }
            
            return t;
        }

        /// <summary>
        /// Converts LuaTable to generic Dictionary<Key, Value>
        /// Only numbers and strings can be key
        /// </summary>
        public static Dictionary<TKey, TValue> LuaTable2Dictionary<TKey, TValue>(LuaTable table) where TKey : IConvertible where TValue : IConvertible
        {
            // An empty table counts as an error and returns null rather than an empty dictionary.
            if (table == null || table.Values == null || table.Values.Count <= 0)
            {
                Debug.LogError("LuaTable2Dictionary Error!Table is null, or values are null, or count less than or equal to 0");
                return null;
            }
            var dict = new Dictionary<TKey, TValue>();

            try
            {
                // Lua 5.4 integers reach C# as long and other numbers as double, so numeric key and
                // value types are checked against those two and converted afterwards.
                var isKeyNumber = IsNumberType(typeof(TKey));
                var isValueNumber = IsNumberType(typeof(TValue));
                foreach (var key in table.Keys)
                {
                    if (isKeyNumber)
                    {
                        // With TKey=int a key of 1 or 1.0 passes and becomes 1; a string key fails
                        // the whole table.
                        if (!(key is double || key is long))
                        {
                            Debug.LogError("LuaTable2Dictionary Error!Key's type is not long or double!");
                            // Any single bad entry discards the whole result, never a partial
                            // dictionary.
                            return null;
                        }
                    }
                    else
                    {
                        if (!(key is TKey))
                        {
                            Debug.LogError(string.Format("LuaTable2Dictionary Error!Key's type is not {0}!", typeof(TKey)));
                            return null;
                        }
                    }

                    var value = table[key];

                    if (isValueNumber)
                    {
                        if (!(value is double || value is long))
                        {
                            Debug.LogError("LuaTable2Dictionary Error!Value's type is not long or double!");
                            return null;
                        }
                    }
                    else
                    {
                        if (!(value is TValue))
                        {
                            Debug.LogError(string.Format("LuaTable2Dictionary Error!Value's type is not {0}!", typeof(TValue)));
                            return null;
                        }

                    }
                    
                    //转换为具体的类型
                    if (isKeyNumber & isValueNumber)
                    {
                        // Two doubles that convert to the same integer, such as 1.2 and 1.4 as
                        // int, collide here; Add throws and the catch returns null.
                        dict.Add(ConvertDouble2Template<TKey>(key), ConvertDouble2Template<TValue>(value));
                    }
                    else if (isKeyNumber)
                    {
                        dict.Add(ConvertDouble2Template<TKey>(key), (TValue)value);
                    }
                    else if (isValueNumber)
                    {
                        dict.Add((TKey)key, ConvertDouble2Template<TValue>(value));
                    }
                    else
                    {
                        dict.Add((TKey)key, (TValue)value);
                    }
                }
            }
            catch (Exception err)
            {
                Debug.LogError(err);
                return null;
            }                  
            return dict;
        }

        /// <summary>
        /// Unlisted numeric types such as byte and decimal fall to the direct type check and fail,
        /// because Lua gives them as long or double.
        /// </summary>
        static bool IsNumberType(Type t)
        {
            if (t == null) return false;
            return t == typeof(int) || t == typeof(float) || t == typeof(double) || t == typeof(short) || t == typeof(long) || t == typeof(ushort) 
                || t == typeof(uint) || t == typeof(ulong);
        }
                
        static T ConvertDouble2Template<T>(System.Object value) where T : IConvertible
        {
            // Convert.ChangeType rounds to nearest even, so 2.5 becomes 2 and 3.5 becomes 4;
            // values out of range throw OverflowException.
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
