/*
 * Each click on this object advances to the next book. Update moves that book onto
 * mainBookPosition, with z lowered by the book's index. Reaching the last book sets
 * lastBooklooked, and after that Update returns at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class PinkieBooksScript : MonoBehaviour
{
    public GameObject[] books;
    public bool lastBooklooked;
    int i;
    public Transform mainBookPosition;

    bool active;

    private void OnMouseDown()
    {
        active = true;
    }

    private void Update()
    {
        if (i == books.Length - 1)
        {
            return;
        }
        if (active)
        {
            i++;
            active = false;
        }
        books[i].transform.position = new Vector3(mainBookPosition.position.x, mainBookPosition.position.y, mainBookPosition.position.z - i);
        if (i == books.Length - 1)
        {
            lastBooklooked = true;
        }
    }
}
