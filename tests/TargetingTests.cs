/*
 * Checks how combat targeting narrows candidate lists. It covers the front-row, back-row, injured
 * and specified-character rules on their own, TargetFilter chaining them on one side, and the
 * single-target and self-target pickers keeping Targets current as characters die. Every test
 * builds characters with C and lists with L, then compares which characters remain.
 */
using System.Collections.Generic;
using Xunit;

public class TargetingTests : SceneTest
{
    /// <summary>
    /// Builds a character with the given health and back-row flag; passing hp 0 gives the dead
    /// characters that the row-rule test relies on.
    /// </summary>
    static CombatCharacter C(bool back = false, int hp = 10) => new CombatCharacter(hp, 1, null, null, back, "c");

    static List<CombatCharacter> L(params CombatCharacter[] c) => new List<CombatCharacter>(c);

    [Fact]
    public void FactoryActionsPickTargetsInTheirRow()
    {
        var knight = CombatFactory.CreateCombatCharacter("Knight");
        var archer = CombatFactory.CreateCombatCharacter("Archer");
        var enemies = L(CombatFactory.CreateCombatCharacter("Archer"), CombatFactory.CreateCombatCharacter("Knight"));
        ICombatAction slash = null, shoot = null;
        // The callback stores the chosen action; the asserts below expect the Knight's action to
        // aim at the enemy Knight at index 1 and the Archer's at the enemy Archer at index 0.
        knight.BeginPickingAction(L(knight, archer), enemies, (a, o) => slash = a);
        archer.BeginPickingAction(L(knight, archer), enemies, (a, o) => shoot = a);
        Assert.Equal(L(enemies[1]), slash.Targets);
        Assert.Equal(L(enemies[0]), shoot.Targets);
    }

    [Fact]
    public void SingleTargetPickerKeepsLivingChoiceAndDropsDead()
    {
        CombatCharacter a = C(), b = C();
        var picker = new SingleTargetPicker(new TargetFilter(true));
        // Each loop pass confirms against a list where a sits among fresh characters, and the pick
        // must stay a on every pass.
        picker.BeginPicking(L(), L(a), null, () => { });
        for (int i = 0; i < 10; i++)
        {
            picker.ConfirmPick(L(), L(C(), C(), a, C()));
            Assert.Same(a, picker.Targets[0]);
        }
        var enemies = L(a, b);
        a.Kill();
        // Once a is dead the pick moves to the living b, while the caller's enemies list still
        // holds both entries.
        picker.ConfirmPick(L(), enemies);
        Assert.Equal(L(b), picker.Targets);
        Assert.Equal(2, enemies.Count);
        b.Kill();
        picker.ConfirmPick(L(), enemies);
        Assert.Empty(picker.Targets);
        bool done = false;
        // The specified-character rule removes a, leaving no choice, so BeginPicking itself runs
        // the completion callback.
        new SingleTargetPicker(new TargetFilter(true, new TargetFilterSpecifiedCharacterRule(a))).BeginPicking(L(), L(a), null, () => done = true);
        Assert.True(done);
    }

    [Fact]
    public void RowRulesFallBackToAllChoicesWhenNoLivingOneFits()
    {
        CombatCharacter f = C(), k = C(true), df = C(false, 0), dk = C(true, 0);
        var front = new TargetFilterFrontRowRule();
        var back = new TargetFilterBackRowRule();
        // Over (f, k, df) only living f is front row; over (df, k) no living front character
        // exists, so all choices come back in input order.
        Assert.Equal(L(f), front.Filter(L(f, k, df)));
        Assert.Equal(L(df, k), front.Filter(L(df, k)));
        Assert.Equal(L(k), back.Filter(L(f, k, dk)));
        Assert.Equal(L(f, dk), back.Filter(L(f, dk)));
    }

    [Fact]
    public void InjuredRuleKeepsHurtAndDeadUnlessAllAreWhole()
    {
        CombatCharacter whole = C(), hurt = C(), dead = C();
        hurt.Damage(1);
        dead.Kill();
        var rule = new TargetFilterInjuredRule();
        // Hurt and dead both pass; a list of only whole characters is returned unchanged instead
        // of empty.
        Assert.Equal(L(hurt, dead), rule.Filter(L(whole, hurt, dead)));
        Assert.Equal(L(whole), rule.Filter(L(whole)));
    }

    [Fact]
    public void FilterAppliesRulesInOrderToChosenSide()
    {
        CombatCharacter f = C(), k = C(true);
        var front = new TargetFilterFrontRowRule();
        var notF = new TargetFilterSpecifiedCharacterRule(f);
        // True filters the second list and false the first. Front then notF: front keeps f, notF
        // drops it, so nothing is left. NotF then front: only k remains, no living front fits, and
        // the fallback keeps k.
        Assert.Empty(new TargetFilter(true, front, notF).FilterTargetChoices(L(), L(f, k)));
        Assert.Equal(L(k), new TargetFilter(false, notF, front).FilterTargetChoices(L(f, k), L()));
    }

    [Fact]
    public void SelfTargetPickerTargetsOwnerOnlyWhileAlive()
    {
        var owner = C();
        var picker = new SelfTargetPicker(owner);
        bool done = false;
        // The enemy list passed here is not used as the target; Targets holds the owner until it
        // dies, then is empty.
        picker.BeginPicking(L(), L(C()), owner, () => done = true);
        picker.ConfirmPick(L(), L());
        Assert.True(done);
        Assert.Equal(L(owner), picker.Targets);
        owner.Kill();
        picker.ConfirmPick(L(), L());
        Assert.Empty(picker.Targets);
    }
}
