/*
 * One narrowing step; TargetFilter chains these, feeding each rule the previous result.
 */
using System.Collections.Generic;

public interface ITargetFilterRule
{
    List<CombatCharacter> Filter( List<CombatCharacter> choices );
}
