using UnityEngine;
using UnityTest;
using Xunit;
using To = UnityTest.ComparerBase.CompareToType;

public class SignalReceiver : MonoBehaviour
{
    public object Value;
    void Take(object value) => Value = value;
}

class IsTrue : ActionBaseGeneric<bool>
{
    protected override bool Compare(bool value) => value;
}

class StringIntComparer : ComparerBaseGeneric<string, int>
{
    protected override bool Compare(string a, int b) => false;
}

public class SignalAndAssertionTests : SceneTest
{
    [Fact]
    public void SignalSendsValueOfItsTypeOnlyAndNeedsTargetAndMethod()
    {
        var go = new GameObject();
        var r = go.AddComponent<SignalReceiver>();
        // A signal missing its target or its method is expected to do nothing and not throw.
        new Signal { method = "Take" }.Invoke();
        new Signal(typeof(int)) { target = go }.Invoke(5);
        var typed = new Signal(typeof(int)) { target = go, method = "Take" };
        typed.Invoke(5);
        Assert.Equal(5, r.Value);
        new Signal { target = go, method = "Take" }.Invoke(7);
        // Value was 5, so null here shows that Take was called again, but without the 7, by a
        // signal of no type.
        Assert.Null(r.Value);
        typed.Invoke(5);
        new Signal { target = go, method = "Take", argType = "" }.Invoke(7);
        Assert.Null(r.Value);
        // Value is already null, so the next assertion shows only that the string didn't get
        // through. The logged error is what shows the type check.
        typed.Invoke("5");
        Assert.Null(r.Value);
        Assert.Contains("Error: Incorrect parameter type, expected [System.Int32], got [System.String].", Log.ToString());
    }

    static AssertionComponent Assertion(string name, ActionBase action)
    {
        var a = new GameObject(name).AddComponent<AssertionComponent>();
        a.Action = action;
        // ??= keeps an object the caller already set on the action, as IsTrigger does, and
        // otherwise points the action at the assertion's own object.
        action.go ??= a.gameObject;
        return a;
    }

    static BoolComparer IsTrigger(Component c, To to) =>
        new BoolComparer { go = c.gameObject, thisPropertyPath = "BoxCollider.isTrigger", compareToType = to, constantValueGeneric = true };

    [Fact]
    public void FailureIsLoggedStaysSetAndTheRestAreChecked()
    {
        var box = new GameObject().AddComponent<BoxCollider>();
        var wall = new GameObject().AddComponent<BoxCollider>();
        wall.transform.position = new Vector3(5, 0, 0);
        var all = new[]
        {
            Assertion("hit", new ColliderComparer { go = box.gameObject, thisPropertyPath = "BoxCollider.bounds",
                compareToType = To.CompareToObject, other = wall.gameObject, otherPropertyPath = "BoxCollider.bounds" }),
            Assertion("", IsTrigger(box, To.CompareToConstantValue)),
            Assertion("", IsTrigger(box, To.CompareToNull)),
        };
        Assertions.CheckAssertions(all);
        // isTrigger is still false, so the null comparison, which compares as bool's default of
        // false, is expected to pass.
        Assert.False(all[2].hasFailed);
        Assert.Contains("Exception: UnityTest.AssertionException: hit assertion failed.", Log.ToString());
        wall.transform.position = new Vector3(0.5f, 0, 0);
        box.isTrigger = true;
        Assertions.CheckAssertions(all);
        // All three are expected to be marked failed, the first possibly kept from the first
        // round. Two checks each show that a failure doesn't stop the rest from being checked.
        Assert.All(all, a => Assert.True(a.hasFailed));
        Assert.All(all, a => Assert.Equal(2, a.checksPerformed));
    }

    [Fact]
    public void CheckAssertionsFindsActiveAssertionsOnly()
    {
        var on = Assertion("on", new IsTrue { thisPropertyPath = "BoxCollider.isTrigger" });
        var off = Assertion("off", new IsTrue());
        on.gameObject.AddComponent<BoxCollider>();
        off.gameObject.SetActive(false);
        Assertions.CheckAssertions();
        // The active assertion is checked once and fails on isTrigger being false. The inactive
        // one is never checked.
        Assert.Equal(new[] { 1, 0 }, new[] { on.checksPerformed, off.checksPerformed });
        Assert.Contains("Exception: UnityTest.AssertionException: on assertion failed.", Log.ToString());
    }

    [Fact]
    public void ArgumentTypesComeFromTheAction()
    {
        var a = Assertion("", new StringIntComparer());
        Assert.Equal(typeof(string), a.GetFirstArgumentType());
        Assert.Equal(typeof(int), a.GetSecondArgumentType());
        a.Action = new IsTrue();
        // IsTrue compares one value only, so it has no second argument type.
        Assert.Null(a.GetSecondArgumentType());
    }
}
