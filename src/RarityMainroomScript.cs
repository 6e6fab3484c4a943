/*
 * Shows Bed when any collider enters this trigger and hides it when one leaves.
 */
using UnityEngine;

public class RarityMainroomScript : MonoBehaviour
{
    public GameObject Bed;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Bed.SetActive(true);
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        Bed.SetActive(false);
    }
}
