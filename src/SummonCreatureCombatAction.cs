/*
 * A self-targeted animated action that creates a named character from the factory and adds it to
 * its owner's formation when performed. Listeners of SummonedUnitEvent get the new character
 * before it joins the formation, and the callback then reports completion.
 */
using UnityEngine;
using System;

public class SummonCreatureCombatAction : AnimatedCombatAction
{
    private string _characterName;
    private CombatCharacter _owner;

    /// <summary>
    /// Starts with an empty handler, so it can be raised without a null check.
    /// </summary>
    public event Action<CombatCharacter> SummonedUnitEvent = a => { };

    public SummonCreatureCombatAction(string characterName, ITargetedCombatAnimation combatAnimation,
       IActionPurchaser actionPurchaser, CombatCharacter owner, string name, string description)
        : base(new SelfTargetPicker(owner), combatAnimation, actionPurchaser, owner, true, true, name, description)
    {
        _characterName = characterName;
        _owner = owner;
    }

    protected override void PerformAction(AnimatedCombatAction.PerformActionCallback callback)
    {
        CombatCharacter newCharacter = CombatFactory.CreateCombatCharacter(_characterName);

        SummonedUnitEvent(newCharacter);
        _owner.Formation.AddCharacterToCombat(newCharacter);
        newCharacter.AddedToFormation(_owner.Formation);

        callback();
    }
}
