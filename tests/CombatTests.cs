using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CombatTests : SceneTest
{
    static CombatCharacter New(string name) => CombatFactory.CreateCombatCharacter(name);

    /// <summary>
    /// Each character is added to the formation and then told which formation it joined, so both
    /// ends of the link are set before a module or a summon uses them.
    /// </summary>
    static CombatFormation Side(bool isAttacker, params CombatCharacter[] characters)
    {
        var side = new CombatFormation(isAttacker, new CombatVisuals(new UnitPlacer(new GameObject("A"), new GameObject("D"), 20, 20)));
        foreach (var c in characters)
        {
            side.AddCharacterToCombat(c);
            c.AddedToFormation(side);
        }
        return side;
    }

    /// <summary>
    /// Runs a battle of the named characters through a CombatStarter for at most 3000 frames of
    /// 1/30 s, stopping once the starter disables itself. A battle that is still going after that
    /// fails the first assertion.
    /// </summary>
    string Fight(string[] attackers, params string[] defenders)
    {
        var starter = new GameObject("Combat").AddComponent<CombatStarter>();
        starter._attackerNames.AddRange(attackers);
        starter._defenderNames.AddRange(defenders);
        // Every CombatCharacterVisuals met in any frame is kept, since FindObjectsOfType only
        // reports objects active in the hierarchy.
        var seen = new HashSet<Object>();
        for (int i = 0; i < 3000 && starter.enabled; i++)
        {
            EngineLoop.RunFrame(1f / 30);
            seen.UnionWith(Object.FindObjectsOfType(typeof(CombatCharacterVisuals)));
        }
        Assert.False(starter.enabled);
        // Reactivating them all makes one that was only hidden show up in the final check. A
        // destroyed one has left the scene and stays unfound.
        foreach (CombatCharacterVisuals v in seen) v.gameObject.SetActive(true);
        Assert.Empty(Object.FindObjectsOfType(typeof(CombatCharacterVisuals)));
        return Log.ToString();
    }

    [Fact]
    public void CombatStarter_FightsUntilOneSideFalls_ThenCleansUp()
    {
        string log = Fight(new[] { "Knight", "Shaman" }, "Knight");
        Assert.Contains("Shaman performs Summon Wolf", log);
        Assert.Contains("Wolf performs Bite", log);
        Assert.Contains("Knight has died\nThe attackers win", log);
        // Log accumulates over both Fight calls, so the text returned here still holds the first
        // battle too. Each phrase is only expected somewhere in it.
        Assert.Contains("Wolf has died\nThe defenders win", Fight(new[] { "Wolf" }, "Knight"));
    }

    [Fact]
    public void CombatModule_RemovesTheDeadOnce_WhileBothSidesLive()
    {
        var archer = New("Archer");
        var module = new CombatModule(Side(true, New("Knight"), archer), Side(false, New("Wolf")));
        // The archer dies before either turn finishes. Two FinishThisTurn calls follow, yet the
        // death line is expected once: splitting on it gives exactly two pieces.
        archer.Kill();
        module.FinishThisTurn();
        module.FinishThisTurn();
        RunFrames(4);
        Assert.False(module.IsFinished);
        Assert.Equal(2, Log.ToString().Split("Archer has died").Length);
        Assert.DoesNotContain((Object)archer.Visuals, Object.FindObjectsOfType(typeof(CombatCharacterVisuals)));
    }

    /// <summary>
    /// Records each call as a letter (R run, F finish, U update, C cleanup). Update ends a running
    /// turn, and FinishThisTurn reports the combat finished on its second call.
    /// </summary>
    class FakeModule : ICombatModule
    {
        public string Calls = "";
        int turns;
        public bool IsRunningTurn { get; set; }
        public bool IsFinished { get; set; }
        public void RunTurn() { Calls += "R"; IsRunningTurn = true; }
        public void FinishThisTurn() { Calls += "F"; IsFinished = ++turns == 2; }
        public void Update() { Calls += "U"; IsRunningTurn = false; }
        public void CleanupCombat() { Calls += "C"; }
    }

    [Fact]
    public void CombatDriver_EndsEachTurnOnAnUpdateOfItsOwn_AndFinishesOnce()
    {
        var module = new FakeModule();
        var driver = new CombatDriver(module);
        driver.RegisterToCombatFinishedEvent(() => module.Calls += "E");
        driver.Update();
        driver.BeginCombat();
        for (int i = 0; i < 5; i++) driver.Update();
        Time.timeScale = 0.5f;
        driver.CleanupCombat();
        // Traced: U from the Update before BeginCombat, R from BeginCombat, then five updates give
        // UF, UR, UFE, U, U. A new turn starts only on the update after the one that finished the
        // last, the finished event fires once, right after the second F, and later updates just
        // pass U through.
        Assert.Equal("URUFURUFEUUC", module.Calls);
        // CleanupCombat is expected to restore the timeScale of 1 that the test lowered to 0.5.
        // ClearScene in the next test's setup resets it as well.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Damage_IsModifiedThenBlocked_AndFloorsHPAtZero()
    {
        var knight = New("Knight");
        int bonus = 0, died = 0, reported = 0;
        knight.ModifyDamageEvent += (ref int d) => d += bonus;
        knight.DiedEvent += () => died++;
        knight.DamagedEvent += d => reported = d;
        knight.AddBlock(9);
        knight.Damage(8);
        Assert.Equal((1, 30), (knight.Block, knight.HP));
        // Block carries over: the 1 left from 9 against 8, plus 7, makes 8, which takes all of the
        // next hit.
        knight.AddBlock(7);
        knight.Damage(8);
        Assert.Equal((0, 30), (knight.Block, knight.HP));
        knight.AddBlock(5);
        // 5 block absorbs 5 of the 8, so 3 comes off HP, 30 to 27.
        knight.Damage(8);
        Assert.Equal((0, 27), (knight.Block, knight.HP));
        bonus = 10;
        knight.AddBlock(3);
        // The handler raises 1 to 11 before block applies. 3 is absorbed and 8 comes off HP, 27 to
        // 19.
        knight.Damage(1);
        Assert.Equal((0, 19), (knight.Block, knight.HP));
        bonus = -10;
        // Damage of 5 − 10 = −5 is expected neither to heal nor to count as a death.
        knight.Damage(5);
        Assert.Equal((19, 0), (knight.HP, died));
        bonus = 0;
        // 25 against 19 HP floors HP at 0. The event is expected to report the full 25, not the 19
        // lost, and the death handler to have run once.
        knight.Damage(25);
        Assert.Equal((0, 25, 1), (knight.HP, reported, died));
    }

    [Fact]
    public void Heal_IsCappedAtMissingHealth_AndLowerMaxHPCutsHP()
    {
        var knight = New("Knight");
        var heals = new List<int>();
        knight.HealEvent += heals.Add;
        knight.Damage(5);
        knight.Heal(8);
        // HP is 25 after the damage. The first heal is capped at the 5 missing, and the second, at
        // full HP, raises no event at all.
        knight.Heal(8);
        Assert.Equal(new[] { 5 }, heals);
        knight.UpdateMaxHP(20);
        // Cutting MaxHP to 20 drops HP from 30 to 20. Raising it to 40 afterwards leaves HP at 20.
        knight.UpdateMaxHP(40);
        Assert.Equal((20, 40), (knight.HP, knight.MaxHP));
    }

    [Fact]
    public void Actions_TakeStrengthClampedAtZero_AndAreFoundByNameAndStrike()
    {
        var (knight, archer) = (New("Knight"), New("Archer"));
        var slash = (DamageTargetsAction)knight.GetActionByName("Slash");
        knight.Strength = -3;
        // The −3 is stored as 0, and Slash's damage follows Strength, both here and at 7.
        Assert.Equal((0, 0), (knight.Strength, slash.Damage));
        knight.Strength = 7;
        Assert.Equal(7, slash.Damage);
        Assert.Null(knight.GetActionByName("Bite"));
        Assert.Equal((false, true), (knight.HasFirstStrikeCapability(), knight.HasNonFirstStrikeCapability()));
        Assert.Equal((true, false), (archer.HasFirstStrikeCapability(), archer.HasNonFirstStrikeCapability()));
    }

    [Fact]
    public void BackRow_HoldsOnlyWithAnAllyWantingTheFrontRow()
    {
        var (knight, archer, shaman) = (New("Knight"), New("Archer"), New("Shaman"));
        archer.CheckIfWeHaveFrontRowAllies(new List<CombatCharacter> { archer, shaman });
        Assert.False(archer.IsInBackRow);
        // The knight is dead, yet the archer is still expected in the back row beside it. The
        // living shaman alone did not put the archer there.
        knight.Kill();
        archer.CheckIfWeHaveFrontRowAllies(new List<CombatCharacter> { archer, knight });
        Assert.True(archer.IsInBackRow);
        Assert.False(knight.IsInBackRow);
    }

    [Fact]
    public void SummonCreature_AnnouncesTheCreature_ThenPlacesItInTheOwnersFormation()
    {
        var shaman = New("Shaman");
        var attackers = Side(true, New("Knight"), shaman);
        new CombatModule(attackers, Side(false));
        var summon = (SummonCreatureCombatAction)shaman.GetActionByName("Summon Wolf");
        CombatCharacter wolf = null;
        int countAtAnnounce = 0;
        bool done = false;
        summon.SummonedUnitEvent += c => (wolf, countAtAnnounce) = (c, attackers.Characters.Count);
        summon.Perform(() => done = true);
        // Nothing is announced yet, so the summon is expected to finish over the frames that
        // follow, not inside Perform.
        Assert.Null(wolf);
        RunFrames(4);
        Assert.True(done);
        // The formation still held two characters when the wolf was announced, so the event comes
        // before placement, and the wolf is then appended at index 2.
        Assert.Equal(("Wolf", 2), (wolf.Name, countAtAnnounce));
        Assert.Same(wolf, attackers.Characters[2]);
        Assert.Same(attackers, wolf.Formation);
        Assert.Equal(new Vector3(20, 0, -1), wolf.Visuals.GetPosition());
    }

    [Fact]
    public void Sleep_StopsActingUntilTheTurnEnds()
    {
        var knight = New("Knight");
        new SleepEffect(knight);
        Assert.False(knight.CanActThisTurn);
        knight.CombatTurnEnded();
        Assert.True(knight.CanActThisTurn);
    }

    [Fact]
    public void StrengthEffect_ExpiresAtTheOwnersTurns_UndoingOnlyWhatItApplied()
    {
        var shaman = New("Shaman");
        new StrengthEffect(shaman, -5, 2);
        // The list starts after the −5 is applied, which clamps at 0. The expected 0, 0, 2, 2 ends
        // the effect at the shaman's second turn and adds back 2, not 5.
        var strengths = new List<int> { shaman.Strength };
        for (int i = 0; i < 3; i++)
        {
            shaman.BeginTurn();
            strengths.Add(shaman.Strength);
        }
        Assert.Equal(new[] { 0, 0, 2, 2 }, strengths);
    }

    [Fact]
    public void Trap_StrikesOneLivingOpponentOnce_AndNoneWhenAllAreDead()
    {
        var (knight, wolf, archer) = (New("Knight"), New("Wolf"), New("Archer"));
        new CombatModule(Side(true, knight), Side(false, wolf, archer));
        var lunge = knight.Visuals.GetGameObject().GetComponent<LungeAnimation>();
        new TrapEffect(knight, 7, lunge);
        wolf.Kill();
        // Two hits on the knight, with the wolf already dead, are expected to strike the archer
        // once, leaving it at 9 HP.
        knight.Damage(30);
        knight.Damage(30);
        Assert.Equal(9, archer.HP);
        archer.Kill();
        new TrapEffect(knight, 7, lunge);
        // With every opponent dead, a new trap has no target. The test only needs this call to
        // return without throwing.
        knight.Damage(30);
    }
}
