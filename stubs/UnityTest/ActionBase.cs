// Stand-in for Unity Test Tools: the assertion component and the action and comparer base classes
// that src/UnityTest derives from, with only the members that it calls.
using System;
using UnityEngine;

namespace UnityTest
{
    public class AssertionComponent : MonoBehaviour
    {
        public ActionBase Action;
        public int checksPerformed;
        public bool hasFailed;
    }

    /// Compares the value at its property path on its game object.
    public abstract class ActionBase
    {
        public GameObject go;
        public string thisPropertyPath = "";

        public virtual Type[] GetAccepatbleTypesForA() => null;
        public virtual Type GetParameterType() => typeof(object);
        public bool Compare() => Compare(GetValue(go, thisPropertyPath));
        protected abstract bool Compare(object objVal);

        /// The path is a component's type name, then member names; without a component it starts at the game object.
        protected static object GetValue(GameObject gameObject, string path)
        {
            var names = path.Split('.', StringSplitOptions.RemoveEmptyEntries);
            object value = names.Length > 0 ? gameObject.GetComponent(names[0]) : null;
            int first = value == null ? 0 : 1;
            value ??= gameObject;
            for (int i = first; i < names.Length; i++)
            {
                var type = value.GetType();
                var field = type.GetField(names[i]);
                value = field != null ? field.GetValue(value) : type.GetProperty(names[i]).GetValue(value);
            }
            return value;
        }
    }

    /// Takes its second value from the other object's path, from its constant, or null.
    public abstract class ComparerBase : ActionBase
    {
        public enum CompareToType { CompareToObject, CompareToConstantValue, CompareToNull }

        public CompareToType compareToType;
        public GameObject other;
        public string otherPropertyPath = "";
        public virtual object ConstValue => null;
        public virtual Type GetSecondParameterType() => typeof(object);

        protected override bool Compare(object a)
        {
            object b = null;
            if (compareToType == CompareToType.CompareToObject) b = GetValue(other, otherPropertyPath);
            else if (compareToType == CompareToType.CompareToConstantValue) b = ConstValue;
            return Compare(a, b);
        }

        protected abstract bool Compare(object a, object b);
    }

    /// Null compares as the second type's default value.
    public abstract class ComparerBaseGeneric<T1, T2> : ComparerBase
    {
        public T2 constantValueGeneric;
        public override object ConstValue => constantValueGeneric;
        public override Type[] GetAccepatbleTypesForA() => new[] { typeof(T1) };
        public override Type GetParameterType() => typeof(T1);
        public override Type GetSecondParameterType() => typeof(T2);
        protected override bool Compare(object a, object b) => Compare((T1)a, b == null ? default : (T2)b);
        protected abstract bool Compare(T1 a, T2 b);
    }
}
