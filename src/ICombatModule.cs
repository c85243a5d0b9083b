/// <summary>
/// The turn-by-turn combat contract that CombatModule fulfils for its driver.
/// </summary>
public interface ICombatModule
{
    bool IsRunningTurn { get; }
    bool IsFinished { get; }
    void RunTurn();
    void FinishThisTurn();
    void Update();
    void CleanupCombat();
}
