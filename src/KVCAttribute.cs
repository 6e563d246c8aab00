/*
 * Marks a property or method for key-value access under a key name; a method is registered only
 * when marked with KVCType.Method, and the kind defaults to Property.
 */
using System;

namespace ASETool
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method, Inherited=true)]
    public class KVCAttribute : Attribute
    {
        public enum KVCType
        {
            Property = 1,
            Method = 2,
        }


        /// <summary>
        /// feildName becomes the key used by Set, Get and Call.
        /// </summary>
        public KVCAttribute(string feildName, KVCType kvcType = KVCType.Property)
        {
            _fieldName = feildName;
            _kvcType = kvcType;
        }

        public string GetPropertyName()
        {
            return _fieldName;
        }

        public KVCType GetKvcType()
        {
            return _kvcType;
        }

        private string _fieldName;

        private KVCType _kvcType = KVCType.Property;
    }
}
