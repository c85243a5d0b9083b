/*
 * Chooses one combat target at random from the candidates a filter returns, and keeps that choice
 * across later confirmations while it stays valid. BeginPicking starts a fresh empty selection,
 * picks if any candidate exists and then calls the callback at once. ConfirmPick filters again and
 * drops the dead, then either clears the target or keeps or replaces it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SingleTargetPicker : ITargetPicker
{
    public SingleTargetPicker(ITargetFilter filter)
    {
        Filter = filter;
    }

    public List<CombatCharacter> Targets { get; protected set; }

    protected ITargetFilter Filter { get; private set; }

    public virtual void BeginPicking(List<CombatCharacter> allies, List<CombatCharacter> enemies, CombatCharacter picker,
        SingleTargetPickerSpace.FinishedPickingTarget finishedPickingCallback)
    {
        Targets = new List<CombatCharacter>();

        List<CombatCharacter> choices = Filter.FilterTargetChoices(allies, enemies);

        if (choices.Count > 0)
            SelectFromChoices(choices);

        finishedPickingCallback();
    }

    /// <summary>
    /// Relies on BeginPicking having run first, since Targets is created there.
    /// </summary>
    public void ConfirmPick(List<CombatCharacter> allies, List<CombatCharacter> enemies)
    {
        List<CombatCharacter> choices = Filter.FilterTargetChoices(allies, enemies);

        choices.RemoveAll(c => c.IsDead);

        if (choices.Count == 0)
        {
            Targets.Clear();
            return;
        }

        SelectFromChoices(choices);
    }

    protected virtual void SelectFromChoices(List<CombatCharacter> choices)
    {
        if (Targets.Count <= 0)
            Targets.Add(null);

        // The stored pick survives while it is still among the choices; otherwise a random one
        // replaces it, and the integer Random.Range excludes choices.Count.
        if (Targets[0] == null || !choices.Contains(Targets[0]))
            Targets[0] = choices[UnityEngine.Random.Range(0, choices.Count)];
    }
}
