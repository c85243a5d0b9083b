/*
 * Builds a combat character from a name. Create assembles its game object with a renderer, health
 * bar, strength text, stats view, visuals and a LungeAnimation. Each case then adds actions that
 * fetch that LungeAnimation through the character's Visuals. Create must run before the actions
 * are added, because they read the character's Visuals and Strength. An unknown name throws
 * ArgumentException.
 */
using UnityEngine;

/// <summary>
/// Builds combat characters by name: Knight and Wolf fight in the front row, Archer shoots from the
/// back row and strikes first, and Shaman summons a Wolf from the back row.
/// </summary>
public static class CombatFactory
{
    public static CombatCharacter CreateCombatCharacter( string name )
    {
        CombatCharacter character;
        switch( name )
        {
            case "Knight":
                // The arguments are hp, strength and the back-row flag. A Knight starts at 30 of
                // 30 HP and deals 5 per Slash, since the damage action copies strength when it is
                // created.
                character = Create( name, 30, 5, false );
                AddDamageAction( character, "Slash", "Strikes a front-row enemy.", new TargetFilterFrontRowRule(), false, false );
                return character;
            case "Wolf":
                character = Create( name, 12, 3, false );
                AddDamageAction( character, "Bite", "Bites a front-row enemy.", new TargetFilterFrontRowRule(), false, false );
                return character;
            case "Archer":
                character = Create( name, 16, 4, true );
                // Shoot is the Archer's only action and is flagged usable from the back row, which
                // is where Create places the Archer.
                AddDamageAction( character, "Shoot", "Shoots a back-row enemy first.", new TargetFilterBackRowRule(), true, true );
                return character;
            case "Shaman":
                character = Create( name, 20, 2, true );
                // Staff is flagged not usable from the back row, yet the Shaman is created in it.
                // RandomActionPicker therefore leaves Staff out whenever it is told the Shaman is
                // in the back row.
                AddDamageAction( character, "Staff", "Strikes a front-row enemy.", new TargetFilterFrontRowRule(), false, false );
                character.AddAction( new SummonCreatureCombatAction( "Wolf", GetAnimation( character ), null, character,
                                                                     "Summon Wolf", "Calls a wolf to its side." ) );
                return character;
            default:
                throw new System.ArgumentException( "No combat character is named " + name + "; there are Knight, Archer, Shaman and Wolf." );
        }
    }

    private static void AddDamageAction( CombatCharacter character, string name, string description, ITargetFilterRule rule,
                                         bool canBeUsedFromBackRow, bool isFirstStrike )
    {
        // Each damage action gets its own SingleTargetPicker over enemies, narrowed by the given
        // row rule. The purchaser argument is null.
        character.AddAction( new DamageTargetsAction( new SingleTargetPicker( new TargetFilter( true, rule ) ), GetAnimation( character ),
                                                      null, character, canBeUsedFromBackRow, isFirstStrike, name, description ) );
    }

    private static ITargetedCombatAnimation GetAnimation( CombatCharacter character )
    {
        return character.Visuals.GetGameObject().GetComponent<LungeAnimation>();
    }

    /// <summary>
    /// The visuals object holds its own material, its health bar, its strength text and its
    /// animation.
    /// </summary>
    private static CombatCharacter Create( string name, int hp, int strength, bool isInBackRow )
    {
        var characterGO = new GameObject( name );
        characterGO.AddComponent<MeshRenderer>().material = new Material( Shader.Find( "Sprites/Default" ) );

        // The bar is placed while the character is still at the origin, so this world position is
        // also the offset the bar keeps when the character is moved later.
        var healthBarGO = MonoBehaviour.Instantiate( Resources.Load( "Prefabs/PercentBar" ) ) as GameObject;
        healthBarGO.transform.parent = characterGO.transform;
        healthBarGO.transform.position = new Vector3( 0.0f, -12.0f, -1.0f );

        var strengthGO = new GameObject( "Strength" );
        strengthGO.transform.parent = characterGO.transform;
        strengthGO.transform.position = new Vector3( 8.0f, 8.0f, -1.0f );

        var statsView = characterGO.AddComponent<CombatCharacterStatsView>();
        statsView._strengthGO = strengthGO;
        statsView._strengthText = strengthGO.AddComponent<TextMesh>();

        var visuals = characterGO.AddComponent<CombatCharacterVisuals>();
        // hp is passed as both the current and the maximum value, so every character starts at
        // full health.
        visuals.Init( name, statsView, hp, hp, strength );
        characterGO.AddComponent<LungeAnimation>();

        return new CombatCharacter( hp, strength, new RandomActionPicker( new UnityRandom() ), visuals, isInBackRow, name );
    }
}
