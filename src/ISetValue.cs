/*
 * Untyped setter that writes a value onto a target object.
 */
using UnityEngine;

namespace ASETool {
	internal interface ISetValue
	{
		void Set(object target, object val);
	}
}
