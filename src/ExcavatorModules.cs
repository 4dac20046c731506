/*
 * Enables one excavator attachment per level, showing that attachment and its control panel and
 * hiding all the others. At Start the current level from GameManager sets at most one Enable flag
 * to true. The flags are only ever set to true, never cleared, so any flag already ticked in the
 * inspector stays on. This holds for level 3 and for unlisted levels too. Each flag then switches
 * its model and its controls on or off together.
 */
using UnityEngine;

public class ExcavatorModules : MonoBehaviour 
{
    [Header("Excavator Modules")]
    [Header("Hand")]
    public bool EnableHand;
    public GameObject Hand;
    public GameObject HandControls;
    [Header("Claw")]
    public bool EnableClaw;
    public GameObject Claw;
    public GameObject ClawControls;
    [Header("Cutter")]
    public bool EnableCutter;
    public GameObject Cutter;
    public GameObject CutterControls;
    [Header("Digger")]
    public bool EnableDrill;
    public GameObject Drill;
    public GameObject DrillControls;

    void Start()
    {
        // Level 1 uses the drill, levels 2, 7 and 8 the cutter, 4 and 6 the hand, and 5 the claw;
        // level 3 adds nothing.
        switch(GameManager.Instance.CurrentLevel)
        {
            case 1:
                EnableDrill = true;
                break;

            case 2:
            case 7:
            case 8:
                EnableCutter = true;
                break;

            case 3:
                break;

            case 4:
            case 6:
                EnableHand = true;
                break;

            case 5:
                EnableClaw = true;
                break;
        }

        // The model and its control object are always toggled as a pair, so a visible attachment
        // never lacks its controls.
        if (EnableHand)
        {
            Hand.SetActive(true);
            HandControls.SetActive(true);
        }
        else if (!EnableHand)
        {
            Hand.SetActive(false);
            HandControls.SetActive(false);
        }

        if (EnableClaw)
        {
            Claw.SetActive(true);
            ClawControls.SetActive(true);
        }
        else if (!EnableClaw)
        {
            Claw.SetActive(false);
            ClawControls.SetActive(false);
        }

        if (EnableCutter)
        {
            Cutter.SetActive(true);
            CutterControls.SetActive(true);
        }
        else if (!EnableCutter)
        {
            Cutter.SetActive(false);
            CutterControls.SetActive(false);
        }

        if (EnableDrill)
        {
            Drill.SetActive(true);
            DrillControls.SetActive(true);
        }
        else if (!EnableDrill)
        {
            Drill.SetActive(false);
            DrillControls.SetActive(false);
        }
    }
}
