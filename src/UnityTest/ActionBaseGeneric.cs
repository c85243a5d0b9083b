/*
 * Typed assertion action base: casts the untyped compare value to T for the typed Compare, and
 * reports T as its accepted parameter type.
 */
using System;

namespace UnityTest
{
	public abstract class ActionBaseGeneric<T> : ActionBase
	{
		protected abstract bool Compare (T objVal);

		protected override bool Compare (object objVal)
		{
			return Compare ((T)objVal);
		}
		
		public override Type[] GetAccepatbleTypesForA()
		{
			return new Type[]{ typeof (T) };
		}
		
		public override Type GetParameterType()
		{
			return typeof(T);
		}
	}
}
