/*
 * Each frame it checks whether any of three FindingThingScript triggers has finished. If so, it
 * turns OldTrigger off and enables UsedTrigger when OldTrigger had been started, or NewTrigger
 * otherwise, unless that follow-up is already running.
 */
using UnityEngine;

public class SlediAndBedScript : MonoBehaviour {
    public GameObject OldTrigger;
    public GameObject NewTrigger;
    public GameObject UsedTrigger;
    public GameObject TriggerSelf1, TriggerSelf2, TriggerSelf3;

    void Start() {
        // Both follow-ups start hidden, so only Update can bring one in.
        UsedTrigger.SetActive(false);
        NewTrigger.SetActive(false);
    }
    void Update() {
        if (TriggerSelf1.GetComponent<FindingThingScript>().finished || TriggerSelf2.GetComponent<FindingThingScript>().finished || TriggerSelf3.GetComponent<FindingThingScript>().finished) {
            if (OldTrigger.GetComponent<FindingThingScript>().starting) {
                if (!UsedTrigger.GetComponent<FindingThingScript>().starting) {
                    UsedTrigger.SetActive(true);
                }
            }
            else {
                if (!NewTrigger.GetComponent<FindingThingScript>().starting) {
                    NewTrigger.SetActive(true);
                }
            }
            OldTrigger.SetActive(false);
        }
    }
}
