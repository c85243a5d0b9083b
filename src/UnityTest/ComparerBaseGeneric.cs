/*
 * Shorthand for a comparer whose two compared values share the same type T.
 */
using System;
using UnityEngine;
using UnityTest;

namespace UnityTest
{
	[Serializable]
	public abstract class ComparerBaseGeneric<T> : ComparerBaseGeneric<T, T>
	{	}
}
