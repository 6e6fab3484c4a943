/*
 * When any collider enters the trigger, turns on the new room, turns off the old one and moves
 * Alex to NeedToBe.
 */
using UnityEngine;

public class Room1toWindow : MonoBehaviour {
    public GameObject LastRoom, NewRoom;
    public Transform Alex, NeedToBe;

    void OnTriggerEnter2D() {
        NewRoom.SetActive(true);
        LastRoom.SetActive(false);
        Alex.transform.position = NeedToBe.transform.position;
    }
}
