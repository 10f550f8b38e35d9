// Replacement for the UnityScript runtime (UnityScript.Lang.UnityRuntimeServices, UnityBuiltins), written for this project.
using System;
using System.Collections;
using System.Globalization;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
    public class UnityRuntimeServices
    {
        // As UnityScript does: a script method that returns an IEnumerator runs as a coroutine on its MonoBehaviour.
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            object result = RuntimeServices.Invoke(target, name, args);
            if (result is IEnumerator routine && target is UnityEngine.MonoBehaviour mb && (scriptBaseType == null || scriptBaseType.IsInstanceOfType(target)))
                return mb.StartCoroutine(routine);
            return result;
        }

        public static object GetProperty(object target, string name) => RuntimeServices.GetProperty(target, name);

        // Writes each changed struct back to the member it was read from; stops at the first value that is not a struct.
        public static bool PropagateValueTypeChanges(ValueTypeChange[] changes)
        {
            foreach (var change in changes)
            {
                if (!(change.Value is ValueType)) return false;
                change.Propagate();
            }
            return true;
        }

        public abstract class ValueTypeChange
        {
            public object Target;
            public object Value;
            protected ValueTypeChange(object target, object value) { Target = target; Value = value; }
            public abstract void Propagate();
        }

        public class MemberValueTypeChange : ValueTypeChange
        {
            public string Member;
            public MemberValueTypeChange(object target, string member, object value) : base(target, value) { Member = member; }
            public override void Propagate() => RuntimeServices.SetProperty(Target, Member, Value);
        }
    }

    public class UnityBuiltins
    {
        public static float parseFloat(string value) => float.Parse(value, CultureInfo.InvariantCulture);
        public static float parseFloat(float value) => value;
        public static float parseFloat(double value) => (float)value;
        public static float parseFloat(int value) => value;
    }
}
