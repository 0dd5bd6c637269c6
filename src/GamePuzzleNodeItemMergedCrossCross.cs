using PelviRio;

/// <summary>
/// Turns the cross item into a three-plane item, so Awake, Reset and DoFlyPrepareEffect loop over
/// three planes and items needs at least three entries. It also plays the flight combo sound and
/// returns false from NeedSetRow.
/// </summary>
public class GamePuzzleNodeItemMergedCrossCross : GamePuzzleNodeItemCross
{
    private const int PLANE_COUNT = 3;

    protected override int PlaneCount { get { return PLANE_COUNT; } }

    public override string ItemName
    {
        get
        {
            return "ItemCrossCross";
        }
    }

    protected override void PlayFlyPrepareSound()
    {
        Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.FlightFlightCombo);
    }

    protected override bool NeedSetRow()
    {
        return false;
    }
}
