/*
 * Hands a trigger chain on to its next step. Each frame it checks one TriggerSelf entry in
 * rotation. When that entry's StoryImportantThing is finished or noseted, its FindingThingScript
 * is finished, or its ThinkingScript is finished, StartNewTrigger runs. StartNewTrigger retires
 * OldTrigger and activates UsedTrigger if OldTrigger had been started, otherwise NewTrigger, as
 * long as that follow-up is not already started. It then disables this object, so the handoff
 * happens once.
 */
using UnityEngine;

public class TVScript : MonoBehaviour {
    public GameObject OldTrigger;
    public GameObject NewTrigger;
    public GameObject UsedTrigger;
    public GameObject[] TriggerSelf;
    int i;

    /// <summary>
    /// Both follow-ups start hidden; only StartNewTrigger shows one.
    /// </summary>
    void Start() {
        UsedTrigger.SetActive(false);
        NewTrigger.SetActive(false);
    }
    void StartNewTrigger() {
        // If OldTrigger has StoryImportantThing, the FindingThingScript branch is skipped. If it
        // has neither component, nothing is retired or activated, but this object still disables
        // itself.
        if (OldTrigger.GetComponent<StoryImportantThing>()) {
            if (OldTrigger.GetComponent<StoryImportantThing>().starting) {
                // A follow-up carrying none of the three components is never activated.
                if (UsedTrigger.GetComponent<FindingThingScript>() && !UsedTrigger.GetComponent<FindingThingScript>().starting) {
                    UsedTrigger.SetActive(true);
                }
                if (UsedTrigger.GetComponent<StoryImportantThing>() && !UsedTrigger.GetComponent<StoryImportantThing>().starting) {
                    UsedTrigger.SetActive(true);
                }
                if (UsedTrigger.GetComponent<ThinkingScript>() && !UsedTrigger.GetComponent<ThinkingScript>().starting) {
                    UsedTrigger.SetActive(true);
                }
            }
            else {
                if (NewTrigger.GetComponent<FindingThingScript>() && !NewTrigger.GetComponent<FindingThingScript>().starting) {
                    NewTrigger.SetActive(true);
                }
                if (NewTrigger.GetComponent<StoryImportantThing>() && !NewTrigger.GetComponent<StoryImportantThing>().starting) {
                    NewTrigger.SetActive(true);
                }
                if (NewTrigger.GetComponent<ThinkingScript>() && !NewTrigger.GetComponent<ThinkingScript>().starting) {
                    NewTrigger.SetActive(true);
                }
            }
            OldTrigger.SetActive(false);
        }
        else if (OldTrigger.GetComponent<FindingThingScript>()) {
            if (OldTrigger.GetComponent<FindingThingScript>().starting) {
                if (UsedTrigger.GetComponent<FindingThingScript>() && !UsedTrigger.GetComponent<FindingThingScript>().starting) {
                    UsedTrigger.SetActive(true);
                }
                if (UsedTrigger.GetComponent<StoryImportantThing>() && !UsedTrigger.GetComponent<StoryImportantThing>().starting) {
                    UsedTrigger.SetActive(true);
                }
                if (UsedTrigger.GetComponent<ThinkingScript>() && !UsedTrigger.GetComponent<ThinkingScript>().starting) {
                    UsedTrigger.SetActive(true);
                }
            }
            else {
                if (NewTrigger.GetComponent<FindingThingScript>() && !NewTrigger.GetComponent<FindingThingScript>().starting) {
                    NewTrigger.SetActive(true);
                }
                if (NewTrigger.GetComponent<StoryImportantThing>() && !NewTrigger.GetComponent<StoryImportantThing>().starting) {
                    NewTrigger.SetActive(true);
                }
                if (NewTrigger.GetComponent<ThinkingScript>() && !NewTrigger.GetComponent<ThinkingScript>().starting) {
                    NewTrigger.SetActive(true);
                }
            }
            OldTrigger.SetActive(false);
        }
        // Disabling itself stops Update, so a finished entry cannot trigger the handoff again.
        gameObject.SetActive(false);
    }
    void Update() {
        // Only one entry is checked per frame, so with three entries a finished one is noticed
        // within three frames. A StoryImportantThing on an entry hides any other component's
        // flags.
        if (TriggerSelf[i].GetComponent<StoryImportantThing>()) {
            if (TriggerSelf[i].GetComponent<StoryImportantThing>().finished) {
                StartNewTrigger();
            }
            else if (TriggerSelf[i].GetComponent<StoryImportantThing>().noseted) {
                StartNewTrigger();
            }
        }
        else if (TriggerSelf[i].GetComponent<FindingThingScript>()) {
            if (TriggerSelf[i].GetComponent<FindingThingScript>().finished) {
                StartNewTrigger();
            }
        }
        else if (TriggerSelf[i].GetComponent<ThinkingScript>() && TriggerSelf[i].GetComponent<ThinkingScript>().finished) {
            StartNewTrigger();
        }
        // The index wraps so the rotation repeats.
        if (i < TriggerSelf.Length - 1) {
            i++;
        }
        else {
            i = 0;
        }
    }
}
