/*
 * When the watched character dies, shows trap text, plays a counter animation on one random living
 * opponent and deals fixed damage to it. The handler unsubscribes itself after striking, so it
 * fires once. If no opponent is alive, it returns early and stays subscribed.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrapEffect
{
    private int _damage;
    private ITargetedCombatAnimation _counterAnimation;
    private CombatTextDisplayFactory _combatTextDisplayFactory = new CombatTextDisplayFactory();
    private CombatCharacter _character;

    public TrapEffect(CombatCharacter character, int damage, ITargetedCombatAnimation animation)
    {
        _character = character;
        _character.DiedEvent += DamageOpponent;
        _damage = damage;
        _counterAnimation = animation;
    }

    private void DamageOpponent()
    {
        _combatTextDisplayFactory.CreateCombatTextDisplay("Trap", string.Empty, new Color(0.5f, 0.5f, 1f, 1f));
        List<CombatCharacter> opponents = new List<CombatCharacter>(_character.Formation.Opponents.Characters);
        opponents.RemoveAll(cc => cc.IsDead == true);
        if (opponents.Count == 0)
            return;
        CombatCharacter randomVictim = opponents[Random.Range(0, opponents.Count)];

        List<CombatCharacter> victim = new List<CombatCharacter>();
        victim.Add(randomVictim);

        _counterAnimation.PrepareAnimation(victim);
        // Damage lands immediately rather than when the animation ends, because the completion
        // callback does nothing.
        _counterAnimation.BeginAnimation(() => { });

        randomVictim.Damage(_damage);
        _character.DiedEvent -= DamageOpponent;
    }
}
