/*
 * PrepareAnimation receives the targets; BeginAnimation then plays and calls back when done.
 */
using System.Collections.Generic;

public interface ITargetedCombatAnimation
{
    void PrepareAnimation( List<CombatCharacter> targets );
    void BeginAnimation( System.Action finishedCallback );
}
