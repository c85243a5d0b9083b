using System.Collections.Generic;

/// <summary>
/// Starts from a copy of the enemies or of the allies and applies its rules in order.
/// </summary>
public class TargetFilter : ITargetFilter
{
    private bool _targetsEnemies;
    private ITargetFilterRule[] _rules;

    public TargetFilter( bool targetsEnemies, params ITargetFilterRule[] rules )
    {
        _targetsEnemies = targetsEnemies;
        _rules = rules;
    }

    public List<CombatCharacter> FilterTargetChoices( List<CombatCharacter> allies, List<CombatCharacter> enemies )
    {
        List<CombatCharacter> choices = new List<CombatCharacter>( _targetsEnemies ? enemies : allies );

        foreach( ITargetFilterRule rule in _rules )
        {
            choices = rule.Filter( choices );
        }

        return choices;
    }
}
