/*
 * Comparer that passes when two boolean values are equal.
 */
using UnityEngine;

namespace UnityTest
{
	public class BoolComparer : ComparerBaseGeneric<bool>
	{
		protected override bool Compare (bool a, bool b)
		{
			return a == b;	
		}	
	}
}
