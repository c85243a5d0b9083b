/*
 * Checks what a combat character shows on screen: health and block bars, floating damage numbers,
 * the strength badge and mouse-over description, the fade-out of a removed character, and how
 * UnitPlacer lays out slots. The constructor puts the attacker anchor at y -30 and the defender
 * anchor at y 30 and builds a formation around a placer. Add creates a Knight, puts it in that
 * formation and notifies it, which gives it visuals. RunFrames advances frames so the timed
 * effects can be observed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VisualsTests : SceneTest
{
    GameObject a = new GameObject("A"), d = new GameObject("D");
    CombatFormation formation;

    public VisualsTests()
    {
        a.transform.position = new Vector3(0, -30, 0);
        d.transform.position = new Vector3(0, 30, 0);
        formation = new CombatFormation(true, new CombatVisuals(new UnitPlacer(a, d, 20, 20)));
    }

    CombatCharacter Add()
    {
        var c = CombatFactory.CreateCombatCharacter("Knight");
        formation.AddCharacterToCombat(c);
        c.AddedToFormation(formation);
        return c;
    }

    /// <summary>
    /// Collects every live object of type T, used to count spawned bars and damage numbers.
    /// </summary>
    static T[] All<T>() where T : Object => (T[])Object.FindObjectsOfType(typeof(T));

    /// <summary>
    /// Expected slot positions all sit at z -1.
    /// </summary>
    static Vector3 V(float x, float y) => new Vector3(x, y, -1);

    [Fact]
    public void HitShowsHealthBurnAndPassingDamageNumber()
    {
        var c = Add();
        var bar = All<PercentBar>().Single();
        c.Damage(10);
        // A Knight starts at 30 health, so 10 damage gives "20/30" and a fill of 2/3. The burn
        // stays at 1 until BeginTurn brings it down to the fill. The "-10" number survives 5
        // frames but is gone after 10.
        Assert.Equal("20/30", bar.TextMesh.text);
        Assert.Equal(2f / 3, bar._fill.localScale.x, 4);
        Assert.Equal(1f, bar._burn.localScale.x);
        Assert.Equal("-10", All<DamageNumber>().Single().GetComponent<TextMesh>().text);
        RunFrames(5);
        Assert.Single(All<DamageNumber>());
        c.BeginTurn();
        Assert.Equal(2f / 3, bar._burn.localScale.x, 4);
        RunFrames(5);
        Assert.Empty(All<DamageNumber>());
    }

    [Fact]
    public void BlockBarAppearsOnFirstBlockAndHidesAtZero()
    {
        var c = Add();
        var health = All<PercentBar>().Single();
        c.AddBlock(5);
        // The first AddBlock creates a second bar. Block soaks damage first: 5 minus 2 shows
        // "3/5", and 3 more empties it and hides the bar. A new block of 2 reopens it with a
        // maximum of 2.
        var block = All<PercentBar>().Single(b => b != health);
        c.Damage(2);
        Assert.Equal("3/5", block.TextMesh.text);
        c.Damage(3);
        Assert.False(block.gameObject.activeInHierarchy);
        c.AddBlock(2);
        Assert.True(block.gameObject.activeInHierarchy);
        Assert.Equal("2/2", block.TextMesh.text);
    }

    [Fact]
    public void StrengthTextAndDescriptionFollowStats()
    {
        var c = Add();
        var go = c.Visuals.GetGameObject();
        var strength = go.GetComponent<CombatCharacterStatsView>()._strengthGO;
        var text = go.GetComponent<MouseOverDescription>()._descriptionText;
        c.Strength = 0;
        Assert.False(strength.activeInHierarchy);
        c.Strength = 7;
        c.Damage(4);
        Assert.Equal("7", strength.GetComponent<TextMesh>().text);
        // Health is 30 - 4 = 26. RequireReceiver makes the test fail if no component handles the
        // enter or exit message.
        Assert.Equal("Knight\nHealth: 26\nStrength: 7", text.text);
        Assert.False(text.gameObject.activeInHierarchy);
        go.SendMessage("OnMouseEnter", SendMessageOptions.RequireReceiver);
        Assert.True(text.gameObject.activeInHierarchy);
        go.SendMessage("OnMouseExit", SendMessageOptions.RequireReceiver);
        Assert.False(text.gameObject.activeInHierarchy);
        new CombatCharacter(1, 1, null, c.Visuals, false, "").Strength = 0;
        Assert.True(strength.activeInHierarchy);
    }

    [Fact]
    public void DeadCharacterFadesThenIsDestroyedAndFreesItsSlot()
    {
        var other = Add();
        var c = Add();
        var v = (CombatCharacterVisuals)c.Visuals;
        var slot = v.GetPosition();
        // c's renderer is given the other Knight's shared material. After Remove the fade reads a
        // different material, so the shared one keeps alpha 1.
        var shared = v.gameObject.renderer.sharedMaterial = other.Visuals.GetGameObject().renderer.sharedMaterial;
        c.Remove();
        var material = v.gameObject.renderer.sharedMaterial;
        RunFrames(1);
        // Alpha falls across frames, and the object survives two frames but is destroyed within
        // five; its freed slot goes to the next Add.
        Assert.InRange(material.color.a, 0.5f, 0.9f);
        RunFrames(1);
        Assert.InRange(material.color.a, 0.1f, 0.5f);
        Assert.Contains(v, All<CombatCharacterVisuals>());
        RunFrames(3);
        Assert.DoesNotContain(v, All<CombatCharacterVisuals>());
        Assert.Equal(1f, shared.color.a);
        Assert.Equal(slot, Add().Visuals.GetPosition());
    }

    [Fact]
    public void UnitPlacerFansOutByRowAndSideAndReusesReleasedSlots()
    {
        // Row offset 10 puts the back row 10 further from centre (y -40, 40). Front slots fan out
        // at x 0, +20, -20, +40 using spacing 20.
        var p = new UnitPlacer(a, d, 20, 10);
        var v = Enumerable.Range(0, 5).Select(i => new GameObject().AddComponent<CombatCharacterVisuals>()).ToArray();
        float[] fan = { 0, 20, -20, 40 };
        for (int i = 0; i < 4; i++)
            Assert.Equal(V(fan[i], -30), p.GrabAttackerPosition(v[i], false));
        Assert.Equal(V(0, -40), p.GrabAttackerPosition(v[4], true));
        Assert.Equal(V(0, 40), p.GrabDefenderPosition(v[0], true));
        Assert.Equal(V(0, 30), p.GrabDefenderPosition(v[1], false));
        // Only the front-row release of v[2] frees an attacker slot: the next grabs return x -20,
        // then -40, not v[1]'s x 20. The defender release frees (0, 30) for v[3].
        p.ReleaseAttackerPosition(v[1], true);
        p.ReleaseAttackerPosition(v[2], false);
        p.ReleaseDefenderPosition(v[1], false);
        Assert.Equal(V(-20, -30), p.GrabAttackerPosition(v[4], false));
        Assert.Equal(V(-40, -30), p.GrabAttackerPosition(v[4], false));
        Assert.Equal(V(0, 30), p.GrabDefenderPosition(v[3], false));
    }
}
